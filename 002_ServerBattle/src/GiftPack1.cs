using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The first recharge gift: State 0 before the first recharge, 1 once recharged (the gift can be
/// collected), 2 collected. The gift is the Reward of FirstRecharge row 1.
/// </summary>
public class GiftPack1 : GiftPackBase
{
    public int State;
    public List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();

    public GiftPack1(Data data, int pay)
        : base(data, null)
    {
        State = pay;
        UpdateLoadingFlags();
        Data first = DataListManager.inst.GetData("FirstRecharge", 1);
        foreach (string reward in first.GetString("Reward").Split('|'))
        {
            if (!string.IsNullOrEmpty(reward))
                rewardList.Add(PLAYER.ParseReward(reward));
        }
    }

    public override bool Event { get { return IsOpen && State == StateCanGet; } }

    public void Update(int pay)
    {
        State = pay;
        UpdateLoadingFlags();
    }

    /// <summary>The loading screen's recharge advertisements follow this gift's state.</summary>
    private void UpdateLoadingFlags()
    {
        PLAYER.FinishFirRecharge = State != StateNone;
        PLAYER.FinishSecRecharge = State == StateGot;
    }

    public void GetReward()
    {
        if (State != StateCanGet)
            return;
        AskReward(null);
        NET.GAME_REQ.Request_FirstReward();
    }

    public void OnGetReward(PKS_ZC_GET_FIRST_REWARD msg)
    {
        State = StateGot;
        UpdateLoadingFlags();
        RewardGot();
    }
}
