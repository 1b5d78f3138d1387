using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// PLAYER state of dungeons, the special realm (wonderland), quests, revive and the arena.
/// </summary>
public static partial class PLAYER
{
    #region Dungeons

    /// <summary>DungeonInfo.DungeonType values the client names (and DungeonInfo.Stat.Lock as Pre).</summary>
    public enum DungeonType
    {
        Pre = (int)DungeonInfo.Stat.Lock,
        Normal = (int)DungeonMaze.DUNGEON_NORMAL,
        Elite = (int)DungeonMaze.DUNGEON_ELITE,
        WonderLand = (int)DungeonInfo.DUNGEON_TYPE.WONDERLAND,
        TeamNormal1 = 9,
        TeamNormal2 = 10,
        TeamNormal3 = 11,
        WipeTest = 19
    }

    /// <summary>Every stage by DungeonType, then by stage id.</summary>
    static Dictionary<int, Dictionary<int, DungeonInfo>> mTotalDungeonInfo = new Dictionary<int, Dictionary<int, DungeonInfo>>();
    static Dictionary<int, DungeonList> mDungeonList = new Dictionary<int, DungeonList>();
    static Dictionary<int, DungeonMap> mDungeonMap = new Dictionary<int, DungeonMap>();
    static Dictionary<int, List<int>> mPassedList = new Dictionary<int, List<int>>();
    static List<PassDungeonInfo> mPassedDungeon = new List<PassDungeonInfo>();
    static DataList mStageData;
    static Dictionary<VictoryCondition, ConditionRes> mVictoryConditionPassed = new Dictionary<VictoryCondition, ConditionRes>();
    static List<int> mKilledMonsterList = new List<int>();
    /// <summary>The stage being played in each DungeonType.</summary>
    static Dictionary<int, DungeonInfo> ProcessingInfo = new Dictionary<int, DungeonInfo>();

    public static Dictionary<int, Dictionary<int, DungeonInfo>> TotalDungeonInfo { get { return mTotalDungeonInfo; } }
    public static Dictionary<int, DungeonList> DungeonList { get { return mDungeonList; } }

    public static DungeonInfo CurDungeonInfo;
    public static WLDungeonInfo CurWLDungeonInfo;
    public static DungeonMode DungeonModeInfo = DungeonMode.None;
    public static DungeonMode DungeonResMode = DungeonMode.None;
    public static DateTime DungeonStartTime;
    public static int DungeonUid;
    public static bool IsNormalDungeonMode = true;
    public static int ShowDungeonMapID;
    public static int WrapToWorldMapIndex;
    public static int PassWorldMapNum;
    public static bool EnterFromWorld;
    public static PKS_ZC_DUNGEON_REWARD teamBossResMsg;
    public static float LastSendTrigger;
    public static int SendWipeTime;
    public static bool SingleDunRedDot;
    public static bool ShowQuickFinish;
    public static bool IsFromRunFor;
    public static bool IsFromForFun;

    public static ReflushBoxStatusCB ReflushBox;
    public static ReflushBoxEventCB ReflushBoxEvent;
    public static ReflushBenefitRestCB ReflushBenefitRest;
    public static ReflushBenefitRestCB ReflushTeamRest;
    static NET.Callback_Request<PKS_ZC_DUNGEON_LOTTERY_REWARD> lotteryCallback;

    static List<int> mDungeonOnClientList = new List<int>();
    static bool mDungeonInClient;
    static DungeonPoint curDungeonPoint;
    static List<DungeonPoint> pointList = new List<DungeonPoint>();
    static Vector2 mBeginPos;
    static bool needCheck;

    /// <summary>Battle counts of the dungeon being played, for its star conditions.</summary>
    public static float HitCnt;
    public static float TotalHitCnt;
    public static float HitRate;
    public static int CritCnt;
    public static int BeenCritCnt;
    public static int DodgeCnt;

    /// <summary>Set while the character is inside a dungeon.</summary>
    public static bool IsInDungeon;

