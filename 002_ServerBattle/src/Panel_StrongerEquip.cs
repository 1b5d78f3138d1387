/*
 * Shows the detail view for one equipment "stronger" entry (EquipRefine, EquipStar, EquipJewel or
 * EquipBaptize). OnAwake registers the panel, caches named widgets, binds Close/Go/Check and maps
 * each Grid child index to its list item. Init stores the entry, then UpdateInfo sets the title
 * and buttons and fills one row per shown equip slot, and UpdateBottomTip picks the tip text from
 * the entry's Status. Both update methods read mInfo, so Init must run first. Go and Close hide
 * this panel; Go also makes the opened operation panel bring Panel_Stronger back when it closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;

public class Panel_StrongerEquip : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    StrongerItemInfo mInfo;
    Transform mGrid;
    /// <summary>
    /// Keys are the Grid child indices 0..childCount-1; UpdateInfo writes rows by a running count,
    /// so the grid needs at least as many children as rows produced.
    /// </summary>
    Dictionary<int, ListItem_StrongerEquip> mEquips = new Dictionary<int, ListItem_StrongerEquip>();

    /// <summary>
    /// Go sits at the left beside Check, and moves to the centre when Check is hidden.
    /// </summary>
    Vector3 mLeftPos = new Vector3(-123, -190, 0);
    Vector3 mCenterPos = new Vector3(0, -190, 0);

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_StrongerEquip>( this );

        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);
        mGrid = base.transform.FindChild("Grid");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Go"].gameObject).onClick = OnGoBtnClick;
        UIEventListener.Get(mSprites["Check"].gameObject).onClick = OnCheckClick;

        for (int i = 0; i < mGrid.childCount; i++)
        {
            ListItem_StrongerEquip li = mGrid.GetChild(i).GetComponent<ListItem_StrongerEquip>();
            mEquips.Add(i, li);
        }
    }

    public void Init(StrongerItemInfo info)
    {
        mInfo = info;
        UpdateInfo();
        UpdateBottomTip();
    }

    public void UpdateBottomTip()
    {
        // For NoneName only EquipJewel sets a tip; any other name leaves DetailTip with its
        // previous text.
        if (mInfo.Status == StrongerItemInfo.State.NoneName)
        {
            if ( mInfo.Name == "EquipJewel" )
            {
                mLabels["DetailTip"].text = TEXT.LABEL( mInfo.NoneTip );
            }
        }
        else if (mInfo.Status == StrongerItemInfo.State.NonePass)
        {
            string num = mInfo.Min.ToString();
            if (mInfo.Name == "EquipStar")
            {
                num = COLOR_CARD.GetEquipStarStr(mInfo.Min, true);
                // Placeholders are {0}=MinNum, {1}=target as a star string, {2}=CurNum, {3}=MinNum
                // again. The else branch passes the same order with the plain number.
                mLabels["DetailTip"].text = string.Format(TEXT.LABEL(mInfo.MinTip),  mInfo.MinNum, num, mInfo.CurNum, mInfo.MinNum);
            }
            else if (mInfo.Name == "EquipBaptize")
            {
                // Baptize tips take no arguments and are shown as localized.
                mLabels["DetailTip"].text = TEXT.LABEL(mInfo.MinTip);
            }
            else
            {
                mLabels["DetailTip"].text = string.Format(TEXT.LABEL(mInfo.MinTip), mInfo.MinNum, num, mInfo.CurNum, mInfo.MinNum );
            }
        }
        else if (mInfo.Status == StrongerItemInfo.State.MinPass)
        {
            // Same layout as the NonePass branch, but it uses the perfect threshold, PerfectNum
            // and PerfectTip.
            string num = mInfo.Perfect.ToString();
            if (mInfo.Name == "EquipStar")
            {
                num = COLOR_CARD.GetEquipStarStr(mInfo.Perfect, true);
                mLabels["DetailTip"].text = string.Format(TEXT.LABEL(mInfo.PerfectTip),  mInfo.PerfectNum, num, mInfo.CurNum, mInfo.PerfectNum);
            }
            else if (mInfo.Name == "EquipBaptize")
            {
                mLabels["DetailTip"].text = TEXT.LABEL(mInfo.PerfectTip);
            }
            else
            {
                mLabels["DetailTip"].text = string.Format(TEXT.LABEL(mInfo.PerfectTip), mInfo.PerfectNum, num, mInfo.CurNum, mInfo.PerfectNum);
            }
        }
        else if (mInfo.Status == StrongerItemInfo.State.PerfectPass)
        {
            mLabels["DetailTip"].text = TEXT.LABEL(mInfo.AllPassTip);
        }
    }

    public void UpdateInfo()
    {
        // Check is shown and Go placed left at the start of each call, because an earlier
        // EquipRefine or EquipBaptize entry on this reused panel may have hidden Check and centred
        // Go.
        mSprites["Check"].gameObject.SetActive(true);
        mSprites["Go"].transform.localPosition = mLeftPos;

        if (mInfo.Name == "EquipRefine")
        {
            mLabels["Title"].text = TEXT.LABEL("EquipRefineDetail");
            mLabels["Go"].text = TEXT.LABEL("GoToRefine");
            mSprites["Check"].gameObject.SetActive(false);
            mSprites["Go"].transform.localPosition = mCenterPos;
        }
        else if (mInfo.Name == "EquipStar")
        {
            mLabels["Title"].text = TEXT.LABEL("EquipStarDetail");
            mLabels["Go"].text = TEXT.LABEL("GoToStar");
        }
        else if (mInfo.Name == "EquipJewel")
        {
            mLabels["Title"].text = TEXT.LABEL("EquipJewelDetail");
            mLabels["Go"].text = TEXT.LABEL("GoToJewel");
        }
        else if (mInfo.Name == "EquipBaptize")
        {
            mLabels["Title"].text = TEXT.LABEL("StrongerBaptizeTitle");
            mSprites["Check"].gameObject.SetActive(false);
            mLabels["Go"].text = TEXT.LABEL("StrongerBaptizeGoTo");
            mSprites["Go"].transform.localPosition = mCenterPos;
        }

        // count packs rows without gaps: a skipped slot does not use a row, so row n is the n-th
        // slot that qualifies.
        int count = 0;
        for (int i = 0; i < (int)EquipSlot.Max; i++)
        {
            Share.CardInfo info = PLAYER.GetCardByUID(PLAYER.equipSlots[i]);
            // An occupied slot gets a row only if its card is of type Equip; an occupied slot
            // holding any other type is skipped.
            if (info != null && info.Type == (int)PackType.Equip)
            {
                mEquips[count].Init(info, mInfo, count);
                count++;
            }
            else if (info == null)
            {
                // An empty slot still gets a row, passing null info, unless its index lies from
                // Amulet to Wrist inclusive; those empty slots are skipped.
                if (i < (int)EquipSlot.Amulet || i > (int)EquipSlot.Wrist)
                {
                    mEquips[count].Init(info, mInfo, count);
                    count++;
                }
            }
        }
    }

    void OnCloseClick(GameObject obj)
    {
        SetVisible(false);

        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }

    void OnGoBtnClick(GameObject obj)
    {
        Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
        // The tab is set before Init so the operation panel opens on the tab for this entry.
        panel.SpecifyTab = mInfo.OpIndex;
        panel.Init();

        // EnterFromEquipUI is called both before and after SetVisible, with the tab-unlock check
        // between them.
        panel.EnterFromEquipUI();
        panel.CheckTabUnlockEvent(false);
        panel.SetVisible(true);

        panel.EnterFromEquipUI();

        // Closing the operation panel calls show, which brings Panel_Stronger back instead of this
        // panel.
        panel.OnCloseEvent = show;

        SetVisible(false);
    }

    void OnCheckClick(GameObject obj)
    {
        // Only star and jewel open a tip; Check is hidden for refine and baptize, and for other
        // names nothing happens.
        if (mInfo.Name == "EquipStar")
        {
            Panel_EquipInfoTip panel = UI.GetPanel<Panel_EquipInfoTip>();
            panel.Init(Panel_EquipInfoTip.Mode.RaiseStar, null);
            panel.SetVisible(true);
        }
        else if (mInfo.Name == "EquipJewel")
        {
            Panel_EquipInfoTip panel = UI.GetPanel<Panel_EquipInfoTip>();
            panel.Init(Panel_EquipInfoTip.Mode.Inlay, null);
            panel.SetVisible(true);
        }
    }

    void show()
    {
        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }
}
