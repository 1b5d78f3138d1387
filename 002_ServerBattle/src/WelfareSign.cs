using Message.Server.Game.Protocol.ZC;

/// <summary>
/// One sign-in day of the month: its reward (doubled from VipLevel on) and its state (0
/// collected, 1 to collect, 2 not reached).
/// </summary>
public class WelfareSign
{
    public int Id;
    public int State;
    public PLAYER.RewardInfo Reward;
    public int VipLevel;

    public WelfareSign(int id, PLAYER.RewardInfo reward, int state, int vipLevel)
    {
        Id = id;
        Reward = reward;
        State = state;
        VipLevel = vipLevel;
    }

    public void Get()
    {
        PLAYER.curSign = this;
        NET.GAME_REQ.Request_Sign();
    }

    public void OnGet(PKS_ZC_SIGNING_DAILY msg)
    {
        PLAYER.curSign = null;
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        PLAYER.InvalidateWelfarePanel();
    }
}
