/*
 * Runs the hunter trading screen. The player spends gold to trade for a monster card with the
 * currently selected hunter, buys extra trade counts with diamonds, and can open the box screen.
 * OnOpen hooks HunterManager's hunter-change callback and the currency refresh. ChangeHunter then
 * highlights the current hunter and shows its speech bubble for three seconds. A card purchase
 * disables the action buttons until the server replies. On success the card shows for two seconds,
 * then DeleteCard removes it, asks for the next hunter and re-enables the buttons. Close, Return
 * and opening the box each remove the currency subscription.
 */
using UnityEngine;
using System.Collections;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System.Collections.Generic;
using Util;

public class Panel_Hunter : IPanel
{
    /// <summary>
    /// Filled once in OnAwake by UI.GetUIElement and read with fixed keys such as "Close" or
    /// "NPCHighlight1". A key that is not present throws KeyNotFoundException at the indexer.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    Transform grid;
    Transform getCardSlot;

    Transform desGO;

    /// <summary>
    /// One bubble position for each hunter index from 0 to 4. DoNPCWords indexes this with
    /// curHunterIdx, so an index above 4 throws IndexOutOfRangeException.
    /// </summary>
    Vector3[] NPCWordsPosAry = new Vector3[]
    {
        new Vector3(-17f, -86f, 0f), new Vector3(-222f, -121f, 0f), new Vector3(-157f, 210f, 0f),
        new Vector3(75f, 220f, 0f), new Vector3(265f, -2f, 0f)
    };

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Hunter>(this);
        grid = transform.Find("grid");
        getCardSlot = transform.Find("GetCardSlot");

        desGO = transform.Find("Description");
        // The Description subtree is switched on only around the two GetUIElement calls and off
        // again right after. The panel therefore starts with the help box hidden, and OpenDes can
        // still reach DesTitle and DesText through mLabels.
        desGO.gameObject.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        desGO.gameObject.SetActive(false);

