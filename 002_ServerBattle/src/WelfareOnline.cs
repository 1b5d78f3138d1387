using System;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// One online gift of the day: its rewards, the online time it waits for (ts) and its state
/// (0 collected, 1 to collect, 2 not reached).
/// </summary>
public class WelfareOnline
{
    public int Id;
    public int State;
    public List<PLAYER.RewardInfo> RewardList;
    public TimeSpan ts;

    public WelfareOnline(int id, List<PLAYER.RewardInfo> rewardList, int state, int seconds)
    {
        Id = id;
        RewardList = rewardList;
        State = state;
        ts = TimeSpan.FromSeconds(seconds);
    }

    public void Get()
    {
        if (PLAYER.RestOnlineTime.TotalSeconds > 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("WelfareOnlineNotTime"));
            return;
        }
        PLAYER.curWelfareOnline = this;
        NET.GAME_REQ.Request_OnlineWelfare();
    }

    public void OnGet(PKS_ZC_ONLINE_REWARD msg)
    {
        PLAYER.curWelfareOnline = null;
        PLAYER.SaveLastReceiveTime();
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        PLAYER.InvalidateWelfarePanel();
    }
}
