/*
 * Drives the shop screen: Init binds the static current shop from PLAYER.Shoplist, fills the
 * currency and refresh labels, asks the shop to open and rebuilds the goods grid in OnRefresh once
 * the shop calls back. Bottom-row buttons and tab toggles both lead to Init with a shop id, after
 * level and family checks decide whether the shop may open. SwitchShopBtns and OnShopBtnClick
 * choose which toggles of togAry show for shops 3, 10, 13, 1 and 15. Currency changes reach
 * OnRefreshPrice through PLAYER.RefreshCurrenciesTask, which Init subscribes and OnClose
 * unsubscribes. Manual refreshes go through a diamond confirmation box.
 */
using System;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;
using System.Security.Cryptography;

/// <summary>
/// 商店系统
/// </summary>
public class Panel_ShopSystem : IPanel
{
    /// <summary>
    /// Shop id that can only open while the player is in a family; it also selects toggles 7 and 8
    /// and falls in the two-row grid layout of OnRefresh.
    /// </summary>
    private const int FamilyShop = 13;

    private UITexture curSalesclerk;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid curGrid;
    private Transform btmGrid;
    private Transform tabGroup;
    /// <summary>
    /// Static, so the selected id and shop are shared by all instances and readable through
    /// curShop; OnShopBtnClick compares against curShopID to ignore a click on the shop already
    /// shown.
    /// </summary>
    private static int curShopID;
    public static IShop curShop;
    /// <summary>
    /// Toggles under TabGroup in hierarchy order; indices up to 10 are used, so the group must hold
    /// at least 11: 0–3 belong to shop 3, 4–6 to shop 10, 7–8 to the family shop, 9–10 to shops 1
    /// and 15.
    /// </summary>
    private UIToggle[] togAry;
    /// <summary>
    /// Pending manual-refresh request from curShop.Refresh(); args[0] is compared with the player's
    /// diamonds and MsgBoxCallBack completes it.
    /// </summary>
    private Ask ask1;
    /// <summary>
    /// Pending exchange request, completed by MessageBoxCallback, which hands the result list to
    /// OnBuySuccess.
    /// </summary>
    private Ask<PKS_ZC_EXCHANGERESULTLIST> ask2;
    /// <summary>
    /// Set to the id of the last clicked bottom button.
    /// </summary>
    private int shopName = 1;       //点击按钮判断是哪个商店 

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="shopID"></param>
    public void Init(int shopID)
    {       
        // Runs before curShopID changes, so SwitchShopBtns learns the new id only from its
        // argument.
        SwitchShopBtns(shopID.ToString());
        UI.GetPanel<Panel_Resources>().SetVisible(true,false,false);  
        curShopID = shopID;
        curShop = PLAYER.Shoplist[shopID];

        //刷新方式
        if (curShop.RefreshType == 0)
        {
            // Refresh types 0 and 1 have no timed refresh: both timer labels are blanked and the
            // manual refresh button hidden, leaving only the currency icon and count.
            mLabels["RefreshTime"].text = string.Empty;
            mLabels["RefreshTimeValue"].text = string.Empty;
            mSprites["Refresh"].gameObject.SetActive(false);
            mSprites["CoinBg"].gameObject.SetActive(true);
            mSprites["Coin"].spriteName = curShop.CurrentCurrenciesType.ToString();
            mLabels["Coin"].text = UI.CoinFormat(curShop.CurrentCoinCount);
        }
        else if (curShop.RefreshType == 1)
        {
            mLabels["RefreshTime"].text = string.Empty;
            mLabels["RefreshTimeValue"].text = string.Empty;
            mSprites["Refresh"].gameObject.SetActive(false);
            mSprites["CoinBg"].gameObject.SetActive(true);
            mSprites["Coin"].spriteName = curShop.CurrentCurrenciesType.ToString();
            mLabels["Coin"].text = UI.CoinFormat(curShop.CurrentCoinCount);
        }
        else if (curShop.RefreshType == 2)
        {
            // Type 2 refreshes on a schedule, so the manual refresh button and the next refresh
            // time are shown.
            mSprites["Refresh"].gameObject.SetActive(true);          
            mSprites["CoinBg"].gameObject.SetActive(true);
            mSprites["Coin"].spriteName = curShop.CurrentCurrenciesType.ToString();
            mLabels["Coin"].text = UI.CoinFormat(curShop.CurrentCoinCount);
            mLabels["RefreshTime"].text = TEXT.LABEL("RefreshTime");
            mLabels["RefreshTimeValue"].text = curShop.NextRefreshTime;
        }

        // Old rows go now; new rows appear only when curShop.Open calls back OnRefresh.
        ClearGrid();
        // Shop 15 reuses shop 1's title sprite; other shops build the name from their id, e.g. id
        // 7 gives "shop7Title".
        if (curShopID == 15)
            mSprites["Title"].spriteName = "shop1" + "Title";
        else
            mSprites["Title"].spriteName = "shop" + curShopID + "Title";
        curSalesclerk.material = (Material)Singleton<ResManager>.inst.ResLoad(curShop.Salesclerk.Icon, typeof(Material));
        // Blocks the UI until OnRefresh calls UI.ReleaseWait.
        UI.Wait(true);
        curShop.Open(OnRefresh);
        // Removing before adding keeps a single subscription when Init runs repeatedly, as on each
        // tab switch.
        PLAYER.RefreshCurrenciesTask -= OnRefreshPrice;
        PLAYER.RefreshCurrenciesTask += OnRefreshPrice;
    }

