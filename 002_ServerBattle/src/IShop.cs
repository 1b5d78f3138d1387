/*
 * A shop with its config data, goods, clerk, refresh schedule and the currency it charges. It can
 * be opened, refreshed, reset and searched for goods.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

public interface IShop
{
    Data ShopData { get; }

    int ID { get; }

    int RefreshType { get; }

    ISalesclerk Salesclerk { get; }

    List<IGoods> Goods { get; }

    string Name { get; }

    string NextRefreshTime { get; }

    int CurrentCoinCount { get; }

    int CurrentCurrenciesType { get; }

    //商会信息
    IDropInfoNew CoinDropInfo { get; }

    /// <summary>
    /// 刷新商店 每次刷新需要消耗的货币
    /// </summary>
    Ask Refresh();
    /// <summary>
    /// The refresh result arrives as a PKS_ZC_OPEN_SHOP packet, not as a separate refresh packet
    /// type.
    /// </summary>
    void ResRefresh(PKS_ZC_OPEN_SHOP pks);

    void Open(Action callback);

    void ReLoad4Zero(IGoods _goods);

    /// <summary>
    /// FindGoods searches by type ID and GetGoods by ID, so the two lookups use different keys.
    /// </summary>
    IGoods FindGoods(int typeid);

    void Reset();

    IGoods GetGoods(int id);
}
