using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Accumulated diamond spending: each AccumulateDiamond row pays once the diamonds spent in the event (AlreadyPay) reach its Diamond.
/// </summary>
public class GiftPack9 : GiftPackBase
{
    public int AlreadyPay;

    public GiftPack9(Data data, int alreadyPay, string got)
        : base(data, "AccumulateDiamond")
    {
        Update(alreadyPay, got);
    }

    public void Update(int alreadyPay, string got)
    {
        AlreadyPay = alreadyPay;
        SetStatesByAmount(alreadyPay, "Diamond", ParseGot(got));
    }

    public void GetReward(Data data)
    {
        AskReward(data);
        NET.GAME_REQ.Request_AccumulateDiamond(data.GetInt("Diamond"));
    }

    /// <summary>Collects the first reward waiting; the next follows its answer.</summary>
    public void GetAll()
    {
        int idx = stateList.IndexOf(StateCanGet);
        if (idx >= 0)
            GetReward(giftList[idx]);
    }

    public void OnGetReward(PKS_ZC_ACCUMULATE_DIAMOND_REWARD msg)
    {
        RewardGot();
    }
}
