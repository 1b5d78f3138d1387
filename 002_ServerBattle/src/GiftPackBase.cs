using System;
using System.Collections.Generic;
using DataProperty;

/// <summary>
/// What the recharge and reward gift packs share: their row of the Recharge table (name, open
/// flag, time window), their offers (rows of the pack's own table, in giftList) with one state
/// each in stateList (0: not reached or not bought, 1: reward to collect, 2: collected), and the
/// offer whose reward or purchase waits for the server.
/// </summary>
public abstract class GiftPackBase : GiftPack
{
    public const int StateNone = 0;
    public const int StateCanGet = 1;
    public const int StateGot = 2;

    protected Data mData;
    protected bool mIsOpen;
    // The offer whose reward has been asked for.
    protected Data mPending;

    public List<Data> giftList = new List<Data>();
    public List<int> stateList = new List<int>();

    protected GiftPackBase(Data data, string table)
    {
        mData = data;
        if (!string.IsNullOrEmpty(table))
        {
            DataList list = DataListManager.inst.GetDataList(table);
            for (int i = 0; i < list.Count; i++)
            {
                giftList.Add(list.GetByIndex(i));
                stateList.Add(StateNone);
            }
        }
        Refresh();
    }

    public int ID { get { return mData.ID; } }

    public string Name { get { return mData.Name; } }

    public bool IsOpen { get { return mIsOpen; } }

    public string StartTime { get { return mData.GetString("StartTime"); } }

    public string EndTime { get { return mData.GetString("EndTime"); } }

    /// <summary>Some reward waits to be collected.</summary>
    public virtual bool Event { get { return mIsOpen && stateList.Contains(StateCanGet); } }

    /// <summary>Open while switched on in the table and inside its time window.</summary>
    public void Refresh()
    {
        mIsOpen = mData.GetInt("Open") == 1;
        if (mIsOpen && !string.IsNullOrEmpty(StartTime) && !string.IsNullOrEmpty(EndTime))
        {
            DateTime now = RefreshTimer.inst.GetSyncTime();
            mIsOpen = now >= DateTime.Parse(StartTime) && now <= DateTime.Parse(EndTime);
        }
    }

    /// <summary>Time left until the pack closes, as the pages show it.</summary>
    public string RestTime
    {
        get
        {
            if (string.IsNullOrEmpty(EndTime))
                return string.Empty;
            TimeSpan rest = DateTime.Parse(EndTime) - RefreshTimer.inst.GetSyncTime();
            if (rest.TotalSeconds < 0)
                rest = TimeSpan.Zero;
            return string.Format(TEXT.LABEL("DayHourMinute"), rest.Days, rest.Hours, rest.Minutes);
        }
    }

    /// <summary>The page to scroll to (1-based): the first reward to collect, else the first not reached.</summary>
    public int GetUIIdx()
    {
        int idx = stateList.IndexOf(StateCanGet);
        if (idx < 0)
            idx = stateList.IndexOf(StateNone);
        return idx < 0 ? stateList.Count : idx + 1;
    }

    public bool CanGetAll
    {
        get { return stateList.Contains(StateCanGet); }
    }

    /// <summary>The ids of the offers collected, as the server lists them ("id|id|...").</summary>
    protected static HashSet<int> ParseGot(string str)
    {
        HashSet<int> got = new HashSet<int>();
        if (string.IsNullOrEmpty(str))
            return got;
        foreach (string each in str.Split('|', ',', ':'))
        {
            int id;
            if (int.TryParse(each, out id))
                got.Add(id);
        }
        return got;
    }

    /// <summary>States of offers reached by an amount (row field "key"), the collected ones excepted.</summary>
    protected void SetStatesByAmount(int amount, string key, HashSet<int> got)
    {
        for (int i = 0; i < giftList.Count; i++)
        {
            if (got.Contains(giftList[i].ID))
                stateList[i] = StateGot;
            else
                stateList[i] = amount >= giftList[i].GetInt(key) ? StateCanGet : StateNone;
        }
    }

    /// <summary>Every offer back to its start (a new day or round).</summary>
    public void ResetState()
    {
        for (int i = 0; i < stateList.Count; i++)
            stateList[i] = StateNone;
    }

    protected void AskReward(Data data)
    {
        mPending = data;
        GiftPackManager.curGiftPack = this;
    }

    /// <summary>The reward asked for has been given: its offer is collected and the pages follow.</summary>
    protected void RewardGot()
    {
        int idx = mPending == null ? -1 : giftList.IndexOf(mPending);
        if (idx >= 0)
            stateList[idx] = StateGot;
        mPending = null;
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        if (UI.IsPanelVisible<Panel_WelfareActivity>())
            UI.GetPanel<Panel_WelfareActivity>().Invalidate();
    }

    /// <summary>
    /// The reward of an offer that can be collected several times (getNumList: the times left) has
    /// been given: one time is used, and the last one collects the offer.
    /// </summary>
    protected void RewardGot(List<int> getNumList)
    {
        int idx = mPending == null ? -1 : giftList.IndexOf(mPending);
        if (idx >= 0 && getNumList[idx] > 1)
        {
            getNumList[idx]--;
            mPending = null;
            UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
            return;
        }
        if (idx >= 0)
            getNumList[idx] = 0;
        RewardGot();
    }

    /// <summary>Recharge (or spend) more: the VIP recharge page opens.</summary>
    protected static void OpenRecharge()
    {
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true);
    }

    /// <summary>Buys an offer for money through the platform SDK (the server reports the payment).</summary>
    protected static void PayMoney(int rechargeType)
    {
        RechargeItem item;
        if (!VIPManager.Inst.RechargeItems.TryGetValue(rechargeType, out item))
            return;
        PayMoney(rechargeType, item.Name, item.Cost);
    }

    /// <summary>Buys an offer of this recharge type, name and price through the platform SDK.</summary>
    protected static void PayMoney(int rechargeType, string name, int cost)
    {
        VIPManager.Inst.PayForProduct(rechargeType.ToString(), name, cost, PLAYER.PayServerID.ToString(),
            PLAYER.Currrencise[CurrenciesType.Diamond], string.Empty, 0, 0, 1, "Diamond", 10);
    }
}
