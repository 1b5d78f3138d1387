/*
 * Shows ten character properties as name and value label pairs, and slides the sheet sideways with
 * a toggle button. Opening redraws every pair from the current actor. The toggle flips showPanel,
 * turns the button half a turn and moves the panel 200 units.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

/// <summary>
/// The property sheet beside the character panel: the character's main properties with their
/// names from the NatureORM table. Sprite_ShenZhan folds the sheet out (showPanel) and in.
/// </summary>
public class Panel_PropertyDetail : IPanel
{
    /// <summary>
    /// Keys of NatureORM rows. Position i fills PropName i and PropValue i, so this order is the
    /// display order.
    /// </summary>
    private static readonly string[] Props =
    {
        "PRO_MAX_HP", "PRO_ATK", "PRO_DEF", "PRO_HIT", "PRO_DODGE",
        "PRO_CRIT", "PRO_TENACITY", "PRO_FERITY", "PRO_SURVIVAL", "PRO_AGILITY",
    };

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    // The sheet is folded out.
    public bool showPanel;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PropertyDetail>(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        UIEventListener.Get(transform.Find("Sprite_ShenZhan").gameObject).onClick = OnShenZhanClick;
    }

    protected override void OnOpen()
    {
        OnInvalidate();
    }

    protected override void OnInvalidate()
    {
        // With no current actor, the labels keep whatever they showed before.
        if (PLAYER.CurrentActorInfo == null)
            return;
        DataList propertyList = DataListManager.inst.GetDataList("NatureORM");
        for (int i = 0; i < Props.Length; i++)
        {
            Data data = propertyList.Get(Props[i]);
            mLabels["PropName" + i].text = data.GetString("NameCN");
            // The value is read by the row's numeric ID, not by its key string.
            mLabels["PropValue" + i].text = PLAYER.CurrentActorInfo.nature[data.ID].ToString();
        }
    }

    private void OnShenZhanClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        showPanel = !showPanel;
        transform.Find("Sprite_ShenZhan").localRotation = showPanel ? Quaternion.Euler(0, 0, 180) : Quaternion.identity;
        // Each move is measured from the position at click time. Out then in returns to the start,
        // but a click during a running tween starts from wherever the panel is.
        TweenPosition.Begin(gameObject, 0.2f, showPanel ? new Vector3(transform.localPosition.x + 200, transform.localPosition.y, 0) : new Vector3(transform.localPosition.x - 200, transform.localPosition.y, 0));
    }
}
