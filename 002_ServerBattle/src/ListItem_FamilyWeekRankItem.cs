/*
 * Shows the weekly family contribution ranking for the Freedom or Royal camp. Select clears the
 * grid and asks FamilyBattleManager for rank type 3 or 4. Refresh runs when the server answers. It
 * releases the wait, shows the player's own family row when the camp matches the rank type, and
 * sorts RankList by weekly contribution. It then reuses or creates row items, hides extras, fills
 * them, and snaps the scroll view back to its start.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListItem_FamilyWeekRankItem : ListItem_RankItem {

    /// <summary>
    /// Cached on first use in Select. Refresh reads RankType, RankOwnInfo and RankList from it, so
    /// Select has to run before Refresh.
    /// </summary>
    FamilyBattleManager mManager;
    /// <summary>
    /// The same Grid child as the base class's grid field, looked up again; Refresh repositions
    /// through this reference.
    /// </summary>
    UIGrid mGrid;

    /// <summary>
    /// Custom faces are drawn 106x106 at y 26, and default icons 128x128 at y 32.
    /// </summary>
    Vector3 customIconPos = new Vector3(-174, 26, 0);
    Vector3 defaultIconPos = new Vector3(-174, 32, 0);

    /// <summary>
    /// 每次打开页面时调用
    /// </summary>
    public override void Init()
    {

    }

    private void UpdateInit()
    {
        if (mManager == null)
        {
            mManager = FamilyBattleManager.inst;
        }

        if (mGrid == null)
        {
            mGrid = transform.Find("Grid").GetComponent<UIGrid>();
        }
    }

    /// <summary>
    /// 点击左侧排行榜选项后调用
    /// </summary>
    public override void Select(string parent, string child)
    {
        // The wait opened here is released in Refresh when the server reply arrives.
        UI.Wait( true,null);
        UpdateInit();

        base.Select(parent, child);

        if (mManager == null)
        {
            mManager = FamilyBattleManager.inst;
        }

        //自由军团战
        if (child == "WeekFreedom" || child == "WeekRoyal")
        {
            // WeekFreedom maps to 3 and WeekRoyal to 4. Refresh compares the manager's RankType
            // against these same numbers to decide whether to show the player's own row.
            int ctype = 3;
            switch (child)
            {
                case "WeekFreedom":ctype=3;
                    break;
                case "WeekRoyal":ctype = 4;
                    break;
            }
            // The old rows are destroyed at once, so Refresh later counts zero existing children
            // and creates fresh rows.
            ClearGrid();
            mManager.SendWeekRank(ctype);
        }
    }

    /// <summary>
    /// 取消左侧排行榜选项后调用
    /// </summary>
    public override void Deselect()
    {
        base.Deselect();
    }
    /// <summary>
    /// 从grid上移除伤害排行对象
    /// </summary>
    private void ClearGrid()
    {
        // DestroyImmediate lets this loop end. With a deferred Destroy, childCount would not drop
        // and GetChild(0) would keep returning the same child.
        while(grid.transform.childCount>0)
        {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// 延持调用补额
    /// </summary>
    /// <param name="grid"></param>
    /// <param name="vec2"></param>
    /// <param name="vec3"></param>
    /// <returns></returns>
    IEnumerator DelayResetScrollView(UIGrid grid, Vector2 vec2, Vector3 vec3)
    {
        // After 0.2 seconds, sets the clip offset and position one level higher in the hierarchy
        // than Refresh does.
        yield return new WaitForSeconds(0.2f);
        grid.transform.parent.parent.parent.GetComponent<UIPanel>().clipOffset = vec2;
        grid.transform.parent.parent.parent.localPosition = vec3;
    }


    /// <summary>
    /// 收到服务器消息后调用
    /// </summary>
    public override void Refresh()
    {
        UI.ReleaseWait();

        // && binds tighter than ||, so this reads: Freedom camp viewing type 3, or RoyalArmy camp
        // viewing type 4.
        if (PLAYER.campType == Util.CampType.Freedom && mManager.RankType == 3
            || PLAYER.campType == Util.CampType.RoyalArmy && mManager.RankType == 4)
        {
            bottom.gameObject.SetActive(true);

            //军团的名称
            mLabels["MyName"].text = mManager.RankOwnInfo.Name;
            mSprites["ArrowL"].enabled = true;
            mSprites["ArrowR"].enabled = true;

            ///设置图标
            if (string.IsNullOrEmpty(PLAYER.faceUrl))
            {
                myTexture.transform.localPosition = defaultIconPos;
                myTexture.SetDimensions(128, 128);
            }
            else
            {
                myTexture.transform.localPosition = customIconPos;
                myTexture.SetDimensions(106, 106);
            }
            ChangeIconManager.inst.UpdateFaceIcon(myTexture, mManager.RankOwnInfo.TopOne.faceUrl, PLAYER.CurrentActorInfo.hudIcon);

            mLabels["Rank"].text = mManager.RankOwnInfo.Rank.ToString();
            mLabels["Level"].text = "Lv" + mManager.RankOwnInfo.Level;
            mLabels["HisContribution"].text = string.Format(TEXT.LABEL("WeekCollection"), mManager.RankOwnInfo.WeekContribute.ToString());
        }
        else
        {
            bottom.gameObject.SetActive(false);
        }

        //需要创建几个Item？
        int havItem = grid.transform.childCount;
        List<FamilyInfo> list = mManager.RankList;
        //对伤害排行进行排序
        SortFamilyRank(list);

        // i carries into the next loop, so only the leftover rows from list.Count up to havItem
        // are hidden. For example, 5 existing rows and 3 entries reuse rows 0 to 2 and hide rows 3
        // and 4.
        int i = 0;
        //如果之前的孩子不够，还需要添加
        for (; i < list.Count; i++)
        {
            ListItem_FamilyWeekRankRes item = null;
            if (i < havItem)
            {
                item = grid.transform.GetChild(i).GetComponent<ListItem_FamilyWeekRankRes>();
            }
            else
            {
                item = UI.CreateListItem<ListItem_FamilyWeekRankRes>(grid.transform);
            }
            item.gameObject.SetActive(true);
        }

        for (; i < havItem; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        //对孩子进行初始化
        for (i = 0; i < list.Count; i++)
        {
            var item = grid.transform.GetChild(i).GetComponent<ListItem_FamilyWeekRankRes>();
            // Each row gets its 0-based position in the sorted list.
            item.Init(list[i], i);
        }

        // Removing the SpringPanel stops any running scroll animation before the clip offset and
        // position are reset.
        DestroyImmediate(grid.transform.parent.parent.GetComponent<SpringPanel>());
        mGrid.Reposition();
        grid.transform.parent.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 33f);
        grid.transform.parent.parent.localPosition = new Vector3(111.8f, -34, 0);
    }

    //军团的伤害列表
    void SortFamilyRank(List<FamilyInfo> list)
    {
        list.Sort((FamilyInfo c1, FamilyInfo c2) =>
        {
            // Sorts in descending order of WeekContribute. List.Sort is not stable, so equal
            // contributions may appear in any order.
            return c1.WeekContribute > c2.WeekContribute ? - 1 : (c1.WeekContribute == c2.WeekContribute ? 0 : 1);
        });
    }
}
