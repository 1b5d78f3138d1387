/*
 * Two tab components fill a grid with condition rows, one row per item of the "pet" or "skill"
 * entry in StrongerManager. Awake creates the rows once and keys them by OpIndex. OnEnable
 * refreshes them each time the tab is shown. The pet tab also hides rows whose Verification.Verify
 * check fails for the current actor and then repositions the grid.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

public class StrongerPet : MonoBehaviour {

    public StrongerInfo Info;

    UIScrollView mScroll;
    UIGrid mGrid;
    Dictionary<int, ListItem_StrongerCondition> mList = new Dictionary<int, ListItem_StrongerCondition>();

    void Awake()
    {
        mScroll = transform.Find("Scroll View").GetComponent<UIScrollView>();
        mGrid =  mScroll.transform.FindChild("Grid").GetComponent<UIGrid>();

        Info = StrongerManager.Inst.Dic["pet"];

        foreach (var item in Info.Items.Values)
        {
            ListItem_StrongerCondition condition = UI.CreateListItem<ListItem_StrongerCondition>(mGrid.transform, Vector3.zero, null, "UI/ListItem/Stronger/");
            condition.Init(item);
            // Dictionary.Add throws on a duplicate OpIndex, and the row for that item has already
            // been created under the grid by then.
            mList.Add(item.OpIndex, condition);

            // Item names other than these three are always shown.
            bool contain = true;
            if (item.Name == "PetLevel")
            {
                contain = Verification.Verify(84, PLAYER.CurrentActor);
            }
            else if (item.Name == "PetStar")
            {
                contain =  Verification.Verify(86, PLAYER.CurrentActor);
            }
            else if (item.Name == "PetRefine")
            {
                contain = Verification.Verify(83, PLAYER.CurrentActor);
            }

            if (contain)
            {
                condition.gameObject.SetActive(true);
            }
            else
            {
                condition.gameObject.SetActive(false);
            }
        }

        // The count includes rows hidden by the checks, so scrolling stays on only when there are
        // more than five items in total.
        if (Info.Items.Count <= 5)
        {
            mScroll.enabled = false;
        }
    }

    void OnEnable()
    {
        // The checks run again on every enable, since the actor's state may have changed while the
        // tab was closed. Only visible rows are updated.
        foreach (var item in mList.Values)
        {
            bool contain = true;
            if (item.Info.Name == "PetLevel")
            {
                contain = Verification.Verify(84, PLAYER.CurrentActor);
            }
            else if (item.Info.Name == "PetStar")
            {
                contain =  Verification.Verify(86, PLAYER.CurrentActor);
            }
            else if (item.Info.Name == "PetRefine")
            {
                contain = Verification.Verify(83, PLAYER.CurrentActor);
            }

            if (contain)
            {
                item.gameObject.SetActive(true);
                item.UpdateInfo();
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        // Repositioning after toggling visibility closes the gaps left by hidden rows.
        mGrid.Reposition();
    }
}

public class StrongerSkill : MonoBehaviour {

    public StrongerInfo Info;

    UIScrollView mScroll;
    UIGrid mGrid;
    Dictionary<int, ListItem_StrongerCondition> mList = new Dictionary<int, ListItem_StrongerCondition>();

    void Awake()
    {
        mScroll = transform.Find("Scroll View").GetComponent<UIScrollView>();
        mGrid =  mScroll.transform.FindChild("Grid").GetComponent<UIGrid>();

        Info = StrongerManager.Inst.Dic["skill"];

        foreach (var item in Info.Items.Values)
        {
            ListItem_StrongerCondition condition = UI.CreateListItem<ListItem_StrongerCondition>(mGrid.transform, Vector3.zero, null, "UI/ListItem/Stronger/");
            condition.Init(item);
            mList.Add(item.OpIndex, condition);
        }

        if (Info.Items.Count <= 5)
        {
            mScroll.enabled = false;
        }
    }

    /// <summary>
    /// Skill rows have no visibility checks, so every row is simply refreshed, with no
    /// repositioning.
    /// </summary>
    void OnEnable()
    {
        foreach (var item in mList.Values)
        {
            item.UpdateInfo();
        }
    }
}
