using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

/// <summary>
/// The family war: the weekly semi-final and final on the war map, the team of members the
/// family leader picks before it, the scores of the two families, the center area where standing
/// earns score, the war buffs, the result and rewards, and the weekly family ranking. The schedule
/// and the center area come from the FamilyWarConfig table (row 1).
/// </summary>
public class FamilyBattleManager : Singleton<FamilyBattleManager>
{
    public enum State
    {
        None,
        Prepare,
        SemiProcess,
        SemiEnd,
        FinalProcess,
        FinalEnd,
    }

    public class BattleMemInfo
    {
        public int Fid;
        public string Name = string.Empty;
        public int Score;
    }

    public class BuffInfo
    {
        public int Sort;
        // Seconds the buff still lasts.
        public int RestTime;
    }

    /// <summary>The settlement of a war.</summary>
    public class BattleResult
    {
        public int Score1;
        public int Score2;
        public string FName1 = string.Empty;
        public string FName2 = string.Empty;
        public bool IsWin;
        public int OwnScore;
        public int OwnCollect;
        public List<PLAYER.RewardInfo> ScoreReward = new List<PLAYER.RewardInfo>();
        public List<PLAYER.RewardInfo> FamilyReward = new List<PLAYER.RewardInfo>();
        public List<BattleMemInfo> SourceRank = new List<BattleMemInfo>();
        public List<BattleMemInfo> CollectRank = new List<BattleMemInfo>();

        public void Reset()
        {
            Score1 = 0;
            Score2 = 0;
            FName1 = string.Empty;
            FName2 = string.Empty;
            IsWin = false;
            OwnScore = 0;
            OwnCollect = 0;
            ScoreReward.Clear();
            FamilyReward.Clear();
            SourceRank.Clear();
            CollectRank.Clear();
        }
    }

    // Collect type of the score earned in the center area.
    private const int CenterScoreType = 1;

    public bool isInFamilyWar;
    public bool IsAudience;
    public int AudienceCnt;
    public State myState = State.None;

    // The two families of the war on the map and their scores, the top scorers and collectors.
    public List<string> FamilyNameList = new List<string>();
    public List<int> FamilyScoreList = new List<int>();
    public Dictionary<string, BattleMemInfo> top3ScoreDic = new Dictionary<string, BattleMemInfo>();
    public Dictionary<string, BattleMemInfo> top3CollectionDic = new Dictionary<string, BattleMemInfo>();
    public Dictionary<int, BuffInfo> buffInfo = new Dictionary<int, BuffInfo>();
    public BattleResult Result = new BattleResult();

    // The team pick: the family's members, the ones picked, and the paging and order of the list.
    public List<FamilyBattleMemberInfo> memberList = new List<FamilyBattleMemberInfo>();
    public List<FamilyBattleMemberInfo> submitList = new List<FamilyBattleMemberInfo>();
    public bool isSubmitListChanged;
    public bool sortFlag = true;
    public int curMemberPage;

    // Last week's winner and the two finalists (family id, name).
    public string winnerFamily = string.Empty;
    public List<KeyValuePair<int, string>> winnerList = new List<KeyValuePair<int, string>>();

    public List<FamilyInfo> RankList = new List<FamilyInfo>();
    public FamilyInfo RankOwnInfo;
    public int RankType;

    // Standing in the center area: the score bar is filling.
    public bool isScoreLoading;

    private DateTime mOptEndTime;
    private DateTime mSemiStart, mSemiEnd, mFinalStart, mFinalEnd;
    private Vector3 mCenter;
    private float mCenterRange;
    private float mCenterCD;
    private int mDungeonId;

    /// <summary>Seconds of standing in the center area that earn score.</summary>
    public float CenterCD { get { return mCenterCD; } }

    /// <summary>Time left to pick the team.</summary>
    public TimeSpan RestOptTime
    {
        get
        {
            TimeSpan rest = mOptEndTime - Singleton<RefreshTimer>.inst.GetSyncTime();
            return rest.TotalSeconds > 0 ? rest : TimeSpan.Zero;
        }
    }

