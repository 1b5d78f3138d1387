/*
 * Shows the pray screen for the map returned by PLAYER.GetPrayMapID, where each dungeon of that
 * map owns a numbered slot sprite drawn from that dungeon's first monster. OnOpen resolves the map
 * and builds mMonsterList with keys starting at 1 before calling Invalidate, so UpdateSlot can
 * find a slot's monster by the same index it appends to sprite names such as "Slot1" and
 * "RedEdge1". OnInvalidate branches on mAlreadyPrayed. Before praying, only the Pray button and
 * empty rings show; after praying, Redeem and Claim show and the slots follow
 * PLAYER.PrayMonsterSlot. Button handlers check pray count or slot state locally, then send
 * GAME_REQ requests.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using static NET;

public class Panel_WonderLandPray : IPanel {
	/// <summary>
	/// Filled once in OnAwake and indexed by string keys throughout; a key absent from either
	/// dictionary throws KeyNotFoundException at the lookup.
	/// </summary>
	Dictionary<string, UILabel>		mLabels;
	Dictionary<string, UISprite>	mSprites;

	DataProperty.DataList mDataList;

	/// <summary>
	/// Parents of the reward labels, so a whole row (value plus multiplier) can be shown or hidden
	/// as one object.
	/// </summary>
	Transform mPrestige;
	Transform mVirtue;
	Transform mGold;
	Transform mWisdom;
	Transform mRedeem;

	/// <summary>
	/// Map whose dungeons fill the slots; OnOpen reads it with a 1-based ID, so pray map 3 is
	/// PLAYER.WLMap[2].
	/// </summary>
	WonderLandMap mLastWLMap;
	Data mConfigData;

	/// <summary>
	/// Chooses which branch of OnInvalidate runs; cleared again by ResetPray.
	/// </summary>
	bool mAlreadyPrayed = false;

	/// <summary>
	/// Key into mLastWLMap.PrayRewardInfo used by UpdateReward; ResetPray sets it back to 1.
	/// </summary>
	public int PrayDegree = 1;

	/// <summary>
	/// Empty-ring sprite inside the mAtlasName atlas; the two button names swap Pray and Redeem
	/// between usable (green) and blocked (red).
	/// </summary>
	string mRingEmpty = "ring_bg";
	string mAtlasName = "Panel_Pray";
	string mGreenBtn = "Btn_Green";
	string mRedBtn = "Btn_Red";

	/// <summary>
	/// Slot index (from 1) to the Monster record drawn in that slot; rebuilt by GetMonsterList on
	/// every open.
	/// </summary>
	Dictionary<int, DataProperty.Data> mMonsterList = new Dictionary<int, Data>();
	public bool AlreadyPrayed
	{
		set {
			mAlreadyPrayed = value;
		}
		get {
			return mAlreadyPrayed;
		}
	}
	
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_WonderLandPray>(this);
		mLabels = UI.GetUIElement<UILabel>(this.transform);
		mSprites = UI.GetUIElement<UISprite>(this.transform);
		
		// Handlers are attached here rather than in OnOpen, so reopening the panel does not stack
		// extra subscriptions.
		UIEventListener.Get (mSprites["Close"].gameObject).onClick += OnClickClose;
		UIEventListener.Get (mSprites["Pray"].gameObject).onClick += OnClickPray;
		UIEventListener.Get (mSprites["Instruction"].gameObject).onClick += OnClickInstruction;
		UIEventListener.Get (mSprites["Redeem"].gameObject).onClick += OnClickRedeem;
		UIEventListener.Get (mSprites["Claim"].gameObject).onClick += OnClickClaim;
		UIEventListener.Get (mSprites["AddPrayTime"].gameObject).onClick += OnClickAddPrayCnt;
		
		mPrestige = mLabels["Prestige"].transform.parent.transform;
		mVirtue = mLabels["Virtue"].transform.parent.transform;
		mGold = mLabels["Gold"].transform.parent.transform;
		mWisdom = mLabels["Wisdom"].transform.parent.transform;
		mRedeem = mLabels["Redeem"].transform.parent.transform;

		// Row 1 of WonderlandConfig supplies the fee keys that GetCost reads.
		mConfigData = DataListManager.inst.GetData ("WonderlandConfig", 1);
	}

	protected override void OnOpen ()
	{
		int LastMapID = PLAYER.GetPrayMapID();
		// -1 means no stage passed yet; a notice is shown and loading is skipped, leaving
		// mLastWLMap and the slots as they were.
		if(LastMapID == -1)
		{
			UI.FloatingBox("At least pass one stage",this.GetComponent<UIPanel>().depth +2, default(Color), 400, "UI","Sound/system/button_click_2");
			return;
		}
		
		mLastWLMap = PLAYER.WLMap[LastMapID-1];
	
		// The monster list must exist before Invalidate, because the prayed branch reaches it
		// through UpdateSlot.
		GetMonsterList ();
		Invalidate ();
	}

	protected override void OnInvalidate ()
	{
		if (mAlreadyPrayed)
		{
			mSprites["Pray"].gameObject.SetActive(false);
			mRedeem.gameObject.SetActive(true);
			mSprites["Claim"].gameObject.SetActive(true);
			mLabels["RewardTitle"].text = TEXT.LABEL("AvailabeReward");
			ReflushMonsterSlot();
		}
		else
		{
			mSprites["Pray"].gameObject.SetActive(true);
			mRedeem.gameObject.SetActive(false);
			mSprites["Claim"].gameObject.SetActive(false);
			mLabels["RewardTitle"].text = TEXT.LABEL("BasicReward");
			// Before praying, every dungeon's slot shows the empty ring.
			for(int i = 0; i < mLastWLMap.DungeonList.Count; i++)
			{
				UpdateSlot(i+1, 0);
			}
		}
		
		// These run in both branches, so counts and button colours follow PLAYER state after each
		// redraw.
		UpdateReward ();
		UpdatePrayCnt ();
		UpdatePrayBtn ();
		UpdateRedeemBtn ();
	}

	void GetMonsterList()
	{
		int index = 1;
		// Clearing first keeps Add from throwing on duplicate keys when the panel is opened again.
		mMonsterList.Clear ();
		// Index follows DungeonList order, so slot N shows the Nth dungeon; only the first entry
		// of each dungeon's MonsterList is used.
		foreach (int DungeonID in mLastWLMap.DungeonList) {
			// monster List
			
			DataProperty.Data MonsterData = DataProperty.DataListManager.inst.GetData ("Monster", PLAYER.TotalWLInfo [DungeonID].MonsterList [0].ID);
			mMonsterList.Add (index, MonsterData);

			index ++;
		}
	}
	/// <summary>
	/// Status 0 draws the empty ring with no edge, 1 the monster icon greyed with a red edge, 2 the
	/// icon in full colour with a blue edge. Colour is reset to white first so a slot that was grey
	/// does not stay grey; any other status only resets the colour.
	/// </summary>
	void UpdateSlot(int index, int status)
	{
		mSprites ["Slot"+index].color = Color.white;
		if (status == 0)
		{
			UI.UpdateItemIconSprite(mSprites["Slot"+index], mAtlasName, mRingEmpty);	
			mSprites ["RedEdge" + index].enabled = false;
			mSprites ["BlueEdge" + index].enabled = false;
		}
		else if (status == 1)
		{
			mSprites["Slot"+index].color = Color.gray;
			UI.UpdateItemIconSprite(mSprites["Slot"+index], mMonsterList[index].GetString("AtlasDungeon"),  mMonsterList[index].GetString("HudIconName"));
			mSprites["RedEdge"+index].enabled = true;
			mSprites["BlueEdge"+index].enabled = false;
		}
		else if (status == 2)
		{
			UI.UpdateItemIconSprite(mSprites["Slot"+index], mMonsterList[index].GetString("AtlasDungeon"),  mMonsterList[index].GetString("HudIconName"));
			mSprites["RedEdge"+index].enabled = false;
			mSprites["BlueEdge"+index].enabled = true;			
		}
	}
	
	/// <summary>
	/// Red once no prayers remain, green otherwise; OnClickPray repeats the same PrayCnt test.
	/// </summary>
	void UpdatePrayBtn()
	{
		if (PLAYER.PrayCnt <= 0)
		{
			mSprites["Pray"].spriteName = mRedBtn;
		}
		else
		{
			mSprites["Pray"].spriteName = mGreenBtn;
		}
	}
	
	/// <summary>
	/// Red once no PLAYER.PrayMonsterSlot entry is empty, the same test OnClickRedeem uses.
	/// </summary>
	void UpdateRedeemBtn()
	{
		if (IsMonsterSlotFull())
		{
			mSprites["Redeem"].spriteName = mRedBtn;
		}
		else
		{
			mSprites["Redeem"].spriteName = mGreenBtn;
		}

		// The fee shown depends on how many redeems the player has already made.
		mLabels["RedeemCost"].text = GetCost("RedemptionFreqFee", PLAYER.RedeemCnt);
	}

	/// <summary>
	/// Reads the config string named key plus cnt, e.g. RedemptionFreqFee2 for cnt 2, and returns
	/// its second colon-separated field. If that entry is empty and cnt is above 0, it falls back
	/// once to the entry for cnt - 1.
	/// </summary>
	string GetCost(string key, int cnt)
	{
		string cost = mConfigData.GetString (key + cnt.ToString ());
		if(cost == null || cost == string.Empty)
		{
			if(cnt > 0)
			{
				cost = mConfigData.GetString (key + (cnt - 1).ToString());
			}
		}				
		string[] Splits = cost.Split(new char[]{':'});
		return Splits [1];
	}

	void UpdateReward()
	{
		// Rewards for the current PrayDegree; a null entry leaves all four rows as they were.
		PrayReward pray = mLastWLMap.PrayRewardInfo [PrayDegree];
		if (pray == null)
			return;
		
		UpdateRewardInfo (pray, mGold, mLabels["GoldVal"], mLabels["GoldTime"], PLAYER.RewardInfo.RewardType.GOLD);
		UpdateRewardInfo (pray, mPrestige, mLabels["PrestigeVal"], mLabels["PrestigeTime"], PLAYER.RewardInfo.RewardType.PRESTIGE);
		UpdateRewardInfo (pray, mVirtue, mLabels["VirtueVal"], mLabels["VirtueTime"], PLAYER.RewardInfo.RewardType.FASHION);
		UpdateRewardInfo (pray, mWisdom, mLabels["WisdomVal"], mLabels["WisdomTime"], PLAYER.RewardInfo.RewardType.WISDOM);
	}

	/// <summary>
	/// Hides the row when the reward list has no entry of this type or the entry is null. Otherwise
	/// it shows the amount and, when Multiple is above 1, a multiplier label (Multiple 2 gives x2).
	/// The bracket codes are NGUI colour and bold tags, closed by [-].
	/// </summary>
	void UpdateRewardInfo(PrayReward pray, Transform parent,  UILabel val, UILabel mul, PLAYER.RewardInfo.RewardType type)
	{
		if (!pray.RewardList.ContainsKey (type))
		{
			parent.gameObject.SetActive (false);
			return;
		}
		
		PLAYER.RewardInfo info = pray.RewardList [type];
		if (info == null)
		{
			parent.gameObject.SetActive (false);
		}
		else
		{
			parent.gameObject.SetActive (true);
			
			if(pray.Multiple > 1)
			{
				mul.gameObject.SetActive(true);
				mul.text = "[FE6A57][b]x" + pray.Multiple +"[-]";
			}
			else
			{
				mul.gameObject.SetActive(false);
			}
			
			val.text = "[FED130]" + info.Num + "[-]";
		}
	}
	
	void UpdatePrayCnt()
	{
		mLabels["RestVal"].text = "[7BC660]" + PLAYER.PrayCnt.ToString() + "[-]";
	}
	
	/// <summary>
	/// Claim sends its request with no local precondition.
	/// </summary>
	void OnClickClaim(GameObject go)
	{
		GAME_REQ.Request_WonderLandPrayObtain ();
	}

	void OnClickRedeem(GameObject go)
	{
		// Redeem needs at least one empty slot and one remaining prayer; a failed check shows a
		// notice and sends nothing.
		if (IsMonsterSlotFull ())
		{
			UI.FloatingBox("Slot is full",this.GetComponent<UIPanel>().depth +2, default(Color), 400, "UI","Sound/system/button_click_2");
			return;
		}
		
		if (PLAYER.PrayCnt <= 0)
		{
			UI.FloatingBox("Not enough pray cnt",this.GetComponent<UIPanel>().depth +2, default(Color), 400, "UI","Sound/system/button_click_2");
			return;
		}
		
		GAME_REQ.Request_WonderLandPrayRedeem ();
	}
	
	void OnClickInstruction(GameObject go)
	{
		Panel_WonderLandPrayDescription mDescription = UI.GetPanel<Panel_WonderLandPrayDescription>();
		
		// Placed one depth above this panel so the sub-panel draws on top.
		mDescription.SetVisible(true, false, false);
		mDescription.SetDepth(this.GetComponent<UIPanel>().depth + 1);
	}

	void OnClickAddPrayCnt(GameObject go)
	{
		Panel_WonderLandPrayPath mPath = UI.GetPanel<Panel_WonderLandPrayPath>();
		
		mPath.SetVisible(true, false, false);
		mPath.SetDepth(this.GetComponent<UIPanel>().depth + 1);   
	}

	void OnClickClose(GameObject go)
	{
		// After hiding, the map panel is invalidated so it redraws from current PLAYER state.
		this.SetVisible(false, false, false);

		UI.GetPanel<Panel_WonderLandMap> ().Invalidate ();
	}
	
	void OnClickPray(GameObject go)
	{		
		if (PLAYER.PrayCnt <= 0)
		{
			UI.FloatingBox("Not enough Pray Cnt",this.GetComponent<UIPanel>().depth +2, default(Color), 400, "UI","Sound/system/button_click_2");
			return;
		}

		GAME_REQ.Request_WonderLandPray ();
	}

	/// <summary>
	/// True when every slot is filled, and also when PrayMonsterSlot has no entries; the loop stops
	/// at the first empty slot.
	/// </summary>
	bool IsMonsterSlotFull()
	{
		bool flag = true;
		foreach (PLAYER.PrayMonsterSlotInfo SlotInfo in PLAYER.PrayMonsterSlot.Values)
		{
			if (SlotInfo.empty)
			{
				flag = false;
				break;
			}
		}
		return flag;
	}
	
	/// <summary>
	/// Returns to the unprayed state and clears the PLAYER slots, but does not redraw the panel
	/// itself.
	/// </summary>
	public void ResetPray()
	{
		PrayDegree = 1;
		mAlreadyPrayed = false;
		PLAYER.ResetPrayMonsterSlot ();
	}
	
	/// <summary>
	/// Rereads the map from PLAYER instead of mLastWLMap. It uses position i for PrayMonsterSlot
	/// but i+1 for the sprite, drawing filled slots with status 2 and empty ones with status 1.
	/// </summary>
	public void ReflushMonsterSlot ()
	{	
		WonderLandMap map = PLAYER.WLMap [PLAYER.GetPrayMapID()-1];
		for (int i = 0; i < map.DungeonList.Count; i++)
		{			
			WLDungeonInfo info = PLAYER.TotalWLInfo [map.DungeonList [i]];
			if (!PLAYER.PrayMonsterSlot [i].empty)
			{
				UpdateSlot(i+1, 2);
			}
			else
			{
				UpdateSlot(i+1, 1);
			}
		}
	}

	/// <summary>
	/// Sets one sprite per PrayMonsterSlot entry to the empty ring, then resets the PLAYER slots;
	/// unlike ResetPray, it leaves PrayDegree and mAlreadyPrayed unchanged.
	/// </summary>
	public void ResetPrayMonsterSlot()
	{
		for (int i = 0 ; i < PLAYER.PrayMonsterSlot.Count; i ++)
		{
			UpdateSlot(i+1, 0);
		}
		
		PLAYER.ResetPrayMonsterSlot ();
	}
}
