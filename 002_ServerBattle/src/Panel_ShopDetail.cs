/*
 * Shows the detail popup for one shop goods entry and runs its purchase. Init caches the labels
 * and sprites by name and wires the buttons; Open fills in name, icon, price and family-level
 * limit, and in shop 15 also fills the promotion prices, remaining count and countdown. The +, -
 * and Max buttons keep curBuyCnt between 1 and myGoods.Max and rewrite the total. Buy hands the
 * count to myGoods.Buy with OnBuySuccess as callback. On a currency shortfall, OnBuySuccess sends
 * the player to a coin or material panel chosen by shop ID. Open subscribes OnRefresh to currency
 * changes, and the close button removes it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.CZ;
using Share;
using DataProperty;
public class Panel_ShopDetail : MonoBehaviour
{
    /// <summary>
    /// Owner panel, used to close or hide the detail, to refresh the shop list and as the depth
    /// base for popups opened on top.
    /// </summary>
    Panel_ShopChildren parentPanel;

    /// <summary>
    /// UI elements keyed by object name; the Dictionary indexer throws KeyNotFoundException if a
    /// prefab lacks a name used below, such as "Cost2" or "LimitTime".
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Set by Open and read by every button handler, so the handlers assume Open has already run.
    /// </summary>
    IGoods myGoods;
    /// <summary>
    /// Held in 1..myGoods.Max by the clamps below and reset to 1 on open, close and successful buy.
    /// On a successful shop 15 purchase it is also subtracted from the remaining limit count.
    /// </summary>
    int curBuyCnt = 1;

    /// <summary>
    /// Quantity controls, shown only when Max &gt; 1; OnBuyBtnClick reads the BuyCnt label only
    /// while this is active, and otherwise buys 1.
    /// </summary>
    Transform buyCntRoot;

    /// <summary>
    /// Set before a buy when the package volume check fails; DoBuySuccess clears it and waits one
    /// frame before showing the success box.
    /// </summary>
    bool isPackFull;

    #region Init
    /// <summary>
    /// Must run once before Open. The object is active while the elements are collected, then
    /// hidden until Open shows it.
    /// </summary>
    public void Init(Panel_ShopChildren parentPanel)
    {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        buyCntRoot = transform.Find("BuyCntRoot");

        gameObject.SetActive(false);

        // Each listener is found by sprite name, so a missing name throws here and leaves the
        // later buttons unwired.
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyBtnClick;

        UIEventListener.Get(mSprites["Btn+"].gameObject).onClick = OnAddBtnClick;
        UIEventListener.Get(mSprites["Btn-"].gameObject).onClick = OnSubBtnClick;
        UIEventListener.Get(mSprites["Max"].gameObject).onClick = OnMaxBtnClick;
    }
    #endregion

    #region 打开详细信息面板
    /// <summary>
    /// Resets the quantity to 1 and rebuilds every label from the goods, so reopening with other
    /// goods leaves no stale values except those the shop 15 branch alone sets.
    /// </summary>
    public void Open(IGoods myGoods)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        this.myGoods = myGoods;
        gameObject.SetActive(true);
        string goodsName = string.Empty;
        string goodsText = string.Empty;

        // IDs above 40000000 take the pet path and are cast to PetInfoNew, others are cast to
        // CardInfo; the cast throws InvalidCastException if the object is not that class.
        if (myGoods.ID > 40000000)
        {
            PetInfoNew petInfo = (PetInfoNew)myGoods;
            goodsName = petInfo.Name_CN;
            goodsText = string.Format(TEXT.LABEL("HaveGoodsNum"), PLAYER.GetHavePetNum(petInfo));
        }
        else
        {
            CardInfo cardInfo = (CardInfo)myGoods;
            goodsName = cardInfo.Name;
            goodsText = string.Format(TEXT.LABEL("HaveGoodsNum"), PLAYER.GetGoods(cardInfo.ID).HaveNum);
        }

        mLabels["Name"].text = goodsName;
        UI.UpdateItemIconSprite(mSprites["Icon"], myGoods.AtlasName, myGoods.IconName);
        mLabels["Detail"].text = myGoods.Describe;

        mSprites["Coin"].spriteName = myGoods.CurrentCurrenciesType.ToString();

        UI.UpdateItemIconSprite(mSprites["Coin"], "CoinAtlas", myGoods.CurrentCurrenciesType.ToString());
        mLabels["Cost"].text = myGoods.Price.ToString();
        mLabels["BuyCnt"].text = "1";
        curBuyCnt = 1;
        // Pale red when fullmoney is false, beige otherwise; OnRefresh applies the same rule again
        // after currency changes.
        mLabels["Cost"].color = myGoods.fullmoney == false ? COLOR.PaleRedColor : COLOR.BeigeConstColor;

        // Limit text ends up non-empty only when the goods has a family level (not -1), the player
        // is in a family, and that family's level is below it. OnBuyBtnClick treats non-empty text
        // as a block, so a player in no family is not stopped by this check.
        if (myGoods.FamilyLimitLevel != -1)
        {
            if (FamilyManager.Inst.RealTimeFamilyId != -1)
            {
                if (FamilyManager.Inst.RealTimeLevel < myGoods.FamilyLimitLevel)
                {
                    mLabels["Limit"].text = myGoods.LimitInfo;
                }
                else
                {
                    mLabels["Limit"].text = string.Empty;
                }
            }
            else
            {
                mLabels["Limit"].text = string.Empty;
            }
        }
        else
        {
            mLabels["Limit"].text = string.Empty;
        }
        mLabels["Text"].text = goodsText;

        mSprites["Border"].spriteName = myGoods.BorderName;
        buyCntRoot.gameObject.SetActive(myGoods.Max > 1);

        // Shop 15 uses the two-price layout: Cost1 and the limit border are shown and the single
        // Cost sprite is hidden.
        if (Panel_ShopSystem.curShop.ID == 15)
        {
            mSprites["Cost1"].gameObject.SetActive(true);
            mSprites["LimitBorder"].gameObject.SetActive(true);
            mSprites["Cost"].gameObject.SetActive(false);

            mLabels["LimitTime"].text = string.Empty;
            // With a day or more left, days and hours are shown once. Under a day with time
            // remaining, the live countdown starts; stopping the named coroutine first keeps a
            // reopen from running two timers on the same label.
            if (myGoods.RestTime.Days > 0)
            {
                mLabels["LimitTime"].text = string.Format(TEXT.LABEL("PromotionRestTime"), myGoods.RestTime.Days, myGoods.RestTime.Hours);
            }
            else
            {
                if (myGoods.RestTime.TotalSeconds > 0)
                {
                    StopCoroutine("DoTimer");
                    StartCoroutine("DoTimer", myGoods.RestTime);
                }
            }

            // With no limit the flat Price2 is shown. Otherwise the tier price comes from the
            // count already bought: for example, Limit 10 and LimitCnt 7 give 3 bought.
            if (myGoods.Limit <= 0)
            {
                mLabels["LimitCnt"].text = string.Empty;
                mLabels["Cost2"].text = myGoods.Price2.ToString();
            }
            else
            {
                mLabels["LimitCnt"].text = TEXT.LABEL("PromotionCanBuyNum") + myGoods.LimitCnt;
                mLabels["Cost2"].text = GetNeedCost(myGoods.LimitCnt, myGoods.Limit, myGoods.Ratio, myGoods.Price2).ToString();
            }
            mLabels["Cost1"].text = myGoods.Price1.ToString();

            mLabels["Cost1"].color = COLOR.LightRedColor1;
            mLabels["Cost2"].color = COLOR.LightGreenColor1;

        }
        else
        {
            mSprites["Cost1"].gameObject.SetActive(false);
            mSprites["LimitBorder"].gameObject.SetActive(false);
            mSprites["Cost"].gameObject.SetActive(true);

            mLabels["LimitCnt"].text = string.Empty;
            mLabels["LimitTime"].text = string.Empty;
        }

        // Removing before adding keeps repeated opens from subscribing OnRefresh more than once.
        PLAYER.RefreshCurrenciesTask -= OnRefresh;
        PLAYER.RefreshCurrenciesTask += OnRefresh;

        // Hooks OnRefreshFashionCoin to fashion coin changes and passes this object's instance id
        // with it.
        PLAYER.RegisterCoinTask(CurrenciesType.FashionCoin, OnRefreshFashionCoin, gameObject.GetInstanceID());
    }

    /// <summary>
    /// Price2 of one unit as the detail shows it on open: the tier price when the goods have a
    /// buy limit, else the flat price.
    /// </summary>
    private int GetUnitCost2()
    {
        // The +, - and Max handlers multiply this by the count, so in shop 15 every unit of one
        // purchase uses the tier price found at open.
        return myGoods.Limit <= 0 ? myGoods.Price2 : GetNeedCost(myGoods.LimitCnt, myGoods.Limit, myGoods.Ratio, myGoods.Price2);
    }

    /// <summary>
    /// ratioStr holds "count:scale" pairs split by '|'. The first pair whose count exceeds the
    /// number already bought (max minus rest) gives the price, basePrice times scale truncated to
    /// int. With "2:1|5:1.5", max 10, rest 7 and base 100: bought is 3, 3&lt;2 fails, 3&lt;5 holds,
    /// giving 150. An empty or null ratio returns basePrice. If no pair's count exceeds the bought
    /// number, the result is 0.
    /// </summary>
    private int GetNeedCost(int restBuyCnt, int maxBuyCnt, string ratioStr, int basePrice)
    {
        int needCost = 0;
        if (string.IsNullOrEmpty(ratioStr))
        {
            needCost = basePrice;
        }
        else
        {
            string[] ratios = ratioStr.Split('|');
            int curCnt = maxBuyCnt - restBuyCnt;
            for (int i = 0; i < ratios.Length; ++i)
            {
                string ratio = ratios[i];
                string[] perCntRatio = ratio.Split(':');
                int spanCnt = int.Parse(perCntRatio[0]);
                // The scale is parsed with the invariant culture so "1.5" reads the same on
                // devices whose locale uses a decimal comma; a pair without ':' throws
                // IndexOutOfRangeException.
                float toScale = float.Parse(perCntRatio[1], System.Globalization.CultureInfo.InvariantCulture);
                if (curCnt < spanCnt)
                {
                    needCost = (int)(basePrice * toScale);
                    break;
                }
            }
        }
        return needCost;
    }

    /// <summary>
    /// Open starts this only when Days is 0, so just hours, minutes and seconds are kept. The
    /// DateTime on today's date exists only to format them as HH : mm : ss. Deactivating this
    /// object stops the coroutine, so the removal at the end runs only if the panel stays active
    /// until zero.
    /// </summary>
    IEnumerator DoTimer(System.TimeSpan ts)
    {
        float lastTime = Time.time;
        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 0;

        DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);

        mLabels["LimitTime"].text = string.Format("{0:HH : mm : ss}", dt);

        // Checked every end of frame; a tick needs at least one second of scaled Time.time since
        // the last one.
        while (hour > 0 || minute > 0 || second > 0)
        {
            if (Time.time - lastTime >= 1)
            {
                second--;
                // Borrow works down the units: 1:00:00 goes to second -1, so 59 with minute -1, so
                // 59 with hour 0, which shows 00 : 59 : 59.
                if (second < 0)
                {
                    second = 59;
                    minute--;
                }
                if (minute < 0)
                {
                    minute = 59;
                    hour--;
                }
                if (hour < 0)
                {
                    hour = 0;
                }
                lastTime = Time.time;
                dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                mLabels["LimitTime"].text = string.Format("{0:HH : mm : ss}", dt);
            }
            yield return new WaitForEndOfFrame();

        }
        //限时抢购时间到 时删除Panel_ShopSystem 对应的CARD
        mLabels["LimitTime"].text = string.Empty;
        PLAYER.Shoplist[15].Goods.Remove(myGoods);
        UI.GetPanel<Panel_ShopSystem>().OnRefresh();
        parentPanel.SetVisible(false, false, false);
    }

    /// <summary>
    /// Unity's overloaded == makes this true for a destroyed component, so a coin callback arriving
    /// after destruction returns here.
    /// </summary>
    private void OnRefreshFashionCoin(int before, int after)
    {
        if (this == null)
        {
            return;
        }
        if (gameObject == null || !gameObject.activeSelf)
        {
            return;
        }
        // Invoke finds OnRefresh by its string name 0.1 seconds later, so renaming that method
        // silently stops this refresh.
        Invoke("OnRefresh", 0.1f);
    }
    #endregion
    #region 按钮回调
    /// <summary>
    /// Affordability is checked for the next count before incrementing. When the check fails, the
    /// message says coins are short below Max and the limit is reached at Max. When it passes at
    /// Max, the clamp leaves the count unchanged.
    /// </summary>
    void OnAddBtnClick(GameObject go)
    {
        int curCnt = curBuyCnt + 1;
        if (myGoods.CheckCoin(curCnt))
        {
            ++curBuyCnt;
            curBuyCnt = Mathf.Clamp(curBuyCnt, 1, myGoods.Max);
            mLabels["BuyCnt"].text = curBuyCnt.ToString();
            if (Panel_ShopSystem.curShop.ID == 15)
            {
                mLabels["Cost2"].text = string.Empty + (curBuyCnt * GetUnitCost2());
            }
            else
            {
                mLabels["Cost"].text = string.Empty + (curBuyCnt * myGoods.Price);
            }
        }
        else
        {
            if (curBuyCnt < myGoods.Max)
            {
                UI.FloatingBox(TEXT.MESSAGE("CoinNotEnough"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("ShopBuyCntMax"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }

        }

    }

    /// <summary>
    /// Lowering needs no coin check; the clamp keeps the count at 1 or more.
    /// </summary>
    void OnSubBtnClick(GameObject go)
    {
        --curBuyCnt;
        curBuyCnt = Mathf.Clamp(curBuyCnt, 1, myGoods.Max);
        mLabels["BuyCnt"].text = curBuyCnt.ToString();
        if (Panel_ShopSystem.curShop.ID == 15)
        {
            mLabels["Cost2"].text = string.Empty + (curBuyCnt * GetUnitCost2());
        }
        else
        {
            mLabels["Cost"].text = string.Empty + (curBuyCnt * myGoods.Price);
        }
    }

    void OnMaxBtnClick(GameObject go)
    {
        // The clamp turns a GetBuyMax of 0 or less into 1 and caps anything above Max.
        curBuyCnt = myGoods.GetBuyMax();
        curBuyCnt = Mathf.Clamp(curBuyCnt, 1, myGoods.Max);
        mLabels["BuyCnt"].text = curBuyCnt.ToString();
        if (Panel_ShopSystem.curShop.ID == 15)
        {
            mLabels["Cost2"].text = string.Empty + (curBuyCnt * GetUnitCost2());
        }
        else
        {
            mLabels["Cost"].text = string.Empty + (curBuyCnt * myGoods.Price);
        }
    }
    /// <summary>
    /// A non-empty Limit label, set in Open, means the family level is too low and the buy is
    /// refused before any request.
    /// </summary>
    void OnBuyBtnClick(GameObject go)
    {
        if (mLabels["Limit"].text != string.Empty)
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("BuyFamilyLimit"), myGoods.FamilyLimitLevel), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        int buyCnt = buyCntRoot.gameObject.activeSelf ? int.Parse(mLabels["BuyCnt"].text) : 1;

        if (!PLAYER.CheckPackageVolume(buyCnt))
        {
            isPackFull = true;
        }

        myGoods.Buy(buyCnt, OnBuySuccess);
    }

    void OnCloseBtnClick(GameObject go)
    {
        PLAYER.RefreshCurrenciesTask -= OnRefresh;
        mLabels["BuyCnt"].text = "1";
        mLabels["Cost"].text = string.Empty;
        curBuyCnt = 1;
        parentPanel.Close();
    }

    /// <summary>
    /// Opens the coin purchase panel on a yes answer.
    /// </summary>
    void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            Panel_BuyCoin panelBuyCoin = UI.GetPanel<Panel_BuyCoin>();
            panelBuyCoin.Init();
            panelBuyCoin.SetVisible(true);
        }
    }
    #endregion

    /// <summary>
    /// Recolours the cost for the new balance and asks the owner to refresh the shop list.
    /// </summary>
    void OnRefresh()
    {
        mLabels["Cost"].color = myGoods.fullmoney == false ? COLOR.PaleRedColor : COLOR.BeigeConstColor;
        parentPanel.RefreshShop();
    }

    /// <summary>
    /// Handles the buy reply. On success it updates the shop 15 limit count, refreshes the visible
    /// shop list and finishes in DoBuySuccess. A gold shortfall branches by shop ID and currency;
    /// other failures show a message.
    /// </summary>
    void OnBuySuccess(PKS_CC_CARD_BUY msg)
    {
        if (msg.result == PKS_CC_CARD_BUY.RESULT.SUCCESS)
        {
            if (Panel_ShopSystem.curShop.ID == 15)
            {
                // The goods is looked up again by TypeId in the current shop, and the chosen count
                // is subtracted from its remaining limit.
                IGoods item = Panel_ShopSystem.curShop.GetGoods(myGoods.TypeId);
                item.LimitCnt -= curBuyCnt;
            }

            if (UI.IsPanelVisible<Panel_ShopSystem>())
            {
                Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
                panel.OnRefresh();
            }

            StartCoroutine(DoBuySuccess(msg));
        }
        else if (msg.result == PKS_CC_CARD_BUY.RESULT.FAILED_NOTENOUGH_GOLD)
        {
            if (Panel_ShopSystem.curShop.ID == 1 || Panel_ShopSystem.curShop.ID == 15)
            {
                if (myGoods.CurrentCurrenciesType == (int)CurrenciesType.Diamond)
                {
                    UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
                }
                else
                {
                    // The currency type is used as an ID in the "Card" table to name the missing
                    // item; with no row, nothing is shown.
                    DataProperty.Data d = DataListManager.inst.GetData("Card", myGoods.CurrentCurrenciesType);
                    if (d != null)
                    {
                        UI.FloatingBox(string.Format(TEXT.MESSAGE("CombineNoCnt"), d.GetString("ItemName")), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                    }
                }
            }
            else if (Panel_ShopSystem.curShop.ID == 10)
            {
                // The exchange request is kept in ask2 so MessageBoxCallback can confirm it;
                // args[0] fills the title, args[1] and args[2] the panel amounts.
                ask2 = Exchanger.Exchange(CurrenciesType.FashionCoin);
                string infoTitle = TEXT.LABEL("buy") + TEXT.LABEL("FashionCoin") + string.Format(TEXT.LABEL("ShopBuyCnt"), ask2.args[0]);
                string infoText = TEXT.LABEL("ShopConvert") + TEXT.LABEL("FashionCoin");
                int onceBuy = (int)ask2.args[1];
                int real = (int)ask2.args[2];
                Panel_BuyCoin panelBuyCoin = UI.GetPanel<Panel_BuyCoin>();
                panelBuyCoin.OpenBoxInfo(infoTitle, infoText, "diamond", "fashion", onceBuy, real, true, MessageBoxCallback);
                // Two above the owner's depth so the coin panel draws over the shop.
                panelBuyCoin.SetDepth(parentPanel.GetComponent<UIPanel>().depth + 2);
            }
            else
            {
                Panel_GetMaterialNew panelGetMaterialNew = UI.GetPanel<Panel_GetMaterialNew>();
                if (Panel_ShopSystem.curShop.ID == 16 || Panel_ShopSystem.curShop.ID == 17)
                {
                    // Shops 16 and 17 return to the lover shop from the material panel; the others
                    // return to the shop system.
                    panelGetMaterialNew.prevPanel = UI.GetPanel<Panel_LoverShop>();
                }
                else
                {
                    panelGetMaterialNew.prevPanel = UI.GetPanel<Panel_ShopSystem>();
                }
                panelGetMaterialNew.Init(Panel_ShopSystem.curShop.CoinDropInfo);
                panelGetMaterialNew.SetVisible(true);
                OnCloseBtnClick(null);
            }
        }
        else if (msg.result == PKS_CC_CARD_BUY.RESULT.FAILED_NOTFOUND_CARD)
        {
            UI.MessageBox(TEXT.LABEL("GoodsNotExist"));
        }
        else if (msg.result == PKS_CC_CARD_BUY.RESULT.FAILED_BUY_FULL)
        {
            UI.FloatingBox(TEXT.MESSAGE("CardBuyFull"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            // These failures hide only this object and leave the parent as it is; the count reset
            // happens on the next Open.
            gameObject.SetActive(false);
        }
        else if (msg.result == PKS_CC_CARD_BUY.RESULT.FAILED_TIME_OUT)
        {
            UI.FloatingBox(TEXT.MESSAGE("ItemBuyTimeOut"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Exchange request from the shop 10 gold shortfall; valid only after that branch has run.
    /// </summary>
    Ask<PKS_ZC_EXCHANGERESULTLIST> ask2;

    void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            // If the exchange cannot go through, a pay prompt is shown instead of sending it.
            if (ask2.CanBeTrue)
            {
                ask2.callback(isYes, OnBuyFashionSuccess);
            }
            else
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }

    void OnBuyFashionSuccess(PKS_ZC_EXCHANGERESULTLIST msg)
    {
        // The success box is shown only when the exchange returned at least one value.
        if (msg.values.Count > 0)
        {
            UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
        }
    }

    IEnumerator DoBuySuccess(PKS_CC_CARD_BUY msg)
    {
        if (isPackFull)
        {
            isPackFull = false;
            // When the package was full at buy time, the box waits one frame.
            yield return new WaitForEndOfFrame();
        }
        // Depth three above the owner keeps the success box over the shop and any coin panel
        // opened at owner depth + 2.
        UI.TradeCompleteBox(TRADE_TYPE.BuySuccess,
            parentPanel.GetComponent<UIPanel>().depth + 3,
            COLOR.LightGreenColor,
            "img_01",
            SOUND_PATH.BuySuccess);
        mLabels["BuyCnt"].text = "1";
        mLabels["Cost"].text = string.Empty;
        curBuyCnt = 1;
        parentPanel.Close();
    }
}
