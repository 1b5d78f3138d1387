/*
 * Drives the honor ranking view for the two camps. Init takes the camp type from Param. Select can
 * switch the camp by the clicked child name, sends the rank request, and registers a drag-finish
 * callback that asks for further entries. Refresh runs when the server answers. It shows the
 * player's own row when that row applies, then fills the grid from the manager's RankList,
 * reusing, creating and hiding rows as needed.
 */
using UnityEngine;


/// <summary>
/// 用于处理军团战左侧Rank的相应轮功能
/// </summary>
public class ListItem_HonorRankItem : ListItem_RankItem
{
    /// <summary>
    /// Sent with every request. It is set from Param in Init, and overwritten in Select only for
    /// HonorFreedom or HonorRoyal.
    /// </summary>
    int mCampType;
    HonorBattleManager mManager;
    /// <summary>
    /// 每次打开页面时调用
    /// </summary>
    public override void Init()
    {
        mManager = HonorBattleManager.inst;
        //根据参数确定阵营
        mCampType = int.Parse(Param);
    }

    /// <summary>
    /// 点击左侧排行榜选项后调用
    /// </summary>
    public override void Select(string parent, string child)
    {
        base.Select(parent, child);
        if (mManager == null)
        {
            mManager = HonorBattleManager.inst;
        }
        //根据点击左侧内容的不同，传递不同的阵营信息
        //加上了军团战的相应处理
        if (child == "HonorFreedom")//自由军团
        {
            mCampType = (int)Util.CampType.Freedom;//自由军团
        }
        else if (child == "HonorRoyal")//皇家军团
        {
            mCampType = (int)Util.CampType.RoyalArmy;//皇家军团
        }
        //发送排行荣誉榜排名
        mManager.SendRank(mCampType);

        UI.Wait(true);
        // Every Select replaces the panel's drag-finish callback, so finishing a drag calls
        // GetRestRank for the camp chosen last.
        UI.GetPanel<Panel_Ranks>().OnDragFinishEvent = RefreshRankList;
    }

    void RefreshRankList()
    {
        mManager.GetRestRank(mCampType);
    }

    /// <summary>
    /// 取消左侧排行榜选项后调用
    /// </summary>
    public override void Deselect()
    {
        base.Deselect();
    }

    /// <summary>
    /// 服务器响应后调用
    /// </summary>
    public override void Refresh()
    {
        //解锁UI
        UI.ReleaseWait();
        //如果在自己的阵营显示最下面那个Item
        if (mCampType == (int)PLAYER.campType && mManager.RankOwnInfo.Rank != -1)
        {
            bottom.gameObject.SetActive(true);
            //更新自己的排名
            mLabels["MyName"].text = mManager.RankOwnInfo.Name;
            mLabels["Rank"].text = mManager.RankOwnInfo.Rank.ToString();
            mLabels["Kill"].text = mManager.RankOwnInfo.KilledCnt.ToString();
            mLabels["Dead"].text = mManager.RankOwnInfo.DeadCnt.ToString();
            mLabels["Score"].text = mManager.RankOwnInfo.Scroe.ToString();
            mSprites["ArrowL"].enabled = true;
            mSprites["ArrowR"].enabled = true;
            ChangeIconManager.inst.UpdateFaceIcon(myTexture, mManager.RankOwnInfo.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        }
        else
        {
            bottom.gameObject.SetActive(false);
        }

        //需要创建几个Item？
        int childCount = grid.transform.childCount;
        var list = mManager.RankList;

        // Rows follow the dictionary's key enumeration order. i counts rows so that reuse,
        // creation and hiding line up. For example, 4 existing rows and 6 keys reuse 4, create 2
        // and hide none.
        int i = 0;
        foreach (var key in list.Keys)
        {
            ListItem_HonorRankRes item = null;
            if (i < childCount)
            {
                item = grid.transform.GetChild(i).GetComponent<ListItem_HonorRankRes>();
            }
            else
            {
                item = UI.CreateListItem<ListItem_HonorRankRes>(grid.transform, Vector3.zero, null, "UI/ListItem/Rank/");
            }

            //对孩子进行初始化
            var itemInfo = list[key];
            item.Init(itemInfo);
            item.gameObject.SetActive(true);
            i++;
        }

        for(; i < childCount; i++)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        // As in the other rank views, this drops the spring animation and then resets the scroll
        // view to its start.
        DestroyImmediate(grid.transform.parent.parent.GetComponent<SpringPanel>());
        grid.Reposition();
        grid.transform.parent.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0f,33f);
        grid.transform.parent.parent.localPosition = new Vector3(111.8f, -34, 0);
    }
}
