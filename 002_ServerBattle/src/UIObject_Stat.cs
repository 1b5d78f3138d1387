/*
 * A stat panel that fills localized captions once in Awake, writes attack, defence, HP,
 * regeneration and attack-speed values on Show, and slides with HOTween. It moves to x = -400 to
 * hide and to its origin to show, over 0.3 seconds. The isShow flag keeps the panel from tweening
 * again when it is already in the requested place.
 */
using UnityEngine;
using CMD = Message.Server.Barrack.Protocol.Client;
using System.Collections.Generic;
using Holoville.HOTween;
using System;

public class UIObject_Stat : MonoBehaviour {


    Dictionary<string, UILabel> labels;
    Transform catchedTransform;

    TweenParms showTween;
    TweenParms hideTween;

    Vector3 hidePos = new Vector3(-400, 0, 0);
    Vector3 showPos = Vector3.zero;

    /// <summary>
    /// Starting as true means the first Show only writes values; a Hide has to come first before
    /// Show slides the panel in.
    /// </summary>
    bool isShow = true;
    void Awake()
    {
        catchedTransform = transform;
        labels = UI.GetUIElement<UILabel>(catchedTransform);
        showTween = new TweenParms().Prop("localPosition", showPos);
        hideTween = new TweenParms().Prop("localPosition", hidePos);
        UpdateKeyLabel();

    }

    void UpdateKeyLabel()
    {
        IMCUtil.ForEach(labels.Keys, delegate(string key)
        {
            // Labels whose names contain "key" take the text for that name with every "key"
            // removed, so "ATKkey" looks up "ATK". An empty lookup result leaves the existing text
            // unchanged.
            if (key.Contains("key"))
            {
                string rKey = key.Replace("key", string.Empty);
                string txt = TEXT.LABEL(rKey);
                if (txt != string.Empty)
                {
                    labels[key].text = txt;
                }
            }
        });
    }

    void UpdateValueLabel(int attackMax,int attackMin,int armor,int hp_max,int hp_gen,int hitRate,int dodge,int criticalRate,int criticalRatio,int attack_speed)
    {
        // Attack is shown as a min-max range, for example "10-15".
        labels["ATKvalue"].text = attackMin + "-" + attackMax;
        labels["DEFvalue"].text = armor.ToString();
        labels["MaxHPvalue"].text = hp_max.ToString();
        labels["RHPvalue"].text = hp_gen.ToString();
        // Float division turns the attack interval into a per-second rate with two decimals. For
        // example, 800 becomes "1.25".
        labels["ASPDvalue"].text = (1000f / attack_speed).ToString("f2");

    }
    public void Show(CMD.PKS_BC_CHARACTER_INFO charInfo)
    {

    }
    public void Show(int attackMax,int attackMin,int armor,int hp_max,int hp_gen,int hitRate,int dodge,int criticalRate,int criticalRatio,int attack_speed)
    {
        UpdateValueLabel(attackMax,attackMin,armor,hp_max,hp_gen,hitRate,dodge,criticalRate,criticalRatio,attack_speed);
        // Repeated calls while the panel is already shown only update the values.
        if (!isShow)
        {
            HOTween.To(catchedTransform, 0.3f, showTween);
            isShow = true;
        }
    }
    public void Hide()
    {
        if (isShow)
        {
            HOTween.To(catchedTransform, 0.3f, hideTween);
            isShow = false;
        }
    }
}
