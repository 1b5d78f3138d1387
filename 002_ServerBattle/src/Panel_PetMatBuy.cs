/*
 * Lets the player buy the shortfall of a goods item. Open sets the limit to the needed count minus
 * the amount already held, then shows the item's name, icon, description and price. The add,
 * reduce and max buttons keep the count in the MyBox confirm box between 1 and that limit, and
 * UpdateBuyNum refreshes the count and total-cost labels. Confirming passes the count to the
 * goods' Buy call, and OnBuySuccess reacts to the result. Init must run before Open, because it
 * caches the labels, sprites and button handlers.
 */
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using Share;
using UnityEngine;

public class Panel_PetMatBuy : MonoBehaviour
{
    private Panel_PetTreeChildren parentPanel;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private IGoods myGoods;  
    private Transform myBox;
    private int buyLimit;
    private int buyCnt = 1;

    public void Init(Panel_PetTreeChildren parentPanel)
    {
        this.parentPanel = parentPanel;
        // The object is active only for the element lookup below and is hidden again right after,
        // so the panel starts closed until Open.
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        gameObject.SetActive(false);

        myBox = transform.Find("MyBox");
        myBox.gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyBtnClick;
        UIEventListener.Get(mSprites["BoxAdd"].gameObject).onClick = OnAddBtnClick;
        UIEventListener.Get(mSprites["BoxReduce"].gameObject).onClick = OnReduceBtnClick;
        UIEventListener.Get(mSprites["Max"].gameObject).onClick = OnBuyMaxBtnClick; 
        UIEventListener.Get(mSprites["ConfirmBuy"].gameObject).onClick = OnConfirmBuyBtnClick;
        UIEventListener.Get(mSprites["BackgroundDark"].gameObject).onClick = OnCloseBoxClick;
    }

    private void OnCloseBoxClick(GameObject go)
    {
        myBox.gameObject.SetActive(false);
    } 

    private void OnAddBtnClick(GameObject go)
    {
        buyCnt++;
        // Clamping keeps the count within 1..buyLimit. With a limit of 5 and a count of 5, another
        // click leaves the count at 5.
        buyCnt = Mathf.Clamp(buyCnt, 1, buyLimit);
        UpdateBuyNum();
    }

    private void OnReduceBtnClick(GameObject go)
    {
        buyCnt--;
       buyCnt = Mathf.Clamp(buyCnt, 1, buyLimit);
        UpdateBuyNum();
    }

    private void OnBuyMaxBtnClick(GameObject go)
    {
        buyCnt = buyLimit;
        UpdateBuyNum();
    }

    public void Open(IGoods myGoods, int needCount)
    {
        this.myGoods = myGoods;
        // Example: needing 10 while holding 3 gives a limit of 7.
        buyLimit = needCount - myGoods.HaveNum;
        // buyCnt carries over from the last opening unless a purchase succeeded, so it is clamped
        // to the new limit. A count of 6 with a new limit of 4 becomes 4.
        buyCnt = Mathf.Clamp(buyCnt, 1, buyLimit);

        gameObject.SetActive(true);

        mLabels["Name"].text = myGoods.Name;
        string haveNum = string.Format(TEXT.LABEL("HaveGoodsNum"), myGoods.HaveNum);
        mLabels["Text"].text = haveNum;
        UI.UpdateItemIconSprite(mSprites["Icon"], myGoods.AtlasName, myGoods.IconName);
        mLabels["Detail"].text = myGoods.Describe;

        mLabels["BuyOne"].text = TEXT.LABEL("ShopBuyOne");

        string haveone = "";
        mLabels["Cost"].text = myGoods.Price.ToString();
        mLabels["Buy"].text = TEXT.LABEL("buy");

        Share.CardInfo p = (Share.CardInfo)myGoods;

        mLabels["BoxTitle"].text = myGoods.Name;
        // UpdateBuyNum below overwrites this label with the total price.
        mLabels["CoinValue"].text = TEXT.LABEL("HatchMatPrice") + myGoods.Price.ToString();
        mLabels["ConfirmBuy"].text = TEXT.LABEL("ConfirmBuy");

        UpdateBuyNum();

        transform.localPosition = Vector3.forward * -400;
        // Removing the handler before adding it keeps a single subscription when Open is called
        // repeatedly.
        PLAYER.RefreshCurrenciesTask -= OnRefresh;
        PLAYER.RefreshCurrenciesTask += OnRefresh;
    }

    private void UpdateBuyNum()
    {
        mLabels["BuyCntVal"].text = buyCnt + "/" + buyLimit;
        // The total cost is the unit price times the count; a price of 20 with a count of 3 shows
        // 60.
        mLabels["CoinValue"].text = (myGoods.Price * buyCnt).ToString();
    }

    private void OnBuyBtnClick(GameObject go)
    {
        myBox.gameObject.SetActive(true);
    }

    private void OnConfirmBuyBtnClick(GameObject go)
    {
        myGoods.Buy(buyCnt, OnBuySuccess);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        PLAYER.RefreshCurrenciesTask -= OnRefresh;
        gameObject.SetActive(false);
        // Closing asks the parent to refresh its hatch view, as a successful purchase also does.
        parentPanel.UpdateHatchPanel();
    }


    private void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            UI.FloatingBox(TEXT.LABEL("Function_Closed"), parentPanel.GetComponent<UIPanel>().depth + 3, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    private void OnRefresh()
    {
    }

    /// <summary>
    /// Only success closes both the panel and the confirm box and resets the count to 1. The
    /// not-enough-gold and card-not-found results leave the panel open behind a message box.
    /// </summary>
    private void OnBuySuccess(PKS_CC_CARD_BUY msg)
    {
        if (msg.result == PKS_CC_CARD_BUY.RESULT.SUCCESS)
        {
            UI.TradeCompleteBox(TRADE_TYPE.BuySuccess,
                parentPanel.GetComponent<UIPanel>().depth + 3, 
                COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            parentPanel.UpdateHatchPanel();
            myBox.gameObject.SetActive(false);
            gameObject.SetActive(false);
            buyCnt = 1;
        }
        else if (msg.result == PKS_CC_CARD_BUY.RESULT.FAILED_NOTENOUGH_GOLD)
        {
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback, SOUND_PATH.BuyFaild);
        }
        else if (msg.result == PKS_CC_CARD_BUY.RESULT.FAILED_NOTFOUND_CARD)
        {
            UI.MessageBox(TEXT.LABEL("GoodsNotExist"), null);
        }

    }
}
