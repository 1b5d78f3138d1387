using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// One level gift: its level, rewards and state (0 collected, 1 to collect, 2 not reached).
/// </summary>
public class WelfareLevel
{
    public int Id;
    public int Level;
    public int State;
    public List<PLAYER.RewardInfo> RewardList;

    public WelfareLevel(int id, int level, List<PLAYER.RewardInfo> rewardList, int state)
    {
        Id = id;
        Level = level;
        RewardList = rewardList;
        State = state;
    }

    /// <summary>The state from the levels collected so far and the character's level.</summary>
    public void UpdateState()
    {
        if (Level <= PLAYER.ReceiveLevel)
            State = 0;
        else if (PLAYER.CurrentActorInfo != null && PLAYER.CurrentActorInfo.level >= Level)
            State = 1;
        else
            State = 2;
    }

    public void Get()
    {
        PLAYER.curWelfareLevel = this;
        NET.GAME_REQ.Request_LevelWelfare();
    }

    public void OnGet(PKS_ZC_LEVEL_REWARD msg)
    {
        PLAYER.curWelfareLevel = null;
        foreach (WelfareLevel each in PLAYER.rewardLevelList)
            each.UpdateState();
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        PLAYER.InvalidateWelfarePanel();
    }
}
