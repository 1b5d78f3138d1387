using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Accumulated recharge: each AccumulateReward row pays once the money recharged in the event
/// (AlreadyPay) reaches its Money.
/// </summary>
public class GiftPack4 : GiftPackBase
{
    public int AlreadyPay;
    // The offer shown when the player went to recharge.
    public int curIndex;

    public GiftPack4(Data data, int alreadyPay, string got)
        : base(data, "AccumulateReward")
    {
        Update(alreadyPay, got);
    }

    public void Update(int alreadyPay, string got)
    {
        AlreadyPay = alreadyPay;
        SetStatesByAmount(alreadyPay, "Money", ParseGot(got));
    }

    public void GetReward(Data data)
    {
        AskReward(data);
        NET.GAME_REQ.Request_AccumulateReward(data.GetInt("Money"));
    }

    /// <summary>Collects the first reward waiting; the next follows its answer.</summary>
    public void GetAll()
    {
        int idx = stateList.IndexOf(StateCanGet);
        if (idx >= 0)
            GetReward(giftList[idx]);
    }

    public void OnGetReward(PKS_ZC_ACCUMULATE_REWARD msg)
    {
        RewardGot();
    }
}