    /// <summary>The team can be changed: by the leader or his second, before the pick ends.</summary>
    public bool CanOption
    {
        get { return RestOptTime.TotalSeconds > 0 && (FamilyManager.Inst.PlayerIsTop() || FamilyManager.Inst.IsSecond()); }
    }

    protected override void InitAwake()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>Reads the schedule of this week's war and the center area.</summary>
    public void InitFromXML()
    {
        Data data = DataListManager.inst.GetData("FamilyWarConfig", 1);
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        DateTime weekStart = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
        mSemiStart = weekStart.AddDays(data.GetInt("SemiDay") - 1) + TimeSpan.Parse(data.GetString("SemiStart"));
        mSemiEnd = weekStart.AddDays(data.GetInt("SemiDay") - 1) + TimeSpan.Parse(data.GetString("SemiEnd"));
        mFinalStart = weekStart.AddDays(data.GetInt("FinalDay") - 1) + TimeSpan.Parse(data.GetString("FinalStart"));
        mFinalEnd = weekStart.AddDays(data.GetInt("FinalDay") - 1) + TimeSpan.Parse(data.GetString("FinalEnd"));
        mOptEndTime = mSemiStart.AddSeconds(-data.GetInt("OptEndBefore"));
        mCenter = new Vector3(data.GetFloat("CenterX"), 0f, data.GetFloat("CenterY"));
        mCenterRange = data.GetFloat("CenterRange");
        mCenterCD = data.GetFloat("CenterCD");
        mDungeonId = data.GetInt("DungeonId");
        for (int sort = 1; sort <= data.GetInt("BuffCount"); sort++)
            buffInfo[sort] = new BuffInfo { Sort = sort };
        UpdateState();
    }

    private void UpdateState()
    {
        DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
        if (now < mOptEndTime)
            myState = State.Prepare;
        else if (now < mSemiStart)
            myState = State.None;
        else if (now < mSemiEnd)
            myState = State.SemiProcess;
        else if (now < mFinalStart)
            myState = State.SemiEnd;
        else if (now < mFinalEnd)
            myState = State.FinalProcess;
        else
            myState = State.FinalEnd;
    }

    /// <summary>Asks for this week's war: the matches and last week's winners.</summary>
    public void OpenFamilyBattleEntry()
    {
        NET.GAME_REQ.Request_GetFamilyWarInfo();
    }

    /// <summary>This week's war: the winners so far; the family's team pick opens.</summary>
    public void Init(PKS_ZC_FAMILY_WAR_LIST msg)
    {
        UpdateState();
        winnerFamily = msg.winner;
        winnerList.Clear();
        foreach (PKS_ZC_FAMILY_WAR_ITEM war in msg.list)
            winnerList.Add(new KeyValuePair<int, string>(war.fid, war.name));
        curMemberPage = 0;
        memberList.Clear();
        submitList.Clear();
        OpenOptMember();
    }

    /// <summary>The next page of members (filter 2: all by power, 1: online first).</summary>
    public void OpenOptMember()
    {
        NET.GAME_REQ.Request_OpenFamilyWarMember(sortFlag ? 2 : 1, curMemberPage);
    }

    public void OpenMemberByFilter(int filter)
    {
        curMemberPage = 0;
        memberList.Clear();
        NET.GAME_REQ.Request_OpenFamilyWarMember(filter, curMemberPage);
    }

    public void OnMemberList(PKS_ZC_FAMILY_WAR_MEMVER_LIST msg)
    {
        if (msg.list.Count > 0)
            curMemberPage++;
        foreach (PKS_ZC_FAMILY_WAR_MEMBER_INFO mem in msg.list)
        {
            FamilyBattleMemberInfo info = new FamilyBattleMemberInfo();
            info.uid = mem.uid;
            info.memberName = mem.name;
            info.power = mem.power;
            info.isOnline = mem.isOnline;
            info.ts = Singleton<RefreshTimer>.inst.GetSyncTime() - DateTime.Parse(mem.lastLoginTime);
            info.isInSubmitList = mem.isInWar;
            if (memberList.Exists(each => each.uid == info.uid))
                continue;
            memberList.Add(info);
            if (info.isInSubmitList)
                submitList.Add(info);
        }
        Panel_FamilyBattleMember panel = UI.GetPanel<Panel_FamilyBattleMember>();
        if (panel.IsVisible())
            panel.Invalidate();
        else
            panel.SetVisible(true);
    }

