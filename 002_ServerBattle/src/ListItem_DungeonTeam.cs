/*
 * Shows one team in a dungeon team list, with up to four member slots and the buttons that fit the
 * local player. Init fills the slots from team.memberList and binds the Entry button. For teamType
 * 12, Entry goes through the team boss checks and a server reply handler. For other types it goes
 * through OnClickEntry, which checks the entry count held in currency cType1 and may offer more
 * entries for diamonds through a chain of message boxes priced by cType2. Awake must run first
 * because it caches the lookups and the grid and binds Join and Leave.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

public class ListItem_DungeonTeam : MonoBehaviour {

	Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Transform grid;
	/// <summary>
	/// teamType, cType1 and cType2 are read but never assigned in this class. They select the entry
	/// flow and decide which currencies count entries and purchases.
	/// </summary>
	public int teamType;
	public int sceneID;
	public CurrenciesType cType1;
	public CurrenciesType cType2;
	/// <summary>
	/// The team shown by this row. OnClickJoin asks to join it by teamID.
	/// </summary>
	Team team;
	
	/// <summary>
	/// Pairs grid children with team members by position, so child 0 shows memberList[0], and so
	/// on. The buttons depend on whether this is the local player's team: members get Leave, only
	/// the captain gets Entry, and everyone else gets Join.
	/// </summary>
	public void Init(Team team, int sceneID) 
    {
		this.team = team;
		this.sceneID = sceneID;
		int count = 0;
		UILabel label;
		foreach(Transform tf in grid)
		{
			if(TeamManager.myTeam == team)
			{
				mSprites["Entry"].gameObject.SetActive(TeamManager.IsCaptain);
				mSprites["Leave"].gameObject.SetActive(true);
				mSprites["Join"].gameObject.SetActive(false);
			}
			else
			{
				mSprites["Join"].gameObject.SetActive(true);
				mSprites["Entry"].gameObject.SetActive(false);
				mSprites["Leave"].gameObject.SetActive(false);
			}
			
			label = tf.Find ("Name").GetComponent<UILabel> ();
			label.text = team.memberList [count].name;

			label = tf.Find ("Job").GetComponent<UILabel> ();
			label.text = team.memberList [count].JobName;
			
			label = tf.Find ("Level").GetComponent<UILabel> ();
			label.text = "Lv." + team.memberList [count].level;

			UITexture icon = tf.Find("Texture").GetComponent<UITexture>();
			UISprite bgIcon = tf.Find("bg/Sprite").GetComponent<UISprite>();
			bgIcon.spriteName = "title_bg";
		    string faceUrl = DataListManager.inst.GetData("Job", team.memberList [count].job).GetString("face_Icon");
			Singleton<ChangeIconManager>.inst.UpdateFaceIcon(icon, team.memberList [count].faceUrl, faceUrl);
			++count;
			
			// Stops once every member has a slot, which leaves count at the first empty slot
			// index. With three members, count ends at 3.
			if (count == team.memberList.Count)
			{
				break;
			}
		}
		// Clears slots count through 3 and gives them the title_bg1 background. GetChild(j) up to
		// 3 requires grid to have at least four children.
		for (int j = count;j < 4;++j)
		{
			label = grid.GetChild(j).Find ("Name").GetComponent<UILabel> ();
			label.text = string.Empty;
			label = grid.GetChild(j).Find ("Job").GetComponent<UILabel> ();
			label.text = string.Empty;
			
			label = grid.GetChild(j).Find ("Level").GetComponent<UILabel> ();
			label.text = string.Empty;
			
			UITexture icon = grid.GetChild(j).Find("Texture").GetComponent<UITexture>();
			UISprite bgIcon = grid.GetChild(j).Find("bg/Sprite").GetComponent<UISprite>();
			bgIcon.spriteName = "title_bg1";
		}
		
		// Type 12 routes Entry to the team boss flow. This handler is reassigned on every Init.
		if(teamType == 12)
		{
			UIEventListener.Get (mSprites ["Entry"].gameObject).onClick = OnEnterBoss;
		}
		else
		{
			UIEventListener.Get (mSprites ["Entry"].gameObject).onClick = OnClickEntry;
		}
    }

    /// <summary>
    /// Join and Leave are bound once here. Entry is bound in Init because its handler depends on
    /// teamType.
    /// </summary>
    void Awake()
    {
		mLabels = UI.GetUIElement<UILabel> (transform);
		mSprites = UI.GetUIElement<UISprite> (transform);
		grid = transform.Find ("grid");

		UIEventListener.Get (mSprites ["Leave"].gameObject).onClick = OnClickLeave;
		UIEventListener.Get (mSprites ["Join"].gameObject).onClick = OnClickJoin;
    }

	/// <summary>
	/// Runs these client-side checks in order: in a team, own level at least MinLevelReq, member
	/// count, captain, and a current camp. The first failure shows a message and stops before the
	/// request is sent.
	/// </summary>
	void OnEnterBoss(GameObject go)
	{
		string content = string.Empty;
		if(!TeamManager.InTeam)
		{
			UI.FloatingBox (TEXT.MESSAGE ("Team_FAIL_NO_TEAM"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			return;
		}
		if(PLAYER.CurrentActorInfo.level < PLAYER.curTBDInfo.MinLevelReq)
		{
			content = string.Format(TEXT.MESSAGE("TeamMemberLvInvalid"),"您");
			UI.FloatingBox (content, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			return;
		}
		// Blocks when GetMemberCnt() + 1 is below MemberCntLimit. With a limit of 4, a count of 2
		// blocks (3 < 4) and a count of 3 passes.
		if(TeamManager.InTeam && TeamManager.myTeam.GetMemberCnt() + 1 <PLAYER.curTBDInfo.MemberCntLimit)
		{
			content = string.Format(TEXT.MESSAGE("TeamMemberCntInvalid"),PLAYER.curTBDInfo.MemberCntLimit);
			UI.FloatingBox (content, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			return;
		}
		if(!TeamManager.IsCaptain)
		{
			UI.FloatingBox (TEXT.MESSAGE ("TeamNotCaptain"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			return;
		}
		if(CampManager.CurCamp == null)
		{
			UI.FloatingBox (TEXT.MESSAGE ("NoCamp"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			return ;
		}
		PLAYER.EnterTeamBossDungeon(OnEnter);
	}
	/// <summary>
	/// Handles the reply to the team boss entry request. Only the listed result values show a
	/// message, and any other value shows nothing here. Several messages name the member given by
	/// msg.memberUid.
	/// </summary>
	void OnEnter(PKS_ZC_ENTER_TEAM_BOSS_DUNGEON msg)
	{
		if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.SELF_LEVEL_INVALID)
		{
			string temp = TeamManager.myTeam.GetMemberName(msg.memberUid);
			string tempSTr = string.Format(TEXT.MESSAGE("TeamMemberLvInvalid"),temp);
			UI.FloatingBox(tempSTr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.OFFLINE)
		{
			string temp = TeamManager.myTeam.GetMemberName(msg.memberUid);
			string tempSTr = string.Format(TEXT.MESSAGE("TeamBossOffLine"),temp);
			UI.FloatingBox(tempSTr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.ACTIVE_FREQ_NOT_ENOUGH)
		{
			UI.FloatingBox(TEXT.MESSAGE("TeamMemberCntInvalid"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.REACH_MAX_MEMBER)
		{
			UI.FloatingBox(TEXT.MESSAGE("TeamBossFull"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.BOSS_CLOSE)
		{
			UI.FloatingBox(TEXT.MESSAGE("TeamBossClose"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.NOT_HAVE_CAMP)
		{
			UI.FloatingBox(TEXT.MESSAGE("NoCamp"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.ALREADY_HAVE_RECORDE) 
		{
			string temp = TeamManager.myTeam.GetMemberName(msg.memberUid);
			string tempSTr = string.Format(TEXT.MESSAGE("TeamBossAlreadyRecord"), temp);
			UI.FloatingBox(tempSTr, 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		else if(msg.result == (int)PKS_ZC_ENTER_TEAM_BOSS_DUNGEON.EnterTeamBossDungeonResult.NOT_SAME_CAMP) 
		{
			UI.FloatingBox(TEXT.MESSAGE("TeamBossNotSameCamp"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
	}

	/// <summary>
	/// Types 14 and 18 request entry straight away, with no count check. Other types first refresh
	/// the team, purchase and tower timers, then read the remaining entries in cType1.
	/// </summary>
	void OnClickEntry(GameObject go)
	{
		if(teamType == 14 || teamType == 18)
		{
			NET.GAME_REQ.Request_EnterDungeon(TeamManager.dungeonID,PLAYER.CurrentActor.Info.uid);
			UI.Wait();
			return;
		}
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TowerCount);
		// With no entries left, there are three paths. Type 23 asks for confirmation and enters
		// anyway. A VIP data value above zero for cType1 opens the purchase flow. Otherwise a pay
		// prompt is shown.
		if(PLAYER.Currrencise[cType1] <= 0)
		{
			if(teamType == 23)
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("TowerTeamCntIsZero"),MsgBoxCallback2,"UI");
				return;
			}
			if(PLAYER.CurrentActorInfo.VIPData.GetInt(cType1.ToString()) > 0)
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("TeamCntNotEnough"),MsgBoxCallback,"UI");
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"),"MESSAGE_YES","MESSAGE_NO",UI.PayBoxCallBack);
			}
		}
		else
		{
			NET.GAME_REQ.Request_EnterDungeon(TeamManager.dungeonID,PLAYER.CurrentActor.Info.uid);
			UI.Wait();
		}
	}

	/// <summary>
	/// Confirmation for type 23. Yes sends the entry request and shows the wait indicator, and No
	/// does nothing.
	/// </summary>
	void MsgBoxCallback2(bool isYes)
	{
		if(isYes)
		{
			NET.GAME_REQ.Request_EnterDungeon(TeamManager.dungeonID,PLAYER.CurrentActor.Info.uid);
			UI.Wait();
		}
	}

	/// <summary>
	/// Answer to the purchase offer. No still sends the entry request. Yes prices the next
	/// purchase, then asks for confirmation if diamonds suffice or offers to buy diamonds if not.
	/// </summary>
	void MsgBoxCallback(bool isYes)
	{
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);
		if(isYes)
		{
			// The next purchase index is purchases so far plus one, clamped between 1 and the VIP
			// limit for cType2. With 2 bought and a limit of 5 it is 3; with 5 bought it stays 5.
			// It selects the DungeonCost row.
			int num = Mathf.Clamp(PLAYER.Currrencise[cType2] + 1,1,PLAYER.CurrentActorInfo.VIPData.GetInt(cType2.ToString())); 
			DataProperty.Data info = DataListManager.inst.GetData("DungeonCost",num);
			string tempType = string.Empty;
            // Picks the DungeonCost column for the three team normal purchase types. Other values
            // leave the column name empty.
            switch (cType2)
            {
                case CurrenciesType.TeamNormalDungeonBuyFreq_1:
                    tempType = "TeamNormal_1";
                    break;
                case CurrenciesType.TeamNormalDungeonBuyFreq_2:
                    tempType = "TeamNormal_2";
                    break;
                case CurrenciesType.TeamNormalDungeonBuyFreq_3:
                    tempType = "TeamNormal_3";
                    break;

            }
			int BuyDiamon = info.GetInt(tempType);
			if(PLAYER.Currrencise[CurrenciesType.Diamond] >= BuyDiamon)
			{
				// num - 1 is the purchase count before this one, shown next to the diamond price.
				string content = string.Format(TEXT.MESSAGE("TeamCntBuy"),BuyDiamon,num - 1);
				UI.MessageBoxInfo1(content,"MESSAGE_YES","MESSAGE_NO" , false,"UI" , MsgBoxCallback1);
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"),"MESSAGE_PAY","MESSAGE_NO",UI.PayBoxCallBack,SOUND_PATH.BuyFaild);
			}
		}
		else
		{
			NET.GAME_REQ.Request_EnterDungeon(TeamManager.dungeonID,PLAYER.CurrentActor.Info.uid);
			UI.Wait();
		}
	}

	/// <summary>
	/// Final purchase confirmation. If purchases already reach the VIP limit for cType2, a VIP
	/// prompt is shown; otherwise the purchase is requested for this teamType.
	/// </summary>
	void MsgBoxCallback1(bool isYes)
	{
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);
		if(isYes)
		{
			if(PLAYER.Currrencise[cType2] >= PLAYER.CurrentActorInfo.VIPData.GetInt(cType2.ToString()))
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("TeamVIPLevel"), UI.PayBoxCallBack, "UI");
			}
			else
			{
				NET.GAME_REQ.Request_BuyTeamDungeonCnt(teamType);
			}
		}
	}
	

    void OnClickJoin(GameObject go)
    {
		TeamManager.AskJoinTeam (team.teamID, 0, false, sceneID);
    }
	
	/// <summary>
	/// Quits the local player's team through TeamManager. The Leave button is shown only on the row
	/// of the player's own team.
	/// </summary>
	void OnClickLeave(GameObject go)
	{
		Debug.Log ("退出队伍");
		TeamManager.QuitTeam ();
	}
}
