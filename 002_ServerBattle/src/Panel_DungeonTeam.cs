/*
 * Shows the team dungeon for TeamManager.TeamType: its text and rewards are filled on open, and
 * the team list below is rebuilt from TeamManager.teamList whenever the panel is invalidated. On
 * open it also starts a loop that re-requests the team list every 30 seconds while the panel is
 * active, until close stops it. One function button creates, publishes or unpublishes the player's
 * team, and its visibility follows whether the player is in a team and leads it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_DungeonTeam : IPanel {
    DungeonInfo dungeonInfo;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid grid;
    private UIGrid rewardGrid;
    private GameObject detailPanel;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DungeonTeam>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        rewardGrid= transform.Find("DetailPanel/ScrollView/rewardGroup").GetComponent<UIGrid>();
        detailPanel = transform.Find("DetailPanel").gameObject;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnClickFunc;
        UIEventListener.Get(mSprites["Title"].gameObject).onClick = OnClickTitle;
        mSprites["Func"].gameObject.SetActive(false);
        mSprites["Invite"].gameObject.SetActive(false);
    }

    protected override void OnOpen()
    {
        InitDungeonInfo();
        OnInvalidate();
        StartCoroutine(DoRefresh());
    }

    void InitDungeonInfo()
    {
        // Also stores the dungeon id on TeamManager for later team requests.
        dungeonInfo = PLAYER.GetTeamDungeon(TeamManager.TeamType);
        TeamManager.dungeonID = dungeonInfo.ID;
        mLabels["Title"].text = dungeonInfo.Name;
        mLabels["Detail1"].text = dungeonInfo.Instruction;
        mLabels["Detail2"].text = dungeonInfo.RoleDescription;
        string desc = string.Format(TEXT.MESSAGE("TeamEntryCondition"), dungeonInfo.LevelReq, dungeonInfo.LeastPCCnt);
        mLabels["Desc"].text = desc;

        // Reward items from an earlier open are removed before the current rewards are added.
        while (rewardGrid.transform.childCount > 0)
        {
            // DestroyImmediate drops the child at once, so childCount falls and the loop ends; a
            // deferred destroy would leave the child counted and loop without end.
            DestroyImmediate(rewardGrid.transform.GetChild(0).gameObject);
        }
        foreach (string reward in dungeonInfo.Reward)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(rewardGrid.transform, Vector3.zero);
            item.inPackage = false;
            int itemId = ZALVEROUtil.ToInt(reward);
            // "JOB" is replaced by the actor's job item id padded to two digits, e.g. jobId 7
            // turns "1JOB0" into "1070".
            if (reward.Contains("JOB"))
            {
                string id = string.Empty;
                int jobId = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (jobId < 10)
                    id = "0" + jobId;
                else
                    id = jobId.ToString();

                itemId = ZALVEROUtil.ToInt(reward.Replace("JOB", id));
            }

            // Ids below 8 are shown as basic items; larger ids are built from the Card table and
            // made draggable inside the scroll view.
            if (itemId < 8)
            {
                item.Init(itemId, 0);
            }
            else
            {
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", itemId);
                Share.CardInfo info = new Share.CardInfo(data);
                item.Init(info, false, false, true);
                if (!item.GetComponent<UIDragScrollView>())
                    item.gameObject.AddComponent<UIDragScrollView>();
            }
        }

        detailPanel.SetActive(false);
    }

    IEnumerator DoRefresh()
    {
        float lastTime = Time.time;

        while (gameObject.activeSelf)
        {
            // Polls every frame but requests the team list only once more than 30 seconds have
            // passed.
            if (Time.time - lastTime > 30.0f)
            {
                TeamManager.GetTeamTypeList(TeamManager.TeamType);
                lastTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    void ClearGrid()
    {
        while (grid.transform.childCount > 0)
        {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }

    protected override void OnInvalidate()
    {
        // The button text depends on whether the team is published.
        if (TeamManager.IsPublished)
        {
            mLabels["Func"].text = "退出队列";
        }
        else
        {
            mLabels["Func"].text = "创建队伍";
        }
        // No team shows only the function button; a captain also sees Invite while published;
        // other team members see neither.
        if (TeamManager.myTeam == null)
        {
            mSprites["Func"].gameObject.SetActive(true);
            mSprites["Invite"].gameObject.SetActive(false);
        }
        else if (TeamManager.myTeam!= null && TeamManager.IsCaptain)
        {
            mSprites["Func"].gameObject.SetActive(true);
            mSprites["Invite"].gameObject.SetActive(TeamManager.IsPublished);
        }
        else
        {
            mSprites["Func"].gameObject.SetActive(false);
            mSprites["Invite"].gameObject.SetActive(false);
        }
        // Rows are rebuilt from scratch on each invalidate, one per team in teamList.
        ClearGrid();
        foreach (Team team in TeamManager.teamList)
        {
            ListItem_DungeonTeam item = UI.CreateListItem<ListItem_DungeonTeam>(grid.transform, Vector3.zero);
            item.Init(team, dungeonInfo.SceneID);
        }
        grid.Reposition();
    }

    void OnClickFunc(GameObject go)
    {
        // No team creates one for the current team type; a published team is unpublished;
        // otherwise it is published.
        if (TeamManager.myTeam == null)
        {
            TeamManager.CreateTeam(TeamManager.TeamType, 0);
        }
        else if(TeamManager.IsPublished)
        {
            TeamManager.UnpublishTeam();
        }
        else
        {
            TeamManager.PublishTeam();
        }
    }

    void OnClickClose(GameObject go)
    {
        // Stops the 30-second refresh loop before hiding.
        StopAllCoroutines();
        SetVisible(false);
    }

    void OnClickTitle(GameObject go)
    {
        detailPanel.SetActive(!detailPanel.activeSelf);
    }
}
