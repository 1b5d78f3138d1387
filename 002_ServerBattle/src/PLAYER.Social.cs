using System;
using System.Collections.Generic;
using Util;

/// <summary>
/// PLAYER state of the social features: camp, family, friends, team, chat, VIP and welfare.
/// </summary>
public static partial class PLAYER
{
    /// <summary>The camp of the player's character.</summary>
    public static CampType campType
    {
        get { return CurrentActorInfo == null ? CampType.NONE : CurrentActorInfo.Camp; }
    }

    /// <summary>The team boss dungeons by the lowest level they take.</summary>
    public static Dictionary<int, List<TeamBossDungeon>> teamBossDungeonDic = new Dictionary<int, List<TeamBossDungeon>>();

    /// <summary>The team boss dungeon chosen or entered.</summary>
    public static TeamBossDungeon curTBDInfo;

    /// <summary>The character has joined a camp.</summary>
    public static bool IsAlreadyJoin
    {
        get { return CampManager.CurCamp != null; }
    }

    // The seven-day (and Christmas) gift: days allowed, collected and missed (to make up).
    public static int MaxDaySeven;
    public static int ReceiveDaySeven;
    public static int ReparationDaySeven;
    // Time left of the seven-day gift.
    public static TimeSpan restTime;
    public static List<Welfare7Days> reward7DaysList = new List<Welfare7Days>();
    public static List<WelfareChristmas> rewardChristmasList = new List<WelfareChristmas>();
    public static Welfare7Days curWelfare;
    public static WelfareChristmas curWelfareChristmas;

    // Monthly sign-in: the month, the days allowed, signed and missed.
    public static int MonthSign;
    public static int MaxDaySign;
    public static int ReceiveDaySign;
    public static int ReparationDaySign;
    public static List<WelfareSign> rewardSignList = new List<WelfareSign>();
    public static WelfareSign curSign;
    // A sign-in waits when entering the zone.
    public static bool EnterZone_WSignOpen;

    // Level gifts: the highest level collected.
    public static int ReceiveLevel;
    public static List<WelfareLevel> rewardLevelList = new List<WelfareLevel>();
    public static WelfareLevel curWelfareLevel;

    // Online gifts: the day of them, the gifts collected today and when the last was collected.
    public static int ReceiveDayOnline;
    public static int ReceiveTimeOnline;
    public static DateTime GetTimeOnline;
    public static int endWelfareOnlineDay;
    public static List<WelfareOnline> rewardOnlineList = new List<WelfareOnline>();
    public static WelfareOnline curWelfareOnline;

    // The server time of the last check for a new day.
    public static DateTime lastCheckTime;
}
