/*
 * A character entry in a selection list. Awake finds the level, name and job labels and the face
 * and highlight sprites under "Info_Group" by object name. OnInit fills them from a
 * PKS_BC_CHARACTER_INFO. Toggle slides the group to selectPosition and fades the highlight in, or
 * reverses both, over 0.2 seconds.
 */
using UnityEngine;
using Message.Server.Barrack.Protocol.Client;
using DataProperty;
using Holoville.HOTween;

public class ListItem_CharacterSelectBtn : MonoBehaviour
{

    Transform m_Info_Group;
    UILabel label_lv;
    UILabel label_name;
    UILabel label_job;
    UILabel label_zone;
    UISprite sprite_Face;
    UISprite sprite_OnSelect;

    private TweenPosition selectAnimation;
    Vector3 selectPosition = new Vector3(-40f, 0f, 0f);
    bool m_isSelected = false;

    TweenParms onSelectTweenPosition;
    TweenParms unSelectTweenPosition;

    TweenParms onSelectTweenAlpha;
    TweenParms unSelectTweenAlpha;

    void Awake()
    {
        m_Info_Group = transform.FindChild("Info_Group"); 
        // Without Info_Group every widget field stays null, and OnInit would then throw on its
        // first label.
        if (m_Info_Group != null)
        {
            UILabel[] labels = m_Info_Group.GetComponentsInChildren<UILabel>();
            foreach (UILabel x in labels)
            {
                if (x.name == "Label_lv")
                    label_lv = x;
                else if (x.name == "Label_name")
                    label_name = x;
                else if (x.name == "Label_job")
                    label_job = x;
            }

            UISprite[] sprites = m_Info_Group.GetComponentsInChildren<UISprite>();
            foreach (UISprite x in sprites)
            {
                if (x.name == "Sprite_OnSelect")
                    sprite_OnSelect = x;
                else if (x.name == "Sprite_Face")
                    sprite_Face = x;
            }

        }


        onSelectTweenPosition = new TweenParms().Prop("localPosition", selectPosition);
        unSelectTweenPosition = new TweenParms().Prop("localPosition", Vector3.zero);

        onSelectTweenAlpha = new TweenParms().Prop("alpha", 1);
        unSelectTweenAlpha = new TweenParms().Prop("alpha", 0);
    }


    public void OnInit( PKS_BC_CHARACTER_INFO info)
    {
        label_lv.text = info.level.ToString();
        label_name.text = info.charName;

        Data data = DataListManager.inst.GetData("Job", info.jobID);
        if (data != null)
        {
            label_job.text = data.GetString("JobName");
        }

        // The GameObject takes the character's uid as its name, so other code can find the entry
        // by uid.
        gameObject.name = info.uid.ToString();
        // The face sprite name joins the job's Icon and Gender fields, for example "face_" + Icon
        // + "_" + Gender. The job data is read here without the null check used above.
        sprite_Face.spriteName = "face_" + DataListManager.inst.GetData("Job", info.jobID).GetString("Icon") + "_" + DataListManager.inst.GetData("Job", info.jobID).GetString("Gender");
        // The highlight starts invisible; only Toggle fades it in.
        sprite_OnSelect.alpha = 0f;
    }

    public bool Toggle(bool select)
    {
        bool lastSelectState = m_isSelected;
        m_isSelected = select;

        // Tweens run only when the state actually changes, so calling Toggle(true) twice animates
        // once.
        if (lastSelectState != m_isSelected)
        {
            if (m_isSelected)
            {
                HOTween.To(m_Info_Group, 0.2f, onSelectTweenPosition);
                HOTween.To(sprite_OnSelect, 0.2f, onSelectTweenAlpha);
            }
            else if (!m_isSelected)
            {
                HOTween.To(m_Info_Group, 0.2f, unSelectTweenPosition);
                HOTween.To(sprite_OnSelect, 0.2f, unSelectTweenAlpha);
            }
        }
        // Returns the requested state so callers can chain on it.
        return m_isSelected;
    }



}
