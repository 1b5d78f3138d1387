using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Daily diamond spending: each DailyCostDiamond row pays once the diamonds spent today (AlreadyPay) reach its Diamond.
/// </summary>
public class GiftPack8 : GiftPackBase
{
    public int AlreadyPay;

    public GiftPack8(Data data, int alreadyPay, string got)
        : base(data, "DailyCostDiamond")
    {
        Update(alreadyPay, got);
    }

    public void Update(int alreadyPay, string got)
    {
        AlreadyPay = alreadyPay;
        SetStatesByAmount(alreadyPay, "Diamond", ParseGot(got));
    }

    /// <summary>Spend more: the recharge page opens.</summary>
    public void Pay(Data data)
    {
        OpenRecharge();
    }

    public void GetReward(Data data)
    {
        AskReward(data);
        NET.GAME_REQ.Request_DailyCostDiamond(data.GetInt("Diamond"));
    }

    /// <summary>Collects the first reward waiting; the next follows its answer.</summary>
    public void GetAll()
    {
        int idx = stateList.IndexOf(StateCanGet);
        if (idx >= 0)
            GetReward(giftList[idx]);
    }

    public void OnGetReward(PKS_ZC_DAILY_COST_DIAMOND msg)
    {
        RewardGot();
    }
}
