using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The "santo" fund: daily diamond packs bought for money (recharge types 10, 11, 12, 17, one
/// SantoFund row each, field Type); a bought pack pays its reward each day.
/// </summary>
public class GiftPack3 : GiftPackBase
{
    public GiftPack3(Data data, List<int> pays, string got)
        : base(data, "SantoFund")
    {
        Update(pays, got);
    }

    /// <summary>The pack pops up on entering the world while some of it is not bought.</summary>
    public bool PopEvent { get { return stateList.Contains(StateNone); } }

    /// <summary>pays: how each pack stands today (0 not bought, 1 to collect, 2 collected), in row order.</summary>
    public void Update(List<int> pays, string got)
    {
        HashSet<int> gotIds = ParseGot(got);
        for (int i = 0; i < giftList.Count && i < pays.Count; i++)
            stateList[i] = gotIds.Contains(giftList[i].ID) ? StateGot : pays[i];
    }

    /// <summary>Buys the row's pack for its own price (Money) under its recharge type.</summary>
    public void Pay(Data data)
    {
        PayMoney(data.GetInt("Type"), Name, data.GetInt("Money"));
    }

    public void GetReward(Data data)
    {
        AskReward(data);
        NET.GAME_REQ.Request_SantoFund(data.GetInt("Type"));
    }

    public void OnGetReward(PKS_ZC_GET_SANTO_FUND msg)
    {
        RewardGot();
    }
}
