/*
 * Builds confirmation requests for buying currencies with diamonds, and passes the server's
 * exchange result back to the caller. Exchange and ExchangeSeries read the player's purchase
 * counters and VIP allowance. They pick the price row for the next purchase from a rate table and
 * pack the figures into the Ask's args, setting CanBeTrue when enough diamonds are held. Answering
 * the Ask calls SendYes, which sends the request only on a yes and stores the answer's
 * continuation in the shared static callback. ResExchange gets the server's result list and hands
 * it to whichever continuation was stored last.
 */
using UnityEngine;
using System;
using System.Linq;
using Message.Server.Game.Protocol.ZC;
using DataProperty;

public static class Exchanger {
    /// <summary>
    /// Single shared slot that each answered Ask overwrites, even on a no, so only the latest
    /// continuation receives results.
    /// </summary>
    static Action<PKS_ZC_EXCHANGERESULTLIST> callback;

    public static Ask<PKS_ZC_EXCHANGERESULTLIST> Exchange(CurrenciesType type) {
        return Exchange((int)type);
    }

    /// <summary>
    /// Returns null when no actor is active or the type has no case below. For the four allowance
    /// types, args ends up as remaining buys, allowance, diamond price and gain. For FashionCoin it
    /// is times bought, price and gain.
    /// </summary>
    public static Ask<PKS_ZC_EXCHANGERESULTLIST> Exchange(int Type) {
        if (PLAYER.CurrentActor == null) return null;
        Ask<PKS_ZC_EXCHANGERESULTLIST> ask = new Ask<PKS_ZC_EXCHANGERESULTLIST>();
        //price用于判断钻石是否够
        int purchasedTimes = 0;
        ask.callback = (bool yesOrno, Action<PKS_ZC_EXCHANGERESULTLIST> a) => {
            SendYes(yesOrno, Type, false, a);
        };
        string rateName = string.Empty, amountName = string.Empty;
        int TotalFree = 0;
        switch (Type) {
            case (int)CurrenciesType.PhysicalValue://体力
            {
                // The allowance comes from the VIP data row, and remaining is allowance minus
                // times already bought, e.g. 10 - 3 = 7.
                TotalFree = PLAYER.CurrentActorInfo.VIPData.GetInt("PhysicalBuyFreq");
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_PHY);
                ask.args.Add(TotalFree - PLAYER.Currrencise[CurrenciesType.PhysicalBuyFreq]);
                ask.args.Add(TotalFree);
                purchasedTimes = PLAYER.Currrencise[CurrenciesType.PhysicalBuyFreq];
                rateName = "PhysicalExchangeRate";
                amountName = "PhysicalGain";
                break;
            }
            case (int)CurrenciesType.Coin://金币
            {
                TotalFree = PLAYER.CurrentActorInfo.VIPData.GetInt("CoinBuyFreq");
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_GOLD);
                ask.args.Add(TotalFree - PLAYER.Currrencise[CurrenciesType.CoinBuyFreq]);
                ask.args.Add(TotalFree);
                purchasedTimes = PLAYER.Currrencise[CurrenciesType.CoinBuyFreq];
                rateName = "GoldExchangeRate";
                amountName = "MInGoldGain";
                break;
            }
            case (int)CurrenciesType.VirtueValue://魔力
            {
                TotalFree = PLAYER.CurrentActorInfo.VIPData.GetInt("VirtueValueBuyFreq");
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_VIRTUE);
                ask.args.Add(TotalFree - PLAYER.Currrencise[CurrenciesType.VirtueValueBuyFreq]);
                ask.args.Add(TotalFree);
                purchasedTimes = PLAYER.Currrencise[CurrenciesType.VirtueValueBuyFreq];
                rateName = "VirtueValueExchangeRate";
                amountName = "VirtueValueGain";
                break;
            }
            case (int)CurrenciesType.WisdomValue://威望
            {
                TotalFree = PLAYER.CurrentActorInfo.VIPData.GetInt("WisdomValueBuyFreq");
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_WISDOM);
                ask.args.Add(TotalFree - PLAYER.Currrencise[CurrenciesType.WisdomValueBuyFreq]);
                ask.args.Add(TotalFree);
                purchasedTimes = PLAYER.Currrencise[CurrenciesType.WisdomValueBuyFreq];
                rateName = "WisdomValueExchangeRate";
                amountName = "WisdomValueGain";
                break;
            }
            case (int)CurrenciesType.FashionCoin://时装兑换
            {
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_FASHION);
                // There is no allowance here: the first arg is the count already bought, so args
                // has one entry fewer than in the other cases.
                ask.args.Add(PLAYER.Currrencise[CurrenciesType.FashionCoinBuyFreq]);
                purchasedTimes = PLAYER.Currrencise[CurrenciesType.FashionCoinBuyFreq];
                rateName = "FashionExchangeRate";
                amountName = "FashionCoinGain";
                break;
            }
            default:
            return null;
        }

        try {
            // A negative remaining count (more bought than the allowance) shows as 0. The catch
            // swallows a failed unboxing if args[0] is not an int.
            if (ask.args.Count != 0 && (int)ask.args[0] < 0)
                ask.args[0] = 0;
        } catch (Exception) {
        }

        // Rate rows are keyed by purchase number, so after 3 purchases the next one reads row 4.
        // Past the end of the table the highest-keyed row is used, so the last price repeats.
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData(rateName, purchasedTimes + 1);
        if (data == null) {
            data = DataListManager.inst.GetDataList(rateName)
                                       .AllData.OrderBy(da => da.Key)
                                       .Last().Value;
        }

        int price = data.GetInt("DiamondCost");
        ask.args.Add(price);
        // Compares diamonds with the price of this single purchase only.
        ask.CanBeTrue = (PLAYER.Currrencise[CurrenciesType.Diamond] >= price);
        ask.args.Add(data.GetInt(amountName));

        return ask;
    }

    /// <summary>
    /// Coin-only batch variant that returns null for other types and does not check for an active
    /// actor. args holds the batch count, unit price and gain per purchase.
    /// </summary>
    public static Ask<PKS_ZC_EXCHANGERESULTLIST> ExchangeSeries(int Type) {
        Ask<PKS_ZC_EXCHANGERESULTLIST> ask = new Ask<PKS_ZC_EXCHANGERESULTLIST>();
        //price用于判断钻石是否够
        int purchasedTimes = 0;
        ask.callback = (bool yesOrno, Action<PKS_ZC_EXCHANGERESULTLIST> a) => {
            SendYes(yesOrno, Type, true, a);
        };

        string rateName = string.Empty, amountName = string.Empty;

        switch (Type) {
            case (int)CurrenciesType.Coin://金币
            {
                purchasedTimes = PLAYER.Currrencise[CurrenciesType.CoinBuyFreq];
                rateName = "GoldExchangeRate";
                amountName = "MInGoldGain";
                break;
            }
            default:
            return null;
        }
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData(rateName, purchasedTimes + 1);
        if (data == null) {
            data = DataProperty.DataListManager.inst.GetDataList(rateName).AllData.OrderBy(da => da.Key).Last().Value;
        }

        // The batch is every row from the next-purchase row onward that shares its DiamondCost,
        // e.g. rows 4, 5 and 6 all costing 20 give three.
        var series = DataProperty.DataListManager.inst.GetDataList(rateName).AllData.Where(da => (da.Key >= data.ID) && da.Value.GetInt("DiamondCost") == data.GetInt("DiamondCost"));
        // Capped by remaining coin buys, so 3 matching rows with 2 buys left gives 2.
        int seriesAmount = Mathf.Min(series.Count(), PLAYER.CurrentActorInfo.VIPData.GetInt("CoinBuyFreq") - PLAYER.Currrencise[CurrenciesType.CoinBuyFreq]);
        ask.args.Add(seriesAmount);

        int price = data.GetInt("DiamondCost");
        ask.args.Add(price);
        // The diamond check multiplies the unit price by the full count of matching rows, e.g. 20
        // × 3 = 60.
        ask.CanBeTrue = (PLAYER.Currrencise[CurrenciesType.Diamond] >= price * series.Count());
        ask.args.Add(data.GetInt(amountName));
        return ask;
    }

    /// <summary>
    /// Bound into each Ask's callback; IsSeries tells the server whether this is the batch
    /// exchange. The continuation a is stored on both answers.
    /// </summary>
    static void SendYes(bool yesOrno, int type, bool IsSeries, Action<PKS_ZC_EXCHANGERESULTLIST> a = null) {
        if (yesOrno) {
            NET.GAME_REQ.Exchang(type, IsSeries);
        }
        callback = a;
    }

    /// <summary>
    /// Entry point for the server's result; it does nothing while no Ask has been answered.
    /// </summary>
    public static void ResExchange(PKS_ZC_EXCHANGERESULTLIST pks) {
        if (callback != null) {
            callback(pks);
        }
    }
}