    /// <summary>Online members first, then by battle power.</summary>
    public void OrderByOnline()
    {
        memberList.Sort((a, b) => a.isOnline != b.isOnline ? (a.isOnline ? -1 : 1) : b.power.CompareTo(a.power));
    }

    public void SubmitMemberList()
    {
        List<int> uids = new List<int>();
        foreach (FamilyBattleMemberInfo info in submitList)
            uids.Add(info.uid);
        NET.GAME_REQ.Request_SaveFamilyWarMember(uids);
    }

    public void OnSaveSubmitList(PKS_ZC_SAVE_FAMILY_WAR_MEMBER msg)
    {
        if (msg.result == 1)
        {
            isSubmitListChanged = false;
            UI.FloatingBox(TEXT.MESSAGE("FamilyBattleSaveSuccess"));
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyBattleSaveFail"));
        }
    }

    /// <summary>Drops the picks not saved: the team is fetched again.</summary>
    public void ClearChange()
    {
        isSubmitListChanged = false;
        ClearSubmitList();
    }

    public void ClearSubmitList()
    {
        foreach (FamilyBattleMemberInfo info in submitList)
            info.isInSubmitList = false;
        submitList.Clear();
        memberList.Clear();
    }

    /// <summary>The members picked for today's war are told to join.</summary>
    public void OnNoticeFamilyMember(PKS_ZC_NOTICE_FAMILY_WAR_MEMBER msg)
    {
        UpdateState();
        UI.MessageBox_YesNo(TEXT.MESSAGE("FamilyBattleNotice"), "MESSAGE_YES", "MESSAGE_NO", isYes =>
        {
            if (isYes)
                NET.GAME_REQ.Request_EnterFamilyWar(mDungeonId);
        });
    }

