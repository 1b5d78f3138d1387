using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The character's quests by id (questDic), with the main quest, the camp build quest and the camp
/// daily quests picked out by their Quest row's Type, and the treasure hunt state (the hunt's
/// target position, the monsters to kill and the random event).
/// </summary>
public static class QuestManager
{
    public static Dictionary<int, Quest> questDic = new Dictionary<int, Quest>();
    public static Dictionary<int, Quest> campDailyDic = new Dictionary<int, Quest>();
    public static Quest curMainQuest;
    public static Quest campBuildQuest;

    public static bool FindTreasureState;
    public static bool IsTreasuring;
    public static bool isTreasureComplete;
    public static Vector3 treasurePos;
    static int treasureItemID;
    public static int TreasureMonsterID;
    public static int MonsterCount;
    public static int EventID;

    /// <summary>Sprite of the level tip shown when the next main quest needs a higher level.</summary>
    public const string LimitIcon = "quest_limit";

    /// <summary>Replaces every quest with the full list from the server.</summary>
    public static void Init(List<PKS_ZC_QUEST> list, IEnumerable<PKS_ZC_QUEST> campDailyList)
    {
        questDic.Clear();
        campDailyDic.Clear();
        curMainQuest = null;
        campBuildQuest = null;
        foreach (PKS_ZC_QUEST msg in list)
        {
            UpdateQuest(msg);
        }
        if (campDailyList != null)
        {
            foreach (PKS_ZC_QUEST msg in campDailyList)
            {
                UpdateQuest(msg);
            }
        }
        PLAYER.UpdateKillMonsterList();
    }

    public static void UpdateQuest(PKS_ZC_QUEST msg)
    {
        Quest quest;
        if (questDic.TryGetValue(msg.quest_id, out quest) || campDailyDic.TryGetValue(msg.quest_id, out quest))
        {
            quest.Update(msg);
        }
        else
        {
            quest = new Quest(msg);
            if (quest.Type == QUEST_MAINTYPE.Camp)
                campDailyDic[quest.ID] = quest;
            else
                questDic[quest.ID] = quest;
        }

        if (quest.Type == QUEST_MAINTYPE.Main)
            curMainQuest = quest;
        else if (quest.Type == QUEST_MAINTYPE.CampBuild)
            campBuildQuest = quest;
        PLAYER.UpdateKillMonsterList();
    }

    public static void RemoveQuest(int questID)
    {
        questDic.Remove(questID);
        campDailyDic.Remove(questID);
        if (curMainQuest != null && curMainQuest.ID == questID)
            curMainQuest = null;
        if (campBuildQuest != null && campBuildQuest.ID == questID)
            campBuildQuest = null;
        PLAYER.UpdateKillMonsterList();
    }

    public static void RemoveCampBuildQuest()
    {
        if (campBuildQuest != null)
            RemoveQuest(campBuildQuest.ID);
    }

    public static bool ExistQuest(int questID)
    {
        return questDic.ContainsKey(questID) || campDailyDic.ContainsKey(questID);
    }

    /// <summary>A turned-in quest was confirmed: its commit callback runs.</summary>
    public static void OnComplete(PKS_ZC_INTERACTION_UIOPEN msg)
    {
        Quest quest;
        if (questDic.TryGetValue(msg.id, out quest) || campDailyDic.TryGetValue(msg.id, out quest))
            quest.OnCommit(msg);
    }

    /// <summary>Puts the quests in Type order (main first), then id order.</summary>
    public static void ReflushOrder()
    {
        List<Quest> list = new List<Quest>(questDic.Values);
        list.Sort((a, b) => a.Type != b.Type ? a.Type.CompareTo(b.Type) : a.ID.CompareTo(b.ID));
        questDic.Clear();
        foreach (Quest quest in list)
        {
            questDic.Add(quest.ID, quest);
        }
    }

    public static void Reset()
    {
        questDic.Clear();
        campDailyDic.Clear();
        curMainQuest = null;
        campBuildQuest = null;
        FindTreasureState = false;
        IsTreasuring = false;
        isTreasureComplete = false;
        TreasureMonsterID = 0;
        MonsterCount = 0;
        EventID = 0;
    }

