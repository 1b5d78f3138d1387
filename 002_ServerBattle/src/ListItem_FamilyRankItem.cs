/*
 * Ranking tab controller for family rankings by camp, extending ListItem_RankItem. Select maps the
 * Freedom and Royal sub-tabs to camp types 1 and 2, asks FamilyManager for that camp's list and
 * shows a wait overlay. Refresh releases it, sorts the returned list and fills, creates or hides
 * rows to match. The player's own family summary appears only when the viewed camp is the player's
 * camp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ListItem_FamilyRankItem : ListItem_RankItem
{
    private int mCampType;
    private FamilyManager mManager;
    FamilyRankGrid mGrid;
    public override void Init()
    {
        mManager = FamilyManager.Inst;

        // int.Parse throws if Param is not an integer.
        mCampType = int.Parse(Param);
    }

    public override void Select(string parent, string child)
    {
        base.Select(parent, child);
        if (mManager == null)
        {
            mManager = FamilyManager.Inst;
        }
        if (child == "Freedom")
        {
            mCampType = 1;
        }
        else if (child == "Royal")
        {
            mCampType = 2;
        }
        mManager.SendRank(mCampType);
        // FamilyRankGrid is found once and the base grid disabled, so mGrid.Reposition in Refresh
        // does the layout.
        if (mGrid == null)
        {
            mGrid = grid.transform.GetComponent<FamilyRankGrid>();
            grid.enabled = false;
        }
        UI.Wait(true, null);
    }

    public override void Deselect()
    {
        base.Deselect();
    }

    public override void Refresh()
    {
        UI.ReleaseWait();
        if (mCampType == (int)PLAYER.campType)
        {
            bottom.gameObject.SetActive(true);
            mLabels["MyName"].text = mManager.RankOwnInfo.Name;
            mLabels["Rank"].text = mManager.RankOwnInfo.Rank.ToString();
            mLabels["Level"].text = TEXT.LABEL("FamilyLevel2") + mManager.RankOwnInfo.Level;
            mLabels["HisContribution"].text = TEXT.LABEL("GongXian") + mManager.RankOwnInfo.HistoryContribution.ToString();
        }
        else
        {
            bottom.gameObject.SetActive(false);
        }
        int count = grid.transform.childCount;
        List<FamilyInfo> infos = mManager.RankList;
        // Sorts the manager's own list in place, highest HistoryContribution first; List.Sort is
        // not stable, so ties may change order.
        SortFamilyRank(infos);
        int infoCount = infos.Count;
        int i = 0;
        // First pass makes sure enough rows exist: with 5 children and 8 families, rows 0 to 4 are
        // reused and 3 created; with 8 children and 5 families the next loop hides rows 5 to 7.
        for (; i < infoCount; i++)
        {
            ListItem_FamilyRankRes res = null;
            if (i < count)
            {
                res = grid.transform.GetChild(i).GetComponent<ListItem_FamilyRankRes>();
            }
            else
            {
                res =
                    UI.CreateListItem<ListItem_FamilyRankRes>(
                        grid.transform,
                        Vector3.zero,
                        null, "UI/ListItem/Rank/");
            }
            res.gameObject.SetActive(true);
        }
        for (; i < count; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
        i = 0;
        // Second pass reads rows back by child index, which relies on created items being appended
        // under grid in order.
        for (; i < infoCount; i++)
        {
            ListItem_FamilyRankRes res = grid.transform.GetChild(i).GetComponent<ListItem_FamilyRankRes>();
            res.Init(infos[i]);
        }


        // Removing SpringPanel stops scroll easing before the panel is moved back to its start;
        // here the panel sits two levels above the grid.
        DestroyImmediate(grid.transform.parent.parent.GetComponent<SpringPanel>());
        mGrid.Reposition();
        grid.transform.parent.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 33);
        grid.transform.parent.parent.localPosition = new Vector3(111.8f, -34f, 0);
        return;
    }

    void SortFamilyRank(List<FamilyInfo> list)
    {
        list.Sort((c1, c2) =>
        {
            if (c1.HistoryContribution > c2.HistoryContribution)
            {
                return -1;
            }
            else if (c1.HistoryContribution < c2.HistoryContribution)
            {
                return 1;
            }
            return 0;
        });
    }

}
