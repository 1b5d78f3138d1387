/*
 * Tracks the weekly two-camp honor battle. InitTime reads the two sessions' times from
 * CampHonorBattleConfig and picks the active one. Update then moves CurState through Clean, CanIn,
 * Start and End against the synced server time, and opens the entry panel when the battle starts.
 * The class also stores kill, death and rank data pushed in through its update methods, keeps
 * fixed three-slot top-rank lists for the HUD and end screens, and pages the full rank list 20
 * entries at a time. Init must run before Update does anything.
 */
using DataProperty;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class HonorBattleManager : Singleton<HonorBattleManager>
{
    public class RankInfo
    {
        public string Name;
        public int Rank;
        public int Score;
        public int Camp;
        public RankInfo()
        {
            Name = string.Empty;
            Rank = -1;
            Score = 0;
            Camp = 0;
        }
    }
    public class RankResInfo
    {
        public string Name;
        public int Rank;
        public int KilledCnt;
        public int DeadCnt;
        /// <summary>
        /// Receives the score in UpdateRankResInfo.
        /// </summary>
        public int Scroe;
        public string Hud;
        public string faceUrl;
    }

    public int DayOfWeek;
    public DateTime StartTime;
    public DateTime CanInTime;
    public DateTime StopTime;
    public DateTime CleanTime;
    public int BattleID;

    public int FreedomScore;
    public int RoyalScore;

    public int FreedomKill;
    public int RoyalKill;
    public int OwnKill;
    public int OwnDead;

    public int DeadPerScore;
    public int KillPerScore;

    public bool FinishInit;

    /// <summary>
    /// Computed as OwnDead*DeadPerScore + OwnKill*KillPerScore. For example, 3 kills at 10 and 2
    /// deaths at 2 give 34. Assigning a value has no effect.
    /// </summary>
    public int OwnScore
    {
        get
        {
            return OwnDead * DeadPerScore + OwnKill * KillPerScore;
        }
        set
        {

        }
    }

    public enum State 
    {
        Clean,
        CanIn,
        Start,
        End,
    }

    public State CurState;

    protected override void InitAwake()
    {
        // Keeps the manager alive across scene loads, so battle state survives map changes.
        DontDestroyOnLoad(this);
    }

    public List<RankInfo> RankInfos = new List<RankInfo>();
    public List<RankInfo> RankFreedom = new List<RankInfo>();
    public List<RankInfo> RankRoyal = new List<RankInfo>();

    public int Winner;

    public Dictionary<string, RankResInfo> RankList = new Dictionary<string, RankResInfo>();
    public RankResInfo RankOwnInfo = new RankResInfo();
    public int TotalRankCnt;

    /// <summary>
    /// Runs only once, guarded by FinishInit. The three-entry rank lists it builds are what
    /// UpdateRankInfo, UpdateEndRankInfo and UpdateWidgetRank index as slots 0 to 2.
    /// </summary>
    public void Init()
    {
        if (FinishInit)
        {
            return;
        }

        InitTime();
        
        RankInfos.Clear();
        RankInfos.Add(new RankInfo());
        RankInfos.Add(new RankInfo());
        RankInfos.Add(new RankInfo());

        RankFreedom.Clear();
        RankFreedom.Add(new RankInfo());
        RankFreedom.Add(new RankInfo());
        RankFreedom.Add(new RankInfo());

        RankRoyal.Clear();
        RankRoyal.Add(new RankInfo());
        RankRoyal.Add(new RankInfo());
        RankRoyal.Add(new RankInfo());

        FinishInit = true;
    }

    DateTime firStart;
    DateTime secStart;
    DateTime firStop;
    DateTime secStop;
    DateTime firFir;
    DateTime secFir;
    DateTime firSec;
    DateTime secSec;
    DateTime firThird;
    DateTime secThird;

    /// <summary>
    /// Counts days forward from now to a weekday numbered 1 to 7 with Sunday as 7. For example,
    /// Friday (5) to Tuesday (2) gives 2+(7-5)=4, and the same day gives 0.
    /// </summary>
    int AddDeltaDay(DateTime now, int dayInWeek)
    {
        int dayNow = (int)now.DayOfWeek;
        if (dayNow == 0)
        {
            dayNow = 7;
        }

        if (dayNow == dayInWeek)
        {
            return 0;
        }
        else if (dayNow < dayInWeek)
        {
            return dayInWeek - dayNow;
        }
        else
        {
            return dayInWeek + (7 - dayNow);
        }
    }
    
    public void InitTime()
    {
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

        Data data = DataListManager.inst.GetData("CampHonorBattleConfig", 1);

        string startTimeStr = data.GetString("StartTime");
        string stopTimeStr = data.GetString("StopTime");
        string firstStr = data.GetString("FirstNotifyTime");
        string sedStr = data.GetString("SecondNotifyTime");
        string thirdStr = data.GetString("ThirdNotifyTime");

        // Each config string holds two sessions joined by '+'. Index 0 feeds the first session and
        // index 1 the second.
        string[] startTimeStrs = startTimeStr.Split(new char[] {'+'});
        string[] stopTimeStrs = stopTimeStr.Split(new char[]{'+'});
        string[] firstStrs = firstStr.Split(new char[]{'+'});
        string[] sedStrs = sedStr.Split(new char[] {'+'});
        string[] thirdTimeStrs = thirdStr.Split(new char[]{'+'});
        GetDay(startTimeStrs[0], stopTimeStrs[0], firstStrs[0],sedStrs[0],thirdTimeStrs[0], out firStart, out firStop, out firFir, out firSec, out firThird);
        GetDay(startTimeStrs[1], stopTimeStrs[1], firstStrs[1], sedStrs[1], thirdTimeStrs[1], out secStart, out secStop, out secFir, out secSec, out secThird);

        DateTime openTime = DateTime.Parse(ServerManager.Instance.CurServer.OpenTime);
        // Only one session is pushed a week: the first one whose start falls on the server's open
        // date.
        if (firStart.Day == openTime.Day && firStart.Month == openTime.Month && firStart.Year == openTime.Year)
        {
            firStart = firStart.AddDays(7);
        }
        else if (secStart.Day == openTime.Day && secStart.Month == openTime.Month && secStart.Year == openTime.Year)
        {
            secStart = secStart.AddDays(7);
        }

        // Uses the earlier session unless its stop time has already passed, in which case the
        // other session is used.
        bool using1 = firStart < secStart;
        if (using1)
        {
            StopTime = firStop;
            if (now > StopTime)
            {
                using1 = false;
            }
        }
        else if (now > secStop)
        {
            using1 = true;
        }

        // The third notify time opens entry and the first notify time begins the Clean window.
        if (using1)
        {
            StartTime = firStart;
            StopTime = firStop;
            CanInTime = firThird;
            CleanTime = firFir;
        }
        else
        {
            StartTime = secStart;
            StopTime = secStop;
            CanInTime = secThird;
            CleanTime = secFir;
        }

        DeadPerScore = data.GetInt("DeadScore");
        KillPerScore = data.GetInt("KillScore");

		BattleID = data.GetInt("BattleID");
    }

	void AddDays(int day)
	{
		StartTime = StartTime.AddDays(day);
		StopTime = StopTime.AddDays(day);
		CleanTime = CleanTime.AddDays(day);
		CanInTime = CanInTime.AddDays(day);
	}



	/// <summary>
	/// An explicit map id is compared with BattleID. The default of -1 checks the current zone
	/// instead.
	/// </summary>
	public bool IsBattleMap(int mapId = -1)
	{
		if (mapId != -1)
		{
			return BattleID == mapId;
		}

		if (MapManager.inst.zoneID == BattleID)
		{
			return true;
		}
		return false;
	}

    public bool CanIn
	{
        get
        {
			DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

            if (now >= CanInTime
                && now <= StopTime)
            {
                return true;
            }
			return false;
		}
    }
    /// <summary>
    /// Differs from CanIn only by also requiring the player to be in the battle zone.
    /// </summary>
    public bool CanJoinBattle
    {
        get
        {
            DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

            if (now >= CanInTime
                && now <= StopTime
                && IsBattleMap(MapManager.inst.zoneID))
            {
                return true;
            }
            return false;
        }
    }

    public bool InBattleTime
    {
        get
        {
            DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

            if (now >= StartTime
                && now <= StopTime)
            {
                return true;
            }
            return false;
        }
    }

    public bool InBattle
    {
        get
        {
            DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

            if (now >= StartTime
                && now <= StopTime
                && IsBattleMap(MapManager.inst.zoneID))
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// States other than CanIn and Start leave the panel's previous Init mode in place.
    /// </summary>
    public void UpdateBattlePanel()
    {
        Panel_CampBattle battlePanel = UI.GetPanel<Panel_CampBattle>();
        if (CurState == State.CanIn)
        {
            battlePanel.Init(5);
        }
        else if (CurState == State.Start)
        {
            battlePanel.Init(6);
        }

        battlePanel.SetVisible(true);
        UpdateWidgetRank();
        UpdatePanelInfo();
    }

    public void UpdateWidgetRank()
    {
        Widget_HonorBattleInfo widget = UI.GetPanel<Panel_PlayerInfoSimple>().HonorBattle;
        widget.UpdateSingleInfo(RankInfos[0], 1);
        widget.UpdateSingleInfo(RankInfos[1], 2);
        widget.UpdateSingleInfo(RankInfos[2], 3);
    }

    public void UpdatePanelInfo()
    {
        Panel_CampBattle battlePanel = UI.GetPanel<Panel_CampBattle>();
        battlePanel.Invalidate();
    }

    void ShowEnterPanel()
    {
        // The entry prompt appears only outside dungeons, when the player's level meets the zone's
        // mapLv, and when the player is not already in the battle zone.
        if (!PLAYER.IsInDungeon && MapOpen() && MapManager.inst.zoneID != BattleID)
        {
            string str = TEXT.MESSAGE("HonorJoin"); 
			Panel_CampBattleEntry panel = UI.GetPanel<Panel_CampBattleEntry>(); 
            panel.InitForHonor();
			panel.SetVisible(true);
        }
        if (InBattle)
        {
            UI.GetPanel<Panel_CampBattle>().Init(6);
        }
    }

    public bool MapOpen()
    {
        Data data = DataListManager.inst.GetData("Zone", BattleID);
        if (data == null)
            return false;
        var mapLv = data.GetInt("mapLv");
        if (PLAYER.CurrentActorInfo.level >= mapLv)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        if (!FinishInit)
        {
            return;
        }

        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();

        // Before CleanTime or at or after StopTime, the state is End. Inside the window, for
        // example after CanInTime but before StartTime, it is CanIn.
        if (now >= CleanTime && now < StopTime)
        {
            if (now < CanInTime)
            {
                CurState = State.Clean; 
            }
            else if (now < StartTime)
            {
                CurState = State.CanIn;
            }
            else if (now < StopTime)
            {
                // ShowEnterPanel fires only on the CanIn to Start change, because CurState becomes
                // Start right after, so it runs once per battle.
                if (CurState == State.CanIn)
                {
                    ShowEnterPanel();
                }
                CurState = State.Start;
            }
        }
        else
        {
            if (now >= StopTime)
            {
                // This is checked every frame while past StopTime, before End is set.
                ChangeToNext();
            }

            CurState = State.End;   
        }
    }

    void ChangeToNext()
    {
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        // Only the day-of-month is compared. When it matches today, the second session's times
        // replace the current ones.
        if (StartTime.Day == now.Day)
        {
            StartTime = secStart;
            StopTime = secStop;
            CleanTime = secFir;
            CanInTime = secThird;
        }
    }

    public void SyncInfo(string time, int ownKill, int ownDead, int royalKill, int freedomKill)
    {
        OwnKill = ownKill;
        OwnDead = ownDead;
        RoyalKill = royalKill;
        FreedomKill = freedomKill;
    }

    /// <summary>
    /// Ranks 1 to 3 fill slots 0 to 2. Any other rank is ignored.
    /// </summary>
    public void UpdateRankInfo(string name, int score, int camp, int rank)
    {
        if (rank == 1)
        {
            UpdatePlayerInfo(score, name, camp, RankInfos[0]);
        }
        else if (rank == 2)
        {
            UpdatePlayerInfo(score, name, camp, RankInfos[1]);
        }
        else if (rank == 3)
        {
            UpdatePlayerInfo(score, name, camp, RankInfos[2]);
        }
    }

    public void UpdateEndRankInfo(string name, int score, int camp, int rank)
    {
        // Camp 1 fills RankFreedom and camp 2 fills RankRoyal. Other camps or ranks outside 1 to 3
        // are ignored.
        if (camp == 1)
        {
            if (rank == 1)
            {
                UpdatePlayerInfo(score, name, camp, RankFreedom[0]);
            }
            else if (rank == 2)
            {
                UpdatePlayerInfo(score, name, camp, RankFreedom[1]);
            }
            else if (rank == 3)
            {
                UpdatePlayerInfo(score, name, camp, RankFreedom[2]);
            }
        }
        else if (camp == 2)
        {
            if (rank == 1)
            {
                UpdatePlayerInfo(score, name, camp, RankRoyal[0]);
            }
            else if (rank == 2)
            {
                UpdatePlayerInfo(score, name, camp, RankRoyal[1]);
            }
            else if (rank == 3)
            {
                UpdatePlayerInfo(score, name, camp, RankRoyal[2]);
            }
        }
    }

    void UpdatePlayerInfo(int score, string name, int camp, RankInfo player)
    {
        player.Name = name;
        player.Score = score;
        player.Camp = camp;
    }

    public void Release()
    {

    }

    /// <summary>
    /// Clears the cached list and its total before requesting page 0 again.
    /// </summary>
    public void SendRank(int campType)
    {
        TotalRankCnt = 0;
        RankList.Clear();
        NET.GAME_REQ.Requset_HonorBattleRank(campType, 0);
    }


    public void GetRestRank(int campType)
    {
        // The page size is 20, so 40 cached entries request page index 2. Once the cache reaches
        // TotalRankCnt, no request is sent.
        int count = 20;
        if (RankList.Count >= TotalRankCnt)
        {
        }
        else
        {
            int index = RankList.Count / count;
            UI.Wait(true);
            NET.GAME_REQ.Requset_HonorBattleRank(campType, index);
        }
    }

    public void OnRecRank()
    {
        Panel_Ranks panel = UI.GetPanel<Panel_Ranks>();
        panel.Refresh();
    }

    public void UpdateRankResInfo(string name, int score, int kill, int dead, int rank,string hud, string faceUrl, RankResInfo info)
    {
        info.Name = name;
        info.Scroe = score;
        info.KilledCnt = kill;
        info.DeadCnt = dead;
        info.Rank = rank;
        info.Hud = hud;
        info.faceUrl = faceUrl;
    }

}
