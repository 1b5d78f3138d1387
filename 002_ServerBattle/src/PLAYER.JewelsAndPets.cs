/*
 * Keeps the player's client-side equipment, jewel and pet state. Incoming server messages are
 * turned into edits of the shared static lists m_pet_list, EquipPetList and pet_piece_list.
 * InitPetList rebuilds those lists from a full snapshot, OnPetUpdate merges entries one by one
 * through UpdatePet, and OnPetRemove drops entries by uid; each then re-sorts the lists and
 * recomputes FightSpace. The red-dot getters read the same lists, config tables and server-synced
 * time to decide which indicators show. LowestPetQualityCost caches the cheapest quality cost
 * among unequipped pets, and OnPetUpdate compares it with gold.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Share;
using Message.Server.Game.Protocol.ZC;
using DataProperty;

public static partial class PLAYER
{
	#region 装备相关的

    /// <summary>
    /// Adds ITEM-category cards whose levelLimit equals the given level exactly to fastList. A card
    /// is added in one of two cases. Either it is a usable consumable that needs no unlock and is
    /// not a task, material, expendable or the money item. Or it needs unlock and its
    /// TotalUnlockTime has already passed by the synced server clock.
    /// </summary>
    public static void CheckPackageFast(int level)//背包检查快捷使用物品
    {
        if (cardDic.ContainsKey((int)CardInfo.ITEM_TYPE.ITEM))
        {
            foreach (CardInfo it in cardDic[(int)CardInfo.ITEM_TYPE.ITEM])
            {
                if (it.levelLimit == level && it.IsConsumableCanUse && it.ItemType != (int)CardInfo.ITEM_TYPE.TASK && !it.NeedUnlock && it.ID != (int)CardInfo.UID_RELATED.MONEY_ID && it.ItemType != (int)CardInfo.ITEM_TYPE.MATERIAL && it.ItemType != (int)CardInfo.ITEM_TYPE.EXPENDABLE)
                {
                    fastList.Add(it);
                }
                else if (it.levelLimit == level && it.NeedUnlock && Singleton<RefreshTimer>.inst.GetSyncTime() >= it.TotalUnlockTime)
                {
                    // Only this unlock branch checks for an existing entry. Cards that match the
                    // first branch are added without a Contains check.
                    if (!fastList.Contains(it))
                        fastList.Add(it);
                }
            }
        }
        // Runs even when the player has no ITEM category, so fastList is processed with whatever
        // it already held.
        CheckFastList(PLAYER.QuickEquipMode.OnLine, null);
    }

    /// <summary>
    /// Returns the card with the highest EquipScore, with PowerScore breaking ties; on a full tie
    /// the earliest card in the list wins. The result is then discarded unless it strictly beats
    /// what is equipped in its slot. An empty list returns null.
    /// </summary>
    static CardInfo GetBest(List<CardInfo> list)
    {
        CardInfo best = null;
        if (list.Count > 0)
        {
            best = list[0];

            foreach (var it in list)
            {
                if (it.EquipScore > best.EquipScore)
                {
                    best = it;         
                }
                else if (it.EquipScore == best.EquipScore && it.PowerScore > best.PowerScore)
                {
                    best = it;
                }
            }
            // equipSlots is indexed by the card's ItemType and holds an equipped card UID, where 0
            // means the slot is empty. An empty slot, or a UID that no longer resolves, lets the
            // candidate through.
            if (PLAYER.equipSlots[best.ItemType] != 0)
            {
                CardInfo equiped = GetCardByUID(PLAYER.equipSlots[best.ItemType]);
                if (equiped != null)
                {
                    // Example: the candidate is 50/200 (EquipScore/PowerScore) and the equipped
                    // card is 50/200. Equal EquipScore with PowerScore 200 <= 200 makes the result
                    // null, so a candidate must be strictly better to be returned.
                    if (best.EquipScore < equiped.EquipScore || (best.EquipScore == equiped.EquipScore && best.PowerScore <= equiped.PowerScore))
                        best = null;
                }
            }
        }
        return best;
    }

    //找出与装备相镶嵌的所有同等级宝石(背包)
    public static List<CardInfo> GetJewelListByEquip(CardInfo equip)
    {
        List<CardInfo> list = new List<CardInfo>();
        // For each socket grade on the equipment, scans the EQUIP category for JEWEL cards of that
        // grade. A jewel is added once per matching socket, so jewelGrade {3,3} with one grade-3
        // jewel yields that jewel twice.
        foreach (var jewel_pos in equip.jewelGrade)
        {
            if (cardDic.ContainsKey((int)CardInfo.ITEM_TYPE.EQUIP))
            {
                foreach (var jewel in cardDic[(int)CardInfo.ITEM_TYPE.EQUIP])
                {
                    if (jewel.Grade == jewel_pos && jewel.ItemType == (int)CardInfo.ITEM_TYPE.JEWEL)
                    {
                        list.Add(jewel);
                    }
                }
            }
        }
        return list;
    }

    //找出镶嵌在身上的宝石
    public static List<CardInfo> GetSuitbleJewelList(CardInfo equip)
    {
        List<CardInfo> list = new List<CardInfo>();
        // Same per-socket matching as above, but over the JewelList dictionary's values.
        // Duplicates arise the same way when several sockets share a grade.
        foreach (var jewel_pos in equip.jewelGrade)
        {
            foreach (var jewel in JewelList.Values)
            {
                if (jewel.Grade == jewel_pos)
                {
                    list.Add(jewel);
                }
            }
        }
        return list;
    }
    #endregion
    
    //属性相关的
    public static string GetPropCNName(string name)
    {
        // Looks up the NatureORM row keyed by the attribute name. Returns its NameCN field, or an
        // empty string when no row exists.
        Data dt = DataListManager.inst.GetData("NatureORM", name);
        string ret = string.Empty;
        if (null != dt)
        {
            ret = dt.GetString("NameCN");
        }
        return ret;
    }
    /// <summary>
    /// Same NatureORM lookup by name, but returns the row's ID. A missing row gives 0.
    /// </summary>
    public static int GetPropID(string name)
    {
        Data dt = DataListManager.inst.GetData("NatureORM", name);
        int ret = 0;
        if (null != dt)
        {
            ret = dt.ID;
        }

        return ret;
    }

    /// <summary>
    /// ID-keyed counterpart of GetPropCNName, with the same empty-string result when the row is
    /// missing.
    /// </summary>
    public static string GetPropCNNameByID(int id)
    {
        Data dt = DataListManager.inst.GetData("NatureORM", id);
        string ret = string.Empty;
        if (null != dt)
        {
            ret = dt.GetString("NameCN");
        }

        return ret;
    }

	#region 镶嵌相关

	/// <summary>
	/// The mosaic, excise and punch handlers all forward to the currently selected card. With no
	/// curCard the message is dropped silently.
	/// </summary>
	public static void OnAssembly(PKS_ZC_EQUIP_MOSAIC msg)
	{
		if (curCard != null)
			curCard.OnAssembly(msg);
	}

	public static void OnDisassembly(PKS_ZC_EQUIP_EXCISE msg)
	{
		if (curCard != null)
			curCard.OnDisassembly(msg);
	}

	public static void OnPunch(PKS_ZC_EQUIP_PUNCH msg)
	{
		if (curCard != null)
			curCard.OnPunch(msg);
	}
	#endregion

	//玩家身上装备显示宝石等级(等级，]
	public static List<CardInfo> GetEquipListByJewelID(int gradeID)
	{
		List<CardInfo> list = new List<CardInfo>();

		// Walks every equip slot and resolves its UID; empty or unknown UIDs give null and are
		// skipped. A card is kept when its Type is JEWEL and one of its jewelGrade entries equals
		// gradeID. It is added once per matching entry.
		for (int i = 0; i < equipSlots.Length; i++) {
			CardInfo info = GetCardByUID(equipSlots[i]);
			if (info != null && info.Type == (int)CardInfo.ITEM_TYPE.JEWEL)
			{
				foreach (var jewel_pos in info.jewelGrade)
				{
					if(gradeID == jewel_pos)
					{
						list.Add(info);
					}
				}
			}
		}
		return list;
	}
	#region 工程神像宠物相关
	public static bool PetRedDot
	{
		get {
			
			// && binds tighter than ||, so each list/flag pair must have both a non-empty list and
			// a true flag. Every getter referenced here rebuilds its list on each read, so this
			// property repeats all of that work.
			return FruitRedDot || CrystalRedDot || QualityRedDot.Key.Count > 0 && QualityRedDot.Value 
					|| LevelRedDot.Value && LevelRedDot.Key.Count > 0 
					|| StarRedDot.Key.Count > 0 && StarRedDot.Value 
					|| HatchRedDot.Key.Count > 0 && HatchRedDot.Value 
					|| PieceRedDot.Count > 0 || FightPetRedDot;
		}
	}

	public static bool FruitRedDot
	{
		get
		{
			// Every red-dot getter here gates on a Util.Verification.Verify code for the current
			// actor. This getter and CrystalRedDot share the same code.
			bool isOpen = Util.Verification.Verify(78, PLAYER.CurrentActor);
			Data data = DataListManager.inst.GetData("PetConfig", 1);
			// The difference FruitFreeNum - fruitFreeNum selects which interval key to read, and a
			// difference of 0 or 1 both map to interval 1. Example: FruitFreeNum 5 and
			// fruitFreeNum 2 give 3, so "FruitFreeInterval3" is read.
			int cd = FruitFreeNum - fruitFreeNum == 0 || FruitFreeNum - fruitFreeNum == 1 ? 1 : FruitFreeNum - fruitFreeNum;
			int fruitCD = data.GetInt("FruitFreeInterval" + cd);
			// Rebuilds fruitTime from its components only, which drops milliseconds and yields an
			// Unspecified DateTimeKind before the subtraction.
			DateTime fruitUnlockTime = new System.DateTime(fruitTime.Year,fruitTime.Month,fruitTime.Day,fruitTime.Hour,fruitTime.Minute,fruitTime.Second);
			// The TimeSpan is zero or negative once fruitCD seconds have passed since fruitTime by
			// synced server time.
			TimeSpan last = fruitUnlockTime.AddSeconds ((double)fruitCD) - Singleton<RefreshTimer>.inst.GetSyncTime();
			// Needs the interval to have elapsed and at least one free use remaining in
			// fruitFreeNum.
			return isOpen && (last.Ticks <= 0) && fruitFreeNum > 0;
		}
	}

	public static bool CrystalRedDot
	{
		get
		{
			bool isOpen = Util.Verification.Verify(78, PLAYER.CurrentActor);
			Data data = DataListManager.inst.GetData("PetConfig", 1);
			// Crystal uses a single CrystalFreeInterval from PetConfig row 1, with no per-count
			// variant. It also has no remaining-count condition.
			int crystalCD = data.GetInt("CrystalFreeInterval");
			DateTime crystalUnlockTime = new System.DateTime(crystalTime.Year,crystalTime.Month,crystalTime.Day,crystalTime.Hour,crystalTime.Minute,crystalTime.Second);
			TimeSpan last = crystalUnlockTime.AddSeconds ((double)crystalCD) - Singleton<RefreshTimer>.inst.GetSyncTime();
			return isOpen && last.Ticks <= 0;
		}
	}
    public static KeyValuePair<List<PetInfoNew>, bool> QualityRedDot
    {
        get
        {
            // The returned list and the flag are computed independently. The list holds equipped
            // pets not yet at final quality, while the flag only needs some idle pet and the
            // Verify code to pass.
            KeyValuePair<List<PetInfoNew>, bool> ret = new KeyValuePair<List<PetInfoNew>, bool>();
            List<PetInfoNew> list = new List<PetInfoNew>();
            List<PetInfoNew> free_list = PLAYER.GetIdlePets();
            foreach (PetInfoNew it in PLAYER.m_pet_list)
            {
                if (it.IsEquip && !it.IsFinalQuality)
                {
                    list.Add(it);
                }
            }
            bool isOpen = Util.Verification.Verify(83, PLAYER.CurrentActor);
            ret = new KeyValuePair<List<PetInfoNew>, bool>(list, free_list.Count > 0 && isOpen);
            return ret;
        }
    }

	/// <summary>
	/// Uses the same Verify code as QualityRedDot's flag.
	/// </summary>
	public static bool PetRefineOpen
	{
		get {
			return Util.Verification.Verify(83, PLAYER.CurrentActor);        
		}
	}

    public static KeyValuePair<List<PetInfoNew>, bool> LevelRedDot
    {
        get
        {
            bool mount_isActive = false;
            KeyValuePair<List<PetInfoNew>, bool> ret = new KeyValuePair<List<PetInfoNew>, bool>();

            List<PetInfoNew> list = new List<PetInfoNew>();
            //坐骑等级激活
            DataList mountsList = DataListManager.inst.GetDataList("Card");//列表
            Data m_data;
            CardInfo info;
            // Scans the whole Card table for ITEM rows whose ItemType is MOUNT_RATE_UP. It stops
            // at the first one the player owns, which sets the flag's item condition.
            for (int i = 0; i < mountsList.Count; i++)
            {
                m_data = mountsList.GetByIndex(i);
                if (m_data.GetInt("Type") == (int)CardInfo.ITEM_TYPE.ITEM
                    && m_data.GetInt("ItemType") == (int)CardInfo.EXPENDABLE_ITEM_TYPE.MOUNT_RATE_UP)
                {
                    info = PLAYER.GetCardByID(m_data.ID);
                    if (info != null)
                    {
                        mount_isActive = true;
                        break;
                    }
                }
            }

            // Lists equipped pets whose level is below the current actor's level.
            foreach (PetInfoNew it in PLAYER.m_pet_list)
            {
                if (it.IsEquip && it.Level < CurrentActorInfo.level)
                {
                    list.Add(it);
                }
            }
            bool isOpen = Util.Verification.Verify(84, PLAYER.CurrentActor);
            ret = new KeyValuePair<List<PetInfoNew>, bool>(list, mount_isActive && isOpen);
            return ret;
        }
    }

	/// <summary>
	/// Same Verify code as LevelRedDot's flag.
	/// </summary>
	public static bool PetLevelUpOpen
	{
		get {
			return Util.Verification.Verify(84, PLAYER.CurrentActor);
		}
	}

    public static KeyValuePair<List<PetInfoNew>, bool> StarRedDot
    {
        get
        {
            List<PetInfoNew> list = new List<PetInfoNew>();
            KeyValuePair<List<PetInfoNew>, bool> ret = new KeyValuePair<List<PetInfoNew>, bool>();
            foreach (PetInfoNew it in PLAYER.m_pet_list)
            {
                if (it.IsEquip && !it.IsFinalStar)
                {
                    // Index 0 of the cost list is compared against gold and index 1 names a card
                    // plus the count needed, so at least two entries are expected. Example: gold
                    // cost 1000 and 3 items needed, with 1200 gold but 2 items held, means the pet
                    // is not listed.
                    List<PetMaterial> p_list = it.GetRaiseStarCost();
                    CardInfo card_abyssal = GetCardByID(p_list[1].Id);
                    if (Currrencise[CurrenciesType.GOLD] >= p_list[0].Count && card_abyssal != null && card_abyssal.CurrentCount >= p_list[1].Count)
                    {
                        list.Add(it);
                    }
                }
            }
            // Unlike QualityRedDot and LevelRedDot, the flag here depends only on the Verify code;
            // affordability lives in the list.
            bool isOpen = Util.Verification.Verify(86, PLAYER.CurrentActor);
            ret = new KeyValuePair<List<PetInfoNew>, bool>(list, isOpen);
            return ret;
        }
    }

	/// <summary>
	/// Same Verify code as StarRedDot.
	/// </summary>
	public static bool PetRaiseStarOpen
	{
		get {
			return Util.Verification.Verify(86, PLAYER.CurrentActor);        
		}
	}

    public static KeyValuePair<List<PetInfoNew>, bool> HatchRedDot
    {
        get
        {
            List<PetInfoNew> list = new List<PetInfoNew>();
            KeyValuePair<List<PetInfoNew>, bool> ret = new KeyValuePair<List<PetInfoNew>, bool>();
            foreach (PetInfoNew it in PLAYER.m_pet_list)
            {
                if (it.IsEquip && it.IsFinalStar)
                {
                    // Mirrors StarRedDot, but for equipped pets already at final star, using
                    // GetHatchCost with the same index 0 gold and index 1 card layout.
                    List<PetMaterial> p_list = it.GetHatchCost();
                    CardInfo card_superbeef = GetCardByID(p_list[1].Id);
                    if (Currrencise[CurrenciesType.GOLD] >= p_list[0].Count && card_superbeef != null && card_superbeef.CurrentCount >= p_list[1].Count)
                    {
                        list.Add(it);
                    }
                }
            }
            bool isOpen = Util.Verification.Verify(87, PLAYER.CurrentActor);
            ret = new KeyValuePair<List<PetInfoNew>, bool>(list, isOpen);
            return ret;
        }
    }

	/// <summary>
	/// Same Verify code as HatchRedDot.
	/// </summary>
	public static bool PetReviveOpen
	{
		get {
			return Util.Verification.Verify(87, PLAYER.CurrentActor);
		}
	}

    public static List<PetInfoNew> PieceRedDot
    {
        get
        {
            List<PetInfoNew> list = new List<PetInfoNew>();
            foreach (PetInfoNew it in pet_piece_list)
            {
                // Uses exact equality, so a piece whose count exceeds PieceCntMax is not listed.
                if (it.IsPiece && it.PieceCount == it.PieceCntMax)
                {
                    list.Add(it);
                }
            }
            return list;
        }
    }

	/// <summary>
	/// Three Verify codes set how many pets may be equipped. With only the first passing, 1 pet is
	/// allowed; with the first two passing, 2 pets; with all three passing, 3 pets. The getter is
	/// true when fewer pets are equipped than allowed and at least one unequipped pet exists.
	/// </summary>
	public static bool FightPetRedDot
	{
		get
		{
			bool isPanelOpen = Util.Verification.Verify(75, PLAYER.CurrentActor);
			bool isUpLevel = Util.Verification.Verify(76, PLAYER.CurrentActor);
			bool isUpLevelTwo = Util.Verification.Verify(77, PLAYER.CurrentActor);
			// Example for the second branch: the first two codes pass, 1 pet is equipped out of 4.
			// 1 > 1 is false and 4 - 1 > 0, so the result is true.
			if (isPanelOpen && !isUpLevel && !isUpLevelTwo)
			{
				if (PLAYER.EquipPetList.Count > 0)
				{
					return false;
				}
				else if (PLAYER.m_pet_list.Count - PLAYER.EquipPetList.Count > 0)
				{
					return true;
				}
				return false;
			}
			else if (isPanelOpen && isUpLevel && !isUpLevelTwo)
			{
				if (PLAYER.EquipPetList.Count > 1)
				{
					return false;
				}
				else if (PLAYER.m_pet_list.Count - PLAYER.EquipPetList.Count > 0)
				{
					return true;
				}
				return false;
			}
			else if (isPanelOpen && isUpLevel && isUpLevelTwo)
			{
				if (PLAYER.EquipPetList.Count > 2)
				{
					return false;
				}
				else if (PLAYER.m_pet_list.Count - PLAYER.EquipPetList.Count > 0)
				{
					return true;
				}
				return false;
			}
			// Reached when the first code fails, or when the second fails but the third passes.
			return false;
		}
	}

    /// <summary>
    /// Handles a full pet snapshot by clearing all three lists and resetting the cost cache, then
    /// rebuilding. SubType 1 entries are pets and SubType 2 entries are pieces; other subtypes are
    /// ignored.
    /// </summary>
    public static void InitPetList(PKS_ZC_PET_LIST msg)//初始化宠物列表
    {
        m_pet_list.Clear();
        EquipPetList.Clear();
        pet_piece_list.Clear();
        // With no unequipped pets the cache stays int.MaxValue, and any gold comparison against it
        // fails.
        LowestPetQualityCost = int.MaxValue;
        PetInfoNew pet;
        int cost;
        foreach (PKS_ZC_PET it in msg.Pets)
        {
            pet = new PetInfoNew(it);
            if (pet.SubType == 1)
            {
                m_pet_list.Add(pet);
                if (pet.IsEquip && !EquipPetListContain(pet))
                {
                    EquipPetList.Add(pet);
                }
                if (!pet.IsEquip)
                {
                    // Only unequipped pets contribute to LowestPetQualityCost.
                    cost = pet.QualityCost(pet.CostParam);
                    if (cost < LowestPetQualityCost)
                    {
                        LowestPetQualityCost = cost;
                    }
                }
            }
            else if (pet.SubType == 2)
            {
                    pet_piece_list.Add(pet);
                    // The holiday pet piece ID comes from WelfareConfig row 1. A match flags the
                    // HolidayLimitTimePet red event.
                    if (pet.ID == DataListManager.inst.GetData("WelfareConfig", 1).GetInt("HolidayPetPiece"))
                    {
                        Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.HolidayLimitTimePet].Changed = true;
                    }
            }
        }
        // DateTime.Parse throws on text it cannot parse.
        createPlayerTime = DateTime.Parse(msg.PcCreateTime);
        // Has to run after the loop so FightPetRedDot counts the rebuilt lists.
        FightSpace = PLAYER.FightPetRedDot;
        PetPieceCall = false;
        PLAYER.m_pet_list.Sort(OrderByEquip);
        PLAYER.pet_piece_list.Sort(OrderByPiect);

        // LegendPetState is split on '|': element 0 is a state number and element 1 a time, and a
        // missing second part throws. States 0 and 1 set the mount mode and leave the pet Lock. A
        // state of 2 or more marks the mount Got and sets the pet mode to state - 2; for example,
        // 3 gives mode 1.
        string[] stateAndCD = msg.LegendPetState.Split('|');


        int state = stateAndCD[0].ToInt();
        if (state < 2)
        {
            GiftMountGot = (GiftMountMode) state;
            GiftPetGot = GiftMountMode.Lock;
        }
        else
        {
            GiftMountGot = GiftMountMode.Got;
            GiftPetGot = (GiftMountMode)(state - 2);
        }

        giftMountTime = DateTime.Parse(stateAndCD[1]);

		Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.PetUpdate].Changed = true;

    }

    /// <summary>
    /// On success, a selected pet with no pieces left is removed from pet_piece_list. The count is
    /// checked before curPet.OnActive runs.
    /// </summary>
    public static void OnPetActive(PKS_ZC_PET_ACTIVATION msg)//激活宠物的结果
    {
        if (msg.Result == (int)PKS_ZC_PET_ACTIVATION.RESULT.SUCC)
        {
            if (curPet.PieceCount <= 0)
            {
                pet_piece_list.Remove(PLAYER.curPet);
            }
            curPet.OnActive(msg);
        }
    }

    /// <summary>
    /// Merges a partial pet list, with UpdatePet counting how many new pets were created. It then
    /// refreshes derived state, sort order and open panels, and queues a delayed pet check.
    /// </summary>
    public static void OnPetUpdate(PKS_ZC_UPDATE_PET_LIST msg)//更新单个宠物信息
    {
        int addCnt = 0;
        foreach (var p in msg.Pets)
        {
            UpdatePet(p, ref addCnt);
        }
        BeyondRangeNotice(addCnt);
        PLAYER.FightSpace = PLAYER.FightPetRedDot;
        PLAYER.PetPieceCall = false;
        PLAYER.m_pet_list.Sort(OrderByEquip);
        PLAYER.pet_piece_list.Sort(OrderByPiect);
        // The flag is gold >= LowestPetQualityCost. Example: 500 gold against a cost of 800 gives
        // false. It is skipped when CurrentActorInfo is null.
        if (CurrentActorInfo != null)
            RefinePetGoldEnough = Currrencise[CurrenciesType.GOLD] < LowestPetQualityCost ? false : true;
        Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.PetUpdate].Changed = true;
        // GetPanelExist only returns panels already created; the Unity object bool check skips
        // missing ones.
        Panel_Pet pet_panel = UI.GetPanelExist<Panel_Pet>();
        if (pet_panel && pet_panel.IsVisible())
        {
            pet_panel.Invalidate();
        }
        Panel_PetQuality pet_quality_panel = UI.GetPanelExist<Panel_PetQuality>();
        if (pet_quality_panel && pet_quality_panel.IsVisible())
        {
            // When the selected pet has reached final quality, the quality panel is swapped for
            // the detail panel instead of being redrawn.
            if (curPet.IsFinalQuality)
            {
                pet_quality_panel.SetVisible(false);
                UI.GetPanel<Panel_PetDetail>().SetVisible(true);
            }
            else
            {
                pet_quality_panel.Invalidate();
            }
        }

        if (UI.IsPanelVisible<Panel_PetDetail>())
        {
            Panel_PetDetail detailPanel = UI.GetPanel<Panel_PetDetail>();
            // Only tab 0 of the detail panel triggers curPet.OnFighting.
            if (detailPanel.TabIndex == 0 && curPet != null)
            {
                curPet.OnFighting();
            }
        }
        if (UI.IsPanelVisible<Panel_PetLevel>())
        {
            Panel_PetLevel levelPanel = UI.GetPanel<Panel_PetLevel>();
			levelPanel.Invalidate();
        }

        StrongerManager.Inst.UpdatePetInfo();

        // The CHECK_PET_DIE refresh is queued for later, not run inline.
        UI.DelayReflushUIMsg msgDelay = new UI.DelayReflushUIMsg(UI.DelayType.CHECK_PET_DIE, null);
        UI.DelayReflushQue.Enqueue(msgDelay);

    }

    /// <summary>
    /// Matches by Uid, so a different PetInfoNew instance with the same uid counts as present.
    /// </summary>
    static bool EquipPetListContain(PetInfoNew pet)
    {
        for (int i = 0; i < EquipPetList.Count; i++)
        {
            if (EquipPetList[i].Uid == pet.Uid)
            {
                return true;
            }
        }
        return false;
    }

    static void BeyondRangeNotice(int addCnt)
    {
        Data petData = DataListManager.inst.GetData("PetConfig", 1);
        int warnCnt = petData.GetInt("WarnCount");
        // Warns at most once per update message. It needs at least one newly added pet, a
        // configured WarnCount above zero, and a list size that has reached it. Example: WarnCount
        // 50 with 50 pets after adding triggers the message.
        if (addCnt > 0 && warnCnt > 0 && PLAYER.m_pet_list.Count >= warnCnt)
        {
            UI.FloatingBox(TEXT.MESSAGE("PetBeyondRange"));
        }
    }

    /// <summary>
    /// Classifies an update by looking up TypeId in the Pet table, then branches on that row's
    /// SubType. Pets and pieces go to their own lists, and mounts go through AddPet or
    /// UpdatePetInfo.
    /// </summary>
    static void UpdatePet(PKS_ZC_PET p, ref int addCnt)
    {
        PetInfoNew pet = null;

        //检查是宠物还是坐骑
        Data itemData = DataListManager.inst.GetData("Pet", p.TypeId);
        // A TypeId with no Pet row is treated as a mount, and only its equip index is pushed
        // through UpdatePetInfo.
        if (itemData == null)
        {
            itemData = DataListManager.inst.GetData("PetMounts", p.TypeId);
            int index = p.EquipIndex == 0 ? 1 : 0; //0出战1骑乘
            UpdatePetInfo(p.Uid, 0, index, 0);
            return;
        }


        if (itemData.GetInt("SubType") == (int)PetInfoNew.SUBTYPE.PET)//宠物
        {
            pet = GetPet(p);
            if (pet == null)//新增
            {
                // A new pet goes through the same bookkeeping as in InitPetList, and increments
                // addCnt for BeyondRangeNotice.
                pet = new PetInfoNew(p);
                m_pet_list.Add(pet);
                NoticeManager.Inst.ShowDailyNotice(DailyNoticeType.Pet, pet.Name_CN);

                if (!EquipPetListContain(pet) && pet.IsEquip)
                {
                    EquipPetList.Add(pet);
                }
                if (!pet.IsEquip)
                {
                    int cost = pet.QualityCost(pet.CostParam);
                    if (cost < LowestPetQualityCost)
                    {
                        LowestPetQualityCost = cost;
                    }
                }
                addCnt += 1;
            }
            else if (pet != null)//更新
            {
                // After Update, EquipPetList is brought in line with the pet's new IsEquip state
                // in either direction.
                pet.Update(p);
                if (EquipPetListContain(pet) && !pet.IsEquip)
                {
                    PLAYER.EquipPetList.Remove(pet);
                }
                if (!EquipPetListContain(pet) && pet.IsEquip)
                {
                    PLAYER.EquipPetList.Add(pet);
                    // A pet that just became equipped no longer counts toward the cache. If its
                    // cost is <= the cached lowest it may have been the cheapest, so the cache is
                    // rebuilt from scratch.
                    int cost = pet.QualityCost(pet.CostParam);
                    if (cost <= LowestPetQualityCost)
                    {
                        UpdateLowestPetRefineCost();
                    }
                    // 刷新标签
					Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Gold].Changed = true;
					Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Card].Changed = true;
                }
                // An unequipped pet can only lower the cached cost here. Raising it needs the full
                // recompute in UpdateLowestPetRefineCost.
                if (!pet.IsEquip)
                {
                    int cost = pet.QualityCost(pet.CostParam);
                    if (cost < LowestPetQualityCost)
                    {
                        LowestPetQualityCost = cost;
                    }
                }
            }
        }
        else if (itemData.GetInt("SubType") == (int)PetInfoNew.SUBTYPE.PIECE)//碎片
        {
            // An existing piece is updated only when PileNum is above zero. An update carrying
            // zero leaves the stored piece data as it was.
            pet = GetPetPiece(p);
            if (pet == null)//新增
            {
                pet = new PetInfoNew(p);
                PLAYER.pet_piece_list.Add(pet);
                NoticeManager.Inst.ShowDailyNotice(DailyNoticeType.Pet, pet.Name_CN);
            }
            else if (pet != null)//更新
            {
                if (p.PileNum > 0)
                {
                    pet.Update(p);
                }
            }
            // Same holiday-piece check as in InitPetList, applied to both new and existing pieces.
            if (pet.ID == DataListManager.inst.GetData("WelfareConfig", 1).GetInt("HolidayPetPiece"))
            {
                Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.HolidayLimitTimePet].Changed = true;
            }
        }
        else if (itemData.GetInt("SubType") == (int)PetInfoNew.SUBTYPE.MOUNT)//坐骑
        {
            // Mounts are looked up by TypeId, not uid. A mount not yet known is built from four
            // copied fields and added, and the notice reads its name back through GetPetById.
            int index = p.EquipIndex == 0 ? 1 : 0; //0出战1骑乘
            if (GetPetById(p.TypeId) == null)
            {
                PKS_ZC_MOUNT_PET mount = new PKS_ZC_MOUNT_PET();
                mount.TypeId = p.TypeId;
                mount.EquipIndex = p.EquipIndex;
                mount.Level = p.Level;
                mount.Uid = p.Uid;
                AddPet(mount);
                NoticeManager.Inst.ShowDailyNotice(DailyNoticeType.Pet, GetPetById(mount.TypeId).Name);
            }
            else
            {
                UpdatePetInfo(p.Uid, 0, index, 0);
            }
        }
    }

    /// <summary>
    /// Counts pets of the given type and returns, through minScore, the counted pet with the lowest
    /// Score; the earliest wins on ties. minScore is null when nothing is counted.
    /// </summary>
    public static int GetPetCntById(int typeId, out PetInfoNew minScore, bool includeEquipped = true, bool exceptItself = true, ulong selfUid = 0)
    {
        int result = 0;
        minScore = null;
        foreach (PetInfoNew it in m_pet_list)
        {
            if (it.Id == typeId)
            {
                // With the defaults exceptItself true and selfUid 0, any pet whose Uid is 0 is
                // skipped.
                if (exceptItself)
                {
                    if (it.Uid == selfUid)
                    {
                        continue;
                    }
                }

                // When includeEquipped is false, equipped pets are neither counted nor considered
                // for minScore.
                if (includeEquipped)
                {
                    result++;
                    if (minScore == null)
                    {
                        minScore = it;
                    }
                    else if (it.Score < minScore.Score)
                    {
                        minScore = it;
                    }
                }
                else
                {
                    if (!it.IsEquip)
                    {
                        result++;
                        if (minScore == null)
                        {
                            minScore = it;
                        }
                        else if (it.Score < minScore.Score)
                        {
                            minScore = it;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first pet in m_pet_list with the message's uid, or null.
    /// </summary>
    static PetInfoNew GetPet(PKS_ZC_PET p)
    {
        foreach (PetInfoNew it in m_pet_list)
        {
            if (it.Uid == p.Uid)
            {
                return it;
            }
        }
        return null;
    }

    /// <summary>
    /// Same uid lookup over pet_piece_list.
    /// </summary>
    static PetInfoNew GetPetPiece(PKS_ZC_PET p)
    {
        foreach (PetInfoNew it in pet_piece_list)
        {
            if (it.Uid == p.Uid)
            {
                return it;
            }
        }
        return null;
    }

    /// <summary>
    /// Matching pets are collected first and removed afterwards, so no list is modified while a
    /// foreach is walking it. A uid found in several lists is collected once from each.
    /// </summary>
    public static void OnPetRemove(PKS_ZC_REMOVE_PET msg)
    {
        List<PetInfoNew> list = new List<PetInfoNew>();
        foreach(ulong uid in msg.PetUids)
        {
            foreach (PetInfoNew it in PLAYER.m_pet_list)
            {
                if (it.Uid == uid)
                {
                    list.Add(it);        
                }
            }
            foreach (PetInfoNew it in pet_piece_list)
            {
                if (it.Uid == uid)
                {
                    list.Add(it);
                }
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (m_pet_list.Contains(list[i]))
            {
                PLAYER.m_pet_list.Remove(list[i]);
            }
            if (PLAYER.pet_piece_list.Contains(list[i]))
            {
                PLAYER.pet_piece_list.Remove(list[i]);
            }
            if (PLAYER.EquipPetListContain(list[i]))
            {
                PLAYER.EquipPetList.Remove(list[i]);   
            }
        }
        // A full recompute is needed because a removed pet may have been the cheapest unequipped
        // one.
        UpdateLowestPetRefineCost();
        PLAYER.FightSpace = PLAYER.FightPetRedDot;
        PLAYER.m_pet_list.Sort(OrderByEquip);
        PLAYER.pet_piece_list.Sort(OrderByPiect);
        Panel_Pet pet_panel = UI.GetPanelExist<Panel_Pet>();
        if (pet_panel && pet_panel.IsVisible())
        {
            pet_panel.Invalidate();
        }
        Panel_PetQuality pet_quality_panel = UI.GetPanelExist<Panel_PetQuality>();
        if (pet_quality_panel && pet_quality_panel.IsVisible())
        {
            // A visible quality panel is refreshed through OnQualityEXP1 with a null argument, not
            // through Invalidate.
            pet_quality_panel.OnQualityEXP1(null);
        }
    }

    /// <summary>
    /// Rebuilds the cache from every unequipped pet, ending at int.MaxValue when none exist.
    /// </summary>
    public static void UpdateLowestPetRefineCost()
    {
        LowestPetQualityCost = int.MaxValue;
        foreach (PetInfoNew it in m_pet_list)
        {
            if (it.IsEquip)
            {
                continue;
            }
            int cost = it.QualityCost(it.CostParam);
            if (cost < LowestPetQualityCost)
            {
                LowestPetQualityCost = cost;
            }
        }
    }

    public static List<PetInfoNew> GetIdlePets()
    {
        List<PetInfoNew> resultList = new List<PetInfoNew>();
        foreach(PetInfoNew it in m_pet_list)
        {
            if(it.IsEquip)
            {
                continue;
            }
            resultList.Add(it);
        }
        // Sorting a new list leaves m_pet_list's OrderByEquip order untouched.
        resultList.Sort(OrderByOrderIndex);
        return resultList;
    }
    #endregion
}
