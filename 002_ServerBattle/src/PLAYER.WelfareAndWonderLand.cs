/*
 * Drives several client-side player features: starting the next attack, finding and entering
 * team-boss dungeons, the welfare rewards (seven-day first charge, monthly sign-in, level, online
 * gift and a Christmas seven-day set), the offline-experience notice, and Wonderland dungeon
 * progress. Server reply handlers store counters such as received day, max day and reparation day
 * into shared static fields, then rebuild or re-evaluate reward lists from data tables, giving
 * each entry a state of 0 (already received), 1 (claimable now) or 2 (not yet). Reparation
 * requests clear the holder object before sending, and each reply handler passes the message to
 * its holder if one is set, then refreshes panels. Wonderland rows are loaded into mTotalWLInfo
 * and mWonderLandMap, server progress then raises star counts and unlocks dungeons, and
 * UpdateProcessingWonderLandInfo marks the dungeon the player should play next.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Util;
using Share;
using DataProperty;
using static NET;
using Message.Server.Game.Protocol.ZC;

public static partial class PLAYER
{
    #region 攻击目标选择

    /// <summary>
    /// Does nothing while CharacterManager reports a boss revive; otherwise sets CurrentActor's
    /// skill-animation fields, picks a target, switches to CHARGE or ATTACK and sends the current
    /// skill ID. The default id of -1 means a target is found with GetAttackTargetID; any other
    /// value is used as the target directly.
    /// </summary>
    public static void ChangeToAttackNext(int id = -1)
    {
        if (Singleton<CharacterManager>.inst.HasBossRevive())
        {
            return;
        }

        DataProperty.Data skillInfoData = DataProperty.DataListManager.inst.GetData("Skill", CurrentActorInfo.AttackInfo.CurID);

        CurrentActor.isSkillStand = true;

        CurrentActor.IsPlayingSkillAnim = true;
        CurrentActor.DeltaAnimTime = 0.0f;
        CurrentActor.BreakAnimTime = skillInfoData.GetFloat("BreakAnimTime");

        int id2 = 0;
        if (id != -1)
        {
            id2 = id;
        }
        else
        {
            id2 = GetAttackTargetID();
        }

        // 根据是否为蓄力技能，来切换状态
        if (CurrentActorInfo.AttackInfo.IsNeedCharge && CurrentActorInfo.AttackInfo.IsFirAttackID)
        {
            // A chargeable skill charges only at the start of its combo (first attack ID); every
            // other step goes straight to ATTACK.
            CurrentActor.ChangeState(CharacterState.CHARGE, true);
        }
        else
        {
            // When the current ID is the charge attack itself, the combo is reset first, so the ID
            // sent below is the first attack ID rather than the charge one.
            if (CurrentActorInfo.AttackInfo.CurID == CurrentActorInfo.AttackInfo.ChargeAttackID)
            {
                CurrentActorInfo.AttackInfo.BackToFirID();
            }
            CurrentActor.ChangeState(CharacterState.ATTACK, true);
        }
        // The chase target is set even when id2 is 0, so the actor is given target 0 for an empty
        // attack.
        CurrentActor.SetChaseTarget(id2);

        // A target of 0 means none was found; the skill is still sent, through Request_EmptySkill.
        if (id2 != 0)   // normal cases
        {
            SendSkill(CurrentActorInfo.AttackInfo.CurID);
        }
        else  // empty attack
        {
            Request_EmptySkill(CurrentActorInfo.AttackInfo.CurID);
        }
    }
    /// <summary>
    /// Sends the same request as a targeted skill, with the skill ID unchanged.
    /// </summary>
    public static void Request_EmptySkill(int id)
    {
        SendSkill(id);
    }
    #endregion

    #region 组队boss
    /// <summary>
    /// Groups every TeamBoss dungeon by its MinLevelReq into teamBossDungeonDic, one list per level
    /// in table iteration order; nothing changes when the TeamBoss category is absent from
    /// mTotalDungeonInfo.
    /// </summary>
    public static void InitTeamBossInfo()
    {
        if(mTotalDungeonInfo.ContainsKey((int)DungeonCategory.TeamBoss))
        {
            foreach(KeyValuePair<int,DungeonInfo> item in mTotalDungeonInfo[(int)DungeonCategory.TeamBoss])
            {
                TeamBossDungeon tempTBDInfo = new TeamBossDungeon(item.Value.ID, item.Value);
                if(teamBossDungeonDic.ContainsKey(tempTBDInfo.MinLevelReq))
                {
                    teamBossDungeonDic[tempTBDInfo.MinLevelReq].Add(tempTBDInfo);
                }
                else
                {
                    List<TeamBossDungeon> tbdList = new List<TeamBossDungeon>();
                    tbdList.Add(tempTBDInfo);
                    teamBossDungeonDic.Add(tempTBDInfo.MinLevelReq, tbdList);
                }
            }
        }
    }
    /// <summary>
    /// Returns false and sends nothing when the player is already in curTBDInfo's map, so callers
    /// can tell whether a zone move was requested.
    /// </summary>
    public static bool MoveToTeamBossZone()
    {
        if(Singleton<MapManager>.inst.zoneID == curTBDInfo.MapID)
        {
            return false;
        }
        GAME_REQ.MoveZone(curTBDInfo.MapID, 0);
        return true;
    }
    /// <summary>
    /// Only one callback is held, so a second call before the reply replaces the first;
    /// OnEnterTeamBossDungeon invokes it when the server answers.
    /// </summary>
    public static void EnterTeamBossDungeon(Callback_Request<PKS_ZC_ENTER_TEAM_BOSS_DUNGEON> callback)
    {
        GAME_REQ.Request_EnterTeamBossDungeon(curTBDInfo.DungeonID);
        enterCallback = callback;
    }
    public static void OnEnterTeamBossDungeon(PKS_ZC_ENTER_TEAM_BOSS_DUNGEON msg)
    {
        if (enterCallback != null)
            enterCallback(msg);
    }
    #endregion

    #region 开服首冲
    /// <summary>
    /// 7天首充(活动到期倒数)
    /// </summary>
    public static string RestTime
    {
        // Counts seven days from midnight of the creation date, not the creation moment. Example:
        // created at 15:00 on one day and now 10:00 two days later gives openTime 2d10h and
        // restTime 4d14h, shown as days and hours; under one day it shows hours and minutes, and
        // once zero or negative it shows 0 hours 0 minutes. The getter also writes the restTime
        // field.
        get
        {
            DateTime now = Singleton<GameManager>.inst.GetNow();
            TimeSpan openTime = now - createPlayerTime.Date;
            TimeSpan tmpTime = new TimeSpan(7, 0, 0, 0, 0);
            restTime = tmpTime - openTime;
            string str = string.Empty;
            if (restTime.Ticks > 0)
            {
            	if(restTime.Days > 0)
            	{
            		str = TEXT.LABEL(5109) + restTime.Days + TEXT.LABEL("DAYS") + restTime.Hours + TEXT.LABEL("HOURS");
            	}
            	else
            	{
            		str = TEXT.LABEL(5109) + restTime.Hours + TEXT.LABEL("HOURS") + restTime.Minutes + TEXT.LABEL("MINUTES");
            	}
            }
            else
            {
                str = TEXT.LABEL(5109) + 0 + TEXT.LABEL("HOURS") + 0 + TEXT.LABEL("MINUTES"); 
            }
           
            return str;
        }
    }
    /// <summary>
    /// 签到标题文本
    /// </summary>
    public static string SignTitle
    {
        get
        {
            // Label 5116 is filled with MonthSign as {0} and ReceiveDaySign as {1}.
            string str = string.Format(TEXT.LABEL(5116), MonthSign, ReceiveDaySign);
            return str;
        }
    }
    /// <summary>
    /// 是否开启了七日首充
    /// </summary>
    public static bool SevenDayIsEnable
    {
        // True only when check 108 passes, whole days since creation-date midnight are fewer than
        // the FirstSevenDailyReward row count, and at least one seven-day entry is not yet
        // received. Example: with 7 rows, openTime.Days reaches 7 on the eighth calendar day and
        // the result becomes false; an empty reward7DaysList also gives false.
        get
        {
            DateTime now = Singleton<GameManager>.inst.GetNow();
            TimeSpan openTime = now - createPlayerTime.Date;
            DataProperty.DataList dltSevenDayTitle = DataProperty.DataListManager.inst.GetDataList("FirstSevenDailyReward");

            bool isFinishReward = true;
            foreach (Welfare7Days welfare7 in reward7DaysList)
            {
                if (welfare7.State != 0)//不是已经被领取过的
                {
                    isFinishReward = false;
                }
            }

            bool isPass = Verification.Verify(108, CurrentActor, null);
            return isPass && openTime.Days < dltSevenDayTitle.Count && !isFinishReward;
        }
    }
    /// <summary>
    /// 是否开启了领取签到
    /// </summary>
    public static bool WelfareSignOpen
    {
        get
        {
            bool isPass = Verification.Verify(109, CurrentActor, null);
            return isPass;
        }
    }
    /// <summary>
    /// 是否开启在线礼包
    /// </summary>
    public static bool OnlineWelfareIsEnable
    {
        get
        {
            // endWelfareOnlineDay is the Day of the last OnlineReward row, set in InitOnlineData.
            // Example: last Day 7 keeps this true up to ReceiveDayOnline 7 and false at 8.
            if (endWelfareOnlineDay >= ReceiveDayOnline)
                return true;

            return false;
        }
    }
    /// <summary>
    /// 重新领取需要的钻石数(奖励标题所需金额)
    /// </summary>
    public static int ReissueCost
    {
        get
        {
            // The cost is always read from WelfareConfig row 1.
            DataProperty.Data dt = DataProperty.DataListManager.inst.GetData("WelfareConfig", 1);
            return dt.GetInt("FirstSevenReparationCost");
        }
    }
    /// <summary>
    /// 距离下次领取经验剩余的时间
    /// </summary>
    public static TimeSpan RestOnlineTime
    {
        // ReceiveTimeOnline, the count of rewards already claimed today, is used as the index of
        // the next reward. Example: next reward needs 600 seconds and 240 have passed since
        // GetTimeOnline, so 360 seconds remain. Elapsed time is clamped to zero if the clock is
        // behind GetTimeOnline, the result goes negative once the wait is over, and it is zero
        // when every reward of the day is claimed.
        get
        {
            TimeSpan time = new TimeSpan();
            if (ReceiveTimeOnline < rewardOnlineList.Count)
            {
                DateTime now = Singleton<GameManager>.inst.GetNow();
                TimeSpan timeView = now - GetTimeOnline;
                if (timeView.TotalSeconds < 0)
                    timeView = new TimeSpan();
                time = rewardOnlineList[ReceiveTimeOnline].ts - timeView;
            }

            return time;
        }
    }
    /// <summary>
    /// 能否领取在线福利
    /// </summary>
    public static bool CanReceiveOnlineWelfare
    {
        get
        {
            // True as soon as any online entry has state 1 (claimable).
            foreach (WelfareOnline item in rewardOnlineList)
            {
                if (item.State == 1)
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 从服务器获得圣诞活动奖励
    /// </summary>
    public static void OnWelfareChristmas(PKS_ZC_WELFARE msg)
    {
        MaxDaySeven = msg.ChristmasSeven.MaxDay;
        ReceiveDaySeven = msg.ChristmasSeven.ReceiveDay;

        DataList dltSevenDayTitle = DataListManager.inst.GetDataList("ChristmasReward");
        rewardChristmasList.Clear();
        for (int i = 0; i < dltSevenDayTitle.Count; i++)
        {
            Data dataInfo = dltSevenDayTitle.GetByIndex(i);

            List<RewardInfo> rewardList = new List<RewardInfo>();

            string reward = dataInfo.GetString("Reward");
            // Each Reward cell holds several rewards separated by '|', each parsed by ParseReward
            // and added as returned.
            string[] rewards = reward.Split('|');
            foreach (string one in rewards)
            {
                RewardInfo info = ParseReward(one);
                rewardList.Add(info);
            }

            int state = GetStateChristmas(dataInfo.ID);//领取状态

            WelfareChristmas welfare = new WelfareChristmas(dataInfo.ID, rewardList, state);

            rewardChristmasList.Add(welfare);
        }
    }
    /// <summary>
    /// Returns the first entry not yet received as Id - 1, or 0 when every entry is received or the
    /// list is empty. Example: Ids 1 to 7 with ReceiveDaySeven 3 give entry 4 as the first non-zero
    /// state, so 3 is returned.
    /// </summary>
    public static int GetWelfareChristmasIndex()
    {
        foreach (WelfareChristmas wc in rewardChristmasList)
        {
            if (wc.State != 0)
            {
                return wc.Id - 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// 从服务器获得首充标题
    /// </summary>
    public static void OnWelfare(PKS_ZC_WELFARE msg)
    {
        // Counters are stored before the loop because GetState7Days reads them for every row.
        MaxDaySeven = msg.FirstSeven.MaxDay;
        ReceiveDaySeven = msg.FirstSeven.ReceiveDay;
        ReparationDaySeven = msg.FirstSeven.ReparationDay;
        DataProperty.DataList dltSevenDayTitle = DataProperty.DataListManager.inst.GetDataList("FirstSevenDailyReward");
        reward7DaysList.Clear();

        for (int i = 0; i < dltSevenDayTitle.Count; i++)
        {
            DataProperty.Data dataInfo = dltSevenDayTitle.GetByIndex(i);

            List<RewardInfo> rewardList = new List<RewardInfo>();

            string reward = dataInfo.GetString("Reward");
            string[] rewards = reward.Split('|');
            foreach (string one in rewards)
            {
                RewardInfo info = ParseReward(one);
                rewardList.Add(info);
            }

            int state = GetState7Days(dataInfo.ID);//领取状态

            Welfare7Days welfare = new Welfare7Days(dataInfo.ID, rewardList, state);
            reward7DaysList.Add(welfare);
        }
    }
    /// <summary>
    /// Refreshes only a welfare panel that GetPanelExist returns; otherwise nothing is done.
    /// </summary>
    public static void InvalidateWelfarePanel()
    {
        Panel_Welfare pw = UI.GetPanelExist<Panel_Welfare>();
        if(pw)
        {
            pw.Invalidate();
        }
    }
    public static void InvalidateChristmasWelfarePanel()
    {
        Panel_ChristmasActivity pc = UI.GetPanelExist<Panel_ChristmasActivity>();
        if (pc)
        {
            pc.Invalidate();
        }
        // The compact player-info panel is refreshed too, through Invalidate_Function.
        Panel_PlayerInfoSimple action = UI.GetPanelExist<Panel_PlayerInfoSimple>();
        if (action)
        {
            action.Invalidate_Function();
        }
    }
    /// <summary>
    /// 从服务器获得签到标题
    /// </summary>
    public static void OnWelfareSign(PKS_ZC_SIGNING_DAILY msg)
    {
        MaxDaySign = msg.MaxDay;
        MonthSign = msg.Month;
        ReceiveDaySign = msg.ReceiveDay;
        ReparationDaySign = msg.ReparationDay;

        InitSignData();

        if (curSign != null)
        {
            curSign.OnGet(msg);
        }
        else
        {
            InvalidateWelfarePanel();
        }
    }
    /// <summary>
    /// 从服务器获得等级达到
    /// </summary>
    public static void OnWelfareLevel(PKS_ZC_LEVEL_REWARD msg)
    {
        // InitLevelData builds every level entry with the fixed state 2; ReceiveLevel is stored
        // for other code to read.
        ReceiveLevel = msg.ReceiveLevel;

        InitLevelData();
        if (curWelfareLevel != null)
        {
            curWelfareLevel.OnGet(msg);
        }
    }
    /// <summary>
    /// 从服务器获得在线礼包
    /// </summary>
    public static void OnWelfareOnline(PKS_ZC_ONLINE_REWARD msg)
    {
        // DateTime.Parse uses the current culture and throws FormatException when GetTime cannot
        // be parsed.
        ReceiveDayOnline = msg.Day;
        ReceiveTimeOnline = msg.ReceiveTime;
        GetTimeOnline = DateTime.Parse(msg.GetTime);

        InitOnlineData(ReceiveDayOnline);
        if (curWelfareOnline != null)
        {
            curWelfareOnline.OnGet(msg);
        }
    }
    /// <summary>
    /// 保存上次登录领奖的时间
    /// </summary>
    public static void SaveLastReceiveTime()
    {
        // Stores the next midnight after GetNow. Example: now 15:30 on a given day gives 00:00 of
        // the following day.
        DateTime time = Singleton<GameManager>.inst.GetNow().AddDays(1);
        DateTime endTime = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);

        if (PlayerPrefs.HasKey("WelfareOnline"))
        {
            PlayerPrefs.DeleteKey("WelfareOnline");
        }
        PlayerPrefs.SetString("WelfareOnline", endTime.ToString());
    }
    /// <summary>
    /// 是否跨了刷新时间
    /// </summary>
    public static bool IsBeyondWelfareRefreshTime()
    {
        // A missing key reads as an empty string and gives false, so no refresh happens until
        // SaveLastReceiveTime has stored a time.
        string str = PlayerPrefs.GetString("WelfareOnline");
        if (string.IsNullOrEmpty(str))
            return false;

        // Parsed with the same current culture that DateTime.ToString used when saving.
        DateTime lastTime = DateTime.Parse(str);
        DateTime curTime = Singleton<GameManager>.inst.GetNow();
        return curTime > lastTime;
    }
    /// <summary>
    /// 福利自动刷新
    /// </summary>
    public static void CheckRefreshNewWelfare()
    {
        // Runs only when the day's list is not empty, every online reward of the day is claimed,
        // and the saved midnight has passed. Example: 3 rewards and ReceiveTimeOnline 3 after
        // midnight moves to the next day with counter 0, so that day's first entry gets state 1;
        // deleting the key keeps this from repeating until a time is saved again.
        if (rewardOnlineList.Count != 0 && ReceiveTimeOnline >= rewardOnlineList.Count && IsBeyondWelfareRefreshTime())
        {
            ReceiveTimeOnline = 0;
            ReceiveDayOnline += 1;
            InitOnlineData(ReceiveDayOnline);
            PlayerPrefs.DeleteKey("WelfareOnline");

            Panel_Welfare p = UI.GetPanelExist<Panel_Welfare>();
            // The welfare entry in Panel_PlayerInfoSimple is rebuilt only while the welfare panel
            // is missing or hidden; the red-dot event is flagged in both cases.
            if (p == null || !p.IsVisible())
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().action.InitWelfare();
            }
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareOnLine].Changed = true;
        }
    }
    /// <summary>
    /// Returns Id - 1 of the first seven-day entry not yet received, or 0 when all are received.
    /// </summary>
    public static int GetWelfare7DaysIndex()
    {
        foreach (Welfare7Days w7d in reward7DaysList)
        {
            if (w7d.State != 0)
            {
                return w7d.Id - 1;
            }
        }
        return 0;
    }
    public static int GetWelfareSignIndex()
    {
        foreach (WelfareSign ws in rewardSignList)
        {
            if (ws.State != 0)
            {
                // Sign entries are paged six at a time: Id 1 to 6 gives page 0 and Id 8 gives (8 +
                // 5) / 6 - 1 = 1. The clamp keeps an Id of 0 or below on page 0, as Id 0 would
                // give -1.
                int temp = (ws.Id + 5) / 6 - 1;
                return Mathf.Clamp(temp, 0, int.MaxValue);
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns Id - 1 of the first level entry whose state is not 0; since InitLevelData sets state
    /// 2, this is the first entry unless states are changed elsewhere.
    /// </summary>
    public static int GetWelfareLevelIndex()
    {
        foreach (WelfareLevel wl in rewardLevelList)
        {
            if (wl.State != 0)
            {
                return wl.Id - 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns Id - 1 of the first online entry not yet claimed, or 0 when all are claimed.
    /// </summary>
    public static int GetWelfareOnlineIndex()
    {
        foreach (WelfareOnline wo in rewardOnlineList)
        {
            if (wo.State != 0)
            {
                return wo.Id - 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Only rows whose Month equals MonthSign are kept, and the Times column serves as both the
    /// entry Id and the state key. Pet rewards show MaxNum as their count. When any kept entry is
    /// claimable, OnNotifySignWelfare is called once after the loop.
    /// </summary>
    private static void InitSignData()
    {
        DataProperty.DataList dltTitle = DataProperty.DataListManager.inst.GetDataList("SigningReward");
        rewardSignList.Clear();
        bool flag = false;
        for (int i = 0; i < dltTitle.Count; i++)
        {
            DataProperty.Data dataInfo = dltTitle.GetByIndex(i);
            if (dataInfo.GetInt("Month") == MonthSign)
            {
                string reward = dataInfo.GetString("Reward");
                RewardInfo info = ParseReward(reward);
                if (info!=null && info.Type == RewardInfo.RewardType.PET)
                {
                    info.Num = info.MaxNum.ToString();
                }
                int state = GetStateSign(dataInfo.GetInt("Times"));
                WelfareSign welfare = new WelfareSign(dataInfo.GetInt("Times"), info, state, dataInfo.GetInt("VipLevel"));
                rewardSignList.Add(welfare);

                if (state == 1)
                {
                    flag = true;
                }
            }
        }
        if (flag)
        {
            OnNotifySignWelfare();
        }
    }
    private static void InitLevelData()
    {
        DataProperty.DataList dltTitle = DataProperty.DataListManager.inst.GetDataList("LevelReward");
        rewardLevelList.Clear();
        for (int i = 0; i < dltTitle.Count; i++)
        {
            DataProperty.Data dataInfo = dltTitle.GetByIndex(i);

            List<RewardInfo> rewardList = new List<RewardInfo>();

            string reward = dataInfo.GetString("Reward");
            string[] rewards = reward.Split('|');
            foreach (string one in rewards)
            {
                RewardInfo info = ParseReward(one);
                rewardList.Add(info);
            }

            WelfareLevel welfare = new WelfareLevel(dataInfo.ID, dataInfo.GetInt("Level"), rewardList, 2);
            rewardLevelList.Add(welfare);
        }
    }
    /// <summary>
    /// Keeps only rows whose Day equals the given day, so the list holds that day's rewards in
    /// table order.
    /// </summary>
    private static void InitOnlineData(int day)
    {
        DataProperty.DataList dltTitle = DataProperty.DataListManager.inst.GetDataList("OnlineReward");
        rewardOnlineList.Clear();
        for (int i = 0; i < dltTitle.Count; i++)
        {
            DataProperty.Data dataInfo = dltTitle.GetByIndex(i);
            if (dataInfo.GetInt("Day") == day)
            {
                List<RewardInfo> rewardList = new List<RewardInfo>();

                string reward = dataInfo.GetString("Reward");
                string[] rewards = reward.Split('|');
                foreach (string one in rewards)
                {
                    RewardInfo info = ParseReward(one);
                    rewardList.Add(info);
                }

                // Times is compared with ReceiveTimeOnline, so entries are expected to be numbered
                // 1, 2, 3 within a day.
                int state = GetStateOnline(dataInfo.GetInt("Times"));

                int time = dataInfo.GetInt("Second");

                WelfareOnline welfare = new WelfareOnline(dataInfo.GetInt("Times"), rewardList, state, time);
                rewardOnlineList.Add(welfare);
            }
        }
        // Taken from the last row in the table, whatever the Day order of the rows.
        endWelfareOnlineDay = dltTitle.GetByIndex(dltTitle.Count - 1).GetInt("Day");
    }
    /// <summary>
    /// Example: MaxDaySeven 5, ReceiveDaySeven 2, ReparationDaySeven 1: Ids 1 and 2 give 0; Id 3
    /// gives 1 because 2 + 1 &lt; 5; Ids 4 and up give 2. When received plus reparation days reach
    /// MaxDaySeven, the next Id also gives 2.
    /// </summary>
    private static int GetState7Days(int id)
    {
        int state = 0;

        if (id <= ReceiveDaySeven)     // already get
        {
            state = 0;
        }
        else if (id == ReceiveDaySeven + 1 && ReceiveDaySeven + ReparationDaySeven < MaxDaySeven)     // can get
        {
            state = 1;
        }
        else     // NO TIME HASN'T GOT TO
        {
            state = 2;
        }
        return state;
    }
    /// <summary>
    /// Returns true when no days are left to sign. Example: MaxDaySign 10, ReparationDaySign 2 and
    /// ReceiveDaySign 8 give 0, so true.
    /// </summary>
    private static bool CheckIsTodaySign()
    {
        if (MaxDaySign - ReparationDaySign - ReceiveDaySign > 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Same rule as GetState7Days, using the sign counters.
    /// </summary>
    private static int GetStateSign(int id)
    {
        int state = 0;

        if (id <= ReceiveDaySign)     // already get
        {
            state = 0;
        }
        else if (id == ReceiveDaySign + 1 && ReceiveDaySign + ReparationDaySign < MaxDaySign)     // can get
        {
            state = 1;
        }
        else     // NO TIME HASN'T GOT TO
        {
            state = 2;
        }
        return state;
    }
    /// <summary>
    /// No day limit applies; only the entry right after the claimed count is claimable, and its
    /// wait time is tracked separately by RestOnlineTime.
    /// </summary>
    private static int GetStateOnline(int id)
    {
        int state = 0;

        if (id <= ReceiveTimeOnline)     // already get
        {
            state = 0;
        }
        else if (id == ReceiveTimeOnline + 1)     // can get
        {
            state = 1;
        }
        else     // NO TIME HASN'T GOT TO
        {
            state = 2;
        }
        return state;
    }
    /// <summary>
    /// Reply to a Christmas claim: counters are updated, the message goes to curWelfareChristmas if
    /// set, and the existing entries are re-evaluated without reloading the table. The panel is
    /// fetched with UI.GetPanel instead of GetPanelExist.
    /// </summary>
    public static void OnWelfareChristmas(PKS_ZC_CHRISTMAS_SEVEN_DAILY msg)
    {
        MaxDaySeven = msg.MaxDay;
        ReceiveDaySeven = msg.ReceiveDay;
        
        if (curWelfareChristmas != null)
        {
            curWelfareChristmas.OnGet(msg);
        }

        foreach (WelfareChristmas wc in rewardChristmasList)
        {
            wc.State = GetStateChristmas(wc.Id);
        }
        Panel_ChristmasActivity pcha = UI.GetPanel<Panel_ChristmasActivity>();
        pcha.Invalidate();
    }
    /// <summary>
    /// Like GetState7Days without reparation days. Example: MaxDaySeven 3 and ReceiveDaySeven 3
    /// give 0 for Ids 1 to 3 and 2 for Id 4.
    /// </summary>
    private static int GetStateChristmas(int id)
    {
        int state = 0;

        if (id <= ReceiveDaySeven)     // already get
        {
            state = 0;
        }
        else if (id == ReceiveDaySeven + 1 && ReceiveDaySeven < MaxDaySeven)     // can get
        {
            state = 1;
        }
        else     // NO TIME HASN'T GOT TO
        {
            state = 2;
        }
        return state;
    }
    /// <summary>
    /// 7日首充补领
    /// </summary>
    public static void Reissue()
    {
        curWelfare = null;
        GAME_REQ.Request_ReparationWelfare();
    }
    /// <summary>
    /// 获得7日任务
    /// </summary>
    /// <param name="msg"></param>
    public static void OnWelfare7Days(PKS_ZC_FIRST_SEVEN_DAILY msg)
    {
        // Counters are stored before OnGet and the state loop so both see the new values; the
        // existing entries are re-evaluated without reloading the table.
        MaxDaySeven = msg.MaxDay;
        ReceiveDaySeven = msg.ReceiveDay;
        ReparationDaySeven = msg.ReparationDay;
        if (curWelfare != null)
        {
            curWelfare.OnGet(msg);
        }

        foreach (Welfare7Days w7d in reward7DaysList)
        {
            w7d.State = GetState7Days(w7d.Id);
        }

        Panel_Welfare w = UI.GetPanel<Panel_Welfare>();
        w.Invalidate();
    }
    /// <summary>
    /// 签到补领
    /// </summary>
    public static void ReSign()
    {
        // Clears curSign, so OnWelfareSign answers this request by refreshing the welfare panel.
        curSign = null;
        GAME_REQ.Request_SignReparation();
    }
    /// <summary>
    /// The first call only records the time, as an unset DateTime has year 1. Later calls request
    /// fresh welfare data when the day of month changes, e.g. from the 31st to the 1st, and store
    /// the new time.
    /// </summary>
    public static void CheckZeroOclock()
    {
        DateTime serverTime = Singleton<RefreshTimer>.inst.GetSyncTime();

        if (lastCheckTime.Year == 1)
        {
            lastCheckTime = serverTime;
        }
        else
        {
            if (serverTime.Day != lastCheckTime.Day)
            {
                GAME_REQ.Request_GetWelfare();
                lastCheckTime = serverTime;
            }
        }
    }

    /// <summary>
    /// With no actor yet, a NOTIFY_SIGN message is queued for later UI handling; otherwise
    /// EnterZone_WSignOpen is set only when WelfareSignOpen passes.
    /// </summary>
    public static void OnNotifySignWelfare()
    {
        if (CurrentActor == null)
        {
            UI.DelayReflushUIMsg msg = new UI.DelayReflushUIMsg(UI.DelayType.NOTIFY_SIGN, null);
            UI.DelayReflushQue.Enqueue(msg);
        }
        else
        {
            if (WelfareSignOpen)
            {
                EnterZone_WSignOpen = true;
            }
        }
    }
    #endregion

    #region 离线挂机
    public static void OnOfflineExp(int piece, int totalMin, int curMin)
    {
        if (CurrentActor == null)
        {
            UI.DelayReflushUIMsg msg = new UI.DelayReflushUIMsg(UI.DelayType.OFFLINE_EXP, null);
            // The three values are packed colon-separated, e.g. 3, 120 and 45 give "3:120:45".
            msg.Param = piece + ":" + totalMin + ":" + curMin;
            UI.DelayReflushQue.Enqueue(msg);
        }
        else
        {
            Panel_OfflineExp p = UI.GetPanel<Panel_OfflineExp>();
            if (p != null)
            {
                p.Piece = piece;
                p.TotalMin = totalMin;
                p.CurMin = curMin;

                p.SetVisible(true);
            }
        }
    }
    #endregion

    #region WorldLand
    public static Dictionary<int, WLDungeonInfo> TotalWLInfo { get { return mTotalWLInfo; } }
    /// <summary>
    /// Builds a new array on each read, in dictionary enumeration order.
    /// </summary>
    public static WonderLandMap[] WLMap { get { return mWonderLandMap.Values.ToArray(); } }
    /// <summary>
    /// Clearing ProcessingWLInfo lets UpdateProcessingWonderLandInfo choose the processing dungeon
    /// again.
    /// </summary>
    public static void WonderlandReset()  // 副本重置
    {
        foreach (WLDungeonInfo item in TotalWLInfo.Values)
        {
            item.Reset();
        }
        ProcessingWLInfo = null;
    }
    #region mode
    /// <summary>
    /// True for any mode other than None.
    /// </summary>
    public static bool IsInDungeonMode()
    {
        bool flag = false;
        if (DungeonModeInfo != DungeonMode.None)
        {
            flag = true;
        }
        else
        {
            flag = false;
        }

        return flag;
    }
    #endregion

    /// <summary>
    /// The table is loaded once and cached; each row goes through InitWonderLandInfo, whose
    /// Dictionary.Add on mTotalWLInfo requires every ID to be new.
    /// </summary>
    public static void InitWonderLandMap()
    {
        if (mWLStageData == null)
            mWLStageData = DataListManager.inst.GetDataList("Wonderland");

        foreach (Data item in mWLStageData.AllData.Values)
        {
            InitWonderLandInfo(item);
        }
    }

    /// <summary>
    /// Builds one dungeon as Lock with zero stars from its row, then registers it in its stage map.
    /// Text columns take an upper-cased language suffix, so a language of "en" reads "NameEN".
    /// </summary>
    private static void InitWonderLandInfo(Data data)
    {
        int stageID = data.GetInt("AreaID");
        WLDungeonInfo info = new WLDungeonInfo();
        info.WLDungeonData = data;
        info.ID = data.ID;
        info.StageID = stageID;
        info.LockStatus = WLDungeonInfo.Status.Lock;
        info.SceneID = data.GetInt("Scene");
        info.IndexInStage = data.GetInt("IndexInStage");
        info.NameID = data.GetInt("Name");
        info.Name = DataListManager.inst.GetData("WonderLandText", info.NameID).GetString("Name" + CFG.Language.ToUpper());
        info.IconLock = data.GetString("IconLock");
        info.IconUnLock = data.GetString("IconUnLock");
        info.IconPre = data.GetString("IconPre");
        info.IconCur = data.GetString("IconCur");
        info.BGLock = data.GetString("BGLock");
        info.BGUnLock = data.GetString("BGUnLock");

        info.LevelReq = data.GetInt("RoleLv");
        info.DegreeLvReq = data.GetInt("DegreeLv");
        info.PreDungeonID = data.GetInt("PreStage");
        info.NextDungeonID = data.GetInt("NextStage");
        info.PowerCost = data.GetInt("PowerCost");

        GetMonsterList(info, data);
        info.StarNum = 0;
        info.storeGroup = data.GetInt("storeGroup");

        GetVicitoryContitionList(info, data);
        GetStarConditionList(info.StarCondition, data, null);

        GetWLRewardList(info, data);

        // Maps are keyed by AreaID - 1, so area 1 is key 0; UpdateMapBoxStatus subtracts 1 the
        // same way, while GetWonderLandMapStarCnt takes the key directly.
        int mapKey = stageID - 1;
        if (!mWonderLandMap.ContainsKey(mapKey))
        {
            WonderLandMap map = new WonderLandMap(info.StageID);
            mWonderLandMap.Add(mapKey, map);
        }
        mWonderLandMap[mapKey].AddDungeon(info.ID);

        // Map fields are rewritten for every dungeon of the stage with the same WonderLandMap row
        // values.
        Data mapData = DataListManager.inst.GetData("WonderLandMap", stageID);

        mWonderLandMap[mapKey].BG = mapData.GetString("MapBG");
        mWonderLandMap[mapKey].Title = mapData.GetString("StageName" + CFG.Language.ToUpper());
        mWonderLandMap[mapKey].DungeonCnt = mapData.GetInt("DungeonCnt");
        mWonderLandMap[mapKey].MaxStarCnt = mapData.GetInt("MaxStar");

        mTotalWLInfo.Add(info.ID, info);
    }
    private static void GetMonsterList(WLDungeonInfo info, Data data)
    {
        info.MonsterList.Clear();

        string str = data.GetString("MonsterID");
        // MonsterID holds "flag:id" pairs separated by '|', where flag 1 marks a boss. Example:
        // "1:2001|0:2002" gives boss 2001 and normal monster 2002.
        string[] monsters = str.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string monster in monsters)
        {
            string[] temp = monster.Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
            bool isBoss = ZALVEROUtil.ToInt(temp[0]) == 1 ? true : false;
            int monsterID = ZALVEROUtil.ToInt(temp[1]);

            WLDungeonInfo.MonsterInfo m = new WLDungeonInfo.MonsterInfo();
            m.IsBoss = isBoss;
            m.ID = monsterID;

            info.MonsterList.Add(m);

        }
    }
    private static void GetVicitoryContitionList(WLDungeonInfo info, Data data)
    {
        GetVicitoryContitionList(info.VictoryCondition, data, null);
    }

    /// <summary>
    /// Rewards are kept as raw strings, one per '|' segment, with empty segments dropped.
    /// </summary>
    private static void GetWLRewardList(WLDungeonInfo info, Data data)
    {
        info.NormalReward.Clear();
        info.FirReward.Clear();

        string str = data.GetString("GeneralReward");
        string[] reward = str.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string list in reward)
        {
            info.NormalReward.Add(list);
        }

        str = data.GetString("FirstReward");
        reward = str.Split(new string[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string list in reward)
        {
            info.FirReward.Add(list);
        }
    }

    /// <summary>
    /// The star count only ever rises. A dungeon unlocks when it has any stars or its id is above
    /// 500, otherwise it is locked again; first-clear reward is marked as taken and star conditions
    /// are updated from the given string.
    /// </summary>
    public static void UpdatePassedWonderLandInfo(int id, int starNum, string starCondition = null)
    {
        if (mTotalWLInfo[id].StarNum < starNum)
            mTotalWLInfo[id].StarNum = starNum;

        if (starNum > 0 || id > 500)
        {
            mTotalWLInfo[id].LockStatus = WLDungeonInfo.Status.UnLock;
        }
        else
        {
            mTotalWLInfo[id].LockStatus = WLDungeonInfo.Status.Lock;
        }
        mTotalWLInfo[id].IsFirReward = false;

        UpdateStarConditionStatus(mTotalWLInfo[id].StarCondition, starCondition);
    }

    /// <summary>
    /// Walks every unlocked dungeon and turns its locked next dungeon into Processing. If none is
    /// found and ProcessingWLInfo is still null, the first dictionary entry becomes Processing.
    /// Panels are updated only when the map panel exists and IsFromWonder is set.
    /// </summary>
    public static void UpdateProcessingWonderLandInfo()
    {
        foreach (WLDungeonInfo item in mTotalWLInfo.Values)
        {
            if (item.LockStatus == WLDungeonInfo.Status.UnLock)
            {
                // An unlocked dungeon whose NextDungeonID is not a key in mTotalWLInfo, such as
                // the final one, is skipped. When several next dungeons are still locked, each becomes
                // Processing, and ProcessingWLInfo ends up as the last one visited in dictionary
                // order.
                WLDungeonInfo next;
                if (mTotalWLInfo.TryGetValue(item.NextDungeonID, out next) && next.LockStatus == WLDungeonInfo.Status.Lock)
                {
                    next.LockStatus = WLDungeonInfo.Status.Processing;
                    Panel_WonderLandMap pm = UI.GetPanelExist<Panel_WonderLandMap>();
                    if (pm && IsFromWonder)
                    {
                        Panel_WonderLandStage ps = UI.GetPanel<Panel_WonderLandStage>();
                        pm.SwitchStage(next.StageID);
                        pm.Invalidate();
                        // Compares the previous processing stage with the new one, so the monster
                        // list scroll resets only on a stage change.
                        if (ProcessingWLInfo.StageID != next.StageID)
                        {
                            ps.ResetMonsterListScrollView();
                        }
                        ps.PageIndex = pm.curstage;
                    }
                    ProcessingWLInfo = next;
                }
            }
        }
        if (ProcessingWLInfo == null && mTotalWLInfo.Count > 0)
        {
            ProcessingWLInfo = mTotalWLInfo.ElementAt(0).Value;
            ProcessingWLInfo.LockStatus = WLDungeonInfo.Status.Processing;
        }
    }

    /// <summary>
    /// mapID is 1-based; mode '0' sets LOCK, '1' sets OPEN, and any other character changes
    /// nothing.
    /// </summary>
    public static void UpdateMapBoxStatus(int mapID, int boxIndex, char mode)
    {
        if (mode == '0')
            mWonderLandMap[mapID - 1].BoxInfo[boxIndex].Status = RewardBoxStatus.LOCK;
        else if (mode == '1')
            mWonderLandMap[mapID - 1].BoxInfo[boxIndex].Status = RewardBoxStatus.OPEN;
    }

    /// <summary>
    /// index is the 0-based map key; the result is the sum of StarNum over the map's dungeons.
    /// </summary>
    public static int GetWonderLandMapStarCnt(int index)
    {
        WonderLandMap map = mWonderLandMap[index];
        int starCnt = 0;
        for (int i = 0; i < map.DungeonList.Count; ++i)
        {
            starCnt += mTotalWLInfo[map.DungeonList[i]].StarNum;
        }
        return starCnt;
    }

    /// <summary>
    /// Returns -1 in stage 1 or below; otherwise follows PreDungeonID back from the processing
    /// dungeon until the stage changes. Example: processing in stage 3 with predecessors in stages
    /// 3, 3 and then 2 returns 2.
    /// </summary>
    public static int GetPrayMapID()
    {
        int curMapId = ProcessingWLInfo.StageID;
        if (curMapId <= 1)
        {
            return -1;
        }
        WLDungeonInfo curInfo = TotalWLInfo[ProcessingWLInfo.PreDungeonID];
        while (curInfo.StageID == curMapId)
        {
            curInfo = TotalWLInfo[curInfo.PreDungeonID];
        }
        return curInfo.StageID;
    }

    /// <summary>
    /// Open when check 13 passes for CurrentActor.
    /// </summary>
    public static bool IsWanderLandOpen()
    {
        if (Verification.Verify(13, CurrentActor, null))
        {
            return true;
        }
        return false;
    }

    #region 拜月祭祀
    /// <summary>
    /// Sets empty to false on every pray monster slot.
    /// </summary>
    public static void ResetPrayMonsterSlot()
    {
        foreach (PrayMonsterSlotInfo item in PrayMonsterSlot.Values)
        {
            item.empty = false;
        }
    }
    #endregion


    #endregion
}