    /// <summary>True when an NPC or goods object has a quest step or a turn-in on it.</summary>
    public static bool IsContainsNPCQuest(Share.Actor_Info info)
    {
        foreach (Quest quest in AllQuests())
        {
            if (quest.data == null)
                continue;
            if (!quest.IsComplete && quest.data.GetString("prog_id1") == info.name)
                return true;
            if (quest.IsComplete && quest.data.GetString("complete_trigger") == info.name)
                return true;
        }
        return false;
    }

    static IEnumerable<Quest> AllQuests()
    {
        foreach (Quest quest in questDic.Values)
            yield return quest;
        foreach (Quest quest in campDailyDic.Values)
            yield return quest;
    }

    static Quest GetCompleteQuestByNPCName(string npcName, int type)
    {
        foreach (Quest quest in questDic.Values)
        {
            if (quest.Type == type && quest.IsComplete && quest.data != null && quest.data.GetString("complete_trigger") == npcName)
                return quest;
        }
        return null;
    }

    public static Quest GetCompleteBrunchQuestByNPCName(string npcName)
    {
        return GetCompleteQuestByNPCName(npcName, QUEST_MAINTYPE.Branch);
    }

    public static Quest GetCompleteTreasureQuestByNPCName(string npcName)
    {
        return GetCompleteQuestByNPCName(npcName, QUEST_MAINTYPE.Treasure);
    }

    /// <summary>The camp daily quests open once the character has any.</summary>
    public static bool IsCampDailyQuestOpen
    {
        get { return campDailyDic.Count > 0; }
    }

    /// <summary>Tells the level the main quest waits for, or nothing when it can be shown.</summary>
    public static string GetLevelLimitTips()
    {
        if (curMainQuest == null || curMainQuest.CanShow || curMainQuest.data == null)
            return string.Empty;
        return string.Format(TEXT.LABEL("QuestLevelLimit"), curMainQuest.data.GetInt("level"));
    }

    /// <summary>Rewards given as parallel id and count lists.</summary>
    public static List<PLAYER.RewardInfo> GetRewardList(IList<int> ids, IList<int> nums)
    {
        List<PLAYER.RewardInfo> list = new List<PLAYER.RewardInfo>();
        for (int i = 0; i < ids.Count && i < nums.Count; i++)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(ids[i].ToString(), nums[i]);
            if (info != null)
                list.Add(info);
        }
        return list;
    }

    /// <summary>
    /// After a transfer, keeps working on the quest: an unfinished quest is pressed again once the
    /// character is idle, so it walks on to its target.
    /// </summary>
    public static IEnumerator CheckAutoContinueQuest(Quest quest, PKS_ZC_QUEST state, bool afterWrap)
    {
        yield return new WaitForEndOfFrame();
        if (quest == null || PLAYER.curQuestInfo != quest)
            yield break;
        if (!state.is_complete || afterWrap)
            quest.Pressed = true;
    }

    /// <summary>A treasure map was used: walk to its spot, moving to its zone first when needed.</summary>
    public static void StartTreasure(int itemID, int zoneID, Vector3 pos)
    {
        treasureItemID = itemID;
        treasurePos = pos;
        FindTreasureState = true;
        if (MapManager.inst.zoneID != zoneID)
            NET.GAME_REQ.MoveZone(zoneID, 0);
        else
            Singleton<GameManager>.inst.Invoke("DoFindTreasure", 0.5f);
    }

    /// <summary>The dig at the treasure spot ended: the server rolls the treasure event.</summary>
    public static void FindTreasureFinish()
    {
        IsTreasuring = false;
        NET.GAME_REQ.Request_TreasureRandomEvent(treasureItemID);
    }

    /// <summary>A monster of the treasure event died; the last one ends the event.</summary>
    public static void CheckTreasureType3Finish()
    {
        MonsterCount--;
        if (MonsterCount > 0)
            return;
        isTreasureComplete = true;
        TreasureMonsterID = 0;
        NET.GAME_REQ.Request_TreasureKillMonster(EventID);
    }
}
