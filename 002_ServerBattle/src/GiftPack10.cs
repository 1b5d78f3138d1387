using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// VIP privilege gifts: each Privilege row is a gift that a VIP Level may buy Num times for
/// diamonds. getNumList: the times each can still be bought; shortList: the recharge still
/// missing to reach its VIP level.
/// </summary>
public class GiftPack10 : GiftPackBase
{
    public List<int> getNumList = new List<int>();
    public List<int> shortList = new List<int>();

    public GiftPack10(Data data, int vipExp, string got)
        : base(data, "Privilege")
    {
        Update(vipExp, got);
    }

    /// <summary>got: "id:times|..." the times each gift has been bought.</summary>
    public void Update(int vipExp, string got)
    {
        Dictionary<int, int> bought = new Dictionary<int, int>();
        if (!string.IsNullOrEmpty(got))
        {
            foreach (string each in got.Split('|'))
            {
                string[] pair = each.Split(':');
                if (pair.Length == 2)
                    bought[int.Parse(pair[0])] = int.Parse(pair[1]);
            }
        }
        getNumList.Clear();
        shortList.Clear();
        for (int i = 0; i < giftList.Count; i++)
        {
            Data gift = giftList[i];
            int times;
            bought.TryGetValue(gift.ID, out times);
            int left = gift.GetInt("Num") - times;
            getNumList.Add(left);
            int needExp = DataListManager.inst.GetData("VIP", gift.GetInt("Level")).GetInt("Exp");
            shortList.Add(vipExp >= needExp ? 0 : needExp - vipExp);
            if (left <= 0)
                stateList[i] = StateGot;
            else
                stateList[i] = vipExp >= needExp ? StateCanGet : StateNone;
        }
    }

    /// <summary>Buys the gift for diamonds.</summary>
    public void Pay(Data data)
    {
        int idx = giftList.IndexOf(data);
        if (idx >= 0 && stateList[idx] == StateNone)
        {
            OpenRecharge();
            return;
        }
        AskReward(data);
        NET.GAME_REQ.Request_GetPrivilegeGiftReward(data.GetInt("Level"));
    }

    public void OnGetReward(PKS_ZC_GET_PRIVILEGE_GIFT_REWARD msg)
    {
        RewardGot(getNumList);
    }
}
