/*
 * Static player helpers for entering dungeons and upgrading equipment. They tell the player,
 * through a floating message, why a dungeon can't be entered. They pass lottery requests and
 * replies between the UI and the network, and move the actor along waypoints read from the Zone
 * table. They also decide from gold, stock and table rows whether equipment can be refined,
 * starred or inlaid. Shared static state ties the calls together: LoadDungeonPoints and
 * SetDungeonInitPos must run before Dungeon_MoveNextPoint, SelectLottery stores the callback that
 * OnDungeonLetteryReward later uses, and InitDungeonOnClientList fills the list that
 * SetDungeonInClient reads.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Share;

using Message.Server.Game.Protocol.ZC;
using static NET;
using DataProperty;
using Util;

static public partial class PLAYER
{
    /// <summary>
    /// Checks the entry conditions in a fixed order (the dungeon's pre state, the unlock for its
    /// type, the actor level, the main quest) and shows a floating message for the first one that
    /// fails only, then returns. If every check passes, nothing is shown.
    /// </summary>
    static public void ShowLimitInfomation(DungeonInfo info)
    {
        string message = string.Empty;
        // A dungeon still in the Pre state is reported before any unlock, level or quest check is
        // made.
        if ((int)info.DungeonStat == (int)DungeonType.Pre)
        {
            message = string.Format(TEXT.MESSAGE("PreDungeonNotOpen"));
            UI.FloatingBox(message, 100, default(Color), FloatingPosY.Dungeon, "UI", "Sound/system/button_click_2");
            return;
        }

        // Stays false for any DungeonType not listed below, so such a dungeon takes the unlock
        // branch with message still empty.
        bool typeEvent = false;
        switch (info.DungeonType)
        {
            // Each case asks Verification whether the unlock slot tied to that dungeon type has
            // been reached by the current actor, and picks the matching text key.
            case (int)DungeonMaze.DUNGEON_NORMAL:
                typeEvent = (Verification.Verify((int)UnlockPosition.DungeonNormal, CurrentActor));
                message = TEXT.MESSAGE("NormalDungeonNotOpen");
                break;

            case (int)DungeonMaze.DUNGEON_ELITE:
                typeEvent = (Verification.Verify((int)UnlockPosition.DungeonElite, CurrentActor));
                message = TEXT.MESSAGE("EliteDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_EXP:
                typeEvent = (Verification.Verify((int)UnlockPosition.Exp, CurrentActor));
                message = TEXT.MESSAGE("ExpDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_MONEY:
                typeEvent = (Verification.Verify((int)UnlockPosition.Gold, CurrentActor));
                message = TEXT.MESSAGE("CoinDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_TREASURE:
                typeEvent = (Verification.Verify((int)UnlockPosition.Treasure, CurrentActor));
                message = TEXT.MESSAGE("TreasureDungeonNotOpen");
                break;
            // The team normal, team elite and team fruits cases all report the same
            // TeamDungeonNotOpen text; only guard and treasure team dungeons have their own keys.
            case (int)DungeonMaze.DUNGEON_TEAME_NORMAL:
                typeEvent = (Verification.Verify((int)UnlockPosition.TeamDungeon, CurrentActor));
                message = TEXT.MESSAGE("TeamDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_TEAME_ELITE:
                typeEvent = (Verification.Verify((int)UnlockPosition.TeamElite, CurrentActor));
                message = TEXT.MESSAGE("TeamDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_TEAME_FRUITS:
                typeEvent = (Verification.Verify((int)UnlockPosition.TeamFruits, CurrentActor));
                message = TEXT.MESSAGE("TeamDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_TEAME_GUARD:
                typeEvent = (Verification.Verify((int)UnlockPosition.TeamGuard, CurrentActor));
                message = TEXT.MESSAGE("TeamGuardDungeonNotOpen");
                break;
            case (int)DungeonMaze.DUNGEON_TEAME_TREASURE:
                typeEvent = (Verification.Verify((int)UnlockPosition.TeamTreasure, CurrentActor));
                message = TEXT.MESSAGE("TeamTreasureDungeonNotOpen");
                break;
        }

        // A locked type ends the check here, so a locked dungeon never reports level or quest
        // shortfalls.
        if (!typeEvent)
        {
            UI.FloatingBox(message, 100, default(Color), FloatingPosY.Dungeon, "UI", "Sound/system/button_click_2");
            return;
        }

        // Equal level passes: with LevelReq 30, an actor at level 30 gets through. The message
        // below shows OpenLevel rather than LevelReq.
        bool levelEvent = info.LevelReq <= CurrentActorInfo.level;
        if (!levelEvent)
        {
            int requestLevel = info.OpenLevel;
            message = string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), requestLevel);
            UI.FloatingBox(message, 100, default(Color), FloatingPosY.Dungeon, "UI", "Sound/system/button_click_2");
            return;
        }
		
        // Passes only when the current main quest ID is at least TaskReq and that quest is
        // complete. For example, with TaskReq 105, current quest 110 complete passes, while
        // current quest 105 not yet complete fails.
        bool taskEvent = info.TaskReq <= QuestManager.curMainQuest.ID  &&  QuestManager.curMainQuest.IsComplete;
        if (!taskEvent)
        {
            Data taskData = DataListManager.inst.GetData("Quest", info.TaskReq);
            // The quest caption carries inline markup tags; the two Replace calls below swap each
            // old tag for its new counterpart before the caption goes into the message.
            string oldName = "[735a4e]";
            string oldContent = "[f05e31]";
            string newName = "[70DF54]";
            string newContent = "[FF9C51]";
            string taskName = taskData.GetString("caption_title");
            string newTaskName = taskName.Replace(oldName,newName);
            string taskContent = newTaskName.Replace(oldContent,newContent);
            string reason = string.Format(TEXT.MESSAGE("Dungeon_TaskNotComplete1"), taskContent);

            UI.FloatingBox(reason, 100, default(Color), FloatingPosY.Dungeon, "UI", "Sound/system/button_click_2");
            return;
        }
    }
	
	/// <summary>
	/// Handles the server's lottery list: the result card panel is filled with the offered items
	/// first, and only then does the GameManager bring the panel up.
	/// </summary>
	static public void OnDungeonLettery(PKS_ZC_DUNGEON_LOTTERY_LIST msg)
	{
		Panel_DungeonResCard pctmp = UI.GetPanel<Panel_DungeonResCard>();
		pctmp.Init(msg.itemList);
		Singleton<GameManager>.inst.DungeonResPanel();
	}
	
	/// <summary>
	/// Puts the UI into its waiting state, sends the request for the chosen step, and keeps the
	/// callback in a static field for OnDungeonLetteryReward.
	/// </summary>
	static public void SelectLottery(int step, Callback_Request<PKS_ZC_DUNGEON_LOTTERY_REWARD> callback)
	{
        UI.Wait(true);
		GAME_REQ.Request_DungeonLettery(step);
		lotteryCallback = callback;
	}
	
	/// <summary>
	/// Forwards the reward message to the callback last stored by SelectLottery. The field is not
	/// cleared here, so a later reward reaches the same callback again; with no callback stored,
	/// the message is dropped.
	/// </summary>
	static public void OnDungeonLetteryReward(PKS_ZC_DUNGEON_LOTTERY_REWARD msg)
	{
		if(lotteryCallback != null)
		{
			lotteryCallback(msg);
		}
	}

    /// <summary>
    /// Registers the Normal and Elite types as the ones that SetDungeonInClient treats as running
    /// on the client. This must run before SetDungeonInClient, or every check finds an empty list.
    /// </summary>
    private static void InitDungeonOnClientList()
    {
        mDungeonOnClientList.Add((int)DungeonType.Normal);
        mDungeonOnClientList.Add((int)DungeonType.Elite);
    }

    /// <summary>
    /// Recomputes the flag from scratch on every call. A wonderland dungeon is looked up by the
    /// WonderLand type; any other dungeon is looked up by the type of CurDungeonInfo.
    /// </summary>
    public static void SetDungeonInClient(bool isWonderLand)
    {
        // Reset first, so a type not in the list always leaves the flag false instead of keeping
        // an earlier value.
        mDungeonInClient = false;

        if (isWonderLand)
        {
            if (mDungeonOnClientList.Contains((int)DungeonType.WonderLand))
            {
                mDungeonInClient = true;
            }
        }
        else
        {
			if  (mDungeonOnClientList.Contains( CurDungeonInfo.DungeonType)) {
				mDungeonInClient = true;
			}
        }
    }

    /// <summary>
    /// Only reflects the last SetDungeonInClient call; it is not recomputed on read.
    /// </summary>
    public static bool IsDungeonOnClient
    {
        get
        {
            return mDungeonInClient;
        }
    }
    /// <summary>
    /// Sets bit starIndex in baseStar. For example, baseStar 1 with starIndex 2 gives 1 | 4 = 5.
    /// </summary>
    private static int GetStarStatus(int baseStar, int starIndex)
    {
        baseStar |= (1 << starIndex);

        return baseStar;
    }

    /// <summary>
    /// Builds a star bitmask for the finished dungeon. Bit 0 is always set, and bits 1 and 2 mark
    /// the first and second conditions as met. A third or later condition is never read, and a list
    /// with fewer than two entries simply sets fewer bits.
    /// </summary>
    private static int CheckDungeonStar(List<StarCondition> list)
    {
        // Starts at 1, so clearing the dungeon alone is worth one star. With both conditions met
        // the result is 1 | 2 | 4 = 7; with only the second met it is 1 | 4 = 5.
        int result = 1;

        for (int i = 0; i < 2; i++)
        {
            if (i >= list.Count)
                break;

            StarCondition condition = list[i];

            switch (condition.Type)
            {
                case StarConditionType.Time:
                    // Elapsed time since DungeonStartTime, counted from the synced clock. Only the
                    // Minutes and Seconds parts enter the total below: 2 min 30 s gives 150,
                    // compared strictly below condition.Num.
                    TimeSpan timecost = RefreshTimer.inst.GetSyncTime() - DungeonStartTime;
                    if (timecost.Minutes * 60 + timecost.Seconds < condition.Num)
                        result = GetStarStatus(result, i + 1);
                    break;

                case StarConditionType.RestBlood:
                    int hp = PLAYER.Nature[NatureType.CAL_HP];
                    int max = PLAYER.Nature[NatureType.PRO_MAX_HP];

                    // Remaining HP as a percentage of max HP, which must be strictly above Num.
                    // For example, 450 of 600 HP is 75, so a Num of 75 fails and 74 passes.
                    if ((float)hp / (float)max * 100 > condition.Num)
                        result = GetStarStatus(result, i + 1);
                    break;

                case StarConditionType.CriticalTime:
                    // The crit and dodge counters must strictly exceed Num, so equal counts do not
                    // earn the star.
                    if (CritCnt > condition.Num)
                        result = GetStarStatus(result, i + 1);
                    break;

                case StarConditionType.Dodge:
                    if (DodgeCnt > condition.Num)
                        result = GetStarStatus(result, i + 1);
                    break;

                case StarConditionType.HitRate:
                    // HitRate is scaled by 100 before the comparison, so a rate of 0.9 meets any
                    // Num below 90.
                    if (HitRate * 100 > condition.Num)
                        result = GetStarStatus(result, i + 1);
                    break;

                case StarConditionType.BeenCriticalTime:
                    // This condition is reversed: the star is earned when the actor has been
                    // critted fewer than Num times.
                    if (BeenCritCnt < condition.Num)
                        result = GetStarStatus(result, i + 1);
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Sends the actor toward the next waypoint. It does nothing when LoadDungeonPoints found no
    /// path (needCheck false), or while the actor is already running, so that a move in progress is
    /// not replaced.
    /// </summary>
    public static void Dungeon_MoveNextPoint()
    {
		if (!needCheck) {
			return;
		}
		if (CurrentActor.State == CharacterState.RUN) {
			return ;
		}
        // Held in a static field, so the chosen target stays available after this call.
        curDungeonPoint = GetPathPoint();
        if (curDungeonPoint != null)
        {
            GAME_REQ.Move(curDungeonPoint.point);
            // These flags mark the move as client-driven pathing and make GAME_REQ send the move
            // request.
            IsFindPathInClient = true;
            GAME_REQ.ForceSendMove = true;
        }
    }
	
    /// <summary>
    /// Reads waypoints from the Zone row's DungeonPos text, which has the shape "x,z_x,z_...". Each
    /// underscore-separated segment must hold two comma-separated numbers. Every point gets y = 0
    /// and starts not arrived.
    /// </summary>
    public static void LoadDungeonPoints(int id)
    {
        // Cleared first, so the list always reflects only the latest zone, even when the new zone
        // has no path.
        pointList.Clear();
        Data zoneData = DataListManager.inst.GetData("Zone", id);
        string posStr = zoneData.GetString("DungeonPos");
        // An empty DungeonPos turns waypoint moves off until a zone that has points is loaded.
        if (posStr == string.Empty)
        {
			needCheck = false;
            return;
        }

        needCheck = true;
        // For example, "10,5_20,8" gives two points, (10, 0, 5) and (20, 0, 8), kept in text
        // order.
        string[] pointStrs = posStr.Split('_');
        foreach (string str in pointStrs)
        {
            string[] xzStr = str.Split(',');
            float x = ZALVEROUtil.ToFloat(xzStr[0]);
            float z = ZALVEROUtil.ToFloat(xzStr[1]);

            DungeonPoint point = new DungeonPoint();
            point.point = new Vector3(x, 0, z);
            point.isArrived = false;
            pointList.Add(point);

        }
    }

    /// <summary>
    /// Stores the reference position that GetPathPoint measures progress from; it should be set on
    /// entering the dungeon, before any waypoint move.
    /// </summary>
    public static void SetDungeonInitPos(float x, float y)
    {
        mBeginPos.Set(x, y);
    }

    /// <summary>
    /// Returns the first waypoint, in list order, that lies farther from the start than the actor
    /// does and is at least 1 unit from the actor. It returns null when no point qualifies. Each
    /// distance is taken in 2D: the actor's x and y, and each point's x and z.
    /// </summary>
    private static DungeonPoint GetPathPoint()
    {
        DungeonPoint result = null;

        Vector2 curPos = new Vector2(CurrentActor.Pos.x, CurrentActor.Pos.y);
        //计算目前距离起始点的位置
        float offset = Vector2.Distance(curPos, mBeginPos); 
        //这里考虑到有时人物站立位置不准，防止当起始点等于或小于0.5时出现无法找点的情况
        float curMinOffset = 1.0f;

        // Order matters: the points are expected to run outward from the start, so the first
        // farther point is the next one ahead. For example, with the actor 12 from the start and
        // points at 10, 15 and 30, the one at 15 is chosen if it is at least 1 unit from the
        // actor.
        foreach (DungeonPoint item in pointList)
        {
            Vector2 tempPos = new Vector2(item.point.x, item.point.z);
            float tempOffset = Vector2.Distance(tempPos, mBeginPos);
            float tempOffset2 = Vector2.Distance(tempPos, curPos);  //计算将点与目前位置的距离，防止寻路距离过大
            if (tempOffset > offset && tempOffset2 >= curMinOffset)
            {
                result = item;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Recursively checks whether itemTypeId can be covered in the needed amount from stock, or by
    /// combining ingredients through the CardCombin table, and adds up the combine prices in
    /// totalCost. checkCount limits how deep combining may nest: with the default of 4, at most
    /// four recipe levels are opened.
    /// </summary>
    public static bool CheckItemCombin(out int totalCost, int itemTypeId, int costNumber = 0, int needCount = 1, int checkCount = 4)
    {
        // totalCost carries the running sum in and out of each recursive call, so ingredients
        // checked later add onto the cost of those checked earlier.
        totalCost = costNumber;
        
        //查询物品数量
        needCount = GetItemNeedCount(itemTypeId, needCount);

        //如果却材料
        if (needCount > 0)
        {
            // Reached only when stock falls short. With no recipe row, the missing amount cannot
            // be made and the check fails.
            Data tempItem = DataListManager.inst.GetData("CardCombin", itemTypeId);
            if (tempItem != null)
            {
                //检查 是否允许再合成
                if (checkCount > 0)
                {
                    // A recipe with no valid ingredient slots counts as not craftable.
                    List<int[]> dataList = GetNeedItemList(tempItem);

                    if (dataList.Count > 0)
                    {
                        // Every ingredient of this recipe is checked one level deeper, each with
                        // the same reduced budget.
                        int temp = --checkCount;
                        bool result = false;

                        foreach (int[] data in dataList)
                        {
                            // Ingredient demand scales with the shortfall. For example, missing 2
                            // of the item with a recipe needing 3 of Y checks for 6 of Y.
                            result = CheckItemCombin(out totalCost, data[0], totalCost, data[1] * needCount, temp);

                            // The first ingredient that can be neither found nor made fails the
                            // whole check at once; costs already added stay in totalCost.
                            if (!result)
                                return result;
                        }

                        // The recipe's price is added once at this level, whatever the shortfall.
                        totalCost += tempItem.GetInt("price");
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }

        // Stock already covers the need, so nothing is combined and totalCost is left as passed
        // in.
        return true;
    }

    /// <summary>
    /// Collects up to three {item id, count} pairs from a CardCombin row's item1/count1 to
    /// item3/count3 columns.
    /// </summary>
    private static List<int[]> GetNeedItemList(Data tempItem)
    {
        List<int[]> result = new List<int[]>();     // first是需要的子材料种类  second是需要的子材料数量

        int item = 0;
        int count = 0;
        string itemPrefix = "item";
        string countPrefix = "count";
        for (int i = 1; i < 4; i++)
        {
            item = tempItem.GetInt(itemPrefix + i);
            count = tempItem.GetInt(countPrefix + i);

            // A slot is kept only when neither its item nor its count reads -7, so the result can
            // hold zero to three pairs.
            if (item != -7 && count != -7)
            {
                result.Add(new int[2] { item, count });
            }
        }

        return result;
    }

    /// <summary>
    /// Returns how many of itemTypeId are still missing after counting every inventory stack of
    /// that type. For example, a need of 10 with stacks of 4 and 3 returns 3, while stacks of 4 and
    /// 8 return 0.
    /// </summary>
    private static int GetItemNeedCount(int itemTypeId, int needCount)
    {
        foreach (Share.CardInfo item in PLAYER.inven.Values)
        {
            if (item.type_id == itemTypeId)
            {
                // Returns 0 as soon as one stack covers what is left; otherwise that stack's count
                // is taken off and the search goes on.
                if (item.pileNum >= needCount)
                    return 0;
                else
                    needCount -= item.pileNum;
            }
        }

        return needCount;
    }

    /// <summary>
    /// These four checks each ask Verification whether one upgrade feature (refine, raise star,
    /// inlay, baptize) is unlocked for the current actor.
    /// </summary>
    public static bool CheckRefineUnlock()
    {
        return Verification.Verify((int)UnlockPosition.RefineEquip, CurrentActor);
    }
    public static bool CheckRaiseStarUnlock()
    {
        return Verification.Verify((int)UnlockPosition.RaiseStart,CurrentActor);
    }

    public static bool CheckInlayUnlock()
    {
        return Verification.Verify((int)UnlockPosition.Jewel, CurrentActor);
    }

    public static bool CheckBaptizeUnlock()
    {
        return Verification.Verify((int)UnlockPosition.Baptize, CurrentActor);
    }

    //提升炼化等级
    public static bool CheckEquipRefineGold(CardInfo card, Data refine)
    {
        // The card argument is not read; only the row's Cost is compared with the actor's gold,
        // and having exactly the cost passes.
        int costGold = refine.GetInt("Cost");
        int curGold = CurrentActorInfo.currencies[CurrenciesType.GOLD];
        if (curGold < costGold)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Both material slots of the refine row must be covered. An item absent from the inventory
    /// fails even when its required number would be zero.
    /// </summary>
    public static bool CheckEquipRefineMat(Data refine)
    {
        int id  = refine.GetInt("ItemID1");
        int num = refine.GetInt("Num1");

        CardInfo info = GetCardByID(id);
        if (info == null)
        {
            return false;
        }
        if (info.pileNum < num)
        {
            return false;
        }

        // The same variables are reused for the second slot, read from the ItemID2 and Num2
        // columns.
        id = refine.GetInt("ItemID2");
        num = refine.GetInt("Num2");
        info = GetCardByID(id);
        if (info == null)
        {
            return false;
        }
        if (info.pileNum < num)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tells whether the card can be refined right now. It checks, in order, that the refine level
    /// is below the maximum and below the actor level, that there is enough gold, and that both
    /// refine materials are held in sufficient number. The row is looked up by the card's current
    /// refine level.
    /// </summary>
    public static bool CheckEquipRefineEvent(CardInfo card)
    {
        bool result = false;
        Data refine = DataListManager.inst.GetData("EquipRefine", card.RefineLevel);
        if (card.RefineLevel >= card.MaxRefineLevel)
        {
            return result;
        }

        // The refine level is capped by the actor level; for example, at actor level 40 a card
        // already at refine 40 gets no hint.
        if (card.RefineLevel >= PLAYER.CurrentActorInfo.level)
        {           
            return result;
        }
        // The gold and material checks below repeat those in CheckEquipRefineGold and
        // CheckEquipRefineMat.
        int costGold = refine.GetInt("Cost");
        int curGold = CurrentActorInfo.currencies[CurrenciesType.GOLD];
        if (curGold < costGold)
        {
            return result;
        }
        int id = refine.GetInt("ItemID1");
        int num = refine.GetInt("Num1");

        CardInfo info = GetCardByID(id);
        if (info == null)
        {
            return result;
        }
        if (info.pileNum < num)
        {
            return result;
        }

        id = refine.GetInt("ItemID2");
        num = refine.GetInt("Num2");

        info = GetCardByID(id);
        if (info == null)
        {
            return result;
        }
        if (info.pileNum < num)
        {
            return result;
        }

        result = true;
        return result;
    }


    //升星相關
    public static bool CheckEquipRaiseGold(CardInfo card , Data raiseStar)
    {
        // As with refining, only the row's Cost is compared with gold; the card argument is not
        // read.
        int costGold = raiseStar.GetInt("Cost");
        int curGold = CurrentActorInfo.currencies[CurrenciesType.GOLD];
        if (curGold < costGold)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A raise-star row has a single material slot, read from the ItemID and Num columns.
    /// </summary>
    public static bool CheckEquipRaiseMat(Data raiseStar)
    {
        int id = raiseStar.GetInt("ItemID");
        int num = raiseStar.GetInt("Num");

        CardInfo info = GetCardByID(id);
        if (info == null)
        {
            return false;
        }
        if (info.pileNum < num)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Tells whether the card can gain a star now. It fails when no EquipRaiseStar row exists for
    /// the current star, when the maximum star is reached, when gold is short, or when the material
    /// is missing or short.
    /// </summary>
    public static bool CheckEquipRaiseEvent(CardInfo card)
    {
        bool result = false;
        Data raiseStar = DataListManager.inst.GetData("EquipRaiseStar", card.Star);
        if (raiseStar == null)
        {
            return result;
        }

        // Checked after the row lookup, so a card at its maximum star still needs a row for its
        // current star to get this far.
        if (card.Star >= card.MaxRaiseStarLevel)
        {
            return result;
        }
        int costGold = raiseStar.GetInt("Cost");
        int curGold = CurrentActorInfo.currencies[CurrenciesType.GOLD];
        if (curGold < costGold)
        {
            return result;
        }
        int id = raiseStar.GetInt("ItemID");
        int num = raiseStar.GetInt("Num");

        CardInfo info = GetCardByID(id);
        if (info == null)
        {
            return result;
        }
        if (info.pileNum < num)
        {
            return result;
        }

        info = GetCardByID(id);
        if (info == null)
        {
            return result;
        }
        if (info.pileNum < num)
        {
            return result;
        }

        result = true;
        return result;
    }

    //检查镶嵌
    public static bool CheckEquipInlayEvent(CardInfo card)
    {
        // Inlay readiness comes entirely from the card's own CanEquipJewel property.
        return card.CanEquipJewel;
    }

    //淬炼
    public static bool CheckEquipBaptizeEvent(CardInfo card)
    {
        bool result = false;
        return result;
    }

    /// <summary>
    /// Looks at equip slots 0 to 8 and stops at the first equipped card that has any upgrade
    /// available; empty slots are skipped.
    /// </summary>
    public static bool CheckAllEquipEvent()
    {
        bool result = false;

        for (int i = 0; i < 9; ++i)
        {
            CardInfo equip = PLAYER.GetEquippedCard(i);
            if (equip != null)
            {
                result = PLAYER.CheckEquipEvent(equip);
                if (result)
                {
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Combines the per-feature checks with OR, behind unlocks taken in a fixed chain. Refine must
    /// be unlocked before anything is checked, raise star before inlay, and inlay before baptize,
    /// so a later feature is never looked at while an earlier one is still locked.
    /// </summary>
    public static bool CheckEquipEvent(CardInfo equip)
    {
        bool result = false;

        //是否解锁
        if (!CheckRefineUnlock())
        {
            return result;
        }
        else
        {
            //炼化相关
            result |= CheckEquipRefineEvent(equip);

            if (!CheckRaiseStarUnlock())
            {
                return result;
            }

            //升星相关
            result |= CheckEquipRaiseEvent(equip);

            if (!CheckInlayUnlock())
            {
                return result;
            }

            //镶嵌
            result |= CheckEquipInlayEvent(equip);

            if (!CheckBaptizeUnlock())
            {
                return result;
            }

            //淬炼
            result |= CheckEquipBaptizeEvent(equip);
        }
        

        return result;
    }

    //检查转生强创的提醒
    public static bool CheckRefineEvent()
    {
        bool result = false;
        return result;
    }
    //检查转生升星的提醒
    public static bool CheckRaiseStarEvent()
    {
        bool result = false;
        return result;
    }

    //检查转生镶嵌的提醒
    public static bool CheckInlayEvent()
    {
        bool result = false;
        return result;
    }
    //检查转生淬炼的提醒
    public static bool CheckBaptizeEvent()
    {
        bool result = false;
        return result;
    }

    //升星表格扩展
    public static void GetRasieStartExtBlock(out int above, out int aboveLimit, out Data cur, List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList = null)
    {
        // Outputs start at zero and null, which is what callers get when the EquipRaiseStarExt
        // table is empty.
        above = aboveLimit = 0;
        cur = null;

        // Walks the EquipRaiseStarExt tiers in table order and counts equipment at or above each
        // tier's StarLv. It stops at the first tier whose EquipNum is not met, so the outputs
        // describe that first unmet tier, or the last tier when all are met.
        DataList dataList = DataListManager.inst.GetDataList("EquipRaiseStarExt");
        int index = 0;
        for ( ; index < dataList.Count; index++)
        {
            Data data = dataList.GetByIndex(index);

            int star = data.GetInt("StarLv");
            int limit = data.GetInt("EquipNum");

            int equipCount = 0;
            // With no list given, the nine equip slots of the local player are counted; otherwise
            // the star levels in the list's strength info are used, with null entries skipped.
            if (equipList == null)
            {
                for (int j = 0; j < 9; ++j)
                {
                    CardInfo equipInfo = PLAYER.GetEquippedCard(j);
                    if (equipInfo != null && equipInfo.Star >= star)
                    {
                        ++equipCount;
                    }
                }
            }
            else
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (equipList[j] != null && equipList[j].strengthInfo != null && equipList[j].strengthInfo.StarLevel >= star)
                    {
                        ++equipCount;
                    }
                }
            }

            // Outputs are overwritten on every tier visited, so only the tier where the loop ends
            // remains.
            above = equipCount;
            aboveLimit = limit;
            cur = data;

            // Reaching the limit exactly counts as met; for example, 3 items at or above the star
            // level against an EquipNum of 3 moves on to the next tier.
            if (equipCount >= limit)
            {
                continue;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns the highest tier fully met (cur, above, aboveLimit) and the tier after it (next,
    /// below, belowLimit). When no tier is met, cur stays null and zeros remain. Example: tiers
    /// need 3 items at StarLv 8, 16 and 24 and stars are 20, 18, 17, 5. The tier at 16 becomes cur
    /// with 3/3, and the tier at 24 becomes next with 0/3.
    /// </summary>
    public static void GetRaiseStarExt(out int above, out int aboveLimit, out int below, out int belowLimit, out Data cur, out Data next,
        List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList = null)
    {
        DataList dataList = DataListManager.inst.GetDataList("EquipRaiseStarExt");
		
        cur = null;
        next = null;
        above = 0;
        aboveLimit = 0;
        below = 0;
        belowLimit = 0;

        int index = 0;
        for (; index < dataList.Count; index++)
        {
            Data data = dataList.GetByIndex(index);

            int star = data.GetInt("StarLv");
            int limit = data.GetInt("EquipNum");

            int equipCount = 0;
            if (equipList == null)
            {
                for (int j = 0; j < 9; ++j)
                {
                    CardInfo equipInfo = PLAYER.GetEquippedCard(j);
                    // In this first pass, a slotted card also has to report IsEquipped to be
                    // counted; the next-tier pass below does not ask this.
                    if (equipInfo != null && equipInfo.Star >= star && equipInfo.IsEquipped)
                    {
                        ++equipCount;
                    }
                }
            }
            else
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (equipList[j] != null && equipList[j].strengthInfo != null && equipList[j].strengthInfo.StarLevel >= star)
                    {
                        ++equipCount;
                    }
                }
            }

            // Unlike GetRasieStartExtBlock, the outputs are written only for met tiers, so cur
            // ends as the last tier reached and the loop index stops on the first unmet one.
            if (equipCount >= limit)
            {
                above = equipCount;
                aboveLimit = limit;
                cur = data;
                continue;
            }
            else
            {
                break;
            }
        }
		
        // When the very first tier is unmet (or the table is empty), the index moves on by one, so
        // next is then taken from the second row rather than the first.
        if (index == 0)
        {
            index++;
        }
		
        // Runs at most once: it reads the tier at the index the first loop stopped on, counts
        // toward it, and breaks. Past the end of the table, next stays null.
        for (; index < dataList.Count; ++index)
        {
            Data data = dataList.GetByIndex(index);
            if (data == null)
            {
                break;
            }

            int star = data.GetInt("StarLv");
            int limit = data.GetInt("EquipNum");

            int equipCount = 0;
            if (equipList == null)
            {
                for (int j = 0; j < 9; ++j)
                {
                    CardInfo equipInfo = PLAYER.GetEquippedCard(j);
                    if (equipInfo != null && equipInfo.Star >= star)
                    {
                        ++equipCount;
                    }
                }
            }
            else
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (equipList[j] != null && equipList[j].strengthInfo != null && equipList[j].strengthInfo.StarLevel >= star)
                    {
                        ++equipCount;
                    }
                }
            }

            // Counts toward the next tier, with its required number, for display next to the
            // current one.
            below = equipCount;
            belowLimit = limit;
            next = data;

            break;
        }
    }

    /// <summary>
    /// Same tier walk as GetRasieStartExtBlock, but over EquipMosaicExt. It counts inlaid jewels at
    /// or above each tier's JewelLv across all equipment instead of counting pieces of equipment,
    /// and stops at the first unmet tier.
    /// </summary>
    public static void GetInlayExtBlock(out int above, out int aboveLimit, out Data cur, List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList = null)
    {
        above = aboveLimit = 0;
        cur = null;

        DataList dataList = DataListManager.inst.GetDataList("EquipMosaicExt");
        int index = 0;
        for (; index < dataList.Count; index++)
        {
            Data data = dataList.GetByIndex(index);

            int jewelLevel = data.GetInt("JewelLv");
            int limit = data.GetInt("EquipNum");

            int equipCount = 0;
            if (equipList == null)
            {
                for (int j = 0; j < 9; ++j)
                {
                    CardInfo equipInfo = PLAYER.GetEquippedCard(j);
                    if (equipInfo != null)
                    {
                        // For local equipment the card supplies its own count of inlaid jewels
                        // meeting the level.
                        equipCount += equipInfo.GetPassedJewelByLevel(jewelLevel);
                    }
                }
            }
            else
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (equipList[j] != null && equipList[j].strengthInfo != null)
                    {
                        // For a list from the server, jewel cards are built from the normal and
                        // the extra mosaic id lists, and both kinds count toward the same total.
                        List<CardInfo> jewelList = GetJewelList(equipList[j].strengthInfo.Mosaics);
                        List<CardInfo> vipList = GetJewelList(equipList[j].strengthInfo.VipMosaics);


                        foreach (CardInfo info in jewelList)
                        {
                            if (info != null && info.JewelLevel >= jewelLevel)
                            {
                                equipCount++;
                            }
                        }

                        foreach (CardInfo info in vipList)
                        {
                            if (info != null && info.JewelLevel >= jewelLevel)
                            {
                                equipCount++;
                            }
                        }
                    }
                }
            }

            above = equipCount;
            aboveLimit = limit;
            cur = data;

            // As with stars, an exact match with EquipNum counts as met and moves on to the next
            // tier.
            if (equipCount >= limit)
            {
                continue;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Jewel version of GetRaiseStarExt: cur and above describe the highest EquipMosaicExt tier
    /// met, and next and below the tier after it, counted the same way as GetInlayExtBlock.
    /// </summary>
    public static void GetInlayExt(out int above, out int aboveLimit, out int below, out int belowLimit, out Data cur, out Data next,
        List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList = null)
    {
        DataList dataList = DataListManager.inst.GetDataList("EquipMosaicExt");

        cur = null;
        next = null;
        above = 0;
        aboveLimit = 0;
        below = 0;
        belowLimit = 0;

        int index = 0;
        for (; index < dataList.Count; index++)
        {
            Data data = dataList.GetByIndex(index);

            int jewelLevel = data.GetInt("JewelLv");
            int limit = data.GetInt("EquipNum");

            int equipCount = 0;
            if (equipList == null)
            {
                for (int j = 0; j < 9; ++j)
                {
                    CardInfo equipInfo = PLAYER.GetEquippedCard(j);
                    if (equipInfo != null)
                    {
                        equipCount += equipInfo.GetPassedJewelByLevel(jewelLevel);
                    }
                }
            }
            else
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (equipList[j] != null && equipList[j].strengthInfo != null)
                    {
                        List<CardInfo> jewelList = GetJewelList(equipList[j].strengthInfo.Mosaics);
                        List<CardInfo> vipList = GetJewelList(equipList[j].strengthInfo.VipMosaics);
                        foreach (CardInfo info in jewelList)
                        {
                            if (info != null && info.JewelLevel >= jewelLevel)
                            {
                                equipCount++;
                            }
                        }

                        foreach (CardInfo info in vipList)
                        {
                            if (info != null && info.JewelLevel >= jewelLevel)
                            {
                                equipCount++;
                            }
                        }
                    }
                }
            }

            // Outputs are written only for met tiers, so an unmet first tier leaves cur null and
            // above at zero.
            if (equipCount >= limit)
            {
                above = equipCount;
                aboveLimit = limit;
                cur = data;
                continue;
            }
            else
            {
                break;
            }
        }

        // As in GetRaiseStarExt, an unmet first tier moves the index to the second row before next
        // is read.
        if (index == 0)
        {
            index++;
        }

        // Reads one tier at most, the one after the last met tier, and stops.
        for (; index < dataList.Count; ++index)
        {
            Data data = dataList.GetByIndex(index);
            if (data == null)
            {
                break;
            }

            int jewelLevel = data.GetInt("JewelLv");
            int limit = data.GetInt("EquipNum");

            int equipCount = 0;
            if (equipList == null)
            {
                for (int j = 0; j < 9; ++j)
                {
                    CardInfo equipInfo = PLAYER.GetEquippedCard(j);
                    if (equipInfo != null)
                    {
                        equipCount += equipInfo.GetPassedJewelByLevel(jewelLevel);
                    }
                }
            }
            else
            {
                for (int j = 0; j < equipList.Count; j++)
                {
                    if (equipList[j] != null && equipList[j].strengthInfo != null)
                    {
                        List<CardInfo> jewelList = GetJewelList(equipList[j].strengthInfo.Mosaics);
                        List<CardInfo> vipList = GetJewelList(equipList[j].strengthInfo.VipMosaics);

                        foreach (CardInfo info in jewelList)
                        {
                            if (info != null && info.JewelLevel >= jewelLevel)
                            {
                                equipCount++;
                            }
                        }

                        foreach (CardInfo info in vipList)
                        {
                            if (info != null && info.JewelLevel >= jewelLevel)
                            {
                                equipCount++;
                            }
                        }
                    }
                }
            }

            below = equipCount;
            belowLimit = limit;
            next = data;

            break;
        }
    }

    /// <summary>
    /// Turns mosaic ids into jewel cards built from Card table rows. An id of zero or below gives a
    /// null entry, so the result keeps one entry per slot; the callers skip the nulls.
    /// </summary>
    private static List<CardInfo> GetJewelList(List<int> mosaics)
    {
        List<CardInfo> result = new List<CardInfo>();

        foreach (int id in mosaics)
        {
            CardInfo info = null;
            if (id > 0)
            {
                info = new CardInfo(DataListManager.inst.GetData("Card", id));
            }
            result.Add(info);
        }
        return result;
    }

    
    //获取星级extend
    public static string GetStarName(int starLevel)
    {
        // Splits the level into a colour band of 8 stars and the star within it. For example, 17
        // gives band 2 and star 1 (blue 1), and 0 gives white 0.
        int index = starLevel / 8;
        int star = starLevel % 8;
        string strResult = string.Empty;
        // An exact multiple of 8 belongs to the end of the previous band: 16 becomes band 1 with
        // star 8 (green 8), not band 2 with star 0.
        if (star == 0 && index > 0)
        {
            index--;
            star = 8;
        }
        // Only bands 0 to 7 have labels, so levels above 64 return an empty string; 64 itself maps
        // to red 8.
        switch (index)
        {
            case 0:
                strResult = string.Format(TEXT.LABEL("RaiseStarWhite"), star);
                break;

            case 1:
                strResult = string.Format(TEXT.LABEL("RaiseStarGreen"), star);
                break;

            case 2:
                strResult = string.Format(TEXT.LABEL("RaiseStarBlue"), star);
                break;

            case 3:
                strResult = string.Format(TEXT.LABEL("RaiseStarPurple"), star);
                break;

            case 4:
                strResult = string.Format(TEXT.LABEL("RaiseStarOrange"), star);
                break;

            case 5:
                strResult = string.Format(TEXT.LABEL("RaiseStarGold"), star);
                break;

            case 6:
                strResult = string.Format(TEXT.LABEL("RaiseStarPink"), star);
                break;

            case 7:
                strResult = string.Format(TEXT.LABEL("RaiseStarRed"), star);
                break;
        }
        return strResult;
    }

    /// <summary>
    /// Sets the frame sprite from the card's quality. A quality not listed here, such as 0, leaves
    /// the sprite's current name in place.
    /// </summary>
    static public void UpdateItemEdge(UISprite sprite, CardInfo info)
    {
        //0: Unkown 1: White 2: Green 3: Blue 4: Purple 5: Orange 6: Gold 7: Pink 8: Red 9: Colorful
        switch (info.Quality)
        {
            case 1: // white
                sprite.spriteName = "white";
                break;
            case 2: // green
                sprite.spriteName = "green";
                break;
            case 3: // blue
                sprite.spriteName = "blue";
                break;
            case 4: // purple
                sprite.spriteName = "Purple";
                break;
            case 5: // orange
                sprite.spriteName = "orange";
                break;
            case 6: // gold
                sprite.spriteName = "yellow";
                break;
            case 7: // pink
                sprite.spriteName = "pink";
                break;
            case 8: // red
                sprite.spriteName = "red_blank";
                break;
            case 9: // colorful
                sprite.spriteName = "colours";
                break;
        }
    }

    /// <summary>
    /// Pet frame sprites come from three sprite sets, chosen by whether the item is a piece, a pet
    /// soul, or a pet portrait. Quality 9 has no case in any of them, so it leaves the sprite
    /// unchanged.
    /// </summary>
    static public void UpdateItemEdge(UISprite sprite, PetInfo info)
    {
        //通用碎片框
        if (info.isPiece)
        {
            // Pieces use edge sprites: qualities 1 to 4 share the purple edge, and 7 and 8 share
            // the pink edge.
            switch (info.Quality)
            {
                case 1: // white
                    sprite.spriteName = "Purple_edge";
                    break;
                case 2: // green
                    sprite.spriteName = "Purple_edge";
                    break;
                case 3: // blue
                    sprite.spriteName = "Purple_edge";
                    break;
                case 4: // purple
                    sprite.spriteName = "Purple_edge";
                    break;
                case 5: // orange
                    sprite.spriteName = "orange_edge";
                    break;
                case 6: // gold
                    sprite.spriteName = "yellow_edge";
                    break;
                case 7: // pink
                    sprite.spriteName = "pink_edge";
                    break;
                case 8: // red
                    sprite.spriteName = "pink_edge";
                    break;
            }
        }
        else
        {
            // Pet souls use the same frames as cards for qualities 1 to 8.
            if (info.SubType == (int)CardSub.PetSoul)
            {
                switch (info.Quality)
                {
                    case 1: // white
                        sprite.spriteName = "white";
                        break;
                    case 2: // green
                        sprite.spriteName = "green";
                        break;
                    case 3: // blue
                        sprite.spriteName = "blue";
                        break;
                    case 4: // purple
                        sprite.spriteName = "Purple";
                        break;
                    case 5: // orange
                        sprite.spriteName = "orange";
                        break;
                    case 6: // gold
                        sprite.spriteName = "yellow";
                        break;
                    case 7: // pink
                        sprite.spriteName = "pink";
                        break;
                    case 8: // red
                        sprite.spriteName = "red_blank";
                        break;
                }
            }
            else //宠物头像
            {
                // Portraits use the pet frame set, where white and green share one sprite.
                switch (info.Quality)
                {
                    case 1: // white
                        sprite.spriteName = "green_pet";
                        break;
                    case 2: // green
                        sprite.spriteName = "green_pet";
                        break;
                    case 3: // blue
                        sprite.spriteName = "blue_pet";
                        break;
                    case 4: // purple
                        sprite.spriteName = "Purple_pet";
                        break;
                    case 5: // orange
                        sprite.spriteName = "orange_pet";
                        break;
                    case 6: // gold
                        sprite.spriteName = "yellow_pet";
                        break;
                    case 7: // pink
                        sprite.spriteName = "pink_pet";
                        break;
                    case 8: // red
                        sprite.spriteName = "red_blank_red";
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the same names that the UISprite overload assigns, for callers that set the sprite
    /// themselves; an unlisted quality returns an empty string.
    /// </summary>
    static public string UpdateItemEdge(CardInfo info)
    {
        string spriteName = string.Empty;
        //0: Unkown 1: White 2: Green 3: Blue 4: Purple 5: Orange 6: Gold 7: Pink 8: Red 9: Colorful
        switch (info.Quality)
        {
            case 1: // white
                spriteName = "white";
                break;
            case 2: // green
                spriteName = "green";
                break;
            case 3: // blue
                spriteName = "blue";
                break;
            case 4: // purple
                spriteName = "Purple";
                break;
            case 5: // orange
                spriteName = "orange";
                break;
            case 6: // gold
                spriteName = "yellow";
                break;
            case 7: // pink
                spriteName = "pink";
                break;
            case 8: // red
                spriteName = "red_blank";
                break;
            case 9: // colorful
                spriteName = "colours";
                break;
        }

        return spriteName;
    }
}
