using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Daily recharge: each DailyReward row is a recharge type (Type, 2 to 8); recharging it today
/// lets its reward be collected (getNumList: the times it can still be collected).
/// </summary>
public class GiftPack5 : GiftPackBase
{
    public List<int> getNumList = new List<int>();

    public GiftPack5(Data data, Dictionary<int, int> pays, string got)
        : base(data, "DailyReward")
    {
        Update(pays, got);
    }

    /// <summary>pays: the times each recharge type was recharged today and not yet collected.</summary>
    public void Update(Dictionary<int, int> pays, string got)
    {
        HashSet<int> gotIds = ParseGot(got);
        getNumList.Clear();
        for (int i = 0; i < giftList.Count; i++)
        {
            int num;
            pays.TryGetValue(giftList[i].GetInt("Type"), out num);
            getNumList.Add(num);
            if (num > 0)
                stateList[i] = StateCanGet;
            else
                stateList[i] = gotIds.Contains(giftList[i].ID) ? StateGot : StateNone;
        }
    }

    public void Pay(Data data)
    {
        PayMoney(data.GetInt("Type"));
    }

    public void GetReward(Data data)
    {
        AskReward(data);
        NET.GAME_REQ.Request_DailyReward(data.GetInt("Type"));
    }

    public void OnGetReward(PKS_ZC_DAILY_REWARD msg)
    {
        RewardGot(getNumList);
    }
}
