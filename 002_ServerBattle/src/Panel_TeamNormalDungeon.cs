/*
 * Shows the open teams for the player's current team-dungeon type and lets the player create,
 * publish or unpublish a team and ask for help. On open, OnInvalidate first runs InitDungeonInfo
 * to pick the dungeon and its widgets, then sets button art and visibility from TeamManager state,
 * and rebuilds the grid with one list item per team. DoRefresh re-requests the team list every 30
 * seconds while the panel is active. Rule overlays exist for dungeon types 12 and 23, opened by
 * their buttons and closed by their masks. Closing stops the coroutine before hiding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_TeamNormalDungeon : IPanel
{
    /// <summary>
    /// Reassigned by InitDungeonInfo on every invalidate; OnClickFunc and OnOpenTowerDetail read
    /// it, so they depend on OnInvalidate having run at least once.
    /// </summary>
    private DungeonInfo dungeonInfo;

    /// <summary>
    /// Filled in OnAwake by child name; each lookup by key expects a child with that exact name
    /// under this panel.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIGrid grid;

    private GameObject detailPanel;
    private GameObject towerDetailPanel;
    private UITexture towerTexture;

    /// <summary>
    /// Func and Invite start hidden so they appear only after OnInvalidate has decided from the
    /// team state; both detail overlays also start closed.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_TeamNormalDungeon>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();

        detailPanel = transform.Find("DetailPanel").gameObject;
        towerDetailPanel = transform.Find("TowerDetailPanel").gameObject;

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnClickFunc;

        UIEventListener.Get(mSprites["WorldBoss"].gameObject).onClick = OnOpenDetail;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseDetail;

        mSprites["Func"].gameObject.SetActive(false);
        mSprites["Invite"].gameObject.SetActive(false);

        detailPanel.gameObject.SetActive(false);
        towerDetailPanel.gameObject.SetActive(false);

        towerTexture = transform.Find("TowerDetailPanel/Texture").GetComponent<UITexture>();

        mLabels["RuleTitle"].text = TEXT.LABEL("TeamBossHelpTitle");
    }

    /// <summary>
    /// The scroll view's UIPanel is kept two depth levels above this panel so the list items draw
    /// over this panel's widgets; OnOpen applies the same rule.
    /// </summary>
    protected override void OnSetDepth()
    {
        grid.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
    }

    protected override void OnOpen()
    {
        // Invalidation runs before the coroutine starts, so the list is built from current data at
        // once; the coroutine only asks for new data after 30 seconds.
        OnInvalidate();
        StartCoroutine(DoRefresh());

        UIPanel temp = this.transform.Find("ScrollView").GetComponent<UIPanel>();
        grid.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
    }

	/// <summary>
	/// Looks up the dungeon for TeamManager.NewTeamType, publishes its ID to TeamManager.dungeonID,
	/// then chooses widgets and description by DungeonType: 12 shows the boss button and boss name,
	/// 23 shows the tower-detail button, and any other type shows the entry condition with Invite
	/// enabled.
	/// </summary>
	private void InitDungeonInfo(){
		dungeonInfo = PLAYER.GetTeamDungeon(TeamManager.NewTeamType);
		TeamManager.dungeonID = dungeonInfo.ID;
        string desc = string.Empty;
        if (dungeonInfo.DungeonType == 12) {
            if (PLAYER.curTBDInfo == null) {
                // Created only when null, so later opens reuse the same TeamBossDungeon instance.
                PLAYER.curTBDInfo = new TeamBossDungeon(dungeonInfo.ID, dungeonInfo);
            }
            mLabels["WorldBoss"].text = PLAYER.curTBDInfo.BossName;
            mSprites["WorldBoss"].gameObject.SetActive(true);
            mSprites["TowerDetail"].gameObject.SetActive(false);

            mSprites["Title"].gameObject.SetActive(false);
            mSprites["Invite"].gameObject.SetActive(false);

            var data = DataProperty.DataListManager.inst.GetData("Activity", 1);
            desc = string.Format(TEXT.MESSAGE("TeamDungeonDesc"));
        } else if (dungeonInfo.DungeonType == 23) {
            mSprites["Title"].gameObject.SetActive(true);
            mSprites["TowerDetail"].gameObject.SetActive(true);
            mSprites["Invite"].gameObject.SetActive(false);
            mSprites["WorldBoss"].gameObject.SetActive(false);

            desc = TEXT.MESSAGE("TowerDungeonTip");
            // Assigning onClick replaces the previous delegate, so re-running this branch on every
            // invalidate does not stack handlers.
            UIEventListener.Get(mSprites["TowerDetail"].gameObject).onClick = OnOpenTowerDetail;
            UIEventListener.Get(mSprites["TMask"].gameObject).onClick = OnCloseTowerDetail;
        }else {
            mSprites["Title"].gameObject.SetActive(true);
            mSprites["Invite"].gameObject.SetActive(true);
            mSprites["TowerDetail"].gameObject.SetActive(false);
            mSprites["WorldBoss"].gameObject.SetActive(false);
            // The message's first placeholder receives LevelReq and its second receives
            // LeastPCCnt.
            desc = string.Format(TEXT.MESSAGE("TeamEntryCondition"), dungeonInfo.LevelReq, dungeonInfo.LeastPCCnt);
        }
		
        mLabels["Title"].text = dungeonInfo.Name;
        mLabels["Desc"].text = desc;

        // OnOpenDetail later overwrites this label with the boss help text while the detail panel
        // is shown.
        mLabels["RuleDetail"].text = TEXT.LABEL(4326);
	}

    /// <summary>
    /// Checks the clock every frame and requests only once more than 30 seconds have passed since
    /// the last request. It does not redraw the grid itself. The loop ends when this GameObject
    /// becomes inactive, and OnClickClose also stops it.
    /// </summary>
    IEnumerator DoRefresh(){
        var lastTime = Time.time;
        while (gameObject.activeSelf) {
            if (Time.time - lastTime > 30) {
                TeamManager.GetTeamTypeList(TeamManager.NewTeamType);
                lastTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }
    }

	private void ClearGrid(){
        // DestroyImmediate removes the child at once, so childCount falls on each pass; a deferred
        // Destroy would leave the count unchanged until frame end and this loop would never exit.
        while (grid.transform.childCount > 0)
            DestroyImmediate (grid.transform.GetChild (0).gameObject);
	}

    protected override void OnInvalidate()
    {
		InitDungeonInfo ();
		// The pair of sprite names chosen here tracks the same condition that OnClickFunc uses to
		// decide between unpublishing and publishing.
		if (TeamManager.IsPublished && TeamManager.SameDungeon) {
			mSprites ["Func1"].spriteName = "tcld";
			mSprites ["Func"].spriteName = "greenBtn";
		} else {
			mSprites ["Func1"].spriteName = "cjdw";
			mSprites ["Func"].spriteName = "yelBtn";
		}

        // No team shows Func so the player can create one; a captain sees Func and possibly
        // Invite; any other team member sees neither button.
        if (TeamManager.myTeam == null) {
            mSprites["Func"].gameObject.SetActive(true);
            mSprites["Invite"].gameObject.SetActive(false);
        } else if (TeamManager.myTeam != null && TeamManager.IsCaptain)   {
			mSprites ["Func"].gameObject.SetActive (true);
            // For a captain, types 12 and 14 never show Invite; other types show it only while the
            // team is published for this same dungeon.
            if (dungeonInfo.DungeonType == 12 || dungeonInfo.DungeonType == 14) {
                mSprites["Invite"].gameObject.SetActive(false);
            } else {
                mSprites["Invite"].gameObject.SetActive(TeamManager.IsPublished && TeamManager.SameDungeon);
            }
			UIEventListener.Get (mSprites ["Invite"].gameObject).onClick = OnInviteClick;
		} else {
			mSprites ["Func"].gameObject.SetActive (false);
			mSprites ["Invite"].gameObject.SetActive (false);
		}

        ClearGrid();

        // Each item receives the dungeon type and its currency types. Types 12 and 23 set only
        // cType1, type 18 sets neither, and an unlisted type leaves the item's fields at their
        // defaults.
        foreach (Team team in TeamManager.teamList) {
            ListItem_DungeonTeam item = UI.CreateListItem<ListItem_DungeonTeam>(grid.transform);

            switch (dungeonInfo.DungeonType) {
                case 9:
                    item.teamType = 9;
                    item.cType1 = CurrenciesType.TeamNormalDungeonCount_1;
                    item.cType2 = CurrenciesType.TeamNormalDungeonBuyFreq_1;
                    break;
                case 10:
                    item.teamType = 10;
                    item.cType1 = CurrenciesType.TeamNormalDungeonCount_2;
                    item.cType2 = CurrenciesType.TeamNormalDungeonBuyFreq_2;
                    break;
                case 11:
                    item.teamType = 11;
                    item.cType1 = CurrenciesType.TeamNormalDungeonCount_3;
                    item.cType2 = CurrenciesType.TeamNormalDungeonBuyFreq_3;
                    break;
				case 14:
					item.teamType = 14;
					// Called once per team inside the loop, so with an empty team list the timer
					// is not refreshed here.
					Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamGuard);
					item.cType1 = CurrenciesType.TeamGuardDungeonCount;
					item.cType2 = CurrenciesType.TeamGuardDungeonBuyFreq;
					break;
                case 12:
                    item.teamType = 12;
                    Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BOSSTEAM);
                    item.cType1 = CurrenciesType.TeamBossDungeonCount;
                    break;
                case 18:
                    item.teamType = 18;
                    break;
                case 23:
                    item.teamType = 23;
                    item.cType1 = CurrenciesType.TowerDungeonCount;
                    break;
            }
            item.Init(team, dungeonInfo.SceneID);
        }

        grid.Reposition();
        // The empty-list hint is hidden through alpha rather than deactivated: alpha 0 when at
        // least one team exists, 1 otherwise.
        if (TeamManager.teamList.Count > 0) {
            mSprites["noTeam"].alpha = 0;
        } else {
            mSprites["noTeam"].alpha = 1;
        }
    }

    private void OnInviteClick(GameObject go) {
        // When GameManager refuses invites, only a floating message is shown and no help request
        // is sent.
        if (!Singleton<GameManager>.inst.CanInvite) {
            UI.FloatingBox(TEXT.MESSAGE("TeamInviteLimit"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        } else {
            YunvaIM.TextMsgData textMsgData = new YunvaIM.TextMsgData(); 
            TeamManager.NeedHelp();
        }
    }

    private void OnOpenDetail(GameObject go) {
        mLabels["DetailTitle"].text = TEXT.LABEL("TeamBossHelpTitle");
        mLabels["RuleDetail"].text = TEXT.LABEL("TeamBossHelpDetail");
        detailPanel.gameObject.SetActive(true);
    }

    private void OnCloseDetail(GameObject go) {
        detailPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// The rule text comes from the current dungeon's Instruction, so it reflects whichever dungeon
    /// the last invalidate loaded.
    /// </summary>
    private void OnOpenTowerDetail(GameObject go) {
        towerDetailPanel.gameObject.SetActive(true);
        mLabels["TowerRuleTitle"].text = TEXT.LABEL("TowerDungeonTitle");
        mLabels["TowerRuleDetail"].text = dungeonInfo.Instruction;
    }

    private void OnCloseTowerDetail(GameObject go) {
        towerDetailPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Three states: with no team it creates one for NewTeamType and the dungeon's scene; a
    /// published team is unpublished; an unpublished team is published.
    /// </summary>
    private void OnClickFunc(GameObject go)
	{
		if (TeamManager.myTeam == null) {
			TeamManager.CreateTeam(TeamManager.NewTeamType, dungeonInfo.SceneID);
		} else if (TeamManager.IsPublished) {
			TeamManager.UnpublishTeam ();
		} else {
			TeamManager.PublishTeam();
		}
	}

    private void OnClickClose(GameObject go)
    {
        // Stops DoRefresh explicitly before hiding.
        StopAllCoroutines();
        SetVisible(false, false, false);
    }

}
