/*
 * Runs the panel that exchanges for gold through Exchanger and shows the results. OnAwake caches
 * labels, sprites and child objects by name and wires the buttons. Init asks Exchanger for a quote
 * into ask1, fills the price labels, and shows either the coin group or the VIP group depending on
 * how many buys remain. A buy sends ask1 with OnBuySuccess. That method fills the grid with result
 * items and animates them one at a time through DoItemMove and ItemMoveEnd, sharing curItemIdx.
 * Close clears the grid and resets that state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Panel_BuyCoin : IPanel {

    /// <summary>
    /// Slot spacing in the grid: item i settles at y = -(10 + i * 40), so item 0 sits at -10 and
    /// item 2 at -90.
    /// </summary>
    const int       itemHeight = 40;

    Dictionary<string, UILabel>     mLabels;
    Dictionary<string, UISprite>    mSprites;

    Transform       grid;
    UICenterOnChild coc;
    GameObject      coinGroup;
    GameObject      VIPGroup;
    /// <summary>
    /// Index of the next item to animate. Only Close resets it, so a second purchase before closing
    /// continues with the newly appended items.
    /// </summary>
    int             curItemIdx;
    Transform       msgBox;
    /// <summary>
    /// Set on a successful buy so that a later Init, triggered by the gold refresh, does not hide
    /// the results being shown.
    /// </summary>
    bool            isScrollViewVisible;
    bool            isCanBuy;
    Vector3         svOriginPos;
    Panel_MessageBoxInfo2 boxInfo;

    Transform       main;
    /// <summary>
    /// Current exchange quote. Init, OnBuyRepeatClick and OnBuyRepeatCancelClick replace it, and
    /// both buy buttons send whichever quote is current.
    /// </summary>
    Ask< Message.Server.Game.Protocol.ZC.PKS_ZC_EXCHANGERESULTLIST >    ask1;

    public Panel_BuyCoin() {}

    public void Init()
    {
        boxInfo.gameObject.SetActive(false);
        main.gameObject.SetActive(true);
        ask1 = Exchanger.Exchange(CurrenciesType.GOLD);
        // If Exchanger returns no quote, Init stops here and the labels keep their previous text.
        if (ask1 == null) return;
        mLabels["Msg1"].text = TEXT.LABEL("RecastGold") + string.Format(TEXT.LABEL("ShopCanBuyCnt"), ask1.args[0]);
        mLabels["Msg2"].text = TEXT.LABEL("ShopConvert") + TEXT.LABEL("Gold");
        // init scrollview
        if (!isScrollViewVisible)
        {
            mSprites["ScrollViewBg"].alpha = 0.0f;
            grid.parent.gameObject.SetActive(false);
        }

        // args[0] is the remaining buy count. For example, args[0] = 0 shows the VIP group,
        // relabels Buy as cancel and relabels BuyRepeat as check authority.
        isCanBuy = 0 < (int)ask1.args[0];
        if (isCanBuy)
        {
            mLabels["Price1"].text = ask1.args[2].ToString();
            mLabels["Price2"].text = ask1.args[3].ToString();
            mLabels["BuyRepeat"].text = TEXT.LABEL("BuyRepeat");
            mLabels["Buy"].text = TEXT.LABEL("Recast");
        }
        else
        {
            mLabels["VIPMsg1"].text = TEXT.LABEL("BuyCntUseUp");
            mLabels["VIPMsg2"].text = TEXT.LABEL("GetMoreBuyCnt");
            mLabels["BuyRepeat"].text = TEXT.LABEL("CheckAuthority");
            mLabels["Buy"].text = TEXT.LABEL("evolution_cancel");
        }

        coinGroup.SetActive(isCanBuy);
        VIPGroup.SetActive(!isCanBuy);
    }

    public void OpenBoxInfo(string message, string message1, string icon1, string icon2, int price1, int price2, bool isCanBuy, MessageCallback_YesNo callback = null)
    {
        // Hides the main content, opens the panel if it is not visible, and hands the message and
        // prices to the Panel_MessageBoxInfo2 child.
        main.gameObject.SetActive(false);
        if (!IsVisible())
            SetVisible(true, false, false);
        boxInfo.gameObject.SetActive(true);
        boxInfo.Init(message, message1, icon1, icon2, price1, price2, isCanBuy);
        boxInfo.BindCallback(callback);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_BuyCoin>(this);

        // Elements are keyed by name, so a renamed object makes the later dictionary lookups throw
        // KeyNotFoundException.
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        coinGroup = transform.Find("Main/CoinGroup").gameObject;
        VIPGroup = transform.Find("Main/VIPGroup").gameObject;
        main = transform.Find("Main");
        msgBox = main.Find("RepeatBuyRoot");
        msgBox.gameObject.SetActive(false);
        grid = main.Find("ScrollView/grid");
        svOriginPos = grid.parent.localPosition;
        coc = grid.GetComponent<UICenterOnChild>();
        boxInfo = transform.Find("Panel_MessageBoxInfo2").GetComponent<Panel_MessageBoxInfo2>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyBtnClick;
        UIEventListener.Get(mSprites["BuyRepeat"].gameObject).onClick = OnBuyRepeatClick;
        UIEventListener.Get(mSprites["No1"].gameObject).onClick = OnBuyRepeatCancelClick;
        UIEventListener.Get(mSprites["Yes1"].gameObject).onClick = OnBuyRepeatConfirmClick;
    }

    protected override void OnOpen()
    {
        // Subscribes OnRefreshGold to gold changes, keyed by this object's instance id.
        PLAYER.RegisterCoinTask(CurrenciesType.GOLD, OnRefreshGold, gameObject.GetInstanceID());        
    }

    void OnRefreshGold(int before, int after)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed.
        if (this == null)
            return;
        if (gameObject == null || !gameObject.activeSelf)
            return;
        // Invoke looks the method up by name, so renaming Init silently breaks this refresh, which
        // runs 0.1 seconds later.
        Invoke("Init", 0.1f);
    }

    protected override void OnSetDepth()
    {
        // Keeps the clipped scroll view two depth steps above this panel so it draws on top.
        grid.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
    }

    void ResetScrollView()
    {
        // reset scrollview
        grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        var pos = grid.parent.localPosition;
        // Returns the scroll view to its fixed resting height after clearing the clip offset.
        pos.y = -173.0f;
        grid.parent.localPosition = pos;
    }

    // item move
    void DoItemMove()
    {
        if (grid.childCount > 0)
        {
            // Button colliders stay off while items animate; ItemMoveEnd turns them back on after
            // the last item.
            mSprites["Buy"].transform.collider.enabled = false;
            mSprites["BuyRepeat"].transform.collider.enabled = false;
            // Requires curItemIdx < childCount; ItemMoveEnd checks this before calling again.
            var item = grid.GetChild(curItemIdx);
            var tp = TweenPosition.Begin(item.gameObject, 0.2f, -Vector3.up * (10 + curItemIdx * itemHeight));
            ++curItemIdx;
            tp.eventReceiver = gameObject;
            // The tween calls ItemMoveEnd by name on this object when it finishes.
            tp.callWhenFinished = "ItemMoveEnd";
        }
    }

    //check item move
    Transform GetTweenItem()
    {
        // Returns the first child more than 5 units from its slot, advancing curItemIdx past
        // children that are already in place.
        foreach(Transform t in grid)
        {
            Vector3 pos = - Vector3.up * (10 + curItemIdx * itemHeight);
            if (Vector3.Distance(t.localPosition, pos) > 5.0f)
            {
                return t;
            }
            ++curItemIdx;
        }
        return null;
    }

    // item move end callback
    void ItemMoveEnd() {
        // From the third finished item onward, centers on the item that just landed. With 5 items,
        // it centers on items 2, 3 and 4.
        if(curItemIdx > 2 && curItemIdx <= grid.childCount)
        { 
            Transform item = grid.GetChild(curItemIdx - 1);
            coc.CenterOn(item);
        }
        if (curItemIdx < grid.childCount)
        {
            DoItemMove();
        }else
        {
            mSprites["Buy"].transform.collider.enabled = true;
            mSprites["BuyRepeat"].transform.collider.enabled = true;
        }
    }

    protected override void OnUpdate()
    {
        if (grid.parent.gameObject.activeSelf)
        {
            if (grid.childCount > 0)
            {
                var csp = grid.parent.GetComponent<SpringPanel>();
                // While the spring is moving, the first and last items are never left centered;
                // the centering is retargeted to the second or second-to-last item.
                if (csp && csp.enabled && grid.childCount > 2)
                {
                    var first = grid.GetChild(0).gameObject;
                    var second = grid.GetChild(1).gameObject;
                    var last2 = grid.GetChild(grid.childCount - 2).gameObject;
                    var last = grid.GetChild(grid.childCount - 1).gameObject;

                    if (coc.centeredObject == first)
                    {
                        coc.CenterOn(grid.GetChild(1));
                    }
                    else if (coc.centeredObject == last)
                    {
                        coc.CenterOn(grid.GetChild(grid.childCount - 2));
                    }
                }
            }
        }
    }

    void OnCloseBtnClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Close();
    }

    void Close()
    {
        // Clears all result state so the next opening starts with an empty, hidden list.
        ClearGrid();
        curItemIdx = 0;
        ResetScrollView();
        mSprites["ScrollViewBg"].alpha = 0.0f;
        isScrollViewVisible = false;
        grid.parent.gameObject.SetActive(false);
        SetVisible(false, false, false);
    }

    void OnBuyBtnClick(GameObject go) {
        // When no buys remain, the button is labeled as cancel and only closes the panel.
        if(isCanBuy)
        {
            if (ask1.CanBeTrue)
                ask1.callback(true, OnBuySuccess);
            else
           UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO",
                              UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
        else
        {
            Close();
        }
    }

    void ClearGrid()
    {
        while(grid.childCount > 0)
        {
            // DestroyImmediate makes childCount drop on each pass; Destroy would defer removal and
            // the loop would not end.
            UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }

    void OnBuySuccess(Message.Server.Game.Protocol.ZC.PKS_ZC_EXCHANGERESULTLIST msg)
    {
        // An empty result list changes nothing.
        if(msg.values.Count > 0)
        {
            UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            isScrollViewVisible = true;
            mSprites["ScrollViewBg"].alpha = 1.0f;
            grid.parent.gameObject.SetActive(true);
            msgBox.gameObject.SetActive(false);
            foreach(var val in msg.values)
            {
                var item = UI.CreateListItem<ListItem_BuyCoin>(grid, Vector3.zero, null, null);
                // New items start far outside the view and stay unseen until their tween moves
                // them into their slot.
                item.transform.position = new Vector3(10000.0f, -2.0f, 0.0f);
                item.Init(val);
            }

            var lic = grid.GetComponentsInChildren<ListItem_BuyCoin>();
            // Dragging and centering are enabled only when there are more than three items.
            bool canDrag = grid.childCount > 3;
            foreach(var val in lic)
            {
                val.EnableDrag(canDrag);
            }
            coc.enabled = canDrag;
            DoItemMove();
        }
    }

    void MsgBoxCallback(bool isYes)
    {
        // A yes answer hides the whole panel; a no answer leaves it open.
        if(isYes)
        {
            SetVisible(false, false, false);
        }
    }

    void OnBuyRepeatClick(GameObject go)
    {
        if (isCanBuy)
        {
            msgBox.gameObject.SetActive(true);
            // Replaces ask1 with a quote for a series of 3. args[0] fills the count in the
            // message, and args[1] and args[2] fill the prices.
            ask1 = Exchanger.ExchangeSeries(3);
            mLabels["Msg11"].text = string.Format(TEXT.LABEL("RepeatBuyCoin"), ask1.args[0]);
            mLabels["Msg21"].text = TEXT.LABEL("DiamondRequire");
            mLabels["Msg22"].text = TEXT.LABEL("GetAtLeast");
            mLabels["Price3"].text = ask1.args[1].ToString();
            mLabels["Price4"].text = ask1.args[2].ToString();
        }
        else
        {
            // With no buys left, this button opens the VIP panel instead.
            var p = UI.GetPanel<Panel_VIP>();
            p.Init(Panel_VIP.State.Normal);
            p.SetVisible(true, false, false);
        }
    }

    void OnBuyRepeatConfirmClick(GameObject go)
    {
        // Sends the series quote set by OnBuyRepeatClick.
        if (ask1.CanBeTrue)
            ask1.callback(true, OnBuySuccess);
        else
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_YES", "MESSAGE_NO",
                               UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
    }

    void OnBuyRepeatCancelClick(GameObject go)
    {
        msgBox.gameObject.SetActive(false);
        // Restores the single exchange quote so that Buy uses it again; the price labels are not
        // rewritten.
        ask1 = Exchanger.Exchange(CurrenciesType.GOLD);
    }
}
