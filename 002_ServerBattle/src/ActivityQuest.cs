using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// One daily activity quest: its row of the Quest table and today's progress from the server.
/// ActiveType 0 opens a panel, 1 gives stamina within its time windows, 2 is a plain daily
/// quest, 3 and 4 pay out the month and week card diamonds, 5 is done where it happens.
/// </summary>
public class ActivityQuest : IActivityQuest
{
    private Data mData;
    private int mCount;
    private int mRestDay;
    private bool mDone;
    private ActivityState mState = ActivityState.Not_Open;
    private List<DateTime[]> mTimeList = new List<DateTime[]>();
    private NET.Callback_Request<PKS_ZC_GET_ACTIVITY_REWARD> mCallback;

    public ActivityQuest(Data questData)
    {
        mData = questData;
    }

    public int Id { get { return mData.ID; } }

    public string Name { get { return mData.GetString("caption_title"); } }

    /// <summary>Activity points that completing it gives.</summary>
    public int Value { get { return mData.GetInt("ActivityValue"); } }

    public int Count { get { return mCount; } }

    public int CountMax { get { return mData.GetInt("count"); } }

    public int ActiveType { get { return mData.GetInt("ActiveType"); } }

    public bool IsTimeUp { get { return GetCurTimeAry() == null && GetNextTimeAry() == null; } }

    /// <summary>What the reward gives, as the reward panel prints it.</summary>
    public string ResCnt { get { return mData.GetString("RewardCnt"); } }

    public List<DateTime[]> TimeList { get { return mTimeList; } }

    public int RestDay { get { return ActiveType == 3 ? mRestDay : 0; } }

    public int WeekRestDay { get { return ActiveType == 4 ? mRestDay : 0; } }

    public int FirOrder { get { return mData.GetInt("FirOrder"); } }

    public int Order { get { return mData.GetInt("Order"); } }

    public int PanelID { get { return mData.GetInt("PanelID"); } }

    public ActivityState MyState { get { return mState; } }

    public int OpenLevel { get { return mData.GetInt("OpenLevel"); } }

    public int OpenTaskId { get { return mData.GetInt("OpenTaskId"); } }

    /// <summary>A stamina activity can be collected now: inside a time window and not yet collected.</summary>
    public bool CanGetPhysical { get { return ActiveType == 1 && !mDone && GetCurTimeAry() != null; } }

    public void GetRes(NET.Callback_Request<PKS_ZC_GET_ACTIVITY_REWARD> callback = null)
    {
        mCallback = callback;
        ActivityManager.curQuest = this;
        if (ActiveType == 1)
            NET.GAME_REQ.Request_ActivityGetReward(PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.Physical);
    }

    public void GetResResult(PKS_ZC_GET_ACTIVITY_REWARD msg)
    {
        if (msg.Result == PKS_ZC_GET_ACTIVITY_REWARD.RESULT.SUCCESS)
        {
            mDone = true;
            InitState();
        }
        if (mCallback != null)
            mCallback(msg);
    }

    /// <summary>Today's progress from the server.</summary>
    public void Invalidate(PKS_ZC_QUEST msg)
    {
        mCount = msg.count;
        mDone = msg.state == 1;
        mRestDay = msg.rest_day;
        InitState();
    }

    /// <summary>Builds today's time windows ("HH:mm-HH:mm|...") and works out the state.</summary>
    public void InitState()
    {
        DateTime now = RefreshTimer.inst.GetSyncTime();
        mTimeList.Clear();
        string times = mData.GetString("Time");
        if (!string.IsNullOrEmpty(times))
        {
            foreach (string span in times.Split('|'))
            {
                string[] ends = span.Split('-');
                mTimeList.Add(new DateTime[] { now.Date + TimeSpan.Parse(ends[0]), now.Date + TimeSpan.Parse(ends[1]) });
            }
        }

        if (PLAYER.CurrentActorInfo.level < OpenLevel || (OpenTaskId > 0 && QuestManager.curMainQuest.ID <= OpenTaskId))
            mState = ActivityState.Not_Open;
        else if (mDone || (CountMax > 0 && mCount >= CountMax))
            mState = ActivityState.Finish;
        else if (ActiveType == 1 && GetCurTimeAry() == null)
            mState = ActivityState.Not_Open;
        else
            mState = ActivityState.Active;
    }

    /// <summary>The time window open now, null outside all of them.</summary>
    public DateTime[] GetCurTimeAry()
    {
        DateTime now = RefreshTimer.inst.GetSyncTime();
        foreach (DateTime[] span in mTimeList)
        {
            if (now >= span[0] && now <= span[1])
                return span;
        }
        return null;
    }

    /// <summary>The next time window today, null after the last.</summary>
    public DateTime[] GetNextTimeAry()
    {
        DateTime now = RefreshTimer.inst.GetSyncTime();
        foreach (DateTime[] span in mTimeList)
        {
            if (span[0] > now)
                return span;
        }
        return null;
    }
}
