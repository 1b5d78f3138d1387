/*
 * Shows a dungeon stage's entry popup and sends the player's enter, raid (wipe) and purchase
 * requests to the game server. OnInvalidate reloads the DungeonInfo for ID, then fills the labels,
 * stars, monster and reward grids, the raid-ticket count and the reset button from it. The click
 * handlers run a fixed chain of checks before each request and switch to purchase or clear-package
 * prompts when one fails. A "keep going" answer on the package prompt resumes the action through a
 * method name kept in msgBoxCallback. Closing destroys both grid lists so the next open rebuilds
 * them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;

using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using Share;


public class Panel_DungeonEntry : IPanel
{
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	UIScrollView mMonsterRoot;
	Transform mMonsterGrid;
	UIScrollView mRewardRoot;
	Transform mRewardGrid;
	Transform mRestBtn;
	Transform mWipeTip;

	/// <summary>
	/// Dungeon id that UpdateDungeonInfo looks up; set it before the panel is invalidated.
	/// </summary>
	public int ID = 0;
	DungeonInfo mInfo = null;
	/// <summary>
	/// Filled by GetStaminaRelation: purchases left today, the price after the first colon of the
	/// fee string, and the amount per purchase.
	/// </summary>
	int mBuyStaminaTime = 0;
	int mBuyStaminaDiamond = 0;
	int mBuyStamina = 0;
	/// <summary>
	/// Filled by GetEnterTimeRelation just before OnRestClick shows the reset price.
	/// </summary>
	int mBuyResetDiamond = 0;
	/// <summary>
	/// Sum of raid tickets counted by UpdateWipeTicket; CheckWipeTicket and CheckRaidsGuide compare
	/// against it.
	/// </summary>
	int mTicketCnt = 0;
	/// <summary>
	/// Set by OnOpen and cleared by OnCloseClick; DoOpen waits on it.
	/// </summary>
	bool isOpened = false;
	/// <summary>
	/// Pending stamina exchange; args[2] is shown as the diamond price and args[3] as the stamina
	/// bought, and MessageBoxCallback completes it.
	/// </summary>
	Ask<PKS_ZC_EXCHANGERESULTLIST> ask;
	/// <summary>
	/// Number of runs in a multi-raid, set in OnWipeClick and read later by WipeTen, also when
	/// WipeTen runs through the package prompt.
	/// </summary>
	int wipeTime = 0;
	/// <summary>
	/// Entries look like "id_x,y"; GetIconPos parses them for monster icons.
	/// </summary>
	public List<string> iconPos = new List<string>();
	List<GameObject> mRadisEff = new List<GameObject>();
	/// <summary>
	/// Name of the method that ClearPackCallback starts through Invoke, so it must match WipeOne,
	/// WipeTen or Entry exactly.
	/// </summary>
	string msgBoxCallback = string.Empty;

	/// <summary>
	/// Base position of the rest-count label, so the left shift in UpdateRestBtn always starts from
	/// the same point.
	/// </summary>
	Vector3 mRestSaved = Vector3.zero;

	public DungeonInfo Info { get { return mInfo; } }

	public void OpenForPet()
	{
		StartCoroutine(DoOpen());
	}
	/// <summary>
	/// Stacks the two scroll-view panels above this panel, reward list on top, so their clipped
	/// contents are drawn over the popup.
	/// </summary>
	protected override void OnSetDepth()
	{
		mMonsterRoot.transform.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
		mRewardRoot.transform.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 3;
		
	}

	/// <summary>
	/// Waits until OnOpen has run, then plays the entry animation and fixes depths 40, 41 and 42
	/// for the panel and its two lists.
	/// </summary>
	IEnumerator DoOpen()
	{
		while (!isOpened)
			yield return new WaitForEndOfFrame();
		
		Animator animator = transform.GetComponent<Animator>();
		animator.enabled = true;
		animator.CrossFade("DungeonEntry1", Time.deltaTime);
		GetComponent<UIPanel>().depth = 40;
		
		mMonsterRoot.GetComponent<UIPanel>().depth = 41;
		mRewardRoot.GetComponent<UIPanel>().depth = 42;
		transform.localPosition = Vector3.forward * -400f;
	}
	
	/// <summary>
	/// Collects the labels and sprites by name and wires each button. Both wipe buttons share one
	/// handler, which tells them apart by GameObject name.
	/// </summary>
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_DungeonEntry>(this);
		mLabels = UI.GetUIElement<UILabel>(this.transform);
		mSprites = UI.GetUIElement<UISprite>(this.transform);
		UIEventListener.Get(mSprites["Mask"].gameObject).onClick += OnCloseClick;
		UIEventListener.Get(mSprites["WipeOne"].gameObject).onClick += OnWipeClick;
		UIEventListener.Get(mSprites["WipeThree"].gameObject).onClick += OnWipeClick;
		UIEventListener.Get(mSprites["Entry"].gameObject).onClick += OnEntryClick;
		UIEventListener.Get(mSprites["Rest"].gameObject).onClick += OnRestClick;
		UIEventListener.Get(mSprites["Rule"].gameObject).onClick += OnInstructionClick;
		UIEventListener.Get(mSprites["Tickets"].gameObject).onClick += OnTicketsClick;
		mMonsterRoot = this.transform.FindChild("Monster").FindChild("MonsterRoot").GetComponent<UIScrollView>();
		mMonsterGrid = mMonsterRoot.GetComponent<Transform>().FindChild("MonsterGridRoot");
		mRewardRoot = this.transform.FindChild("Reward").FindChild("RewardRoot").GetComponent<UIScrollView>();
		mRewardGrid = mRewardRoot.GetComponent<Transform>().FindChild("RewardGridRoot");
		mRestBtn = mSprites["Rest"].transform.parent;
		
		SetShowPosition(new Vector2(0f, 0f));

		mRestSaved = mLabels["RestTimeVal"].transform.localPosition;
		mWipeTip = this.transform.FindChild("WipeTip");
		mWipeTip.gameObject.SetActive(false);
	}

	protected override void OnOpen()
	{
		SOUND.PlaySound("Sound/system/skill_window_close");
		isOpened = true;
	}

	/// <summary>
	/// Stamina purchase answer: pays through the pending exchange when ask.CanBeTrue allows it,
	/// otherwise offers to buy diamonds.
	/// </summary>
	void MessageBoxCallback(bool isYes)
	{
		if (isYes)
		{
			if (ask.CanBeTrue)
			{
				UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
				ask.callback(isYes, null);
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
			}
		}
	}
	#region Wipe Button
	/// <summary>
	/// The checks run in a fixed order: three stars, entries left, tickets, stamina, then package
	/// space. The first failure shows its prompt and returns before any request.
	/// </summary>
	void OnWipeClick(GameObject go)
	{
		if (!CheckStarMeet())
		{
			UI.FloatingBox(TEXT.MESSAGE("NotWipeOut"), GetComponent<UIPanel>().depth + 5);
			return;
		}
		if (mInfo.RestEnterCnt <= 0)
		{
			UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_DUNGEONENTEREDTIME"), GetComponent<UIPanel>().depth + 5);
			return;
		}

		if (go.name == "Sprite_WipeOne")
		{
			if (!CheckWipeTicket(1))
			{
				// Out of tickets: opens the ticket source while the VIP row still allows claims,
				// e.g. limit 3 with 1 used leaves 2, otherwise a pay prompt.
				DataProperty.Data vipData = DataListManager.inst.GetData("VIP", VIPManager.Inst.VIPLevel);
				int amount = vipData.GetInt("WipeoutObtainFreq") - PLAYER.Currrencise[CurrenciesType.WipeoutObtainFreq];
				Debug.Log(vipData.GetInt("WipeoutObtainFreq"));
				Debug.Log(PLAYER.Currrencise[CurrenciesType.WipeoutObtainFreq]);
				if (amount > 0)
				{
					ActivityManager.OpenWipeoutObtain(GetComponent<UIPanel>().depth + 6);
					SetVisible(false, false, false);
				}
				else
				{
					UI.MessageBox_YesNo(TEXT.MESSAGE("WLNOTENOUGHTICKET"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack);
					SetMsgBoxDepth("Panel_MessageBox(Clone)");
				}
				return;
			}

			if (!PLAYER.CheckStamina(mInfo.PowerCost))
			{
				// Short on stamina: the purchase box appears only while VIP purchases remain; with
				// none left the click simply returns.
				GetStaminaRelation();
				ask = Exchanger.Exchange(CurrenciesType.Physical);
				int amount = PLAYER.CurrentActor.Info.VIPData.GetInt("PhysicalBuyFreq") - PLAYER.CurrentActor.Info.currencies[CurrenciesType.PhysicalBuyFreq];
				int purchasePhysical = (int)ask.args[3];
				int needDiamond = (int)ask.args[2];
				if (amount > 0)
				{
					UI.MessageBoxInfo(MESSAGE_BUYTYPE.DIAMOND, MESSAGE_TARGETTYPE.STAMINA, needDiamond, purchasePhysical, amount, MessageBoxCallback);
					SetMsgBoxDepth("Panel_MessageBoxInfo(Clone)");
				}
				return;
			}
			if (!PLAYER.CheckPackageVolume(mInfo.Reward.Count))
			{
				msgBoxCallback = "WipeOne";
				UI.MessageBox_YesNo(TEXT.MESSAGE("PackFullDungeon"), "ClearPack", "wipeConfirm", ClearPackCallback);
				return;
			}
			WipeOne();
		}
		if (go.name == "Sprite_WipeThree")
		{
			bool isWonderLand = mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.WONDERLAND;
			// Wonderland always raids 10 times; other types use every entry left, e.g. 3 entries
			// at PowerCost 6 need 3 tickets and 18 stamina.
			wipeTime = isWonderLand ? 10 : mInfo.RestEnterCnt;
			if (!CheckWipeTicket(wipeTime))
			{
				DataProperty.Data vipData = DataListManager.inst.GetData("VIP", VIPManager.Inst.VIPLevel);
				int amount = vipData.GetInt("WipeoutObtainFreq") - PLAYER.Currrencise[CurrenciesType.WipeoutObtainFreq];
				if (amount > 0)
				{
					ActivityManager.OpenWipeoutObtain(GetComponent<UIPanel>().depth + 6);
					SetVisible(false, false, false);
				}
				else
				{
					UI.MessageBox_YesNo(TEXT.MESSAGE("WLNOTENOUGHTICKET"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack);
					SetMsgBoxDepth("Panel_MessageBox(Clone)");
				}
				return;
			}
			if (!PLAYER.CheckStamina(mInfo.PowerCost * wipeTime))
			{
				GetStaminaRelation();
				ask = Exchanger.Exchange(CurrenciesType.Physical);
				int amount = PLAYER.CurrentActor.Info.VIPData.GetInt("PhysicalBuyFreq") - PLAYER.CurrentActor.Info.currencies[CurrenciesType.PhysicalBuyFreq];
				int purchasePhysical = (int)ask.args[3];
				int needDiamond = (int)ask.args[2];
				if (amount > 0)
				{
					UI.MessageBoxInfo(MESSAGE_BUYTYPE.DIAMOND, MESSAGE_TARGETTYPE.STAMINA, needDiamond, purchasePhysical, amount, MessageBoxCallback);
					SetMsgBoxDepth("Panel_MessageBoxInfo(Clone)");
				}
				return;
			}
			if (!PLAYER.CheckPackageVolume(mInfo.Reward.Count))
			{
				msgBoxCallback = "WipeTen";
				UI.MessageBox_YesNo(TEXT.MESSAGE("PackFullDungeon"), "ClearPack", "wipeConfirm", ClearPackCallback);
				return;
			}
			WipeTen();
		}
		// Reached only when no check returned early, and it ends the raid guide.
		CheckRaidsGuideDone();
	}

	/// <summary>
	/// Asks the server for a single raid and records the run count on PLAYER.
	/// </summary>
	void WipeOne()
	{
		NET.GAME_REQ.Request_DungeonRaids(mInfo.ID, 1);
		PLAYER.SendWipeTime = 1;
		SOUND.PlaySound("Sound/system/button_click_big_2");
	}

	void WipeTen()
	{
		NET.GAME_REQ.Request_DungeonRaids(mInfo.ID, wipeTime);
		PLAYER.SendWipeTime = mInfo.RestEnterCnt;
		SOUND.PlaySound("Sound/system/button_click_big_2");
	}
	#endregion

	public void SetMsgBoxDepth(string panelName)
	{
		StartCoroutine(DoSetMsgBoxDepth(panelName));
	}

	/// <summary>
	/// Polls each frame until the named clone exists under "UI Root", then puts it 5 depth levels
	/// above this panel. It keeps waiting for as long as the object is missing.
	/// </summary>
	IEnumerator DoSetMsgBoxDepth(string panelName)
	{
		GameObject msgGO = GameObject.Find("UI Root/" + panelName);
		while (!msgGO)
		{
			msgGO = GameObject.Find("UI Root/" + panelName);
			yield return new WaitForEndOfFrame();
		}
		msgGO.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 5;
	}

	#region Instruction Button
	/// <summary>
	/// Hands the current DungeonInfo to the detail panel and shows it 5 levels above this one.
	/// </summary>
	void OnInstructionClick(GameObject go)
	{
		Panel_DungeonDetailInfo panel = UI.GetPanel<Panel_DungeonDetailInfo>();
		panel.Info = this.mInfo;
		panel.SetVisible(true, false, false);
		panel.Invalidate();
		panel.SetDepth(GetComponent<UIPanel>().depth + 5);
	}
	#endregion

	#region Tickets Button
	/// <summary>
	/// Shows item info for a fixed Card data row, placed 0.52 world units to the left of this
	/// panel.
	/// </summary>
	void OnTicketsClick(GameObject go)
	{
		Panel_DungeonItemInfo panel = UI.GetPanel<Panel_DungeonItemInfo>();
		var item = DataListManager.inst.GetData("Card", 50004);
		panel.DataInfo = item;
		panel.Type = ListItem_DungeonItem.ItemType.ITEM;
		panel.Atlas = string.Empty;
		panel.isBoss = false;
		panel.isPiece = false;
		UIPanel uip = NGUITools.FindInParents<UIPanel>(this.gameObject);
		panel.SetDepth(uip.depth + 2);
		panel.Init();
		panel.SetVisible(true, false, false);
		panel.SetPos(this.transform.position + -Vector3.right * 0.52f);
	}
	#endregion

	/// <summary>
	/// While the player is in a team, the only action is a prompt to quit; entry is not retried
	/// afterwards. A full package asks first, and "EnterDungeon" continues through Entry.
	/// </summary>
	void OnEntryClick(GameObject go)
	{
		if (TeamManager.InTeam)
		{
			UI.MessageBox_YesNo(TEXT.MESSAGE("QuitTeamMsgBox"), MsgBoxCallback, "UI");
			return;
		}

		int rewardTotalNum = 0;
		rewardTotalNum = mInfo.Reward.Count;
		if (PLAYER.CheckPackageVolume(rewardTotalNum))
		{
			Entry();
		}
		else
		{
			msgBoxCallback = "Entry";
			UI.MessageBox_YesNo(TEXT.MESSAGE("PackFullDungeon"), "ClearPack", "EnterDungeon", ClearPackCallback);
		}
	}

	void MsgBoxCallback(bool isYes)
	{
		if (isYes)
		{
			TeamManager.QuitTeam();
		}
	}

	/// <summary>
	/// Yes opens the package panel and hides this popup; no runs the stored action right away.
	/// </summary>
	void ClearPackCallback(bool isYes)
	{
		if (isYes)
		{
			Panel_PackageNew panel_pkg = UI.GetPanel<Panel_PackageNew>();
			panel_pkg.SetVisible(true, false, false);
			panel_pkg.SetDepth(GetComponent<UIPanel>().depth + 1);
			SetVisible(false, false, false);
		}
		else
		{
			Invoke(msgBoxCallback, 0.0f);
		}
	}

	/// <summary>
	/// Checks the entry count again because the package prompt can lead here. It turns auto-hunt
	/// off before sending the enter request, then closes the popup.
	/// </summary>
	void Entry()
	{
		if (mInfo.RestEnterCnt <= 0)
		{
			UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_DUNGEONENTEREDTIME"), GetComponent<UIPanel>().depth + 3);
			return;
		}
		if (PLAYER.auto_hunt) {
			UI.GetPanel<Panel_PlayerInfoSimple>().SetAutoHuntWork(false);
		}

		NET.GAME_REQ.Request_EnterDungeon(ID, PLAYER.CurrentActor.Info.uid, PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon);
		SOUND.PlaySound("Sound/system/Turn");
		OnCloseClick(transform.gameObject);
	}

	#region Rest Button
	/// <summary>
	/// Looks up the fee key for the next purchase, e.g. VIP limit 5 with 2 used gives 3 left and
	/// key "StaminaFreqFee4", and parses the integer after the first colon.
	/// </summary>
	void GetStaminaRelation()
	{
		mBuyStaminaTime = PLAYER.CurrentActor.Info.VIPData.GetInt("PhysicalBuyFreq") - PLAYER.Currrencise[CurrenciesType.PhysicalBuyFreq];
		DataProperty.Data playInstance = DataListManager.inst.GetData("DungeonConfig", 1);
		string refeshPice = playInstance.GetString("StaminaFreqFee" + (mBuyStaminaTime + 1));
		string[] diamond = refeshPice.Split(':');
		mBuyStaminaDiamond = int.Parse(diamond[1]);
		mBuyStamina = playInstance.GetInt("BuyStamina");
	}
	/// <summary>
	/// Index = VIP OutstandingBuyFreq - BuyRestTime + 1, e.g. limit 3 with 3 left gives
	/// "EliteFreqFee1". When that key is empty the previous index is used.
	/// </summary>
	void GetEnterTimeRelation()
	{
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_ELITEBUY);
		DataProperty.Data playInstance = DataListManager.inst.GetData("DungeonConfig", 1);
		DataProperty.Data data = DataListManager.inst.GetData("VIP", VIPManager.Inst.VIPLevel);
		int refeshTimes = data.GetInt("OutstandingBuyFreq") - mInfo.BuyRestTime + 1;
		string quest = playInstance.GetString("EliteFreqFee" + refeshTimes);
		if (quest == null || quest == string.Empty)
		{
			refeshTimes--;
		}
		string refeshPice = playInstance.GetString("EliteFreqFee" + refeshTimes);
		string[] diamond = refeshPice.Split(':');
		mBuyResetDiamond = int.Parse(diamond[1]);
	}
	/// <summary>
	/// Sends the stamina request only while GetStaminaRelation counted purchases left, so that
	/// method must run first.
	/// </summary>
	void BuyStaminaMessageCallBack(bool isYes)
	{
		if (isYes)
		{
			if (mBuyStaminaTime > 0)
			{
				NET.GAME_REQ.Request_DungeonStamina(ID);
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack);
				return;
			}
		}
	}
	void BuyResetTimeMessageCallBack(bool isYes)
	{
		if (isYes)
		{
			NET.GAME_REQ.Request_DungeonResetEnterNum(ID);
		}
		else return;
	}

	void CheckTicketCallBack(bool isYes)
	{
		if (isYes)
		{
		}
		else return;
	}

	/// <summary>
	/// With resets left, shows the price from GetEnterTimeRelation; with none left, shows the VIP
	/// pay prompt.
	/// </summary>
	void OnRestClick(GameObject go)
	{
		GetEnterTimeRelation();
		if (mInfo.BuyRestTime > 0)
			UI.MessageBoxInfo(MESSAGE_BUYTYPE.DIAMOND, MESSAGE_TARGETTYPE.ENTERTIMES, mBuyResetDiamond, 0, mInfo.BuyRestTime, BuyResetTimeMessageCallBack);

		else UI.MessageBox_YesNo(TEXT.LABEL("VIPText"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
	}
	#endregion

	/// <summary>
	/// Clearing both grids is what lets UpdateMonsterList and UpdateRewardList rebuild next time.
	/// Resetting isOpened makes the next DoOpen wait for OnOpen again.
	/// </summary>
	void OnCloseClick(GameObject go)
	{
		ClearScrollViewItemList(0);
		ClearScrollViewItemList(1);
		SetVisible(false, false, false);
		isOpened = false;
		UI.GetPanel<Panel_DungeonStage>().Invalidate();
		if (mWipeTip.gameObject.activeSelf)
		{
			mWipeTip.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the list only when the grid is empty. Destroy takes effect at the end of the frame,
	/// so items cleared in the same frame still count as children.
	/// </summary>
	void UpdateMonsterList()
	{
		if (mMonsterGrid.childCount > 0)
			return;
		UIGrid grid = mMonsterGrid.GetComponent<UIGrid>();
		for (int i = 0; i < mInfo.MonsterList.Count; i++)
		{
			DataProperty.Data item = DataListManager.inst.GetData("Monster", mInfo.MonsterList[i].ID);
			string atlasName = item.GetString("AtlasDungeon");
			string icon = item.GetString("HudIconName");
			ListItem_DungeonItem ldItem = UI.CreateListItem<ListItem_DungeonItem>(mMonsterGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
			ldItem.Atlas = atlasName;
			ldItem.Icon = icon;
			ldItem.isBoss = item.GetInt("IsBoss") == 1;
			ldItem.SetData(item);
			ldItem.SetType(ListItem_DungeonItem.ItemType.MONSTER);
			ldItem.IconPos = GetIconPos(item.ID);
			ldItem.OnAvalidate(false);
		}
		grid.Reposition();
	}

	/// <summary>
	/// The first entry whose id part matches wins, e.g. "1001_12.5,-3" gives (12.5, -3, 0). No
	/// match gives the zero vector.
	/// </summary>
	Vector3 GetIconPos(int id)
	{
		Vector3 ret = new Vector3();
		foreach (string i in iconPos)
		{
			string[] pos = i.Split('_');
			if (id.ToString() == pos[0])
			{
				var posSplitter = pos[1].Split(',');
				ret = new Vector3(float.Parse(posSplitter[0]), float.Parse(posSplitter[1]), 0.0f);
				return ret;
			}
		}
		return ret;
	}

	/// <summary>
	/// Only ITEM and PET rewards get a list entry; other parsed types are skipped.
	/// </summary>
	void UpdateRewardList()
	{
		if (mRewardGrid.childCount > 0)
			return;
		UIGrid grid = mRewardGrid.GetComponent<UIGrid>();
		List<string> rewardSource = null;
		rewardSource = mInfo.Reward;
		for (int i = 0; i < rewardSource.Count; i++)
		{
			// The stage keeps its rewards as their ids (PLAYER.GetRewardList).
			PLAYER.RewardInfo rewardInfo = PLAYER.ParseReward(rewardSource[i], 0);
			if (!(rewardInfo.Type == PLAYER.RewardInfo.RewardType.ITEM ||
					rewardInfo.Type == PLAYER.RewardInfo.RewardType.PET))
				continue;
			var item = UI.CreateListItem<ListItem_DungeonItem>(mRewardGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
			item.Atlas = rewardInfo.AtlasName;
			item.Icon = rewardInfo.Icon;
			item.isPiece = rewardInfo.isPiece;
			item.SetData(rewardInfo.DataInfo);
			if (rewardInfo.Type == PLAYER.RewardInfo.RewardType.ITEM)
			{
				item.SetType(ListItem_DungeonItem.ItemType.ITEM);
			}
			else
			{
				item.SetType(ListItem_DungeonItem.ItemType.PET);
			}
			item.OnAvalidate(false);
		}
		grid.Reposition();
	}

	/// <summary>
	/// Mode 0 clears the monster list and mode 1 the reward list; any other value does nothing.
	/// </summary>
	void ClearScrollViewItemList(int mode)
	{
		Transform grid = null;
		if (mode == 0)
			grid = mMonsterGrid;
		else if (mode == 1)
			grid = mRewardGrid;
		if (grid == null) return;
		var items = grid.GetComponentsInChildren<ListItem_DungeonItem>();
		foreach (var item in items)
		{
			Destroy(item.gameObject);
		}
	}

	/// <summary>
	/// Also publishes the info as PLAYER.CurDungeonInfo for other code.
	/// </summary>
	void UpdateDungeonInfo()
	{
		mInfo = PLAYER.GetDungeonInfo(ID);
		PLAYER.CurDungeonInfo = mInfo;
	}

	void UpdateRadisBtn()
	{
		int t = mInfo.DungeonType != (int)DungeonInfo.DUNGEON_TYPE.WONDERLAND ? mInfo.RestEnterCnt : 10;
		string str = string.Format(TEXT.LABEL("RAIDS_Arg"), t);

	}

	/// <summary>
	/// Ids of 500 and up use the "mop-up3" sprite at 86x30, others "mop-up10" at 100x30. With
	/// StarNum 2, stars 1 and 2 are lit and star 3 is empty. CheckWipeOut runs last because it can
	/// relight all three stars.
	/// </summary>
	void UpdateInformation()
	{
		var name = mInfo.Name;
		mLabels["Title"].text = name;
		mLabels["Description"].text = mInfo.Instruction;
		mLabels["PowerCost"].text = TEXT.LABEL("PowerCost");
		mLabels["Monster"].text = TEXT.LABEL("MonsterList");
		mLabels["Reward"].text = TEXT.LABEL("RewardList");
		mLabels["PoweCostVal"].text = mInfo.PowerCost.ToString();
		mLabels["Tickets"].text = TEXT.LABEL("RAIDTickets");
		mLabels["Tips"].text = TEXT.LABEL("RAIDCondition");
		Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_ELITERESET);
		mLabels["RestTimeVal"].text = TEXT.LABEL("RestTime") +
									" : " + (mInfo.RestEnterCnt)
									+ "/" + mInfo.MaxEnterCnt;
		if (mInfo.ID >= 500)
		{
			mSprites["WipeThreeLabell"].spriteName = "mop-up3";
			mSprites["WipeThreeLabell"].SetDimensions(86, 30);
		}
		else
		{
			mSprites["WipeThreeLabell"].spriteName = "mop-up10";
			mSprites["WipeThreeLabell"].SetDimensions(100, 30);
		}

		for (int i = 0; i < 3; ++i)
		{
			if (i < mInfo.StarNum)
			{
				mSprites["Star" + (i + 1)].spriteName = "star";
			}
			else
			{
				mSprites["Star" + (i + 1)].spriteName = "starNull";
			}
		}

		CheckWipeOut();
	}

	/// <summary>
	/// Only RAID dungeons show the entry count. At zero entries the reset button appears and the
	/// count turns red, shifted 105 units left of mRestSaved.
	/// </summary>
	void UpdateRestBtn()
	{
		if (mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.RAID)
		{
			mLabels["RestTimeVal"].gameObject.SetActive(true);
			if (mInfo.RestEnterCnt <= 0)
			{
				mRestBtn.gameObject.SetActive(true);
				mLabels["Rest"].text = TEXT.LABEL("REST");
				mLabels["RestTimeVal"].color = COLOR.LightRedColor;
				mLabels["RestTimeVal"].transform.localPosition = mRestSaved - new Vector3(105f, 0f, 0f);
			}
			else
			{
				mRestBtn.gameObject.SetActive(false);
				mLabels["RestTimeVal"].color = new Color(0.756f, 0.709f, 0.65f);
			}
		}
		else
		{
			mRestBtn.gameObject.SetActive(false);
			mLabels["RestTimeVal"].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Element, practice and chaos dungeons hide the WipeOut node, show all three stars and show
	/// the Rule and Star nodes; other types hide Rule and Star.
	/// </summary>
	void CheckWipeOut()
	{
		bool isShow = false;
		if (mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.ELEMENT_DUNGEON
			|| mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.PRACTICE_DUNGEON
			|| mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.CHAOS_DUNGEON)
		{
			transform.Find("WipeOut").gameObject.SetActive(false);
			for (int i = 0; i < 3; ++i)
			{
				mSprites["Star" + (i + 1)].spriteName = "star";
			}
			isShow = true;
		}
		mSprites["Rule"].gameObject.SetActive(isShow);
		transform.Find("Star").gameObject.SetActive(isShow);
	}

	/// <summary>
	/// Each wipe button has a "&lt;name&gt;Disable" sprite; exactly one of the pair is active.
	/// </summary>
	void SetWipeBtnStatus(string name, bool enable)
	{
		if (enable)
		{
			mSprites[name].gameObject.SetActive(true);
			mSprites[name + "Disable"].gameObject.SetActive(false);
		}
		else
		{
			mSprites[name].gameObject.SetActive(false);
			mSprites[name + "Disable"].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// True only at three stars, the condition OnWipeClick needs before raiding.
	/// </summary>
	bool CheckStarMeet()
	{
		bool star = false;
		if (mInfo.StarNum < 3)
		{
		}
		else
		{
			star = true;
		}
		return star;
	}

	bool CheckWipeOneMeet()
	{
		bool time = true;
		if (mInfo.RestEnterCnt < 1)
		{
			time = false;
		}
		return time;
	}

	#region Guide

	void CheckRaidsGuideDone()
	{
		if (!Singleton<GuideManager>.inst.RaidsOver && mRadisEff != null)
		{
			foreach (var go in mRadisEff)
			{
				DestroyImmediate(go);
			}
			Singleton<GuideManager>.inst.RaidsOver = true;
			mWipeTip.gameObject.SetActive(false);

			if (Singleton<GuideManager>.inst.IsOver)
			{
				NET.GAME_REQ.Request_SaveGuideStatus(Singleton<GuideManager>.inst.CurGuideID, true);
			}
			else
			{
				NET.GAME_REQ.Request_SaveGuideStatus(Singleton<GuideManager>.inst.CurGuideID, false);
			}
		}
	}

	/// <summary>
	/// While the raid guide is unfinished, shows the tip and adds a ring effect to a wipe button
	/// when there are enough tickets: 1 for mode 1, or 3 (10 in Wonderland) for mode 2. The button
	/// must have no children, so no second ring is added.
	/// </summary>
	void CheckRaidsGuide(bool res, int mode)
	{
		if (res && !Singleton<GuideManager>.inst.RaidsOver)
		{
			mWipeTip.gameObject.SetActive(true);
			if (mode == 1)
			{
				if (mTicketCnt < 1) return;
				if (mSprites["WipeOne"].transform.childCount > 0) return;
				StartCoroutine(ActiveRadisEff(0.1f, mSprites["WipeOne"].transform));
			}
			else if (mode == 2)
			{
				int t = mInfo.DungeonType != (int)DungeonInfo.DUNGEON_TYPE.WONDERLAND ? 3 : 10;
				if (mTicketCnt < t) return;
				if (mSprites["WipeThree"].transform.childCount > 0) return;
				StartCoroutine(ActiveRadisEff(0.1f, mSprites["WipeThree"].transform));
			}
		}
	}

	/// <summary>
	/// Setting parent keeps the world position, so the prefab's local position and a unit scale are
	/// set again afterwards. The effect is kept in mRadisEff so CheckRaidsGuideDone can destroy it.
	/// </summary>
	IEnumerator ActiveRadisEff(float delay, Transform trans)
	{
		yield return new WaitForSeconds(delay);
		var eff = Singleton<ResManager>.inst.ResLoad("Effect/Guide/UI_effect_Circle", typeof(GameObject)) as GameObject;
		eff = Instantiate(eff) as GameObject;
		var saved = eff.transform.localPosition;
		eff.transform.parent = trans;
		eff.transform.localPosition = saved;
		eff.transform.localScale = new Vector3(1f, 1f, 1f);
		mRadisEff.Add(eff);
	}
	#endregion

	/// <summary>
	/// Needs 10 entries in Wonderland and 1 in RAID; any other type uses -1, which any count of
	/// zero or more passes.
	/// </summary>
	bool CheckWipeThreeMeet()
	{
		bool time = true;
		int count = -1;
		if (mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.WONDERLAND)
		{
			count = 10;
		}
		else if (mInfo.DungeonType == (int)DungeonInfo.DUNGEON_TYPE.RAID)
		{
			count = 1;
		}
		if (mInfo.RestEnterCnt < count)
		{
			time = false;
		}
		return time;
	}

	/// <summary>
	/// Adds up the pile counts of the DungeonConfig "RaidLottery" item in both the visible and the
	/// invisible inventory.
	/// </summary>
	void UpdateWipeTicket()
	{
		DataProperty.Data dungeonConfig = DataListManager.inst.GetData("DungeonConfig", 1);
		int ticketId = dungeonConfig.GetInt("RaidLottery");
		int amount = 0;
		foreach (var item in PLAYER.inven.Values)
		{
			if (item.type_id == ticketId)
			{
				amount += item.pileNum;
			}
		}
		foreach (var item in PLAYER.invenInvisible.Values)
		{
			if (item.type_id == ticketId)
			{
				amount += item.pileNum;
			}
		}
		mLabels["TicketsCnt"].text = "x" + amount.ToString();
		mTicketCnt = amount;
	}

	/// <summary>
	/// E.g. 2 tickets against a wipeTime of 3 returns false.
	/// </summary>
	bool CheckWipeTicket(int time)
	{
		if (mTicketCnt >= time) return true;
		else return false;
	}

	/// <summary>
	/// UpdateDungeonInfo must come first because every later step reads mInfo.
	/// </summary>
	protected override void OnInvalidate()
	{
		UpdateDungeonInfo();
		UpdateWipeTicket();
		UpdateInformation();
		UpdateMonsterList();
		UpdateRewardList();
		UpdateRadisBtn();
		UpdateRestBtn();
	}
}
