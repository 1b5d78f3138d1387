using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The diamond cards: the week card (row 1, recharge type 13), the month card (row 2, type 1)
/// and the permanent card (row 3, type 14) of the MemberCard table; a card bought pays its
/// diamonds each day.
/// </summary>
public class GiftPack7 : GiftPackBase
{
    private static readonly int[] RechargeTypes = { 13, 1, 14 };
    private static readonly PKS_CZ_GET_ACTIVITY_REWARD.ActivityType[] RewardTypes =
    {
        PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.DiamondWeek,
        PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.DiamondMonth,
        PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.DiamondPermanent,
    };

    public bool IsInited;

    /// <summary>cards: what is left of each card (days, or the permanent card bought); got: its diamonds collected today.</summary>
    public GiftPack7(Data data, List<int> cards, List<int> got)
        : base(data, "MemberCard")
    {
        Update(cards, got);
    }

    public void Update(List<int> cards, List<int> got)
    {
        for (int i = 0; i < stateList.Count && i < cards.Count && i < got.Count; i++)
        {
            if (cards[i] <= 0)
                stateList[i] = StateNone;
            else
                stateList[i] = got[i] > 0 ? StateGot : StateCanGet;
        }
        IsInited = true;
    }

    private int IndexOf(int id)
    {
        return giftList.FindIndex(each => each.ID == id);
    }

    public void Pay(int id)
    {
        int idx = IndexOf(id);
        if (idx >= 0)
            PayMoney(RechargeTypes[idx]);
    }

    public void GetReward(int id)
    {
        int idx = IndexOf(id);
        if (idx < 0)
            return;
        AskReward(giftList[idx]);
        NET.GAME_REQ.Request_ActivityGetReward(RewardTypes[idx]);
    }

    public void OnGetReward(PKS_ZC_GET_ACTIVITY_REWARD msg)
    {
        if (msg.Result == PKS_ZC_GET_ACTIVITY_REWARD.RESULT.SUCCESS)
            RewardGot();
        else
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"));
    }
}
