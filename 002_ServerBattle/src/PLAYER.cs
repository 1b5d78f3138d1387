/*
 * Keeps the player's dungeon data in static state. InitDungeonMap reads every Stage row into
 * mTotalDungeonInfo, keyed first by the row's Type (called mode) and then by dungeon ID; modes 1
 * and 2 are also grouped into area maps, and other modes into per-mode lists. Pass results go
 * through AddPassedDungeon or UpdatePassedDungeon into mPassedList, which SetProcessingDungeon
 * reads to choose each mode's current dungeon and refresh reward boxes. During a run,
 * InitVictoryCondition seeds mVictoryConditionPassed, and CheckVictoryCondition grades it and ends
 * the run through SendDungeonEnd and SetDungeonEnd. The lookups index mode buckets directly, so
 * InitDungeonMap has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DataProperty;
using Message.Server;
using Message.Server.Game.Protocol.CZ;
using Share;
using UnityEngine;
using Util;

public static partial class PLAYER
{
	/// <summary>
	/// Matches on SceneID, not dungeon ID, across modes 9 to 23 inclusive, skipping absent or empty
	/// buckets; the first hit in ascending mode order wins, and null means no scene matched.
	/// </summary>
	public static DungeonInfo GetTeamDungeon(int id)
	{
		for (int i = 9; i < 24; i++)
		{
			if (!PLAYER.mTotalDungeonInfo.ContainsKey(i))
			{
				continue;
			}
			if (PLAYER.mTotalDungeonInfo[i].Count <= 0)
			{
				continue;
			}
			foreach (KeyValuePair<int, DungeonInfo> current in PLAYER.mTotalDungeonInfo[i])
			{
				if (current.Value.SceneID == id)
				{
					return current.Value;
				}
			}
		}
		return null;
	}

	public static bool IsWorldBossDungeon(int id)
	{
		// Expects bucket 12 to exist, because the indexer throws for a missing key; the match is
		// by SceneID.
		foreach (KeyValuePair<int, DungeonInfo> current in PLAYER.mTotalDungeonInfo[12])
		{
			if (current.Value.SceneID == id)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsTeamGuardDungeon(int id)
	{
		// Same scene check as above, against bucket 14.
		foreach (KeyValuePair<int, DungeonInfo> current in PLAYER.mTotalDungeonInfo[14])
		{
			if (current.Value.SceneID == id)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsTowerDungeon(int id)
	{
		// Same scene check, against bucket 23.
		foreach (KeyValuePair<int, DungeonInfo> current in PLAYER.mTotalDungeonInfo[23])
		{
			if (current.Value.SceneID == id)
			{
				return true;
			}
		}
		return false;
	}

	public static Dictionary<int, DungeonInfo> TotalNormalDungeonInfo
	{
		get
		{
			return PLAYER.mTotalDungeonInfo[1];
		}
	}

	public static Dictionary<int, DungeonInfo> TotalEliteDungeonInfo
	{
		get
		{
			return PLAYER.mTotalDungeonInfo[2];
		}
	}

	public static DungeonMap[] DungeonMapInfo
	{
		get
		{
			// Each access builds a new array from the map values, so positions here are positions
			// in that array, not map keys.
			return PLAYER.mDungeonMap.Values.ToArray<DungeonMap>();
		}
	}

	/// <summary>
	/// Returns true only when the ID is in a map's normal list; an elite hit also sets the index
	/// but returns false, and a miss returns false with index -1, so callers must check the index
	/// to tell those two apart.
	/// </summary>
	public static bool GetDungeonMapIdx(int dungeonID, out int index)
	{
		for (int i = 0; i < PLAYER.DungeonMapInfo.Length; i++)
		{
			if (PLAYER.DungeonMapInfo[i].NormalList.Contains(dungeonID))
			{
				index = i;
				return true;
			}
			if (PLAYER.DungeonMapInfo[i].EliteList.Contains(dungeonID))
			{
				index = i;
				return false;
			}
		}
		index = -1;
		return false;
	}

	public static int GetDungeonBenefitMode(int dungeonID)
	{
		// Gives the mode of the first bucket that holds this dungeon ID, or -1 if none does.
		foreach (KeyValuePair<int, Dictionary<int, DungeonInfo>> current in PLAYER.TotalDungeonInfo)
		{
			if (current.Value.ContainsKey(dungeonID))
			{
				return current.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// Looks up by dungeon ID key in buckets 9, 10 and 11 in that order; all three buckets must
	/// exist.
	/// </summary>
	public static DungeonInfo GetTeamDungeonByID(int dungeonID)
	{
		DungeonInfo result = null;
		if (PLAYER.TotalDungeonInfo[9].ContainsKey(dungeonID))
		{
			result = PLAYER.TotalDungeonInfo[9][dungeonID];
		}
		else if (PLAYER.TotalDungeonInfo[10].ContainsKey(dungeonID))
		{
			result = PLAYER.TotalDungeonInfo[10][dungeonID];
		}
		else if (PLAYER.TotalDungeonInfo[11].ContainsKey(dungeonID))
		{
			result = PLAYER.TotalDungeonInfo[11][dungeonID];
		}
		return result;
	}

	public static void AddPassedDungeon(int dungeonID, int starNum, int restTime, int restBuyTime)
	{
		// Appends on every call, so repeated calls leave duplicate entries here; mPassedList below
		// is kept free of duplicates.
		PLAYER.mPassedDungeon.Add(new PLAYER.PassDungeonInfo(dungeonID, starNum));
		foreach (KeyValuePair<int, Dictionary<int, DungeonInfo>> current in PLAYER.mTotalDungeonInfo)
		{
			if (current.Value.ContainsKey(dungeonID))
			{
				if (!PLAYER.mPassedList.ContainsKey(current.Key))
				{
					PLAYER.mPassedList.Add(current.Key, new List<int>());
				}
				if (!PLAYER.mPassedList[current.Key].Contains(dungeonID))
				{
					PLAYER.mPassedList[current.Key].Add(dungeonID);
				}
				// Passing a dungeon unlocks it and overwrites its stars and counters; IsFirReward
				// is cleared because the first-clear reward is now used.
				current.Value[dungeonID].DungeonStat = DungeonInfo.Stat.UnLock;
				current.Value[dungeonID].StarNum = starNum;
				current.Value[dungeonID].RestEnterCnt = restTime;
				current.Value[dungeonID].BuyRestTime = restBuyTime;
				current.Value[dungeonID].IsFirReward = false;
			}
		}
	}

	public static void UpdatePassedDungeon(int dungeonID, int starNum, int restTime, int restBuyTime, string starCondition = null)
	{
		// found is set only when a passed entry exists and some bucket also holds the ID;
		// otherwise the call falls through to AddPassedDungeon.
		bool found = false;
		for (int i = 0; i < PLAYER.mPassedDungeon.Count; i++)
		{
			if (PLAYER.mPassedDungeon[i].StageID == dungeonID)
			{
				foreach (KeyValuePair<int, Dictionary<int, DungeonInfo>> current in PLAYER.mTotalDungeonInfo)
				{
					if (current.Value.ContainsKey(dungeonID))
					{
						// Stars only ever rise: stored 3 with a new 2 stays 3, while stored 1 with
						// a new 2 becomes 2.
						if (current.Value[dungeonID].StarNum < starNum)
						{
							current.Value[dungeonID].StarNum = starNum;
						}
						current.Value[dungeonID].RestEnterCnt = restTime;
						current.Value[dungeonID].BuyRestTime = restBuyTime;
						current.Value[dungeonID].IsFirReward = false;
						found = true;
					}
				}
			}
		}
		if (!found)
		{
			PLAYER.AddPassedDungeon(dungeonID, starNum, restTime, restBuyTime);
		}
		// Runs whether the entry was updated or newly added.
		PLAYER.UpdateDungeonStarConditionStatus(dungeonID, starCondition);
	}

	private static void UpdateDungeonStarConditionStatus(int dungeonID, string starCondition)
	{
		// A null condition string means the server sent no star-condition status, so nothing
		// changes.
		if (starCondition == null)
		{
			return;
		}
		foreach (KeyValuePair<int, Dictionary<int, DungeonInfo>> current in PLAYER.mTotalDungeonInfo)
		{
			if (current.Value.ContainsKey(dungeonID))
			{
				// Only the first bucket holding the ID is updated.
				UpdateStarConditionStatus(current.Value[dungeonID].StarCondition, starCondition);
				return;
			}
		}
	}

	public static void SetProcessingDungeon()
	{
		// Declared outside the loop, so after a mode with no passed dungeon it keeps the previous
		// mode's value; the check below also tests lastIDInPassedList, so that stale value is
		// never acted on.
		int nextID = 1;
		foreach (int current in PLAYER.mTotalDungeonInfo.Keys)
		{
			// This is an index into mPassedList[current], not a dungeon ID; -1 means nothing has
			// been passed in this mode.
			int lastIDInPassedList = PLAYER.GetLastIDInPassedList(current);
			if (!PLAYER.ProcessingInfo.ContainsKey(current))
			{
				PLAYER.ProcessingInfo.Add(current, new DungeonInfo());
			}
			if (lastIDInPassedList == -1)
			{
				// With nothing passed, the processing dungeon is the first dungeon of map 0, or
				// null when the mode has none.
				PLAYER.ProcessingInfo[current] = PLAYER.GetBeginingDungeon(current, 0);
			}
			else
			{
				nextID = PLAYER.mTotalDungeonInfo[current][PLAYER.mPassedList[current][lastIDInPassedList]].NextDungeonID;
				// A negative NextDungeonID ends the chain, so the last passed dungeon stays
				// current and is marked UnLock below rather than Processing.
				if (nextID < 0)
				{
					PLAYER.ProcessingInfo[current] = PLAYER.mTotalDungeonInfo[current][PLAYER.mPassedList[current][lastIDInPassedList]];
				}
				else
				{
					PLAYER.ProcessingInfo[current] = PLAYER.mTotalDungeonInfo[current][nextID];
				}
			}
			if (nextID < 0 && lastIDInPassedList != -1)
			{
				PLAYER.ProcessingInfo[current].DungeonStat = DungeonInfo.Stat.UnLock;
			}
			else
			{
				if (PLAYER.ProcessingInfo[current] == null)
				{
					// A null processing dungeon returns from the whole method, so later modes and
					// the red-dot flag below are skipped.
					return;
				}
				PLAYER.ProcessingInfo[current].DungeonStat = DungeonInfo.Stat.Processing;
			}
			if (current == 1)
			{
				// MapID holds the AreaID, and map indices are AreaID - 1, so MapID 3 refreshes
				// indices 0, 1 and 2, which covers the current area and every area before it.
				int mapID = PLAYER.ProcessingInfo[current].MapID;
				for (int i = 0; i < mapID; i++)
				{
					if (PLAYER.DungeonMapInfo[i] != null)
					{
						PLAYER.UpdateDungeonBoxStatus(i, 1, PLAYER.DungeonMapInfo[i].NormalOpenedBoxCnt);
					}
				}
			}
			if (current == 2)
			{
				int eliteMapID = PLAYER.ProcessingInfo[current].MapID;
				for (int j = 0; j < eliteMapID; j++)
				{
					PLAYER.UpdateDungeonBoxStatus(j, 2, PLAYER.DungeonMapInfo[j].EliteOpenedBoxCnt);
				}
			}
		}
		RedEventManager inst = Singleton<RedEventManager>.inst;
		// Flags the dungeon red-dot event so listeners recheck after progress changes.
		inst.EventDic[RedEventManager.EventType.DungeonUpdate].Changed = true;
	}

	private static void SetDungeonBoxStatus(int mode)
	{
		// Uses the mode only to choose the area count; both normal and elite boxes are refreshed
		// for those areas.
		int mapID = PLAYER.ProcessingInfo[mode].MapID;
		for (int i = 0; i < mapID; i++)
		{
			PLAYER.UpdateDungeonBoxStatus(i, 1, PLAYER.DungeonMapInfo[i].NormalOpenedBoxCnt);
		}
		for (int j = 0; j < mapID; j++)
		{
			PLAYER.UpdateDungeonBoxStatus(j, 2, PLAYER.DungeonMapInfo[j].EliteOpenedBoxCnt);
		}
	}

	public static void InitDungeonMap()
	{
		if (PLAYER.mStageData == null)
		{
			// The Stage table is loaded once and cached for later calls.
			PLAYER.mStageData = DataListManager.inst.GetDataList("Stage");
		}
		PLAYER.mTotalDungeonInfo.Clear();
		using (Dictionary<uint, Data>.ValueCollection.Enumerator enumerator = PLAYER.mStageData.AllData.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Data current = enumerator.Current;
				int type = current.GetInt("Type");
				PLAYER.InitDungeonnfo(current, type);
			}
		}
		PLAYER.InitDungeonOnClientList();
		PLAYER.InitTeamBossInfo();
		FamilyDungeonManager.Inst.InitReward();
	}

	public static void ResetDungeonInfo(DungeonInfo info)
	{
		info.DungeonStat = DungeonInfo.Stat.Lock;
		info.StarNum = 0;
		info.RestEnterCnt = info.MaxEnterCnt;
	}

	/// <summary>
	/// Builds one DungeonInfo from a Stage row and registers it under its mode; Add throws if the
	/// same ID appears twice in a mode.
	/// </summary>
	private static void InitDungeonnfo(Data data, int mode)
	{
		int areaID = data.GetInt("AreaID");
		DungeonInfo dungeonInfo = new DungeonInfo();
		dungeonInfo.DungeonData = data;
		dungeonInfo.ID = data.ID;
		dungeonInfo.MapID = areaID;
		dungeonInfo.SceneID = data.GetInt("Scene");
		dungeonInfo.IndexInMap = data.GetInt("StageOrder");
		dungeonInfo.NameID = data.GetInt("Name");
		dungeonInfo.InstructionID = data.GetInt("Description");
		dungeonInfo.IconName = data.GetString("Icon");
		dungeonInfo.AtlasName = data.GetString("Altas");
		dungeonInfo.LevelReq = data.GetInt("RoleLv");
		dungeonInfo.LeastPCCnt = data.GetInt("LeastPcCount");
		dungeonInfo.TaskReq = data.GetInt("TaskReq");
		dungeonInfo.MaxEnterCnt = data.GetInt("EnterCount");
		dungeonInfo.PreDungeonID = data.GetInt("PreStage");
		dungeonInfo.NextDungeonID = data.GetInt("NextStage");
		dungeonInfo.RestEnterCnt = dungeonInfo.MaxEnterCnt;
		dungeonInfo.PowerCost = data.GetInt("PowerCost");
		dungeonInfo.storeGroup = data.GetInt("storeGroup");
		PLAYER.GetMonsterList(dungeonInfo, data);
		PLAYER.GetRewardList(dungeonInfo, data);
		PLAYER.GetVicitoryContitionList(dungeonInfo.VictoryCondition, data, null);
		PLAYER.GetStarConditionList(dungeonInfo.StarCondition, data, null);
		dungeonInfo.DungeonType = mode;
		if (!PLAYER.mTotalDungeonInfo.ContainsKey(mode))
		{
			PLAYER.mTotalDungeonInfo.Add(mode, new Dictionary<int, DungeonInfo>());
		}
		PLAYER.mTotalDungeonInfo[mode].Add(dungeonInfo.ID, dungeonInfo);
		Data textData = DataListManager.inst.GetData("DungeonText", dungeonInfo.ID);
		// Without a DungeonText row the method returns here, so the dungeon keeps no localized
		// text and is never added to an area map or mode list.
		if (textData == null)
		{
			return;
		}
		// Text columns carry a language suffix, so the upper-cased CFG.Language picks the column
		// name.
		dungeonInfo.Name = textData.GetString("Name" + CFG.Language.ToUpper());
		dungeonInfo.Instruction = textData.GetString("Description" + CFG.Language.ToUpper());
		dungeonInfo.RoleDescription = textData.GetString("RuleDescription" + CFG.Language.ToUpper());
		if (mode == 1 || mode == 2)
		{
			// Only IDs below 90000 are placed on area maps; larger IDs stay only in
			// mTotalDungeonInfo.
			if (dungeonInfo.ID < 90000)
			{
				int mapIndex = areaID - 1;
				// The first dungeon seen for an area creates its map and fills it from the
				// DungeonMap row, so the map header is loaded once per area.
				if (!PLAYER.mDungeonMap.ContainsKey(mapIndex))
				{
					DungeonMap map = new DungeonMap();
					PLAYER.mDungeonMap.Add(mapIndex, map);
					PLAYER.UpdateDungeonMap(mapIndex);
				}
				if (mode == 1)
				{
					PLAYER.mDungeonMap[mapIndex].AddNormal(dungeonInfo.ID);
				}
				else if (mode == 2)
				{
					PLAYER.mDungeonMap[mapIndex].AddElite(dungeonInfo.ID);
				}
			}
		}
		else
		{
			if (!PLAYER.mDungeonList.ContainsKey(mode))
			{
				PLAYER.mDungeonList.Add(mode, new DungeonList(mode));
			}
			PLAYER.mDungeonList[mode].Add(dungeonInfo.ID);
			// Mode 21 dungeons are also registered with FamilyDungeonManager under the same ID.
			if (mode == 21)
			{
				FamilyDungeonManager.FamilyDungeonInfo familyInfo = new FamilyDungeonManager.FamilyDungeonInfo(dungeonInfo.ID);
				FamilyDungeonManager.Inst.Infos.Add(dungeonInfo.ID, familyInfo);
			}
		}
	}

	private static void UpdateDungeonMap(int index)
	{
		// Map index 0 reads DungeonMap row 1 and limit id 63, index 1 reads row 2 and limit id 64,
		// and so on.
		int mapDataID = index + 1;
		PLAYER.mDungeonMap[index].BG = DataListManager.inst.GetData("DungeonMap", mapDataID).GetString("TitleBG");
		PLAYER.mDungeonMap[index].EliteBG = DataListManager.inst.GetData("DungeonMap", mapDataID).GetString("MapBGElite");
		PLAYER.mDungeonMap[index].Title = DataListManager.inst.GetData("DungeonMap", mapDataID).GetString("Name" + CFG.Language.ToUpper());
		PLAYER.mDungeonMap[index].NormalCnt = DataListManager.inst.GetData("DungeonMap", mapDataID).GetInt("NormalCnt");
		PLAYER.mDungeonMap[index].EliteCnt = DataListManager.inst.GetData("DungeonMap", mapDataID).GetInt("EliteCnt");
		PLAYER.mDungeonMap[index].UnlockLevel = Verification.GetLimitLevel(63 + index);
		PLAYER.mDungeonMap[index].Index = mapDataID;
		PLAYER.mDungeonMap[index].InitBoxReward();
	}

	private static void GetMonsterList(DungeonInfo info, Data data)
	{
		info.MonsterList.Clear();
		// The format is flag:id pairs joined by '|', with flag 1 meaning boss; "1:5001|0:5002"
		// gives boss 5001 and normal 5002. Each entry needs both parts or the indexing below
		// throws.
		string monsterText = data.GetString("MonsterID");
		string[] entries = monsterText.Split(new string[]
		{
			"|"
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < entries.Length; i++)
		{
			string[] parts = entries[i].Split(new string[]
			{
				":"
			}, StringSplitOptions.RemoveEmptyEntries);
			bool isBoss = ZALVEROUtil.ToInt(parts[0]) == 1;
			int id = ZALVEROUtil.ToInt(parts[1]);
			DungeonInfo.MonsterInfo item = default(DungeonInfo.MonsterInfo);
			item.IsBoss = isBoss;
			item.ID = id;
			info.MonsterList.Add(item);
		}
	}

	private static void GetRewardList(DungeonInfo info, Data data)
	{
		info.Reward.Clear();
		info.FirReward.Clear();
		string rewardText = data.GetString("Reward");
		string[] entries = rewardText.Split(new string[]
		{
			"|"
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < entries.Length; i++)
		{
			string[] parts = entries[i].Split(new string[]
			{
				":"
			}, StringSplitOptions.RemoveEmptyEntries);
			// Only the first field of each reward entry is kept, so "101:1:5:5:10000" stores
			// "101".
			info.Reward.Add(parts[0]);
		}
		rewardText = data.GetString("FirstReward");
		entries = rewardText.Split(new string[]
		{
			"|"
		}, StringSplitOptions.RemoveEmptyEntries);
		for (int j = 0; j < entries.Length; j++)
		{
			string[] firstParts = entries[j].Split(new string[]
			{
				":"
			}, StringSplitOptions.RemoveEmptyEntries);
			info.FirReward.Add(firstParts[0]);
		}
	}

	public static int GetPassedMapCnt(int mode)
	{
		// Returns the AreaID of the mode's processing dungeon; ProcessingInfo must already hold
		// that mode.
		Dictionary<int, DungeonInfo> dictionary = PLAYER.mTotalDungeonInfo[mode];
		DungeonInfo dungeonInfo = PLAYER.ProcessingInfo[mode];
		int id = dungeonInfo.ID;
		int mapID = dictionary[id].MapID;
		return mapID;
	}

	public static DungeonInfo GetBeginingDungeon(int mode, int mapID)
	{
		Dictionary<int, DungeonInfo> dictionary = null;
		List<int> list = null;
		dictionary = PLAYER.mTotalDungeonInfo[mode];
		// For modes 1 and 2 the start is the dungeon with StageOrder 1 on the given map; other
		// modes ignore mapID and take the first ID registered for the mode.
		if (mode == 1 || mode == 2)
		{
			if (mode == 1)
			{
				list = PLAYER.mDungeonMap[mapID].NormalList;
			}
			else if (mode == 2)
			{
				list = PLAYER.mDungeonMap[mapID].EliteList;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (dictionary[list[i]].IndexInMap == 1)
				{
					return dictionary[list[i]];
				}
			}
		}
		else if (PLAYER.mDungeonList.ContainsKey(mode) && PLAYER.mDungeonList[mode].List.Count > 0)
		{
			return PLAYER.mTotalDungeonInfo[mode][PLAYER.mDungeonList[mode].List[0]];
		}
		return null;
	}

	/// <summary>
	/// Finds the position of the furthest passed dungeon: the first entry (ID at most 90000) whose
	/// next dungeon is not passed. With passed [101, 102], 101 -&gt; 102 and 102 -&gt; 103, index 0
	/// is skipped and 1 is returned. A negative next ID is never in the list, so the end of a chain
	/// also counts.
	/// </summary>
	public static int GetLastIDInPassedList(int mode)
	{
		List<int> list = null;
		Dictionary<int, DungeonInfo> dictionary = null;
		int result = -1;
		if (!PLAYER.mPassedList.ContainsKey(mode))
		{
			// Creates the mode's passed list on first use, so later indexing by mode succeeds.
			PLAYER.mPassedList.Add(mode, new List<int>());
		}
		list = PLAYER.mPassedList[mode];
		dictionary = PLAYER.mTotalDungeonInfo[mode];
		for (int i = 0; i < list.Count; i++)
		{
			if (dictionary[list[i]].ID <= 90000)
			{
				result = dictionary[list[i]].NextDungeonID;
				bool passed = false;
				for (int j = 0; j < list.Count; j++)
				{
					if (result == list[j])
					{
						passed = true;
					}
				}
				if (!passed)
				{
					return i;
				}
			}
		}
		return -1;
	}

	public static void AddPassedInfo(int mode, int id, int starNum)
	{
		// Sets status and stars only; mPassedList is left untouched.
		Dictionary<int, DungeonInfo> dictionary = PLAYER.mTotalDungeonInfo[mode];
		dictionary[id].DungeonStat = DungeonInfo.Stat.UnLock;
		dictionary[id].StarNum = starNum;
	}

	/// <summary>
	/// The mode must be 1 or 2, otherwise boxes stays null and the first status write throws.
	/// </summary>
	public static void UpdateDungeonBoxStatus(int areaID, int mode, int finishedCnt)
	{
		RewardBoxInfo[] boxes = null;
		for (int i = 0; i < DungeonMap.MaxBoxCnt; i++)
		{
			if (mode == 1)
			{
				boxes = PLAYER.mDungeonMap[areaID].NormalBoxInfo;
				PLAYER.mDungeonMap[areaID].NormalOpenedBoxCnt = finishedCnt;
			}
			else if (mode == 2)
			{
				boxes = PLAYER.mDungeonMap[areaID].EliteBoxInfo;
				PLAYER.mDungeonMap[areaID].EliteOpenedBoxCnt = finishedCnt;
			}
			// The first finishedCnt boxes count as opened; each later box becomes UNOPEN when the
			// area's passed stars reach its threshold, else LOCK. With finishedCnt 1, 9 stars and
			// thresholds 6, 9, 15: OPEN, UNOPEN, LOCK.
			if (i < finishedCnt)
			{
				boxes[i].Status = RewardBoxStatus.OPEN;
			}
			else
			{
				int passedStar = PLAYER.mDungeonMap[areaID].GetPassedStar(mode);
				if (passedStar >= boxes[i].UnLockStarNum)
				{
					boxes[i].Status = RewardBoxStatus.UNOPEN;
				}
				else
				{
					boxes[i].Status = RewardBoxStatus.LOCK;
				}
			}
		}
	}

	public static bool CheckStamina(int need)
	{
		bool result = false;
		// Enough stamina means the Physical currency is at least need, so equality passes.
		if (PLAYER.Currrencise[CurrenciesType.Physical, null] >= need)
		{
			result = true;
		}
		return result;
	}

	public static List<int> KilledMonsterInDungeon
	{
		get
		{
			return PLAYER.mKilledMonsterList;
		}
	}

	public static Dictionary<PLAYER.VictoryCondition, PLAYER.ConditionRes> CurVictoryCondtion
	{
		get
		{
			return PLAYER.mVictoryConditionPassed;
		}
		set
		{
			// Replaces the shared dictionary that CheckVictoryCondition and SetDungeonEnd work on.
			PLAYER.mVictoryConditionPassed = value;
		}
	}

	public static void ResetPVEReward()
	{
		PLAYER.PVEGolds = 0;
		PLAYER.PVEExp = 0;
		PLAYER.PVERewards.Clear();
		PLAYER.InPVEDungeon = false;
	}

	public static void ResetFamilyPartyReward()
	{
		PLAYER.FamilyPartyExp = 0;
		PLAYER.FamilyPartyRewards.Clear();
	}

	/// <summary>
	/// Merges by item ID: an entry with "2001" and Num "3" given another 2 becomes "5". IDs and
	/// counts are stored as strings, so each stored value must parse as an int.
	/// </summary>
	public static void AddFamilyPartyReward(int id, int num)
	{
		bool found = false;
		for (int i = 0; i < PLAYER.FamilyPartyRewards.Count; i++)
		{
			PLAYER.RewardInfo rewardInfo = PLAYER.FamilyPartyRewards[i];
			if (int.Parse(rewardInfo.ID) == id)
			{
				int oldNum = int.Parse(rewardInfo.Num);
				rewardInfo.Num = (oldNum + num).ToString();
				found = true;
				break;
			}
		}
		if (!found)
		{
			// New entries are built as "id:1:num:num:10000" and parsed, so they share the same
			// reward format.
			string protoData = string.Concat(new object[]
			{
				id,
				":1:",
				num,
				":",
				num,
				":10000"
			});
			PLAYER.RewardInfo item = PLAYER.ParseReward(protoData);
			PLAYER.FamilyPartyRewards.Add(item);
		}
		// The pickup message is shown only when a Card row exists for the ID.
		Data data = DataListManager.inst.GetData("Card", id);
		if (data != null)
		{
			string msg = COLOR_CARD.NQualityColor(data.GetInt("Quality")) + data.GetString("ItemName") + "[-]";
			UI.FloatingBox(string.Format(TEXT.MESSAGE("CardGot"), msg, num), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
	}

	/// <summary>
	/// Uses the same merge rule as the party rewards above, without showing a message.
	/// </summary>
	public static void AddPVEReward(int id, int num)
	{
		bool found = false;
		for (int i = 0; i < PLAYER.PVERewards.Count; i++)
		{
			PLAYER.RewardInfo rewardInfo = PLAYER.PVERewards[i];
			if (int.Parse(rewardInfo.ID) == id)
			{
				int oldNum = int.Parse(rewardInfo.Num);
				rewardInfo.Num = (oldNum + num).ToString();
				found = true;
				break;
			}
		}
		if (!found)
		{
			string protoData = string.Concat(new object[]
			{
				id,
				":1:",
				num,
				":",
				num,
				":10000"
			});
			PLAYER.RewardInfo item = PLAYER.ParseReward(protoData);
			PLAYER.PVERewards.Add(item);
		}
	}

	public static void ResetPVESeconds()
	{
		// Restarts the run clock used by the mode 19 timeout in CheckVictoryCondition.
		PLAYER.DungeonStartTime = Singleton<RefreshTimer>.inst.GetSyncTime();
		PLAYER.Currrencise[CurrenciesType.PveExpTime, null] = 0;
		Data data = DataListManager.inst.GetData("ConstConfig", 1);
		PLAYER.PVERestSeconds = data.GetInt("PveExpTime");
	}

	public static void InitVictoryCondition()
	{
		PLAYER.mVictoryConditionPassed.Clear();
		List<PLAYER.VictoryCondition> list = new List<PLAYER.VictoryCondition>();
		// Only Dungeon and WonderLand runs have conditions; any other mode leaves the dictionary
		// empty.
		if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
		{
			list = PLAYER.CurDungeonInfo.VictoryCondition;
		}
		else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
		{
			list = PLAYER.CurWLDungeonInfo.VictoryCondition;
		}
		foreach (PLAYER.VictoryCondition current in list)
		{
			// Kill progress counts up from 0, while damage and survival start at 100. The
			// VictoryCondition objects belong to the dungeon data, so this reset changes them in
			// place.
			if (current.Type == PLAYER.VictoryConditionType.Killl)
			{
				current.CurParam = 0f;
			}
			else if (current.Type == PLAYER.VictoryConditionType.Damage)
			{
				current.CurParam = 100f;
			}
			else if (current.Type == PLAYER.VictoryConditionType.Survival)
			{
				current.CurParam = 100f;
			}
			PLAYER.mVictoryConditionPassed.Add(current, new PLAYER.ConditionRes());
		}
	}

	public static void CheckVictoryCondition()
	{
		int mode = -1;
		// WonderLand is graded as mode 4; with no current dungeon the mode stays -1 and is graded
		// normally.
		if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
		{
			mode = 4;
		}
		else if (PLAYER.CurDungeonInfo != null)
		{
			mode = PLAYER.CurDungeonInfo.DungeonType;
		}
		if (mode == 19)
		{
			// Mode 19 ends by time alone: once the elapsed sync time reaches PVERestSeconds the
			// run ends and auto-hunt is turned off.
			if ((Singleton<RefreshTimer>.inst.GetSyncTime() - PLAYER.DungeonStartTime).TotalSeconds >= (double)PLAYER.PVERestSeconds)
			{
				PLAYER.SendDungeonEnd();
				PLAYER.SetDungeonEnd();
				PLAYER.DisableAutoHuntMode();
				if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
				{
					PLAYER.ResetAuto(false);
				}
			}
		}
		else
		{
			if (mode != 3 && mode != 13)
			{
				// These modes skip condition grading entirely here.
				if (mode != 9 && mode != 10 && mode != 11 && mode != 15 && mode != 14 && mode != 12 && mode != 20 && mode != 21 && mode != 22 && mode != 23 && mode != 24)
				{
					foreach (KeyValuePair<PLAYER.VictoryCondition, PLAYER.ConditionRes> current in PLAYER.mVictoryConditionPassed)
					{
						// Conditions already at 0 are settled and are not graded again.
						if (current.Value.Res != 0)
						{
							PLAYER.VictoryCondition key = current.Key;
							bool inTime = false;
							bool reached = false;
							TimeSpan timeSpan = Singleton<RefreshTimer>.inst.GetSyncTime() - PLAYER.DungeonStartTime;
							// Without a time limit the time test always passes. Survival must
							// outlast Time, while other types must finish within it.
							if (!key.LimitTime)
							{
								inTime = true;
							}
							else if (key.Type != PLAYER.VictoryConditionType.Survival)
							{
								if (timeSpan.TotalSeconds <= (double)key.Time)
								{
									inTime = true;
								}
								else
								{
									inTime = false;
								}
							}
							else if (timeSpan.TotalSeconds > (double)key.Time)
							{
								inTime = true;
							}
							else
							{
								inTime = false;
							}
							// Damage passes when its value has fallen to Param or below, while
							// kill and survival pass at Param or above.
							if (key.Type == PLAYER.VictoryConditionType.Damage)
							{
								if (key.CurParam <= (float)key.Param)
								{
									reached = true;
								}
							}
							else if (key.Type == PLAYER.VictoryConditionType.Killl)
							{
								if (key.CurParam >= (float)key.Param)
								{
									reached = true;
								}
							}
							else if (key.Type == PLAYER.VictoryConditionType.Survival && key.CurParam >= (float)key.Param)
							{
								reached = true;
							}
							// Both tests met gives 0, exactly one gives 1, neither gives 2. A kill
							// target of 10 reached at 75 s against a 60 s limit gives 1.
							if (reached && inTime)
							{
								current.Value.Res = 0;
							}
							else if (reached || inTime)
							{
								current.Value.Res = 1;
							}
							else
							{
								current.Value.Res = 2;
							}
						}
					}
					// A single condition at 0 wins the run, even if others are at 2.
					bool won = false;
					foreach (PLAYER.ConditionRes current2 in PLAYER.mVictoryConditionPassed.Values)
					{
                        if (current2.Res == 0)
                        {
							won = true;
							break;
						}
					}
					if (won)
					{
						PLAYER.SendDungeonEnd();
						PLAYER.SetDungeonEnd();
						PLAYER.DisableAutoHuntMode();
						if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
						{
							PLAYER.ResetAuto(false);
						}
					}
					else if (PLAYER.CheckDungeonFailed())
					{
						// Arena runs and the listed dungeon types do not open the failure panel
						// here.
						if (PLAYER.DungeonModeInfo != PLAYER.DungeonMode.Arena)
						{
							if (PLAYER.CurDungeonInfo == null || !(PLAYER.CurDungeonInfo.DungeonType == 13 || PLAYER.CurDungeonInfo.DungeonType == 12 || PLAYER.CurDungeonInfo.DungeonType == 14 || PLAYER.CurDungeonInfo.DungeonType == 9 || PLAYER.CurDungeonInfo.DungeonType == 10 || PLAYER.CurDungeonInfo.DungeonType == 11 || PLAYER.CurDungeonInfo.DungeonType == 15))
							{
								PLAYER.SetDungeonEnd();
								Panel_DungeonFail panel = UI.GetPanel<Panel_DungeonFail>();
								panel.Init(false);
								panel.SetVisible(true, false, false);
							}
						}
					}
				}
			}
		}
	}

	private static bool CheckDungeonFailed()
	{
		bool result = false;
		foreach (PLAYER.ConditionRes current in PLAYER.mVictoryConditionPassed.Values)
		{
            // Any condition at 2 counts as a failure.
            if (current.Res == 2)
            {
				result = true;
				break;
			}
		}
		return result;
	}

	public static void SendDungeonEnd()
	{
		int starNum = -1;
		if (ServerBattle.ServerEntry.inst.IsStart)
		{
			// Only when the server battle has started.
			ServerBattle.ServerEntry.inst.Client.Read(1001u, null);
		}
		// Stars are worked out from the star conditions and sent with the end request; other modes
		// send nothing.
		if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
		{
			starNum = PLAYER.CheckDungeonStar(PLAYER.CurDungeonInfo.StarCondition);
			NET.GAME_REQ.Request_DungeonEnd(PLAYER.CurDungeonInfo.ID, PLAYER.DungeonUid, PKS_CZ_DUNGEON_END.DungeonIdType.Dungeon, starNum);
		}
		else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
		{
			starNum = PLAYER.CheckDungeonStar(PLAYER.CurWLDungeonInfo.StarCondition);
			NET.GAME_REQ.Request_DungeonEnd(PLAYER.CurWLDungeonInfo.ID, PLAYER.DungeonUid, PKS_CZ_DUNGEON_END.DungeonIdType.Wonderland, starNum);
		}
	}

	public static void SendDungeonLeave()
	{
		// CurDungeonInfo must be set, because its ID goes into the request.
		NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurDungeonInfo.ID, PLAYER.DungeonUid);
	}

	public static void SetDungeonEnd()
	{
		// Clearing these stops CheckVictoryCondition from grading anything until
		// InitVictoryCondition runs again.
		PLAYER.mKilledMonsterList.Clear();
		PLAYER.mVictoryConditionPassed.Clear();
		PLAYER.DungeonModeInfo = PLAYER.DungeonMode.None;
		if (UI.GetPanel<Panel_DungeonConditionTrack>().IsVisible())
		{
			UI.HidePanel<Panel_DungeonConditionTrack>();
		}
	}

	public static int GetItemNum(int id)
	{
		int count = 0;
		// Totals the pile counts of the matching cards across both inventories, then adds the
		// monster-card total.
		using (Dictionary<ulong, CardInfo>.ValueCollection.Enumerator enumerator = PLAYER.inven.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				CardInfo current = enumerator.Current;
				if (current.Info.ID == id)
				{
					count += current.pileNum;
				}
			}
		}
		using (Dictionary<ulong, CardInfo>.ValueCollection.Enumerator invisibleEnumerator = PLAYER.invenInvisible.Values.GetEnumerator())
		{
			while (invisibleEnumerator.MoveNext())
			{
				CardInfo invisibleCard = invisibleEnumerator.Current;
				if (invisibleCard.Info.ID == id)
				{
					count += invisibleCard.pileNum;
				}
			}
		}
		count += MonsterCardControl.GetTotalCnt(id);
		return count;
	}

	public static void UpdateLimitAreaMonsterCnt(Actor actor, MapManager.LimitArea area)
	{
		// Non-monsters never affect area counts.
		if (!actor.Info.IsMonster)
		{
			return;
		}
		string name = actor.monsterData.Name;
		Dictionary<string, int> destMonsterInfo = area.DestMonsterInfo;
		// KilledInstances makes each actor count once, so a second report for the same instance ID
		// changes nothing; names not listed are ignored.
		if (destMonsterInfo.ContainsKey(name) && !area.KilledInstances.Contains(actor.GetInstanceID()))
		{
            destMonsterInfo[name]--;
            area.KilledInstances.Add(actor.GetInstanceID());
        }
	}

	public static bool IsDungeonOpen()
	{
		// The open check goes through Verification for the current actor.
		return Verification.Verify(59, PLAYER.CurrentActor, null);
	}

	public static bool IsEliteDungeonOpen()
	{
		return Verification.Verify(6, PLAYER.CurrentActor, null);
	}
}
