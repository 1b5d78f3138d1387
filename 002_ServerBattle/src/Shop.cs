using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

/// <summary>
/// A shop: its row of the Shop table (name, currency, how it refreshes, its clerk), the goods
/// the server puts on sale in it (rows of the ShopGoods table), its next refresh and the paid
/// refreshes the player made (kept per character). Shop 15 also holds the time-limited gifts.
/// </summary>
public class Shop : IShop
{
    public const Share.Shop_Const Injustice = Share.Shop_Const.Injustice;
    public const Share.Shop_Const UnrealStore = Share.Shop_Const.UnrealStore;
    public const Share.Shop_Const FashionMall = Share.Shop_Const.FashionMall;

    private const int TimeLimitShop = (int)SHOP_TYPE.TIME_LIMIT;

    private Data mData;
    private List<IGoods> mGoods = new List<IGoods>();
    private string mNextRefreshTime = string.Empty;
    private int mRefreshCost;
    private Action mOpenCallback;
    private Salesclerk mSalesclerk;

    // Paid refreshes made since the last reset.
    public int refreshcount;

    public Shop(int id)
    {
        mData = DataListManager.inst.GetData("Shop", id);
        mSalesclerk = new Salesclerk(this);
        refreshcount = PlayerPrefs.GetInt(RefreshCountKey, 0);
    }

    private string RefreshCountKey
    {
        get { return "ShopRefreshCount" + PLAYER.current_character_uid + ID; }
    }

    /// <summary>The VIP table field that limits the paid refreshes of the shop (empty: no limit).</summary>
    public static string GetRefreshName(int id)
    {
        return DataListManager.inst.GetData("Shop", id).GetString("VipRefreshKey");
    }

    public Data ShopData { get { return mData; } }

    public int ID { get { return mData.ID; } }

    /// <summary>0 never refreshes, 1 refreshes by itself, 2 can also be refreshed for diamonds.</summary>
    public int RefreshType { get { return mData.GetInt("RefreshType"); } }

    public ISalesclerk Salesclerk { get { return mSalesclerk; } }

    public List<IGoods> Goods { get { return mGoods; } }

    public string Name { get { return mData.Name; } }

    public string NextRefreshTime { get { return mNextRefreshTime; } }

    public int CurrentCurrenciesType { get { return mData.GetInt("Currency"); } }

    public int CurrentCoinCount { get { return PLAYER.Currrencise[(CurrenciesType)CurrentCurrenciesType]; } }

    /// <summary>Where the shop's coin is gained.</summary>
    public IDropInfoNew CoinDropInfo
    {
        get { return new DropInfoNew(DataListManager.inst.GetData("Card", mData.GetInt("CoinCard"))); }
    }

    /// <summary>A paid refresh: the diamonds it costs and the refreshes left; the callback refreshes.</summary>
    public Ask Refresh()
    {
        Ask ask = new Ask();
        ask.args.Add(mRefreshCost);
        ask.args.Add(refreshcount);
        ask.CanBeTrue = PLAYER.Currrencise[CurrenciesType.Diamond] >= mRefreshCost;
        ask.callback = (isYes, callback) =>
        {
            if (!isYes)
                return;
            refreshcount++;
            PlayerPrefs.SetInt(RefreshCountKey, refreshcount);
            mOpenCallback = callback;
            // The refreshed goods are a new draw: none is kept as bought.
            mGoods.Clear();
            NET.GAME_REQ.RefreshShop(ID);
        };
        return ask;
    }

    /// <summary>The goods on sale now, the next refresh and its price.</summary>
    public void ResRefresh(PKS_ZC_OPEN_SHOP pks)
    {
        // A goods already listed is kept for its id: the list and a buy's reply find the same one.
        List<IGoods> listed = new List<IGoods>(mGoods);
        mGoods.Clear();
        foreach (int goodsId in pks.goods)
        {
            IGoods goods = listed.Find(g => g.TypeId == goodsId);
            if (goods != null)
                mGoods.Add(goods);
            else
                AddGoods(DataListManager.inst.GetData("ShopGoods", goodsId));
        }
        mNextRefreshTime = pks.nextRefreshTime;
        mRefreshCost = pks.refreshCost;
        if (mOpenCallback != null)
        {
            Action callback = mOpenCallback;
            mOpenCallback = null;
            callback();
        }
    }

    /// <summary>The promotion shop: its goods on discount.</summary>
    public void ResRefresh(PKS_ZC_GET_SHOP pks)
    {
        mGoods.Clear();
        foreach (int goodsId in pks.goods)
        {
            IGoods goods = AddGoods(DataListManager.inst.GetData("ShopGoods", goodsId));
            goods.IsPromotion = true;
        }
    }

    private IGoods AddGoods(Data data)
    {
        int itemId = data.GetInt("ItemsID");
        IGoods goods;
        if (itemId > 40000000)
            goods = new PetInfoNew(DataListManager.inst.GetData("Pet", itemId), 1, 0);
        else
            goods = new Share.CardInfo(DataListManager.inst.GetData("Card", itemId));
        goods.InitGoods(this, data);
        mGoods.Add(goods);
        return goods;
    }

    public void Open(Action callback)
    {
        mOpenCallback = callback;
        NET.GAME_REQ.OpenShop(ID);
    }

    /// <summary>A goods sold out: it leaves the shop.</summary>
    public void ReLoad4Zero(IGoods goods)
    {
        mGoods.Remove(goods);
        if (UI.IsPanelVisible<Panel_ShopSystem>())
            UI.GetPanel<Panel_ShopSystem>().OnRefresh();
    }

    public IGoods FindGoods(int typeid)
    {
        return mGoods.Find(goods => goods.TypeId == typeid);
    }

    public IGoods GetGoods(int id)
    {
        return FindGoods(id);
    }

    /// <summary>A new day: the goods are asked for again when the shop opens.</summary>
    public void Reset()
    {
        mGoods.Clear();
        refreshcount = 0;
        PlayerPrefs.DeleteKey(RefreshCountKey);
    }

    /// <summary>The time-limited gifts on sale this session; cleared at logout.</summary>
    public static List<IGoods> timeLimitGoods = new List<IGoods>();

    /// <summary>Time-limited gifts waiting in the gift shop at entering the world.</summary>
    public static void InitTimeLimitGift(int newItems)
    {
        if (newItems > 0)
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Shop].Changed = true;
    }

    /// <summary>A time-limited gift goes on sale until endTime.</summary>
    public static void OpenTimeLimitGift(int id, string endTime)
    {
        Shop shop = PLAYER.Shoplist[TimeLimitShop] as Shop;
        IGoods goods = shop.AddGoods(DataListManager.inst.GetData("ShopGoods", id));
        goods.EndTime = DateTime.Parse(endTime);
        goods.RestTime = goods.EndTime - Singleton<RefreshTimer>.inst.GetSyncTime();
        if (!timeLimitGoods.Contains(goods))
            timeLimitGoods.Add(goods);
    }

    public static void OnBuyGiftShop(PKS_ZC_BUY_GIFT_SHOP msg)
    {
        if (msg.Result == PKS_ZC_BUY_GIFT_SHOP.RESULT.SUCCESS)
        {
            Shop shop = PLAYER.Shoplist[TimeLimitShop] as Shop;
            IGoods goods = shop.FindGoods(msg.Id);
            if (goods != null)
            {
                shop.mGoods.Remove(goods);
                timeLimitGoods.Remove(goods);
            }
            UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            if (UI.IsPanelVisible<Panel_ShopSystem>())
                UI.GetPanel<Panel_ShopSystem>().OnRefresh();
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("BuyFailed"));
        }
    }
}