    public void OnEnter(PKS_ZC_ENTER_FAMILY_WAR msg)
    {
        if (msg.result != 1)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyBattleEnterFail"));
            return;
        }
        isInFamilyWar = true;
        IsAudience = msg.isObserver;
        UpdateState();
    }

    /// <summary>In the war map: the score board shows.</summary>
    public void ShowBattleInfo()
    {
        UpdateBattleInfo();
    }

    public void UpdateBattleInfo()
    {
        if (FamilyNameList.Count < 2 || FamilyScoreList.Count < 2)
            return;
        UI.MessageLine(string.Format(TEXT.MESSAGE("FamilyBattleScore"), FamilyNameList[0], FamilyScoreList[0], FamilyNameList[1], FamilyScoreList[1], AudienceCnt));
    }

    public void UpdateBuffInfo(int sort)
    {
        BuffInfo buff;
        if (buffInfo.TryGetValue(sort, out buff) && buff.RestTime > 0)
            UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyBattleBuff" + sort), buff.RestTime));
    }

    /// <summary>All buffs came at once: the ones not listed have run out.</summary>
    public void UpdateBuffsInfo(List<int> sorts)
    {
        foreach (BuffInfo buff in buffInfo.Values)
        {
            if (!sorts.Contains(buff.Sort))
                buff.RestTime = 0;
        }
    }

    /// <summary>While fighting, standing in the center area fills the score bar.</summary>
    public void CheckScoreRange()
    {
        if (IsAudience || PLAYER.CurrentActor == null)
            return;
        bool inRange = Vector3.Distance(PLAYER.CurrentActor.transform.position, mCenter) <= mCenterRange;
        if (inRange && !isScoreLoading)
        {
            isScoreLoading = true;
            UI.GetPanel<Panel_FamilyBattleScoreLoading>().SetVisible(true, false, false);
        }
        else if (!inRange && isScoreLoading)
        {
            isScoreLoading = false;
            UI.SetVisiblePanel<Panel_FamilyBattleScoreLoading>(false);
        }
    }

    /// <summary>The score bar is full: the score is claimed if the player stayed in the area.</summary>
    public void CheckSendScore()
    {
        if (isScoreLoading)
            NET.GAME_REQ.Request_CollectItem(CenterScoreType);
        isScoreLoading = false;
    }

    /// <summary>Collects a war item (the player finished collecting it).</summary>
    public void CollectItem(int instanceId)
    {
        NET.GAME_REQ.Request_CollectItem(0, instanceId);
    }

    public void OnFamilyWarCollect(PKS_ZC_COLLECT_ITEM msg)
    {
        if (msg.result == 1)
            UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyBattleCollect"), msg.score));
    }

    /// <summary>The war is over: the result shows.</summary>
    public void OnRecResult()
    {
        isInFamilyWar = false;
        int exp = 0, gold = 0;
        List<PLAYER.RewardInfo> items = new List<PLAYER.RewardInfo>();
        foreach (PLAYER.RewardInfo reward in Result.ScoreReward)
        {
            if (reward.Type == PLAYER.RewardInfo.RewardType.EXP)
                exp += int.Parse(reward.Num);
            else if (reward.Type == PLAYER.RewardInfo.RewardType.GOLD)
                gold += int.Parse(reward.Num);
            else
                items.Add(reward);
        }
        Panel_FamilyVictory panel = UI.GetPanel<Panel_FamilyVictory>();
        panel.Init(items, exp, gold);
        panel.SetVisible(true);
    }

    /// <summary>The rewards of last week's war: the player's and the family's.</summary>
    public void OnGetReward(PKS_ZC_GET_FAMILY_WAR_REWARD msg)
    {
        List<PLAYER.RewardInfo> own = new List<PLAYER.RewardInfo>();
        List<PLAYER.RewardInfo> family = new List<PLAYER.RewardInfo>();
        foreach (PKS_ZC_REWARD_ITEM item in msg.Rewards)
            own.Add(PLAYER.ParseReward(item.RewardId.ToString(), item.Number));
        foreach (PKS_ZC_REWARD_ITEM item in msg.FamilyRewards)
            family.Add(PLAYER.ParseReward(item.RewardId.ToString(), item.Number));
        Panel_FamilyBattleRewardReceive panel = UI.GetPanel<Panel_FamilyBattleRewardReceive>();
        panel.Init(own, family);
        panel.SetVisible(true);
    }

    /// <summary>Claims the reward for watching the war.</summary>
    public void Request_OBReward()
    {
        NET.GAME_REQ.Request_FamilyBattleObserver();
    }

    /// <summary>The weekly ranking of a camp (3: Freedom, 4: Royal).</summary>
    public void SendWeekRank(int type)
    {
        RankType = type;
        NET.GAME_REQ.FamilyRank(type);
    }

    public void OnRecRank()
    {
        ListItem_FamilyWeekRankItem item = UnityEngine.Object.FindObjectOfType(typeof(ListItem_FamilyWeekRankItem)) as ListItem_FamilyWeekRankItem;
        if (item != null)
            item.Refresh();
    }

    public void Reset()
    {
        isInFamilyWar = false;
        IsAudience = false;
        AudienceCnt = 0;
        FamilyNameList.Clear();
        FamilyScoreList.Clear();
        top3ScoreDic.Clear();
        top3CollectionDic.Clear();
        foreach (BuffInfo buff in buffInfo.Values)
            buff.RestTime = 0;
        Result.Reset();
        memberList.Clear();
        submitList.Clear();
        isSubmitListChanged = false;
        curMemberPage = 0;
        RankList.Clear();
        RankOwnInfo = null;
        isScoreLoading = false;
    }
}
