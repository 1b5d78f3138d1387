/*
 * Keeps the client's list of recharge gift packs, one per row of the "Recharge" table, and passes
 * server messages on to them. Init builds every pack from a VIP recharge message. Update later
 * pushes fresh counters from the same message type into each pack by fixed list index, then
 * redraws the recharge, welfare and lucky-draw panels. The reward reply handlers forward to
 * curGiftPack. Init must run before Update, GetGiftByName or UpdateGift2, and curGiftPack must
 * hold the pack of the matching type before a reward reply arrives.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

public class GiftPackManager
{
    #region public
    /// <summary>
    /// Filled in table row order by Init. Update and GetGiftByName assume row i holds ID i+1, so
    /// index 6 is a GiftPack8, index 7 a GiftPack9 and index 8 a GiftPack7. A row with an unknown
    /// ID is stored as null.
    /// </summary>
    public static List<GiftPack> giftPackList = new List<GiftPack>();

    /// <summary>
    /// Pack the player is acting on. Each reward handler casts it to its own pack type, so a null
    /// or differently typed value makes that handler throw.
    /// </summary>
    public static GiftPack curGiftPack;

    /// <summary>
    /// True only once at least nine packs exist and both the pack at index 1 and the pack at index
    /// 8 report themselves ready. Update reads up to index 10, so it needs eleven entries.
    /// </summary>
    public static bool IsInited
    {
        get
        {
            if (giftPackList.Count < 9)
                return false;
            return ((GiftPack2)giftPackList[1]).IsInited && ((GiftPack7)giftPackList[8]).IsInited;
        }
    }
    #endregion

    #region over
    /// <summary>
    /// Clearing first keeps a repeated call from appending a second set of packs. Each table row
    /// becomes a pack through GetGiftPack, using the counters in msg.
    /// </summary>
    public static void Init(PKS_ZC_VIP_RECHARGE msg)
    {
        giftPackList.Clear();

        var dataList = DataListManager.inst.GetDataList("Recharge");
        for (int i = 0; i < dataList.Count; i++)
        {
            Data data = dataList.GetByIndex(i);
            GiftPack gp = GetGiftPack(data, msg);
            giftPackList.Add(gp);
        }
    }

    /// <summary>
    /// Drops all packs and the current selection, so IsInited is false until Init runs again.
    /// </summary>
    public static void Clear()
    {
        giftPackList.Clear();
        curGiftPack = null;
    }

    /// <summary>
    /// Refreshes the existing packs in place rather than recreating them, so Init must already have
    /// run on the same table. The first-recharge flag is mapped exactly as in InitGift1. Each cast
    /// throws if its slot holds another pack type or null.
    /// </summary>
    public static void Update(PKS_ZC_VIP_RECHARGE msg)
    {
        // 1
        int pay1 = msg.firstRechage != -1 ? (msg.firstRechage != 0 ? (msg.firstRechage != 1 ? 0 : 2) : 1) : 0;
        ((GiftPack1)giftPackList[0]).Update(pay1);

        // 2
        ((GiftPack2)giftPackList[1]).Update(msg.recharge9 > 0, msg.growth_fund_reward);

        // 3
        List<int> pays3 = new List<int>();
        // Slots 10, 11, 12 and 17 in the same order InitGift3 uses, so the pack reads the same
        // positions on creation and on refresh.
        pays3.Add(msg.recharge10_reward);
        pays3.Add(msg.recharge11_reward);
        pays3.Add(msg.recharge12_reward);
        pays3.Add(msg.recharge17_reward);
        ((GiftPack3)giftPackList[2]).Update(pays3, msg.santo_fund_reward);

        // 4
        ((GiftPack4)giftPackList[3]).Update(msg.accumulate_current, msg.accumulate_reward);

        // 5
        Dictionary<int, int> pays5 = new Dictionary<int, int>();
        // Keys 2 to 8 are the same slot numbers InitGift5 uses. Dictionary.Add throws on a
        // duplicate key, so each slot appears once.
        pays5.Add(2, msg.recharge2_reward);
        pays5.Add(3, msg.recharge3_reward);
        pays5.Add(4, msg.recharge4_reward);
        pays5.Add(5, msg.recharge5_reward);
        pays5.Add(6, msg.recharge6_reward);
        pays5.Add(7, msg.recharge7_reward);
        pays5.Add(8, msg.recharge8_reward);
        ((GiftPack5)giftPackList[4]).Update(pays5, msg.daily_reward);

        // 6
        ((GiftPack6)giftPackList[5]).Update(msg.accumulate_daily, msg.daily_cost_reward);

        // 7
        List<int> currencise7 = new List<int>();
        // The two currency counters and recharge14 take the positions InitGift7 fills with 0, 0
        // and recharge14. pays7 keeps the order InitGift7 gives its pannels list: recharge13,
        // recharge1, recharge14 rewards.
        currencise7.Add(PLAYER.Currrencise[CurrenciesType.WeekDiamondObtainFreq]);
        currencise7.Add(PLAYER.Currrencise[CurrenciesType.DiamondObtainFreq]);
        currencise7.Add(msg.recharge14);
        List<int> pays7 = new List<int>();
        pays7.Add(msg.recharge13_reward);
        pays7.Add(msg.recharge1_reward);
        pays7.Add(msg.recharge14_reward);

        // 8
        ((GiftPack8)giftPackList[6]).Update((int)PLAYER.Currrencise[CurrenciesType.DailyUsedDiamond], msg.daily_cost_diamond_reward);

        // 9
        ((GiftPack9)giftPackList[7]).Update((int)PLAYER.Currrencise[CurrenciesType.CurrentUsedDiamond], msg.accumulate_diamond_reward);

        ((GiftPack7)giftPackList[8]).Update(currencise7, pays7);

        // 10
        ((GiftPack10)giftPackList[9]).Update(msg.accumulate_total, msg.privilege_gift_reward);

        // 11
        List<int> pays11 = new List<int>();
        pays11.Add(msg.recharge41);
        pays11.Add(msg.recharge42);
        pays11.Add(msg.recharge43);
        ((GiftPack11)giftPackList[10]).Update(pays11);

        // Panels are redrawn only after every pack holds the new values.
        Panel_DirectRecharge panel1 = UI.GetPanel<Panel_DirectRecharge>();
        panel1.Invalidate();

        Panel_WelfareActivity panel = UI.GetPanel<Panel_WelfareActivity>();
        panel.Invalidate();

        var p = UI.GetPanel<Panel_PlayerInfoSimple>();
        p.function.UpdateLuckyDraw();
        p.function.UpdateDiamondLuckyDraw();
        // The lucky-draw panels refresh only when already on screen. The info panel's lucky-draw
        // counters are updated either way.
        if (UI.IsPanelVisible<Panel_LuckyDraw>())
            UI.GetPanel<Panel_LuckyDraw>().UpdateInfo();
        if (UI.IsPanelVisible<Panel_DiamondLuckyDraw>())
            UI.GetPanel<Panel_DiamondLuckyDraw>().UpdateInfo();
    }

    /// <summary>
    /// Has the pack at index 1 recompute from the current actor level.
    /// </summary>
    public static void UpdateGift2()
    {
        ((GiftPack2)giftPackList[1]).UpdateByLevel(PLAYER.CurrentActorInfo.level);
    }

    #endregion

    /// <summary>
    /// Maps a panel name to a fixed list slot, and any other name returns null. Example:
    /// "Permanent" gives index 8, which Init fills with the GiftPack7 built from table ID 9.
    /// </summary>
    public static GiftPack GetGiftByName(string name)
    {
        GiftPack gitftPack = null;

        switch (name)
        {
        case "FirReward":
            gitftPack = giftPackList[0];
            break;
        case "GrowthFund":
            gitftPack = giftPackList[1];
            break;
        case "SantoFund":
            gitftPack = giftPackList[2];
            break;
        case "AccumulateReward":
            gitftPack = giftPackList[3];
            break;
        case "DailyReward":
            gitftPack = giftPackList[4];
            break;
        case "DailyCost":
            gitftPack = giftPackList[5];
            break;
        case "DailyCostDiamond":
            gitftPack = giftPackList[6];
            break;
        case "AccumulateDiamond":
            gitftPack = giftPackList[7];
            break;
        case "Permanent":
            gitftPack = giftPackList[8];
            break;
        case "Privilege":
            gitftPack = giftPackList[9];
            break;
        case "DirectRecharge":
            gitftPack = giftPackList[10];
            break;
        }

        return gitftPack;
    }

    /// <summary>
    /// Returns true when the synced server time lies outside the pack's window. Refresh runs first
    /// so StartTime and EndTime are current. Both ends count as open, so a time equal to EndTime
    /// returns false. DateTime.Parse throws FormatException if either string is not a date.
    /// </summary>
    public static bool CheckDisable(GiftPack gp)
    {
        DateTime dt = RefreshTimer.inst.GetSyncTime();

        // 检查是否已经过期
        gp.Refresh();
        return dt < DateTime.Parse(gp.StartTime) || dt > DateTime.Parse(gp.EndTime);
    }

    #region private
    private static GiftPack InitGift1(Data data, int recharge)
    {
        // Maps -1 to 0, 0 to 1, 1 to 2, and any other value to 0. Example: a server value of 1
        // becomes pay state 2.
        int pay = recharge != -1 ? (recharge != 0 ? (recharge != 1 ? 0 : 2) : 1) : 0;
        GiftPack1 gp1 = new GiftPack1(data , pay);
        return gp1;
    }

    private static GiftPack InitGift2(Data data, int recharge , string str)
    {
        // Any positive recharge9 count is passed as true, and zero or negative as false.
        GiftPack2 gp2 = new GiftPack2(data, recharge > 0, str);
        return gp2;
    }

    private static GiftPack InitGift3(Data data, int recharge10, int recharge11 , int recharge12 , int recharge17 , string str)
    {
        List<int> pays = new List<int>();
        pays.Add(recharge10);
        pays.Add(recharge11);
        pays.Add(recharge12);
        pays.Add(recharge17);
        GiftPack3 gp3 = new GiftPack3(data, pays, str);
        return gp3;
    }

    private static GiftPack InitGift4(Data data, int alreadyPay , string str)
    {
        GiftPack4 gp4 = new GiftPack4(data , alreadyPay, str);
        return gp4;
    }

    private static GiftPack InitGift5(Data data, int recharge2, int recharge3, int recharge4, int recharge5, int recharge6, int recharge7, int recharge8, string str)
    {
        Dictionary<int, int> pays = new Dictionary<int, int>();
        pays.Add(2
            , recharge2);
        pays.Add(3
            , recharge3);
        pays.Add(4
            , recharge4);
        pays.Add(5
            , recharge5);
        pays.Add(6
            , recharge6);
        pays.Add(7
            , recharge7);
        pays.Add(8
            , recharge8);

        GiftPack5 gp5 = new GiftPack5(data, pays, str);
        return gp5;
    }

    private static GiftPack InitGift6(Data data, int alreadyPay, string str)
    {
        GiftPack6 gp6 = new GiftPack6(data, alreadyPay, str);
        return gp6;
    }

    /// <summary>
    /// The first two pay entries start at 0, and Update later replaces them with the two currency
    /// counters. pannels holds week, month, then permanent states, though the parameters list month
    /// before week.
    /// </summary>
    private static GiftPack InitGift7(Data data, int monthCardGet, int weekCardGet, int permanentCardBuy, int permanentCardGet)
    {
        List<int> pays = new List<int>();
        pays.Add(0);
        pays.Add(0);
        pays.Add(permanentCardBuy);

        List<int> pannels = new List<int>();
        pannels.Add(weekCardGet);
        pannels.Add(monthCardGet);
        pannels.Add(permanentCardGet);

        GiftPack7 gp7 = new GiftPack7(data, pays, pannels);
        return gp7;
    }

    private static GiftPack InitGift8(Data data, int alreadyPay, string str)
    {
        GiftPack8 gp8 = new GiftPack8(data , alreadyPay, str);
        return gp8;
    }

    private static GiftPack InitGift9(Data data, int alreadyPay, string str)
    {
        GiftPack9 gp9 = new GiftPack9(data, alreadyPay, str);
        return gp9;

    }

    private static GiftPack InitGift10(Data data, int vipExp, string str)
    {
        GiftPack10 gp10 = new GiftPack10(data, vipExp, str);
        return gp10;
    }

    private static GiftPack InitGift11(Data data, int recharge41, int recharge42, int recharge43)
    {
        List<int> pays = new List<int>();
        pays.Add(recharge41);
        pays.Add(recharge42);
        pays.Add(recharge43);
        GiftPack11 gp11 = new GiftPack11(data, pays);
        return gp11;

    }

    /// <summary>
    /// Table IDs 7, 8 and 9 build GiftPack8, GiftPack9 and GiftPack7, which is why list indexes 6
    /// to 8 are cast that way elsewhere. IDs 7 and 8 start with a paid amount of 0, and Update
    /// later supplies diamond usage. An unknown ID returns null.
    /// </summary>
    private static GiftPack GetGiftPack(Data data, PKS_ZC_VIP_RECHARGE msg)
    {
        switch (data.ID)
        {
        case 1:
            return InitGift1(data, msg.firstRechage);
        case 2:
            return InitGift2(data, msg.recharge9, msg.growth_fund_reward);
        case 3:
            return InitGift3(data, msg.recharge10_reward,msg.recharge11_reward , msg.recharge12_reward , msg.recharge17_reward, msg.santo_fund_reward);
        case 4:
            return InitGift4(data, msg.accumulate_current, msg.accumulate_reward);
        case 5:
            return InitGift5(data, msg.recharge2_reward, msg.recharge3_reward, msg.recharge4_reward
                , msg.recharge5_reward, msg.recharge6_reward, msg.recharge7_reward, msg.recharge8_reward, msg.daily_reward);
        case 6:
            return InitGift6(data, msg.accumulate_daily, msg.daily_cost_reward);
        case 7:
            return InitGift8(data, 0, msg.daily_cost_diamond_reward);
        case 8:
            return InitGift9(data, 0, msg.accumulate_diamond_reward);
        case 9:
            // recharge1_reward goes in as monthCardGet and recharge13_reward as weekCardGet.
            return InitGift7(data, msg.recharge1_reward, msg.recharge13_reward,msg.recharge14 ,msg.recharge14_reward );
        case 10:
            return InitGift10(data, msg.accumulate_total, msg.privilege_gift_reward);
        case 11:
            return InitGift11(data, msg.recharge41, msg.recharge42, msg.recharge43);
        }
        return null;
    }
    #endregion

    #region over2
    /// <summary>
    /// The reward handlers share one pattern. Result 0 passes the message to curGiftPack cast to
    /// the handler's pack type, and any other result shows a floating failure text.
    /// </summary>
    public static void OnFirstReward(PKS_ZC_GET_FIRST_REWARD msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack1).OnGetReward(msg);

            // After a successful reward the info panel rechecks its discount marker, but only
            // while visible.
            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
                UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");  
        }
    }

    public static void OnGrowthFund(PKS_ZC_GET_GROWTH_FUND msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack2).OnGetReward(msg);
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static void OnSantoFund(PKS_ZC_GET_SANTO_FUND msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack3).OnGetReward(msg);

            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
                UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static void OnAccumulateReward(PKS_ZC_ACCUMULATE_REWARD msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack4).OnGetReward(msg);
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static void OnPrivilegeReward(PKS_ZC_GET_PRIVILEGE_GIFT_REWARD msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack10).OnGetReward(msg);
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static void OnDailyReward(PKS_ZC_DAILY_REWARD msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack5).OnGetReward(msg);
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static void OnDailyCostReward(PKS_ZC_DAILY_COST msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack6).OnGetReward(msg);

            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
                UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    /// <summary>
    /// Has no Result check, so every reply goes to the card pack.
    /// </summary>
    public static void OnMemberCardReward(PKS_ZC_GET_ACTIVITY_REWARD msg)
    {
        (curGiftPack as GiftPack7).OnGetReward(msg);
    }

    public static void OnDailyCostDiamondReward(PKS_ZC_DAILY_COST_DIAMOND msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack8).OnGetReward(msg);
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public static void OnAccumulateDiamondReward(PKS_ZC_ACCUMULATE_DIAMOND_REWARD msg)
    {
        if (msg.Result == 0)
        {
            (curGiftPack as GiftPack9).OnGetReward(msg);
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }
    #endregion
}