    /// <summary>
    /// 点击商店按钮
    /// </summary>
    /// <param name="go"></param>
    public void OnShopBtnClick(GameObject go)
    {
        // Bottom buttons are named by shop id, so the name parses directly; a non-numeric name
        // would throw here.
        string key = go.name;
        int shopId = int.Parse(key);
        shopName = shopId;
        // A locked shop shows the required level from the "Limit" row keyed by the shop's open id,
        // and nothing else changes.
        if (! Verification.Verify(PLAYER.GetOpenID(shopId), PLAYER.CurrentActor))
        {
            Data data = DataListManager.inst.GetData("Limit", PLAYER.GetOpenID(shopId));
            UI.FloatingBox(string.Format(TEXT.MESSAGE("MonsterCardSlotLevelLimit"), data.GetInt("level")), 100, new Color(), 400,
                "UI", "Sound/system/button_click_2");
            return;
        }
        if (shopId == FamilyShop)
        {
            // -1 means the player has no family, so the family shop refuses to open.
            if (FamilyManager.Inst.RealTimeFamilyId == -1)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"), 100, new Color(), 400, "UI",
                    "Sound/system/button_click_2");
                return;
            }
            if (!Verification.Verify(PLAYER.GetOpenID(shopId), PLAYER.CurrentActor))
            {
                Data data = DataListManager.inst.GetData("Limit", PLAYER.GetOpenID(shopId));
                UI.FloatingBox(string.Format(TEXT.MESSAGE("MonsterCardSlotLevelLimit"), data.GetInt("level")), 100, new Color(), 400,
                    "UI", "Sound/system/button_click_2");
                return;
            }
        }



        // A click on the shop already shown does nothing.
        if (curShopID != shopId)
        {
            foreach (var tog in togAry)
            {
                // optionCanBeNone is raised briefly so a grouped toggle can be switched off with
                // no other on, then restored.
                tog.optionCanBeNone = true;
                tog.value = false;
                tog.optionCanBeNone = false;
            }

            //魔法商店按钮组显示
            if (shopId == 3)
            {
                // Shops 3, 10 and 13 show the tab group and switch their first tab on instead of
                // calling Init; only the last else branch calls Init directly.
                tabGroup.gameObject.SetActive(true);
                tabGroup.localPosition = new Vector2(524f, 170f);
                togAry[0].value = true; 
                // Tab i of shop 3 stands for shop 3 + i, so tabs 0–3 cover shops 3 to 6, and each
                // shows only if that shop's open condition passes.
                for (int i = 0; i < 4; i++)
                {
                    if (!Verification.Verify(PLAYER.GetOpenID(shopId + i), PLAYER.CurrentActor))
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        togAry[i].gameObject.SetActive(true);
                    }
                }
                // Tabs 4–8 belong to other shops and are hidden.
                for (int i = 4; i < 9; i++)
                {
                    togAry[i].gameObject.SetActive(false);
                }
            }
            //精灵商店按钮显示
            else if (shopId == 10)
            {
                tabGroup.gameObject.SetActive(true);
                tabGroup.localPosition = new Vector2(524f, 400f);
                togAry[4].value = true; 
                for (int i = 0; i < 4; i++)
                {
                    togAry[i].gameObject.SetActive(false);                        
                }
                for (int i = 4; i < 7; i++)
                {
                    togAry[i].gameObject.SetActive(true);                        
                }
                for (int i = 7; i < 9; i++)
                {
                    togAry[i].gameObject.SetActive(false);
                }
            }
            //宗族商店
            else if (shopId == FamilyShop)
            {         
                tabGroup.gameObject.SetActive(true);
                tabGroup.localPosition = new Vector2(524f, 666f);
                for (int i = 0; i < 7; i++)
                {
                    togAry[i].gameObject.SetActive(false);
                }
                for (int i = 7; i < 9; i++)
                {
                    togAry[i].gameObject.SetActive(true);
                }
                togAry[7].value = true;                
            }
            else
            {
                // Shops without tabs hide the group, and toggles are also deactivated when this
                // shop's open condition fails.
                foreach (var tog in togAry)
                {
                    tog.optionCanBeNone = true;
                    tog.value = false;
                    tog.optionCanBeNone = false;
                    if (!Verification.Verify(PLAYER.GetOpenID(shopId), PLAYER.CurrentActor))
                    {
                        tog.gameObject.SetActive(false);
                    }                    
                }
                tabGroup.gameObject.SetActive(false);
                Init(shopId);
            }         
        }
    }

    /// <summary>
    /// 子按钮状态改变
    /// </summary>
    public void OnTogValueChanged()
    {
        // Only the toggle switched on opens its shop; its Tog1 label is hidden while on and shown
        // again when off.
        if(UIToggle.current.value)
        {
            UIToggle.current.transform.Find("Tog1").GetComponent<UILabel>().enabled = false;
            // The shop id is the toggle name from character 13 on, e.g. a 13-character prefix
            // followed by "5" leads to Init(5).
            int id = int.Parse(UIToggle.current.name.Substring(13, UIToggle.current.name.Length - 13));
            Init(id);
        }
        else
        {
            UIToggle.current.transform.Find("Tog1").GetComponent<UILabel>().enabled = true;
        }
    }

    /// <summary>
    /// 按钮切换
    /// </summary>
    /// <param name="curBtn"></param>
    private void SwitchShopBtns(string curBtn)
    {
        int id = curBtn.ToInt();
        // The button named curBtn is scaled to 1.15 and lifted to y 15; other buttons are reset to
        // scale 1 and y 0, except in the case below.
        foreach (Transform btn in btmGrid)
        {
            if (btn.name == curBtn)
            {
                if (id == 3)
                {
                    tabGroup.gameObject.SetActive(true);
                    tabGroup.localPosition = new Vector2(524f, 170f);
                    togAry[0].value = true;
                    for (int i = 0; i < 4; i++)
                    {
                        // As in OnShopBtnClick, tab i maps to shop id + i and shows only when that
                        // shop is open to the current actor.
                        if (!Verification.Verify(PLAYER.GetOpenID(id + i), PLAYER.CurrentActor))
                        {
                            togAry[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            togAry[i].gameObject.SetActive(true);
                        }
                    }
                    for (int i = 4; i < 7; i++)
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                    // Tabs 9 and 10 belong to shops 1 and 15 and are hidden here.
                    for (int i = 9; i < 11; i++)
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                }
                else if (id == 10)
                {
                    tabGroup.gameObject.SetActive(true);
                    tabGroup.localPosition = new Vector2(524f, 446f);
                    togAry[4].value = true;
                    for (int i = 0; i < 4; i++)
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                    for (int i = 4; i < 7; i++)
                    {                        
                        togAry[i].gameObject.SetActive(true);
                        
                    }
                    for (int i = 9; i < 11; i++)
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                }
                else if (id == FamilyShop)
                {
                    tabGroup.gameObject.SetActive(true);
                    tabGroup.localPosition = new Vector2(524f, 660f);
                    togAry[7].value = true;
                    for (int i = 0; i < 7; i++)
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                    for (int i = 7; i < 9; i++)
                    {
                        togAry[i].gameObject.SetActive(true);                        
                    }
                    for (int i = 9; i < 11; i++)
                    {
                        togAry[i].gameObject.SetActive(false);
                    }
                }
                else if(id == 1 || id == 15)
                {
                    // Shops 1 and 15 show tabs 9 and 10 only when open condition 121 passes for
                    // the current actor; otherwise the tab group is left as it was.
                    bool intent = Verification.Verify(121, PLAYER.CurrentActor);
                    if (intent)
                    {
                        tabGroup.gameObject.SetActive(true);
                        tabGroup.localPosition = new Vector2(524f,798f);
                        togAry[9].value = true;
                        for (int i = 0; i < 9; i++)
                         {
                            togAry[i].gameObject.SetActive(false);
                         }
                        for (int i = 9; i < 11; i++)
                         {

                            togAry[i].gameObject.SetActive(true);
                         }
                    }
                   
                }
                else
                {
                    foreach (var tog in togAry)
                    {
                        tog.optionCanBeNone = true;
                        tog.value = false;
                        tog.optionCanBeNone = false;
                        if (!Verification.Verify(PLAYER.GetOpenID(id), PLAYER.CurrentActor))
                            tog.gameObject.SetActive(false);
                    }
                    tabGroup.gameObject.SetActive(false);
                }
                // The selected button plays a click sound and is enlarged and lifted above the
                // row.
                SOUND.PlaySound(SOUND_PATH.BtnClick6);
                btn.localScale = new Vector3(1.15f, 1.15f, 1.15f);
                Vector3 pos1 = btn.localPosition;
                pos1.y = 15f;
                btn.localPosition = pos1;
            }
            else
            {
                // For ids 4, 5, 6, 11, 12, 14 and 15 the method returns at the first button whose
                // name differs, so the rest of the row keeps its previous scale and position.
                if (id == 4 || id == 5 || id == 6 || id == 11 ||
                    id == 12 || id == 14 || id == 15)
                    return;
                btn.localScale = Vector3.one;
                Vector3 pos2 = btn.localPosition;
                pos2.y = 0f;
                btn.localPosition = pos2;
            }
        }
    }

    /// <summary>
    /// Invalidation only refreshes the coin count and the row prices.
    /// </summary>
    protected override void OnInvalidate()
    {
        OnRefreshPrice();
    }

    /// <summary>
    /// 刷新金钱数量
    /// </summary>
    public void OnRefreshPrice()
    {
        // curShop stays null until the first Init, so currency events before then are ignored.
        if (curShop == null)
            return;
        mLabels["Coin"].text = UI.CoinFormat(curShop.CurrentCoinCount);
        // Shop 15's grid holds ListItem_Shop15 rows, so the per-row ListItem_Shop revalidation is
        // skipped for it.
        if (curShop.ID != 15)
        {
            foreach (Transform child in curGrid.transform)
            {
                ListItem_Shop item = child.GetComponent<ListItem_Shop>();
                item.Onvalidate();
            }
        }
    }

    /// <summary>
    /// 显示物品详细
    /// </summary>
    /// <param name="goods"></param>
    public void ShowGoodsDetail(IGoods goods)
    {
        // The detail panel sits at this panel's depth + 3, above the goods scroll view at + 2 set
        // in OnSetDepth.
        Panel_ShopChildren panel = UI.GetPanel<Panel_ShopChildren>();

        panel.SetDepth((int)GetComponent<UIPanel>().depth + 3);

        // && binds before ||, so shops 10–12, 14 and 16 open a preview and every other shop the
        // detail view.
        if (curShop.ID >= 10 && curShop.ID <= 12 || curShop.ID == 14 || curShop.ID == 16)
            panel.OpenPreview(goods);
        else
            panel.OpenDetail(goods);
    }

    /// <summary>
    /// val is 0 or 1, so the clerk speaks only when it is 1, about half the time.
    /// </summary>
    private void NPCWord()
    {
        System.Random r = new System.Random(GetRandomSeed());
        int val = r.Next(0, 2);
        if (val > 0)
            StartCoroutine(DoNPCWord());
    }

    /// <summary>
    /// Labels and sprites are cached by object name, so keys such as "Coin", "Refresh", "Close",
    /// "AddCoin" and "Toast" must exist among the children; each bottom button routes to
    /// OnShopBtnClick and the tab group starts hidden.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ShopSystem>(this);
        EnableFade(0.25f, 0.25f);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        btmGrid = transform.FindChild("BtmGrid");
        tabGroup = transform.FindChild("TabGroup");
        togAry = tabGroup.GetComponentsInChildren<UIToggle>();
        curSalesclerk = transform.FindChild("NPC_Texture").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["Refresh"].gameObject).onClick = OnRefreshBtnClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["AddCoin"].gameObject).onClick = OnAddCoinBtnClick;

        curGrid = transform.FindChild("ScrollView/Grid").GetComponent<UIGrid>();

        foreach (Transform btn in btmGrid)
        {
            UIEventListener.Get(btn.gameObject).onClick = OnShopBtnClick;
        }
        tabGroup.gameObject.SetActive(false);
    }

    protected override void OnOpen()
    {
        // Fashion coin changes are registered under this object's instance id and arrive at
        // OnRefreshFashionCoin.
        PLAYER.RegisterCoinTask(CurrenciesType.FashionCoin, OnRefreshFashionCoin, gameObject.GetInstanceID());
    }

    protected override void OnSetDepth()
    {
        // The scroll view's panel is kept 2 above this panel so the goods draw over the
        // background.
        curGrid.transform.parent.GetComponent<UIPanel>().depth = (int)GetComponent<UIPanel>().depth + 2;
    }

    /// <summary>
    /// 刷新时装币数量
    /// </summary>
    /// <param name="before"></param>
    /// <param name="after"></param>
    private void OnRefreshFashionCoin(int before, int after)
    {
        // Unity's overloaded == reports a destroyed component as null, so a callback arriving
        // after destruction stops here; an inactive panel is skipped too.
        if (this == null)
        {
            return;
        }
        else if (gameObject == null || ! gameObject.activeSelf)
        {
            return;
        }
        // Runs OnRefreshPrice by name 0.1 seconds later rather than at once.
        Invoke("OnRefreshPrice", 0.1f);
    }

    /// <summary>
    /// 刷新商店
    /// </summary>
    public void OnRefresh()
    {
        // Ends the wait begun in Init; the refresh time label updates even while hidden, but the
        // grid is rebuilt only when the panel is active.
        UI.ReleaseWait();
        if (curShop.RefreshType == 2)
            mLabels["RefreshTimeValue"].text = curShop.NextRefreshTime;
        if (gameObject.activeSelf)
        {
            ClearGrid();
            int i = 0;
            if (curShop.ID == 15)
            {
                curGrid.pivot = UIWidget.Pivot.Left;
                curGrid.cellWidth = 215f;
                // Two rows of at least six slots in all: half the count per line, rounded up, e.g.
                // 7 goods give maxPerLine 4 and 3 goods give 3.
                int intenCount = (curShop.Goods.Count >= 6 ? curShop.Goods.Count : 6);
                curGrid.maxPerLine = (intenCount % 2 != 0) ? intenCount / 2 + 1 : intenCount / 2;
                curGrid.transform.localPosition = new Vector3(-380f, 0f, 0f);
            }
            else if (curShop.ID <= 6 || curShop.ID >= FamilyShop)
            {
                // Shops up to 6 and from 13 on share this two-row layout; shops 7–12 use a centred
                // grid of three per line.
                curGrid.pivot = UIWidget.Pivot.Left;
                curGrid.cellWidth = 215f;
                int count = (curShop.Goods.Count >= 6 ? curShop.Goods.Count : 6);
                curGrid.maxPerLine = (count % 2 != 0) ? count / 2 + 1 : count / 2;
                curGrid.transform.localPosition = new Vector3(-380f, 0f, 0f);
            }
            else
            {
                curGrid.pivot = UIWidget.Pivot.Center;
                curGrid.cellWidth = 215f;
                curGrid.maxPerLine = 3;
                curGrid.transform.localPosition = new Vector3(30f, 0f, 0f);
            }

            if (curShop.ID != 15)
            {
                // The shared index carries on: real goods fill the first slots and
                // null-initialized rows pad the grid to six, e.g. 4 goods leave 2 empty rows.
                for (; i < curShop.Goods.Count; i++)
                {
                    var item = UI.CreateListItem<ListItem_Shop>(curGrid.transform);
                    item.Init(curShop.Goods[i]);
                }
                for (; i < 6; i++)
                {
                    var item = UI.CreateListItem<ListItem_Shop>(curGrid.transform);
                    item.Init(null);
                }
                OnRefreshPrice();
            }
            else
            {
                // Shop 15 uses its own row type and gets no padding rows.
                for (; i < curShop.Goods.Count; i++)
                {
                    var item = UI.CreateListItem<ListItem_Shop15>(curGrid.transform);
                    item.Init(curShop.Goods[i]);
                }
                mLabels["Coin"].text = UI.CoinFormat(curShop.CurrentCoinCount);
                // With three rows or fewer the grid is moved up and further left.
                if (curGrid.transform.childCount < 4)    // 1行3个
                {
                    curGrid.transform.localPosition = new Vector3(-400f, 100f, 0f);
                }
            }
            StartCoroutine(DoGridPos());
        }
    }

    //清空页签
    private void ClearGrid()
    {
        // DestroyImmediate lowers childCount at once; a deferred Destroy would leave the count
        // unchanged and this loop would not end.
        while (curGrid.transform.childCount > 0)
        {
            DestroyImmediate(curGrid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// 刷新滚动条位置
    /// </summary>
    /// <returns></returns>
    private IEnumerator DoGridPos()
    {
        // Waiting for the end of the frame lets rows created this frame settle before the clip
        // offset, scroll position and layout are reset.
        yield return new WaitForEndOfFrame();
        curGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(-144f, 0f); 
        curGrid.transform.parent.localPosition = new Vector3(180f, -4.1f, 0f);
        curGrid.Reposition();
        // Centers on the second row when there is more than one.
        if (curGrid.transform.childCount > 1)
        {            
            curGrid.GetComponent<UICenterOnChild>().CenterOn(curGrid.transform.GetChild(1));
        }
    }

    /// <summary>
    /// 点击NPC
    /// </summary>
    /// <param name="go"></param>
    private void OnNPCClick(GameObject go)
    {
        // An opaque toast means a line is already showing, so clicks during its 2.5 seconds are
        // ignored.
        if (mSprites["Toast"].alpha == 1f)
        {
            return;
        }
        StartCoroutine(DoNPCWord());
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnCloseBtnClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnClose()
    {
        // Clears every toggle so the next opening starts with none selected.
        foreach (var tog in togAry)
        {
            tog.optionCanBeNone = true;
            tog.value = false;
            tog.optionCanBeNone = false;
        }
        // Pairs with the subscription made in Init.
        PLAYER.RefreshCurrenciesTask -= OnRefreshPrice;
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false); 
    }

    #region 刷新按钮

    /// <summary>
    /// 手动刷新
    /// </summary>
    /// <param name="go"></param>
    private void OnRefreshBtnClick(GameObject go)
    {
        // The request is taken first so its cost in args[0] is known; a shop with a VIP refresh
        // key then refuses once refreshcount reaches the VIP value, e.g. a limit of 3 blocks when
        // refreshcount is 3.
        ask1 = curShop.Refresh();
        string key = Shop.GetRefreshName(curShop.ID);
        if (!string.IsNullOrEmpty(key))
        {
            int value = PLAYER.CurrentActorInfo.VIPData.GetInt(key);
            if (((Shop)curShop).refreshcount >= value)
            {
                UI.FloatingBox(TEXT.MESSAGE("RefreshTimeNotEnough"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
                return;
            }
        }
        // Enough diamonds shows a confirm box with both request arguments; otherwise a pay prompt
        // is offered.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= (int)ask1.args[0])
        {
            string msg = string.Format(TEXT.LABEL("ShopRefreshMsg"), ask1.args[0], ask1.args[1]);
            UI.MessageBoxInfo1(msg, "MESSAGE_YES", "MESSAGE_NO", false, "UI", MsgBoxCallBack);
        }
        else
        {
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
    }

    /// <summary>
    /// 刷新商店回调
    /// </summary>
    /// <param name="isYes"></param>
    private void MsgBoxCallBack(bool isYes)
    {
        if (isYes)
        {
            // CanBeTrue is checked again after confirming; a passing request runs and calls
            // OnRefresh to rebuild the grid.
            if (ask1.CanBeTrue)
            {
                ask1.callback(isYes, OnRefresh);
            }
            else
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }

    #endregion

    /// <summary>
    /// 补充资源按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnAddCoinBtnClick(GameObject go)
    {
        // The top-up target depends on the shop: 10–12 open fashion coin purchase, 1 and 15 the
        // VIP panel, and others show where the shop's currency drops.
        if (curShop.ID >= 10 && curShop.ID <= 12)
        {
            Panel_FashionBuy fashionPanel = UI.GetPanel<Panel_FashionBuy>();
            fashionPanel.SetVisible(true, false, false);
            fashionPanel.transform.localPosition = new Vector3(11f, 35f, 0f);
        }
        else if (curShop.ID == 1 || curShop.ID == 15)
        {
            Panel_VIP vipPanel = UI.GetPanel<Panel_VIP>();
            vipPanel.Init(Panel_VIP.State.Normal);
            vipPanel.SetVisible(true, false, false);
        }
        else
        {
            Panel_GetMaterialNew materialPanel = UI.GetPanel<Panel_GetMaterialNew>();
            materialPanel.prevPanel = this;
            materialPanel.Init(curShop.CoinDropInfo);
            materialPanel.SetVisible(true, false, false);
        }
    }

    private void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            // A confirmed exchange runs only when the request can still succeed; otherwise the pay
            // prompt appears.
            if (ask2.CanBeTrue)
            {
                ask2.callback(isYes, OnBuySuccess);
            }
            else
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }

    private void OnBuySuccess(PKS_ZC_EXCHANGERESULTLIST msg)
    {
        // An empty result list shows no success box and leaves prices unrefreshed.
        if (msg.values.Count > 0)
        {
            UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            OnRefreshPrice();
        }
    }

   #region 商店发言
    private IEnumerator DoNPCWord()
    {
          // Each call seeds a new Random and picks one of two voice lines; shop 1 has its own pair
          // and every other shop shares the second pair.
          System.Random random = new System.Random(GetRandomSeed());
          int num = random.Next(0, 2);
          string soundStr1;
          string soundStr2;
          if (curShopID == 1)
          {
              soundStr1 = "Sound/voice_npc/ZhuBaoSR_xiao";
              soundStr2 = "Sound/voice_npc/ZhuBaoSR_tanqi";
          }
          else
          {
              soundStr1 = "Sound/voice_npc/ZhuangShiPSR_xiao";
              soundStr2 = "Sound/voice_npc/ZhuangShiPSR_qin";
          }
          if (num > 0)
              SOUND.PlaySound(soundStr1);
          else
              SOUND.PlaySound(soundStr2);
          // The clerk's open word shows for 2.5 seconds by switching the toast's alpha on and off.
          mLabels["Toast"].text = curShop.Salesclerk.OpenWord;
          mSprites["Toast"].alpha = 1f;
          yield return new WaitForSeconds(2.5f);
          mSprites["Toast"].alpha = 0f;
    }

    private static int GetRandomSeed()
    {
        // Four cryptographic random bytes become one Int32 seed, so Random instances made in quick
        // succession still get different seeds.
        byte[] bytes = new byte[4];
        RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
        rng.GetBytes(bytes);
        return BitConverter.ToInt32(bytes, 0);
    }
    #endregion
}
