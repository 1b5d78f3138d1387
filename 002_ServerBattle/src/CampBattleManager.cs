using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

/// <summary>
/// The daily camp battle on its world map: the schedule from the CampBattleConfig table (row 1),
/// the owner of each of the three capture points, the kill counts and the last winner.
/// </summary>
public class CampBattleManager : Singleton<CampBattleManager>
{
    public enum State
    {
        Clean,
        NotifyHall,
        NotifyNormal,
        Start,
        End,
    }

    // Owner camp of each capture point 1..3 (0 = nobody).
    public Dictionary<int, int> Area = new Dictionary<int, int>();
    // The camp that holds every point; the battle then ends WinAfterAllDone seconds later.
    public int AllDone;
    public int LastWinner;
    public DateTime StopTime = DateTime.MaxValue;
    public int WinAfterAllDone;

    public int FreedomKill;
    public int RoyalKill;
    public int OwnKill;
    public bool IsFamous;

    public int BattleID;
    // Today's schedule: broadcast (clean) time, start (refresh) time and end time.
    public DateTime CurCleanTime;
    public DateTime CurRefreshTime;
    public DateTime CurEndTime;

    public bool FinishInit;

    private int mNormalNotify;

    protected override void InitAwake()
    {
        // Kept across scene loads so the schedule and scores survive map changes.
        DontDestroyOnLoad(this);
    }

    /// <summary>Reads the schedule once and clears the points.</summary>
    public void Init()
    {
        if (FinishInit)
            return;
        Data data = DataListManager.inst.GetData("CampBattleConfig", 1);
        BattleID = data.GetInt("BattleID");
        WinAfterAllDone = data.GetInt("WinAfterAllDone");
        mNormalNotify = data.GetInt("BroadCastNoraml");

        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        TimeSpan start = TimeSpan.Parse(data.GetString("StartTime"));
        CurRefreshTime = now.Date + start;
        CurEndTime = CurRefreshTime.AddSeconds(data.GetInt("Duration"));
        CurCleanTime = CurRefreshTime.AddSeconds(-data.GetInt("BroadCastHallOfFame"));
        ClearBattle();
        FinishInit = true;
    }

    private void ClearBattle()
    {
        Area[1] = 0;
        Area[2] = 0;
        Area[3] = 0;
        AllDone = 0;
        FreedomKill = 0;
        RoyalKill = 0;
        OwnKill = 0;
        StopTime = DateTime.MaxValue;
    }

    public State CalcCurState(DateTime now)
    {
        if (now < CurCleanTime)
            return State.Clean;
        if (now < CurRefreshTime.AddSeconds(-mNormalNotify))
            return State.NotifyHall;
        if (now < CurRefreshTime)
            return State.NotifyNormal;
        if (now < CurEndTime && now < StopTime)
            return State.Start;
        return State.End;
    }

    /// <summary>Opening hours of the battle, for the activity list.</summary>
    public string CampBattleOpenTime
    {
        get { return string.Format("{0:HH:mm}-{1:HH:mm}", CurRefreshTime, CurEndTime); }
    }

    /// <summary>When the battle map opens (the first broadcast), for the activity list.</summary>
    public string CampBattleDungeonOpenTime
    {
        get { return string.Format("{0:HH:mm}", CurCleanTime); }
    }

    /// <summary>Battles still open today: one until today's battle is over.</summary>
    public int CampBattleTimes
    {
        get { return CalcCurState(Singleton<RefreshTimer>.inst.GetSyncTime()) == State.End ? 0 : 1; }
    }

    public bool IsBattleMap(int mapId = -1)
    {
        if (mapId != -1)
            return BattleID == mapId;
        return MapManager.inst.zoneID == BattleID;
    }

    /// <summary>The battle map is open to a camp member from the first broadcast to the end.</summary>
    public bool CanEnterWorldMap(Actor actor)
    {
        if (actor == null || CampManager.CurCamp == null)
            return false;
        State state = CalcCurState(Singleton<RefreshTimer>.inst.GetSyncTime());
        return state != State.Clean && state != State.End;
    }

    /// <summary>The battle is over: the points and counts are cleared and the battle bar closes.</summary>
    public void BeginEnd()
    {
        ClearBattle();
        UI.SetVisiblePanel<Panel_CampBattle>(false);
    }

    /// <summary>On the battle map outside the fight, the bar shows the last winner.</summary>
    public void UpdateLastWin()
    {
        if (!IsBattleMap() || LastWinner == 0)
            return;
        if (CalcCurState(Singleton<RefreshTimer>.inst.GetSyncTime()) == State.Start)
            return;
        Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();
        panel.Init((int)CampBattle_Message.Equal);
        panel.SetVisible(true);
    }
}
