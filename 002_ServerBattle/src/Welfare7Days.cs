using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// One day of the seven-day gift: its rewards and its state (0 collected, 1 to collect, 2 not
/// reached).
/// </summary>
public class Welfare7Days
{
    public int Id;
    public int State;
    public List<PLAYER.RewardInfo> RewardList;

    public Welfare7Days(int id, List<PLAYER.RewardInfo> rewardList, int state)
    {
        Id = id;
        RewardList = rewardList;
        State = state;
    }

    public void Get()
    {
        PLAYER.curWelfare = this;
        NET.GAME_REQ.Request_ReceiveWelfare();
    }

    public void OnGet(PKS_ZC_FIRST_SEVEN_DAILY msg)
    {
        State = 0;
        PLAYER.curWelfare = null;
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
    }
}
