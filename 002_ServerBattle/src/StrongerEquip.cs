/*
 * The equipment part of the strengthen view builds one ListItem_StrongerCondition row for each
 * item of the "equip" StrongerInfo. Each row is keyed by its OpIndex. On every enable, the rows
 * for keys 1 to 4 are shown or hidden by their feature conditions. Only the visible rows are then
 * updated, and the grid is laid out again so that hidden rows leave no gaps.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Util;

public class StrongerEquip : MonoBehaviour
{
    public StrongerInfo Info;

    private UIScrollView mScroll;
    private UIGrid mGrid;

    /// <summary>
    /// Keys are OpIndex values. The Check methods and UpdateIndex expect keys 1 to 4, or the given
    /// index, to exist.
    /// </summary>
    private Dictionary<int, ListItem_StrongerCondition> mList = new Dictionary<int, ListItem_StrongerCondition>();

    private void Awake()
    {
        mScroll = transform.Find("Scroll View").GetComponent<UIScrollView>();
        mGrid = mScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
        Info = StrongerManager.Inst.Dic["equip"];
        foreach (StrongerItemInfo info in Info.Items.Values)
        {
            ListItem_StrongerCondition temp = UI.CreateListItem<ListItem_StrongerCondition>(mGrid.transform, Vector3.zero, null, "UI/ListItem/Stronger/");
            temp.Init(info);
            // A duplicate OpIndex in the data makes Add throw.
            mList.Add(info.OpIndex, temp);
        }
        // With five items or fewer the list fits without scrolling, so dragging is turned off.
        if (Info.Items.Count <= 5) mScroll.enabled = false;
    }

    private void OnEnable()
    {
        CheckRefineUnlock();
        CheckStarUnlock();
        CheckJewelUnlock();
        CheckBaptizeUnlock();

        foreach (ListItem_StrongerCondition value in mList.Values)
        {
            if (value.gameObject.activeSelf)
                value.UpdateInfo();
        }
        // Reposition runs after the rows are toggled, so the grid uses only the rows that are now
        // active.
        mGrid.Reposition();
    }

    #region 功能开启检测
    public void CheckRefineUnlock()
    {
        if (Verification.Verify((int)Util.Conditions.Refine, PLAYER.CurrentActor))
        {
            mList[1].gameObject.SetActive(true);
        } 
        else
        {
            mList[1].gameObject.SetActive(false);
        }
    }
    public void CheckStarUnlock()
    {
        if (Verification.Verify((int)Util.Conditions.Promotion, PLAYER.CurrentActor))
        {
            mList[2].gameObject.SetActive(true);
        }
        else
        {
            mList[2].gameObject.SetActive(false);
        }
    }
    public void CheckJewelUnlock()
    {
        if (Verification.Verify((int)Util.Conditions.Jewel, PLAYER.CurrentActor))
        {
            mList[3].gameObject.SetActive(true);
        }
        else
        {
            mList[3].gameObject.SetActive(false);
        }
    }
    public void CheckBaptizeUnlock()
    {
        if (Verification.Verify((int)Util.Conditions.Baptize, PLAYER.CurrentActor))
        {
            mList[4].gameObject.SetActive(true);
        }
        else
        {
            mList[4].gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// This refreshes a single row by OpIndex and does not check whether that row is visible.
    /// </summary>
    public void UpdateIndex(int index)
    {
        mList[index].UpdateInfo();
    }
}
