using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The growth fund: bought once (recharge type 9), it pays diamonds at each character level of
/// its GrowthFund rows. Its Recharge row gives the price (Money), the diamonds of the first
/// level (Diamond1) and the fund's reward text (Reward).
/// </summary>
public class GiftPack2 : GiftPackBase
{
    private const int RechargeType = 9;

    public bool IsPay;
    public bool IsInited;
    private string mGot;

    public GiftPack2(Data data, bool isPay, string got)
        : base(data, "GrowthFund")
    {
        Update(isPay, got);
    }

    public int Money { get { return mData.GetInt("Money"); } }

    public int Diamond1 { get { return mData.GetInt("Diamond1"); } }

    public string Reward { get { return mData.GetString("Reward"); } }

    public void Update(bool isPay, string got)
    {
        IsPay = isPay;
        mGot = got;
        IsInited = true;
        if (PLAYER.CurrentActorInfo != null)
            UpdateByLevel(PLAYER.CurrentActorInfo.level);
    }

    /// <summary>Levels reached pay out once the fund is bought.</summary>
    public void UpdateByLevel(int level)
    {
        SetStatesByAmount(IsPay ? level : -1, "Level", ParseGot(mGot));
    }

    public void Pay()
    {
        PayMoney(RechargeType, Name, Money);
    }

    public void GetReward(int id, int level)
    {
        AskReward(giftList.Find(each => each.ID == id));
        NET.GAME_REQ.Request_GrowthFund(level);
    }

    public void OnGetReward(PKS_ZC_GET_GROWTH_FUND msg)
    {
        RewardGot();
    }
}
