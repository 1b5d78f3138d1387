/*
 * Turns an ActivityBox row into a chest the activity bar can show and open. The constructor builds
 * the reward cards. GetReward sends the open request and keeps the callback; GetRewardResult marks
 * the chest opened on success and passes the reply on. State is set from outside by
 * ActivityManager.CheckBoxState.
 */
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using Share;

/// <summary>
/// One chest of the daily activity bar: a row of the ActivityBox table (the activity value it
/// needs, its rewards "id:type:min:max:ratio|...") and whether it has been opened today.
/// </summary>
public class ActivityBox : IActivityBox
{
    private Data mData;
    private List<CardInfo> mRewardList = new List<CardInfo>();
    private NET.Callback_Request<PKS_ZC_GET_ACTIVITY_REWARD> mCallback;

    public bool Received;
    public ActivityBoxState State = ActivityBoxState.Lock;

    public ActivityBox(Data data)
    {
        mData = data;
        foreach (string reward in data.GetString("Reward").Split('|'))
        {
            if (string.IsNullOrEmpty(reward))
                continue;
            // Only the first field (card id) and the third field (pileNum) are read, so
            // "1001:1:5:10:100" gives card 1001 with pileNum 5.
            string[] pair = reward.Split(':');
            CardInfo card = new CardInfo(DataListManager.inst.GetData("Card", int.Parse(pair[0])));
            card.pileNum = int.Parse(pair[2]);
            mRewardList.Add(card);
        }
    }

    public int MyActivityValue { get { return mData.GetInt("ActivityValue"); } }

    public List<CardInfo> RewardList { get { return mRewardList; } }

    public ActivityBoxState MyState { get { return State; } }

    public void GetReward(NET.Callback_Request<PKS_ZC_GET_ACTIVITY_REWARD> callback = null)
    {
        // Only one pending callback is kept, so a second call before the reply replaces the first.
        mCallback = callback;
        NET.GAME_REQ.Request_ActivityGetReward(PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.Box);
    }

    public void GetRewardResult(PKS_ZC_GET_ACTIVITY_REWARD msg)
    {
        if (msg.Result == PKS_ZC_GET_ACTIVITY_REWARD.RESULT.SUCCESS)
            Received = true;
        // The callback runs on failure too, so it must check msg.Result itself.
        if (mCallback != null)
            mCallback(msg);
    }
}
