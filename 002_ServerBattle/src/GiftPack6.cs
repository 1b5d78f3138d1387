using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Daily spending: each DailyCost row pays once the money spent today (AlreadyPay) reaches its
/// Money.
/// </summary>
public class GiftPack6 : GiftPackBase
{
    public int AlreadyPay;

    public GiftPack6(Data data, int alreadyPay, string got)
        : base(data, "DailyCost")
    {
        Update(alreadyPay, got);
    }

    /// <summary>The offer to scroll to (0-based).</summary>
    public int TargetIdx { get { return System.Math.Max(0, GetUIIdx() - 1); } }

    /// <summary>What all the offers are worth together.</summary>
    public int TotalValue
    {
        get
        {
            int total = 0;
            foreach (Data data in giftList)
                total += data.GetInt("TotalValue");
            return total;
        }
    }

    /// <summary>Some offer is not reached yet.</summary>
    public bool IsNotBuyAll()
    {
        return IsOpen && stateList.Contains(StateNone);
    }

    public void Update(int alreadyPay, string got)
    {
        AlreadyPay = alreadyPay;
        SetStatesByAmount(alreadyPay, "Money", ParseGot(got));
    }

    public void Pay(Data data)
    {
        OpenRecharge();
    }

    public void GetReward(Data data)
    {
        AskReward(data);
        NET.GAME_REQ.Request_DailyCost(data.GetInt("Money"));
    }

    public void OnGetReward(PKS_ZC_DAILY_COST msg)
    {
        RewardGot();
    }
}