    public static bool InPVEDungeon;
    public static int PVEGolds;
    public static int PVEExp;
    public static int PVERestSeconds;
    public static List<RewardInfo> PVERewards = new List<RewardInfo>();
    /// <summary>PVEExpStage row (its monsterName) of each kill stage of the experience dungeon.</summary>
    public static Dictionary<int, Data> PVEDataDic = new Dictionary<int, Data>();

    /// <summary>Rows of the PVEExpStage table by kill stage.</summary>
    public static void InitPVEData()
    {
        PVEDataDic.Clear();
        DataList list = DataListManager.inst.GetDataList("PVEExpStage");
        if (list == null)
            return;
        foreach (KeyValuePair<uint, Data> row in list)
        {
            PVEDataDic[row.Value.GetInt("Stage")] = row.Value;
        }
    }

    /// <summary>The stage of this id, looked up over every dungeon type.</summary>
    public static DungeonInfo GetDungeonInfo(int id)
    {
        foreach (Dictionary<int, DungeonInfo> stages in mTotalDungeonInfo.Values)
        {
            DungeonInfo info;
            if (stages.TryGetValue(id, out info))
                return info;
        }
        return null;
    }

    public static void PassedDungeonClear()
    {
        mPassedList.Clear();
        mPassedDungeon.Clear();
    }

    #endregion

    #region Wonderland

    static Dictionary<int, WLDungeonInfo> mTotalWLInfo = new Dictionary<int, WLDungeonInfo>();
    static DataList mWLStageData;
    static Dictionary<int, WonderLandMap> mWonderLandMap = new Dictionary<int, WonderLandMap>();
    public static WLDungeonInfo ProcessingWLInfo;
    public static Dictionary<int, PrayMonsterSlotInfo> PrayMonsterSlot = new Dictionary<int, PrayMonsterSlotInfo>();
    public static int PrayCnt;
    public static int RedeemCnt;
    public static int WondLandRestTime;
    public static bool IsFromWonder;

    #endregion

    #region Quests

    public static Quest curQuestInfo;
    static List<PKS_ZC_QUEST> m_quest_list = new List<PKS_ZC_QUEST>();
    static List<PKS_ZC_QUEST> b_quest_list = new List<PKS_ZC_QUEST>();
    public static List<PKS_ZC_QUEST> fashionQuestList = new List<PKS_ZC_QUEST>();
    static List<string> quest_kill_monster_list = new List<string>();
    static List<string> camp_quest_kill_monster_list = new List<string>();
    static int m_oldQuestId;
    static int b_oldQuestId;
    static int mainQuestCount;
    public static int secondQuestId;
    static int secondQuestCount;
    public static bool AutoCommitQuest;
    /// <summary>Suppresses the quest teleport for one press.</summary>
    public static bool DontWrap;
    public static bool questRemoveFlag;
    /// <summary>0 shows the quest list, 1 hides it.</summary>
    public static int hideQuestPanel;
    public static bool is_invalidate_quest;
    public static GameObject SearchTreasure;
    /// <summary>Set while a camp activity quest leads the player to a way of getting an item.</summary>
    public static bool isActivityCamp;

    #endregion

    #region Revive

    static Data reviveData;
    public static int curReviveTimes;

    #endregion

    #region Arena

    public static int rank;
    public static int yesterdayRank;
    public static bool isRankGoDown;
    public static int challengeCnt;
    public static int challengeCntMax;
    public static bool IsFromArena;
    public static bool IsChallenageNPC;

    /// <summary>Limit row of the arena.</summary>
    const int JJCLimitID = 73;

    public static bool IsJJCOpen()
    {
        return Util.Verification.Verify(JJCLimitID, CurrentActor);
    }

    /// <summary>Asks the server to open the arena, or tells the level it needs.</summary>
    public static void CheckEnableJJC()
    {
        if (IsJJCOpen())
        {
            NET.GAME_REQ.Request_JJCEnable();
        }
        else
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("JJCNotOpen"), Util.Verification.GetLimitLevel(JJCLimitID)));
        }
    }

    #endregion

    /// <summary>Drops the answers still awaited from before a re-entry into the world.</summary>
    public static void ResetCallBack()
    {
        callbackPack = null;
        callbackSellAll = null;
        lotteryCallback = null;
        SkillLevelUpCB = null;
        curCard = null;
    }
}
