using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// The player's VIP state: recharged total and VIP level, the VIP level gifts (VIP table), the
/// recharge offers (VipRecharge table) with the cards they give, the recharge history and the
/// recharge counters of the lucky draw. Purchases go through the platform SDK (SDKUtil).
/// </summary>
public class VIPManager
{
    public class VIPInfo
    {
        public List<PLAYER.RewardInfo> Rewards = new List<PLAYER.RewardInfo>();
        // The gift of this level has been collected.
        public bool Obtain;
    }

    private const int MonthCardType = 1;
    private const int WeekCardType = 13;
    private const int PermanentCardType = 14;

    private static VIPManager mInst;

    public static VIPManager Inst
    {
        get
        {
            if (mInst == null)
                mInst = new VIPManager();
            return mInst;
        }
    }

    /// <summary>The tables have been read.</summary>
    public static bool IsInited;

    public int VIPExp;
    public int VIPLevel;
    public Dictionary<int, VIPInfo> VIP = new Dictionary<int, VIPInfo>();
    public Dictionary<int, RechargeItem> RechargeItems = new Dictionary<int, RechargeItem>();
    public Dictionary<string, RechargeRecord> Records = new Dictionary<string, RechargeRecord>();
    public int curRecPage;
    // The level whose gift is being collected.
    public int obtainVIPLevel;

    // Recharged diamonds towards the next draw of the normal and advanced lucky draws, and the
    // free draws used.
    public int NormalAccumulate;
    public int AdvancedAccumulate;
    public int NormalFreeCnt;
    public int AdvancedFreeCnt;

    public int MaxLevel { get { return VIP.Count - 1; } }

    public int MonthCardDiamondPerDay { get { return CardInfo(MonthCardType, item => item.DiamondPerDay); } }

    public int WeekCardDiamondPerDay { get { return CardInfo(WeekCardType, item => item.DiamondPerDay); } }

    public int PermanentCardDiamondPerDay { get { return CardInfo(PermanentCardType, item => item.DiamondPerDay); } }

    public int MonthCardNotifyDays { get { return CardInfo(MonthCardType, item => item.NotifyDays); } }

    public int WeekCardNotifyDays { get { return CardInfo(WeekCardType, item => item.NotifyDays); } }

    private int CardInfo(int type, Func<RechargeItem, int> get)
    {
        RechargeItem item;
        return RechargeItems.TryGetValue(type, out item) ? get(item) : 0;
    }

    /// <summary>Reads the VIP levels and the recharge offers.</summary>
    public void Init()
    {
        VIP.Clear();
        DataList vipList = DataListManager.inst.GetDataList("VIP");
        for (int i = 0; i < vipList.Count; i++)
        {
            Data data = vipList.GetByIndex(i);
            VIPInfo info = new VIPInfo();
            string rewards = data.GetString("Reward");
            if (!string.IsNullOrEmpty(rewards))
            {
                foreach (string reward in rewards.Split('|'))
                    info.Rewards.Add(PLAYER.ParseReward(reward));
            }
            VIP[data.ID] = info;
        }

        RechargeItems.Clear();
        DataList rechargeList = DataListManager.inst.GetDataList("VipRecharge");
        for (int i = 0; i < rechargeList.Count; i++)
        {
            RechargeItem item = new RechargeItem(rechargeList.GetByIndex(i));
            RechargeItems[item.Type] = item;
        }
        IsInited = true;
    }

    /// <summary>The recharge state from the server (at login and after each recharge).</summary>
    public void Update(PKS_ZC_VIP_RECHARGE msg)
    {
        VIPExp = msg.accumulate_total;
        int lower, upper, curExp;
        VIPLevel = Calc.GetVIPLevelByExp(VIPExp, out lower, out upper, out curExp);
        NormalAccumulate = msg.normal_accumulate;
        AdvancedAccumulate = msg.advanced_accumulate;
        NormalFreeCnt = msg.normal_free_cnt;
        AdvancedFreeCnt = msg.advanced_free_cnt;
        foreach (int type in msg.charged_types)
        {
            if (RechargeItems.ContainsKey(type))
                RechargeItems[type].Charged = true;
        }
        foreach (int level in msg.vip_reward_levels)
        {
            if (VIP.ContainsKey(level))
                VIP[level].Obtain = true;
        }
        if (UI.IsPanelVisible<Panel_VIP>())
            UI.GetPanel<Panel_VIP>().Invalidate();
    }

    /// <summary>Buys an offer through the platform SDK; the server reports the recharge when paid.</summary>
    public void PayForProduct(string productId, string productName, int productPrice, string serverId, int restDiamond,
                              string playerName = "", int playerId = 0, int playerLevel = 0, int buyCnt = 1, string coinName = "Diamond", int rate = 10)
    {
        Singleton<SDKUtil>.inst.YapForProduct(productId, productName, productPrice, serverId, restDiamond,
            playerName, playerId, playerLevel, buyCnt, coinName, rate);
    }

    /// <summary>Hands the SDK's order id to the server, which checks the payment.</summary>
    public void SendOrderId(string orderId)
    {
        NET.GAME_REQ.Request_SaveOrder(orderId);
    }

    public void OnGetVIPReward(PKS_ZC_GET_VIP_REWARD msg)
    {
        if (msg.Result == PKS_ZC_GET_VIP_REWARD.RESULT.SUCCESS && VIP.ContainsKey(obtainVIPLevel))
        {
            VIP[obtainVIPLevel].Obtain = true;
            UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        }
        if (UI.IsPanelVisible<Panel_VIP>())
            UI.GetPanel<Panel_VIP>().Invalidate();
    }

    /// <summary>A reached level below (left) or above (right) the one shown still has its gift.</summary>
    public bool LeftRed(int level)
    {
        for (int i = 0; i < level && i <= VIPLevel; i++)
        {
            if (VIP.ContainsKey(i) && !VIP[i].Obtain)
                return true;
        }
        return false;
    }

    public bool RightRed(int level)
    {
        for (int i = level + 1; i <= VIPLevel; i++)
        {
            if (VIP.ContainsKey(i) && !VIP[i].Obtain)
                return true;
        }
        return false;
    }

    public void RequestNextPage()
    {
        NET.GAME_REQ.Request_GetRechargeHistory(curRecPage + 1);
    }

    public void OnNextPage(PKS_ZC_RECHARGE_HISTORY msg)
    {
        if (msg.list.Count > 0)
            curRecPage++;
        foreach (var info in msg.list)
        {
            RechargeRecord record = new RechargeRecord();
            record.ID = info.OrderId;
            record.Cost = info.Cost;
            record.Time = DateTime.Parse(info.Time);
            record.StateInfo = (RechargeRecord.State)info.State;
            Records[record.ID] = record;
        }
        if (UI.IsPanelVisible<Panel_VIP>())
            UI.GetPanel<Panel_VIP>().Invalidate();
    }

    /// <summary>Forgets the history shown, before it is fetched again.</summary>
    public void Clear()
    {
        Records.Clear();
    }

    public void Release()
    {
        VIPExp = 0;
        VIPLevel = 0;
        foreach (VIPInfo info in VIP.Values)
            info.Obtain = false;
        foreach (RechargeItem item in RechargeItems.Values)
            item.Charged = false;
        Records.Clear();
        curRecPage = 0;
        obtainVIPLevel = 0;
        NormalAccumulate = 0;
        AdvancedAccumulate = 0;
        NormalFreeCnt = 0;
        AdvancedFreeCnt = 0;
    }
}
