/*
 * Shows one gift-shop goods item with its prices and rewards and counts down to its EndTime,
 * measured against the synced time. Init must run before the panel opens, because the timer reads
 * myGoods. Opening shows the resources bar and restarts the countdown. When time runs out, the
 * goods are removed from the time-limit shop list, the shop panel is refreshed if it is visible,
 * and this panel closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A time-limited gift pack of the gift shop (an item gift): old and new price, the rewards, the
/// time left; Buy buys it for its currency.
/// </summary>
public class Panel_GiftPack : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform grid;
    private IGoods myGoods;

    public void Init(IGoods goods)
    {
        myGoods = goods;
        mLabels["Name"].text = goods.Name;
        mLabels["Price1"].text = TEXT.LABEL("PriceOld") + "         " + goods.Price1;
        mLabels["Price2"].text = TEXT.LABEL("PriceNow") + "         " + goods.Price2;
        Panel_Discount.CreateRewardList(grid, goods.RewardList, true);
        grid.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_GiftPack>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid");
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBuyBtnClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    protected override void OnOpen()
    {
        UI.SetVisiblePanel<Panel_Resources>(true);
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        // The string forms are used together, so reopening stops the running countdown before
        // starting a new one rather than running two at once.
        StopCoroutine("DoTimer");
        StartCoroutine("DoTimer");
    }

    /// <summary>Counts down to the gift's end; when it ends the gift leaves the shop.</summary>
    private IEnumerator DoTimer()
    {
        // Hours, Minutes and Seconds are components of the TimeSpan; for example, 3723 seconds
        // left shows 1, 2 and 3.
        TimeSpan ts = myGoods.EndTime - Singleton<RefreshTimer>.inst.GetSyncTime();
        while (ts.TotalSeconds > 0)
        {
            mLabels["Timer"].text = TEXT.LABEL("PetGiftTime") + ts.Hours + TEXT.LABEL("HOURS") + ts.Minutes + TEXT.LABEL("MINUTES") + ts.Seconds + TEXT.LABEL("Second");
            yield return new WaitForSeconds(1f);
            // The time left is recomputed from the synced time on each pass rather than counted
            // down, so a late frame does not add drift.
            ts = myGoods.EndTime - Singleton<RefreshTimer>.inst.GetSyncTime();
        }
        mLabels["Timer"].text = string.Empty;
        // The removal happens only here, once the countdown has ended.
        PLAYER.Shoplist[(int)SHOP_TYPE.TIME_LIMIT].Goods.Remove(myGoods);
        if (UI.IsPanelVisible<Panel_ShopSystem>())
            UI.GetPanel<Panel_ShopSystem>().OnRefresh();
        SetVisible(false);
    }

    private void OnCloseClick(GameObject go)
    {
        // The resources bar stays on while the shop panel is still open underneath.
        if (!UI.IsPanelVisible<Panel_ShopSystem>())
            UI.SetVisiblePanel<Panel_Resources>(false);
        SetVisible(false);
    }

    private void OnBuyBtnClick(GameObject go)
    {
        // The player's balance in the goods' own currency is compared with Price2, the current
        // price.
        if (PLAYER.Currrencise[(CurrenciesType)myGoods.CurrentCurrenciesType] < myGoods.Price2)
        {
            UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), UI.PayBoxCallBack);
        }
        else
        {
            NET.GAME_REQ.Request_BuyGiftShop(myGoods.TypeId);
            SetVisible(false);
        }
    }
}