        // Must run after the dictionaries are filled, because InitLabels and UpdateCoin index
        // mLabels.
        InitLabels();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Return"].gameObject).onClick = OnClickReturn;
        UIEventListener.Get(mSprites["Buy"].gameObject).onClick = OnBuyCardClick;
        UIEventListener.Get(mSprites["AddCnt"].gameObject).onClick = OnAddCntClick;
        UIEventListener.Get(mSprites["Add1"].gameObject).onClick = OnAddGoldClick;
        UIEventListener.Get(mSprites["Invitate"].gameObject).onClick = OnInviteClick;
        UIEventListener.Get(mSprites["Box"].gameObject).onClick = OnBoxClick;
        UIEventListener.Get(mSprites["DesMask"].gameObject).onClick = OnDesMaskClick;
        UIEventListener.Get(mSprites["Help"].gameObject).onClick = OnHelpClick;
    }

    /// <summary>
    /// Refreshes the coin labels, the trade-count label and the Invitate/Box button visibility. It
    /// does not redo the hunter highlight; ChangeHunter handles that.
    /// </summary>
    protected override void OnInvalidate()
    {
        UpdateCoin();
        UpdateTradeCnt();
        UpdateVerify();
    }

    void OnHunterChanged()
    {
        ChangeHunter();
    }

    protected override void OnOpen()
    {
        // Plain assignment replaces any handler already stored on the manager. The currency hook
        // uses += and is paired with -= in OnClickClose, OnClickReturn and OnBoxOpen.
        Singleton<HunterManager>.inst.onHunterChanged = OnHunterChanged;
        PLAYER.RefreshCurrenciesTask += UpdateCoin;

        ChangeHunter();
        UpdateVerify();
    }

    /// <summary>
    /// Walks the grid children by index and compares each one with curHunterIdx. Highlight sprite
    /// names are 1-based. For example, with curHunterIdx 2 the third child's texture turns white
    /// and "NPCHighlight3" is enabled, while every other child turns black with its highlight off.
    /// The speech coroutine starts only for the matching child, so an index with no child shows no
    /// bubble.
    /// </summary>
    void ChangeHunter()
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform t = grid.GetChild(i);
            UITexture uiTex = t.GetComponentInChildren<UITexture>();

            if (i == Singleton<HunterManager>.inst.curHunterIdx)
            {
                mSprites["NPCHighlight" + (i + 1)].enabled = true;
                uiTex.color = Color.white;

                StartCoroutine(DoNPCWords());
            }
            else
            {
                mSprites["NPCHighlight" + (i + 1)].enabled = false;
                uiTex.color = Color.black;
            }
        }

        UpdateTradeCnt();
        mLabels["CardPrice"].text = Singleton<HunterManager>.inst.curCardPrice.ToString();
    }

    IEnumerator DoNPCWords()
    {
        // TavernDealExchangeRate rows are read with 1-based ids, so hunter index 0 reads row 1.
        // The "Words" string from that row fills the bubble.
        Data data = DataListManager.inst.GetData("TavernDealExchangeRate", Singleton<HunterManager>.inst.curHunterIdx + 1);

        mSprites["NPCWords"].alpha = 1f;
        mSprites["NPCWords"].transform.localPosition = NPCWordsPosAry[Singleton<HunterManager>.inst.curHunterIdx];
        mLabels["NPCWords"].text = data.GetString("Words");

        // Each run hides the bubble when its own three seconds end. If an earlier run is still
        // waiting when a new hunter is shown, it sets alpha to 0 on its own schedule.
        yield return new WaitForSeconds(3f);

        mSprites["NPCWords"].alpha = 0f;
    }

    void UpdateTradeCnt()
    {
        string str = string.Format(TEXT.MESSAGE("HunterTradeRestCnt"), Singleton<HunterManager>.inst.restTradeCnt);
        mLabels["TradeCnt"].text = str;
    }

    void UpdateVerify()
    {
        // The check result decides whether the Invitate button object is active at all. The Box
        // button on the next lines works the same way with check 53.
        bool result = Verification.Verify(52, PLAYER.CurrentActor, null); //초대하기
        mSprites["Invitate"].gameObject.SetActive(result);

        result = Verification.Verify(53, PLAYER.CurrentActor, null); //상자시스템
        mSprites["Box"].gameObject.SetActive(result);
    }

    void InitLabels()
    {
        mLabels["Buy"].text = TEXT.LABEL("HunterBuyCard");
        mLabels["Invite"].text = TEXT.LABEL("HunterInvite");
        mLabels["InvitePrice"].text = Singleton<HunterManager>.inst.InvitePrice.ToString();

        UpdateCoin();
    }

    /// <summary>
    /// Turns the click colliders of the action buttons on or off, so NGUI delivers no clicks while
    /// a card trade is pending. OnBuyCardClick disables them. DeleteCard re-enables them after a
    /// success, and OnBuyMonsterCard re-enables them directly on failure.
    /// </summary>
    void EnableUI(bool isEnable)
    {
        mSprites["Buy"].collider.enabled = isEnable;
        mSprites["Invitate"].collider.enabled = isEnable;
        mSprites["AddCnt"].collider.enabled = isEnable;
        mSprites["Box"].collider.enabled = isEnable;
        mSprites["Add1"].collider.enabled = isEnable;
        mSprites["Add2"].collider.enabled = isEnable;
    }

    void UpdateCoin()
    {
        // A currency missing from PLAYER.Currrencise is shown as 0 instead of being indexed.
        int gold = 0;
        int diamond = 0;
        if (PLAYER.Currrencise.ContainKey(CurrenciesType.GOLD))
        {
            gold = PLAYER.Currrencise[CurrenciesType.GOLD];
        }

        if (PLAYER.Currrencise.ContainKey(CurrenciesType.Diamond))
        {
            diamond = PLAYER.Currrencise[CurrenciesType.Diamond];
        }
        mLabels["Coin1"].text = UI.CoinFormat(gold);
        mLabels["Coin2"].text = UI.CoinFormat(diamond);
    }

    void OnAddGoldClick(GameObject go)
    {
        //골드충전
        Panel_BuyCoin buyCoin = UI.GetPanel<Panel_BuyCoin>();
        // Depth +2 places the coin shop above this panel. Init runs before SetVisible so the shop
        // is set up before it appears.
        buyCoin.SetDepth(GetComponent<UIPanel>().depth + 2);
        buyCoin.Init();
        buyCoin.SetVisible(true);
    }

    void OnAddCntClick(GameObject go)
    {
        //교환횟수 충전
        if (Singleton<HunterManager>.inst.restTradeCnt >= 5)
        {
            UI.FloatingBox(TEXT.MESSAGE("HunterTradeCntFull"), GetComponent<UIPanel>().depth + 2, new Color(), backColor:"UI");
            return;
        }

        // Purchases already made (HunterBuyFreq) are compared with the allowed total. For example,
        // 2 of 3 asks for confirmation showing the cost and "2/3", while 3 of 3 falls through to
        // the authority message box.
        if (PLAYER.Currrencise[CurrenciesType.HunterBuyFreq] < Singleton<HunterManager>.inst.TotalTradeCnt)
        {
            string msg = string.Format(TEXT.MESSAGE("HunterTradeBuyCnt"), Singleton<HunterManager>.inst.TradeCntCost, PLAYER.Currrencise[CurrenciesType.HunterBuyFreq], Singleton<HunterManager>.inst.TotalTradeCnt);
            UI.MessageBoxInfo1(msg, "MESSAGE_YES", "MESSAGE_NO", false, "UI", AddCntCallBack);
        }
        else
        {
            string msg = TEXT.LABEL("WonderLandTimeNotEnough");
            //VIP레벨 
            UI.MessageBox_YesNo(msg, "QUIT_CANCEL", "CheckAuthority", VIPBuyCallback);
        }
    }
    void VIPBuyCallback(bool isYes)
    {
        if (isYes) { }
    }


    void AddCntCallBack(bool isYes)
    {
        // Only a Yes answer sends the purchase request; OnBuyTradeCnt handles the reply.
        if (isYes)
            Singleton<HunterManager>.inst.BuyTradeCnt(OnBuyTradeCnt);
    }

    //교환횟수 추가
    void OnBuyTradeCnt(PKS_ZC_ADD_DEALNUM msg)
    {
        // A success refreshes the remaining-count label and shows a notice. A lack of diamonds
        // shows its own notice. The two max results show nothing.
        if (msg.Result == PKS_ZC_ADD_DEALNUM.RESULT.SUCCESS)
        {
            UpdateTradeCnt();
            UI.FloatingBox(TEXT.MESSAGE("BUY_RESETTIME"), GetComponent<UIPanel>().depth + 1, new Color(), backColor: "UI");
        }
        else if (msg.Result == PKS_ZC_ADD_DEALNUM.RESULT.FAIL_NO_DIAMOND)
        {
            UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), GetComponent<UIPanel>().depth + 1, new Color(), backColor: "UI");
        }
        else if (msg.Result == PKS_ZC_ADD_DEALNUM.RESULT.FAIL_NUMBER_MAX)
        {

        }
        else if (msg.Result == PKS_ZC_ADD_DEALNUM.RESULT.FAIL_REST_COUNT_MAX)
        {

        }
    }

    //몬스터 카드 구입
    void OnBuyCardClick(GameObject go)
    {
        // When the manager sets isIgnoreTradeCnt, both client checks are skipped and the trade
        // request goes straight out.
        if (!Singleton<HunterManager>.inst.isIgnoreTradeCnt)
        {
            // With no trades left the click becomes a trade-count purchase, and with too little
            // gold it opens the coin shop. In both cases no trade request is sent.
            if (Singleton<HunterManager>.inst.restTradeCnt == 0)
            {
                //교환횟수 없을 때, 교환횟수 충전
                OnAddCntClick(null);
                return;
            }

            if (PLAYER.Currrencise[CurrenciesType.GOLD] < Singleton<HunterManager>.inst.curCardPrice)
            {
                //골드 충전 (충전하러 가면 OK)
                OnAddGoldClick(null);
                return;
            }
        }

        Singleton<HunterManager>.inst.BuyMonsterCard(OnBuyMonsterCard);
        // Buttons stay disabled until OnBuyMonsterCard or DeleteCard turns them back on, which
        // blocks a second request while one is pending.
        EnableUI(false);
    }

    void OnBuyMonsterCard(PKS_ZC_CARD_DEAL msg)
    {
        if (msg.Result == PKS_ZC_CARD_DEAL.RESULT.SUCCESS)
        {
            ListItem_OgreCard card = UI.CreateListItem<ListItem_OgreCard>(getCardSlot, Vector3.zero);

            // MonsterCardControl.GetCard returning null means the player does not own this card
            // yet. A fresh MonsterCard_ItemInfo is built and a "new card" notice floats up.
            // Otherwise the Prompt sprite shows the experience message instead.
            IMonsterCard_ItemInfo monInfo = MonsterCardControl.GetCard(msg.CardId);
            Data monCardData = null;
            if (monInfo == null)
            {
                monInfo = new MonsterCard_ItemInfo(msg.CardId);
                string str = string.Format(TEXT.MESSAGE("HunterNewCard"), monInfo.Name);
                UI.FloatingBox(str, GetComponent<UIPanel>().depth + 2, new Color(), backColor: "UI");
            }
            else
            {
                monCardData = DataListManager.inst.GetData("MonsterCard", msg.CardId);
                mSprites["Prompt"].alpha = 1f;
                string str = string.Format(TEXT.MESSAGE("HunterAddCardEXP"), monInfo.Name); ;
                mLabels["Message"].text = str;
            }
            card.Init(monInfo);
            // Unity's Invoke finds the method by its name string, so renaming DeleteCard stops
            // this call without a compile error.
            Invoke("DeleteCard", 2f);
        }
        else
        {
            EnableUI(true);
            UI.FloatingBox(TEXT.MESSAGE("HunterTradeFail"), GetComponent<UIPanel>().depth + 2, new Color(), backColor: "UI");
        }
    }

    //몬스터 초대
    void OnInviteClick(GameObject go)
    {
        // The invite request is sent only when the diamond balance covers InvitePrice. Otherwise
        // the click does nothing.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= Singleton<HunterManager>.inst.InvitePrice)
        {
            Singleton<HunterManager>.inst.InvitateHunter(OnInvite);           
        }
    }

    void OnInvite(PKS_ZC_INVITE_HUNTER msg) {
        if (msg.Result == PKS_ZC_INVITE_HUNTER.RESULT.SUCCESS) {

        }
    }
    

    /// <summary>
    /// Expects the purchased card to be child 0 of getCardSlot. It removes that card and hides the
    /// prompt, then asks the manager for the next hunter, and only after that re-enables the
    /// buttons.
    /// </summary>
    void DeleteCard()
    {
        UnityEngine.Object.DestroyImmediate(getCardSlot.GetChild(0).gameObject);
        mSprites["Prompt"].alpha = 0f;

        Singleton<HunterManager>.inst.CallNextHunter();
        EnableUI(true);
    }

    void OnBoxClick(GameObject go)
    {
        // Opening the box requires check 54 to pass. Otherwise a floating notice is shown instead.
        bool result = Verification.Verify(54, PLAYER.CurrentActor, null); //vip레벨
        if (result)
        {
            //상자 열기
            Singleton<HunterManager>.inst.OpenBox(OnBoxOpen);
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("HunterVIPLevel"), GetComponent<UIPanel>().depth + 2, new Color(), backColor: "UI");
        }
    }

    void OnBoxOpen(PKS_ZC_TAVERN_BOX_INFO msg)
    {
        // This panel hides while the box panel is open, so it stops receiving currency updates.
        // Panel_HunterBox.OnClickClose calls Invalidate when it shows this panel again.
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;
        SetVisible(false);

        Panel_HunterBox box = UI.GetPanel<Panel_HunterBox>();
        // The four card ids must be stored before the box panel becomes visible, because its
        // OnOpen builds the card items from that list.
        box.Init(msg.Card1, msg.Card2, msg.Card3, msg.SpecialCard);
        box.SetVisible(true);
    }

    public void OnClickClose(GameObject go)
    {
        // Only acts while visible. It differs from OnClickReturn only in hiding
        // Panel_MonsterCardMain instead of showing it.
        if (IsVisible())
        {
            PLAYER.RefreshCurrenciesTask -= UpdateCoin;
            Singleton<HunterManager>.inst.Recover();
            UI.RecoverAll();
            UI.SetVisiblePanel<Panel_HandBook>(false);
            UI.SetVisiblePanel<Panel_MonsterCardMain>(false);
            SetVisible(false);
        }
    }

    void OnClickReturn(GameObject go)
    {
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;
        Singleton<HunterManager>.inst.Recover();
        UI.RecoverAll();
        UI.SetVisiblePanel<Panel_HandBook>(false);
        UI.SetVisiblePanel<Panel_MonsterCardMain>(true);
        SetVisible(false);
    }

    /// <summary>
    /// Shows the help box and sizes each label's BoxCollider to the label's own widget bounds. It
    /// then moves DesText so it sits directly under the title, using the title's height. For
    /// example, a title at y 200 with height 40 puts the text at y 160; only y changes, and x and z
    /// are kept.
    /// </summary>
    void OpenDes(string title, string content)
    {
        desGO.gameObject.SetActive(true);

        mLabels["DesTitle"].text = title;
        mLabels["DesText"].text = content;

        BoxCollider titleBox = mLabels["DesTitle"].gameObject.GetComponent<BoxCollider>();
        BoxCollider textBox = mLabels["DesText"].gameObject.GetComponent<BoxCollider>();

        var size = NGUIMath.CalculateRelativeWidgetBounds(mLabels["DesTitle"].transform, mLabels["DesTitle"].transform);
        titleBox.size = size.size;

        var textSize = NGUIMath.CalculateRelativeWidgetBounds(mLabels["DesText"].transform, mLabels["DesText"].transform);
        textBox.size = textSize.size;

        //위치 조절
        Vector3 pos = mLabels["DesText"].transform.localPosition;
        Vector3 titlePos = mLabels["DesTitle"].transform.localPosition;
        pos.y = titlePos.y - size.size.y;

        mLabels["DesText"].transform.localPosition = pos;
    }


    void OnHelpClick(GameObject go)
    {
        //도움말 보기
        string title = TEXT.LABEL("HunterHelpTitle");
        string content = TEXT.LABEL("HunterHelpText");

        OpenDes(title, content);
        desGO.gameObject.SetActive(true);
    }

    void OnDesMaskClick(GameObject go)
    {
        // Clicking the mask behind the help box closes it.
        desGO.gameObject.SetActive(false);
    }
}
