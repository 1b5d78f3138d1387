/*
 * Drives the pet ability book refinement panel. Open stores the book and its list item, and
 * OnInvalidate redraws the icon, star row, three attribute lines, lock toggles and refinement
 * costs from that book. The lock toggles set the price through UpdateXiLianCost and decide which
 * slots Recast asks the book to protect. Buttons open closed slots after a yes/no box, start one
 * or ten refinements, or slide in the material panel when coins run short. Server replies return
 * through OnOpenAttr*, OnXiLian and OnXiLian10T, which redraw the affected parts or hand the ten
 * results to the parent panel.
 */
using DataProperty;
using UnityEngine;
using System.Collections.Generic;
using Util;
using Message.Server.Game.Protocol.ZC;

public class Panel_PetAbilityBook : MonoBehaviour {

    /// <summary>
    /// Keyed by child element name, as filled by UI.GetUIElement in Init; indexing with a name that
    /// is absent throws KeyNotFoundException.
    /// </summary>
    private new Dictionary<string, UILabel> mLabels;
    private new Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Lock toggles by index: 0 for attribute 1, 1 for attribute 2, 2 for attribute 3, as used by
    /// UpdateAttr1–3 and Recast.
    /// </summary>
    public List<UIToggle> toggleList = new List<UIToggle>();
    private Panel_PetBookChildren parentPanel;
    private IAbiltyBook myBook;
    public Transform xiLianRoot;
    /// <summary>
    /// Coin price of one refinement for the current lock count; set by UpdateXiLianCost and
    /// compared with PetTree.CoinCount before recasting.
    /// </summary>
    private int cost1t;
    /// <summary>
    /// The same price for ten refinements.
    /// </summary>
    private int cost10t;

    /// <summary>
    /// List item the book was opened from; OnInvalidate asks it to redraw so the list matches the
    /// panel.
    /// </summary>
    ListItem_PetNodeBook myBookItem;
    ListItem_PetBookShelfItem myBookShelfItem;
    /// <summary>
    /// Shows the panel for a book chosen from a node list item, places it at local z -350 and
    /// redraws it through OnInvalidate.
    /// </summary>
    public void Open(IAbiltyBook myBook, ListItem_PetNodeBook myBookItem) {
        gameObject.SetActive(true);
        ClearStar();

        this.myBook = myBook;
        this.myBookItem = myBookItem;

        Vector3 newPos = Vector3.forward * -350;
        transform.localPosition = newPos;
        OnInvalidate();
    }

    /// <summary>
    /// Same as the node overload, but for a book chosen from a shelf item.
    /// </summary>
    public void Open(IAbiltyBook myBook, ListItem_PetBookShelfItem myBookShelfItem) {
        gameObject.SetActive(true);
        ClearStar();

        this.myBook = myBook;
        this.myBookShelfItem = myBookShelfItem;

        Vector3 newPos = Vector3.forward * -350;
        transform.localPosition = newPos;
        OnInvalidate();
    }

    /// <summary>
    /// Stores the parent and turns the object on while labels and sprites are collected from its
    /// children, then hides it and wires the button clicks. This must run before any Open,
    /// OnInvalidate or click handler, since they all read mLabels and mSprites.
    /// </summary>
    public void Init(Panel_PetBookChildren parentPanel) {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["GetIQ"].gameObject).onClick = OnGetIQBtnClick;
        UIEventListener.Get(mSprites["Help"].gameObject).onClick = OnHelpBtnClick;
        UIEventListener.Get(mSprites["XiLian"].gameObject).onClick = OnXiLianBtnClick;
        UIEventListener.Get(mSprites["XiLian10T"].gameObject).onClick = OnXiLian10TBtnClick;
        UIEventListener.Get(mSprites["Enable"].gameObject).onClick = OnEnableBtnClick;
        UIEventListener.Get(mSprites["EnableAll"].gameObject).onClick = OnEnableAllBtnClick;
       
        InitToggles();
    }

    /// <summary>
    /// Unchecks every lock toggle and lets it stay unchecked; runs at setup and on close, so a new
    /// book starts with nothing locked.
    /// </summary>
    void InitToggles() {
        foreach (UIToggle togIter in toggleList) {
            togIter.optionCanBeNone = true;
            togIter.value = false;
        }
    }

    public void RefreshCoin() {
        mLabels["IQ"].text = TEXT.LABEL("IQ");
        mLabels["IQValue"].text = PetTree.CoinCount.ToString();
    }

    /// <summary>
    /// Subscribes to PetTree.RefershCoin so the coin total updates while the panel exists.
    /// </summary>
    void Awake() {
        PetTree.RefershCoin += RefreshCoin;
    }

    /// <summary>
    /// Full redraw from myBook. Costs are first reset to the no-lock prices, then recomputed by
    /// UpdateXiLianCost from the toggles, which keep their current state.
    /// </summary>
    public void OnInvalidate() {
        cost1t = myBook.CostLock0;
        cost10t = myBook.CostLock0X10;

        Data row = DataListManager.inst.GetData("Card", myBook.SlotData.GetInt("BookID"));
        UI.UpdateItemIconSprite(mSprites["BookICO"], row.GetString("AtlasName"), row.GetString("icon"));

        UpdateBookICOBg();

        // Old cloned stars go first; without this, each redraw would add more stars to the row.
        ClearStar();
        int starCnt = parentPanel.GetStarCnt(myBook.Stars);

        // The template star counts as the first one. With starCnt 3 the template shows plus two
        // clones, with starCnt 1 only the template shows, and with starCnt 0 the template is
        // hidden through alpha 0.
        if(starCnt > 1) {
            mSprites["Star"].alpha = 1;
            for(int startIter = 1; startIter < starCnt; startIter ++) {
                GameObject subGo = (GameObject)Object.Instantiate(mSprites["Star"].gameObject);
                subGo.transform.parent = mSprites["Star"].transform.parent;
                subGo.transform.localScale = Vector3.one;
                subGo.transform.localPosition = Vector3.zero;
                subGo.GetComponent<UISprite>().alpha = 1;
            }
        } else {
            mSprites["Star"].alpha = starCnt == 1 ? 1 : 0;
        }

        // Lays the template and its clones out in a row after the count has changed.
        mSprites["Star"].transform.parent.GetComponent<UIGrid>().Reposition();

        RefreshCoin();


        UpdateAttr1();

        UpdateAttr2();

        UpdateAttr3();


        mLabels["TogLock1"].text = mLabels["TogLock3"].text = mLabels["TogLock2"].text = TEXT.LABEL("PetPropLock");

        mLabels["XiLian"].text = TEXT.LABEL("PetXiLian");
        mLabels["XiLian10T"].text = TEXT.LABEL("PetXiLian10T");
        mLabels["DiaCnt2"].text = myBook.PropOpenFee1.ToString();
        mLabels["DiaCnt3"].text = myBook.PropOpenFee2.ToString();

        UpdateXiLianCost();

        // This Unity object test means the item is invalidated only when one was given and it
        // still exists.
        if(myBookItem) {
            myBookItem.Invalidate();
        }
        if(myBookShelfItem) {
            myBookShelfItem.Invalidate();
        }

        // When this check on the current actor fails, the ten-times button is hidden and the
        // single button is centred at x 0; otherwise the two sit side by side, with the single one
        // at x -86.
        bool verifyVal = Verification.Verify(46, PLAYER.CurrentActor);
        if(!verifyVal) {
            mSprites["XiLian10T"].gameObject.SetActive(false);
            mSprites["XiLian"].transform.localPosition = new Vector2(0, -158);
        } else {
            mSprites["XiLian10T"].gameObject.SetActive(true);
            mSprites["XiLian"].transform.localPosition = new Vector2(-86, -158);
        }
    }

    /// <summary>
    /// Picks the icon background from the number of open attribute slots. Attribute 1 always
    /// counts, so with slot 2 open and slot 3 closed the count is 2 and the sprite is
    /// "IconBg2_big".
    /// </summary>
    void UpdateBookICOBg() {
        int count = 1;
        if(myBook.A2.CanCast) {
            count++;
        }
        if(myBook.A3.CanCast) {
            count++;
        }
        var bgSprite = mSprites["BookICOBg"];
        bgSprite.spriteName = "IconBg" + count + "_big";
    }

    /// <summary>
    /// Sets one toggle's lock state from outside, indexed as in toggleList; the cost labels are not
    /// recomputed here.
    /// </summary>
    public void LockToggleOnChange(int togIdx, bool value) {
        toggleList[togIdx].value = value;
    }

    /// <summary>
    /// Counts checked toggles, hidden ones included, and maps the count to a price: 0 uses
    /// CostLock0, 1 uses CostLock1, and 2 or more use CostLock2, with the X10 variants for ten
    /// rounds.
    /// </summary>
    public void UpdateXiLianCost() {
        int lockCount = 0;
        for(int i = 0; i < toggleList.Count; i++) {
            if(toggleList[i].value)
                lockCount++;
        }

        cost1t = lockCount == 0 ? myBook.CostLock0 : ((lockCount == 1) ? myBook.CostLock1 : myBook.CostLock2);
        cost10t = lockCount == 0 ? myBook.CostLock0X10 : ((lockCount == 1) ? myBook.CostLock1X10 : myBook.CostLock2X10);
        mLabels["IQCnt"].text = cost1t.ToString();
        mLabels["IQCnt10T"].text = cost10t.ToString();
    }

    /// <summary>
    /// True when every active toggle is checked. Hidden toggles for closed slots are ignored, so
    /// with only slot 1 open and locked this returns true; with no active toggle it also returns
    /// true.
    /// </summary>
    private bool CheckIsLockAll() {
        bool result = true;
        foreach(var iter in toggleList) {
            if(iter.gameObject.activeSelf) {
                if(!iter.value) {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Asks for confirmation, showing PropOpenFee1, before opening slot 2.
    /// </summary>
    void OnEnableBtnClick(GameObject go ) {
        string message = string.Format(TEXT.LABEL("PetPropOpenUseDiamond"), myBook.PropOpenFee1);
        UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI", OnEnableMsgBoxCallBack);
    }

    void OnEnableMsgBoxCallBack(bool isYes) {
        if(isYes) {
            myBook.OpenAbilityAttribute2(OnOpenAttr2);
        }
    }

    /// <summary>
    /// If slot 2 is already open, only slot 3 is bought; otherwise both are bought in one request.
    /// This choice matches the fee that OnEnableAllBtnClick showed.
    /// </summary>
    void OnEnableAllMsgBoxCallBack(bool isYes) {
        if(isYes) {
            if(myBook.A2.CanCast) {
                myBook.OpenAbilityAttribute3(OnOpenAttr3);
            } else {
                myBook.OpenAbilityAttribute2And3(OnOpenAttr2And3);
            }
        }
    }

    /// <summary>
    /// The text and price depend on slot 2. If it is closed, the plural label and PropOpenFee1 +
    /// PropOpenFee2 are used, e.g. 50 + 100 shows 150; if it is open, PropOpenFee2 is shown alone.
    /// </summary>
    void OnEnableAllBtnClick(GameObject go) {
        string message = !myBook.A2.CanCast ? TEXT.LABEL("PetPropsOpenUseDiamond") : TEXT.LABEL("PetPropOpenUseDiamond");
        message = string.Format(message, !myBook.A2.CanCast ? (myBook.PropOpenFee1 + myBook.PropOpenFee2).ToString() : myBook.PropOpenFee2.ToString());
        UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI", OnEnableAllMsgBoxCallBack);
    }

    /// <summary>
    /// Unlocks the toggles and removes cloned stars so the next Open starts clean, then hides this
    /// panel and the material panel.
    /// </summary>
    void OnCloseBtnClick(GameObject go) {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        InitToggles();
        ClearStar();
        gameObject.SetActive(false);
        UI.SetVisiblePanel<Panel_GetMaterial>(false);
    }

    /// <summary>
    /// Removes the last child of the star row until one remains; DestroyImmediate lowers childCount
    /// inside the loop.
    /// </summary>
    void ClearStar() {
        Transform starParent = mSprites["Star"].transform.parent;
        while(starParent.childCount > 1) {
            Transform lastChild = starParent.GetChild(starParent.childCount-1);
            if(lastChild && "Sprite_Star" != lastChild.name) {
                DestroyImmediate(lastChild.gameObject);
            }
        }
    }

    void OnGetIQBtnClick(GameObject go) {
        ShowGetMaterial();
    }

    /// <summary>
    /// Skipped while the material panel is already up or the ten-times panel is showing. Otherwise
    /// the material panel starts one depth below the parent, this panel slides left to x -158 and
    /// the material panel to x 303 over 0.2 s; when the slide ends, OnGetMatOpen raises the
    /// material panel above the parent.
    /// </summary>
    void ShowGetMaterial() {
        var matPanel = UI.GetPanel<Panel_GetMaterial>();
        if(matPanel.IsVisible() || parentPanel.XiLian10TVisible()) return;
        

        SOUND.PlaySound("Sound/system/skill_window_open");
        matPanel.Init(null, CurrenciesType.WisdomValue, 2);
        matPanel.SetVisible(true, false);
        matPanel.SetMaskEnable(false);
        matPanel.SetDepth(parentPanel.Depth - 1);

        var curPanelTw = TweenPosition.Begin(gameObject, 0.2f, new Vector3(-158, 0, -350));
        curPanelTw.AddOnFinished(OnGetMatOpen);

        // When the material panel closes, matPanel_OnClose reverses this layout.
        matPanel.OnClose += matPanel_OnClose;
        matPanel.LayoutFadePos(0.2f, new Vector3(303, 0, -400));
    }

    void OnGetMatOpen() {
        var matPanel = UI.GetPanel<Panel_GetMaterial>();
        matPanel.SetDepth(parentPanel.Depth + 1);
    }

    /// <summary>
    /// Drops the material panel below the parent again and slides this panel back to the origin at
    /// z -350.
    /// </summary>
    void matPanel_OnClose() {
        var matPanel = UI.GetPanel<Panel_GetMaterial>();
        matPanel.SetDepth(parentPanel.Depth - 1);
        var curPanelTw = TweenPosition.Begin(gameObject, 0.2f, Vector3.forward * -350);
    }
    

    /// <summary>
    /// CheckDepth lifts the parent above a visible material panel before the parent opens the
    /// description.
    /// </summary>
    void OnHelpBtnClick(GameObject go) {
        CheckDepth();
        parentPanel.OpenDescription(TEXT.LABEL("PetXiLianRuleTitle"), TEXT.LABEL("PetXiLianRuleText"));
    }

    /// <summary>
    /// Refuses when every open slot is locked. Otherwise it recasts once if the coins cover cost1t,
    /// or shows a shortage notice and opens the material panel.
    /// </summary>
    void OnXiLianBtnClick(GameObject go) {
        if (CheckIsLockAll()) {
            UI.FloatingBox(TEXT.MESSAGE("Pet_AttrAllLock"), parentPanel.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
        } else {
            if (PetTree.CoinCount >= cost1t) {
                Recast(1, OnXiLian);
            } else {
                UI.FloatingBox(TEXT.LABEL("NOT_ENOUGH_INTELLIGENCE"), parentPanel.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
                ShowGetMaterial();
            }
        }
    }

    void ExeXiLian(bool isYes) {
        if(isYes) {
            Recast(1, OnXiLian);
        }
    }

    void ExeXiLian10T(bool isYes) {
        if(isYes) {
            Recast(10, OnXiLian10T);
        }
    }

    /// <summary>
    /// When the material panel exists and is visible, the parent is set two depths above it.
    /// </summary>
    void CheckDepth() {
        if(UI.GetPanelExist<Panel_GetMaterial>()) {
            var matPanel = UI.GetPanel<Panel_GetMaterial>();
            if(matPanel.IsVisible()) {
                parentPanel.SetDepth(matPanel.GetComponent<UIPanel>().depth + 2);
            }
        }
    }


    /// <summary>
    /// Runs the same checks as the single button but against cost10t; it is public so the parent
    /// can forward clicks to it.
    /// </summary>
    public void OnXiLian10TBtnClick(GameObject go) {
        if (CheckIsLockAll()) {
            UI.FloatingBox(TEXT.MESSAGE("Pet_AttrAllLock"), parentPanel.Depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
        } else {
            if (PetTree.CoinCount >= cost10t) {
                CheckDepth();
                Recast(10, OnXiLian10T);
            } else {
                UI.FloatingBox(TEXT.LABEL("NOT_ENOUGH_INTELLIGENCE"), parentPanel.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
                ShowGetMaterial();
            }
        }
    }

    /// <summary>
    /// The lock for slot 1 is always sent. Locks for slots 2 and 3 are sent only when their open
    /// button is hidden, meaning UpdateAttr2/3 found the slot open, so a checked toggle on a closed
    /// slot never becomes a protection flag.
    /// </summary>
    void Recast(int times, NET.Callback_Request<PKS_ZC_RecastResult> callback ) {
        bool protect1 = !mSprites["Enable"].gameObject.activeSelf ? toggleList[1].value : false;
        bool protect2 = !mSprites["EnableAll"].gameObject.activeSelf ? toggleList[2].value : false;
        myBook.Recast(toggleList[0].value, protect1, protect2, times, callback);
    }

    /// <summary>
    /// Only SUCCESS changes the view: a confirmation box appears over the parent, then the icon
    /// background and attribute 2 are redrawn. All other results do nothing.
    /// </summary>
    public void OnOpenAttr2(PKS_ZC_AbilityOpenSlot2 msg) {
        switch (msg.result) {
                case PKS_ZC_AbilityOpenSlot2.RESULT.SUCCESS: {
                    UI.TradeCompleteBox(TRADE_TYPE.OpenSuccess, parentPanel.GetComponent<UIPanel>().depth + 2, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                    UpdateBookICOBg();
                    UpdateAttr2();
                } break;                    
                case PKS_ZC_AbilityOpenSlot2.RESULT.ALREADY_OPEN: {
                } break;
                case PKS_ZC_AbilityOpenSlot2.RESULT.NOT_BOOK_EXIST: {
                } break;
                case PKS_ZC_AbilityOpenSlot2.RESULT.NOT_ENOUGH_DIAMOND: {
                    
                } break;
        }
    }
    /// <summary>
    /// Same as OnOpenAttr2, but attribute 3 is redrawn.
    /// </summary>
    public void OnOpenAttr3(PKS_ZC_AbilityOpenSlot3 msg) {
        switch (msg.result) {
                case PKS_ZC_AbilityOpenSlot3.RESULT.SUCCESS: {
                    UI.TradeCompleteBox(TRADE_TYPE.OpenSuccess, parentPanel.GetComponent<UIPanel>().depth + 2, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                    UpdateBookICOBg();
                    UpdateAttr3();
                } break;                    
                case PKS_ZC_AbilityOpenSlot3.RESULT.ALREADY_OPEN: {
                } break;
                case PKS_ZC_AbilityOpenSlot3.RESULT.NOT_BOOK_EXIST: {
                } break;
                case PKS_ZC_AbilityOpenSlot3.RESULT.NOT_ENOUGH_DIAMOND: {
                    
                } break;
        }
    }
    /// <summary>
    /// The line text is the colour code, the property name, "+Count", the "[-]" colour end and the
    /// Min～Max range; Star1 shows when the value is perfect. Toggle 0 is only ever turned on here,
    /// never hidden.
    /// </summary>
    void UpdateAttr1() {
        string nameKey = DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(myBook.A1.Type));
        mLabels["Ability1"].text = myBook.A1.nColor + nameKey + "+" + myBook.A1.Count + "[-] (" + myBook.A1.Min + "～" + myBook.A1.Max + ")";
        if(myBook.A1.IsPerfect) {
            mSprites["Star1"].alpha = 1;
        } else {
            mSprites["Star1"].alpha = 0;
        }

        if(myBook.A1.CanCast) {
            toggleList[0].gameObject.SetActive(true);
            toggleList[0].optionCanBeNone = true;
        }
    }

    /// <summary>
    /// A closed slot shows the disabled text, hides its lock toggle and shows the Enable button; an
    /// open slot does the opposite, which Recast relies on.
    /// </summary>
    void UpdateAttr2() {
        string nameKey = DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(myBook.A2.Type));
        mLabels["Ability2"].text = !myBook.A2.CanCast ? TEXT.LABEL("PetPropDisabled") : ((myBook.A2.nColor) + nameKey + "+" + myBook.A2.Count + "[-] (" + myBook.A2.Min + "～" + myBook.A2.Max + ")");
        if(myBook.A2.IsPerfect) {
            mSprites["Star2"].alpha = 1;
        } else {
            mSprites["Star2"].alpha = 0;
        }

        if(myBook.A2.CanCast) {
            toggleList[1].gameObject.SetActive(true);
            toggleList[1].optionCanBeNone = true;
            mSprites["Enable"].gameObject.SetActive(false);
        } else {
            toggleList[1].gameObject.SetActive(false);
            mSprites["Enable"].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same as UpdateAttr2 but for slot 3, with EnableAll as its open button.
    /// </summary>
    void UpdateAttr3() {
        string nameKey = DataListManager.inst.QureyPropCNNameById(AbiltyBook.AbilityType2Index(myBook.A3.Type));
        mLabels["Ability3"].text = !myBook.A3.CanCast ? TEXT.LABEL("PetPropDisabled") : ((myBook.A3.nColor) + nameKey + "+" + myBook.A3.Count + "[-] (" + myBook.A3.Min + "～" + myBook.A3.Max + ")");
        if(myBook.A3.IsPerfect) {
            mSprites["Star3"].alpha = 1;
        } else {
            mSprites["Star3"].alpha = 0;
        }
        if(myBook.A3.CanCast) {
            toggleList[2].gameObject.SetActive(true);
            toggleList[2].optionCanBeNone = true;
            mSprites["EnableAll"].gameObject.SetActive(false);
        } else {
            toggleList[2].gameObject.SetActive(false);
            mSprites["EnableAll"].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// On success, both slots are redrawn along with the icon background.
    /// </summary>
    public void OnOpenAttr2And3(PKS_ZC_AbilityOpenSlot2And3 msg) {
        switch (msg.result) {
                case PKS_ZC_AbilityOpenSlot2And3.RESULT.SUCCESS: {
                    UI.TradeCompleteBox(TRADE_TYPE.OpenSuccess, parentPanel.GetComponent<UIPanel>().depth + 2, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                    UpdateBookICOBg();
                    UpdateAttr2();
                    UpdateAttr3();
                } break;
                case PKS_ZC_AbilityOpenSlot2And3.RESULT.ALREADY_OPEN: {
                } break;
                case PKS_ZC_AbilityOpenSlot2And3.RESULT.NOT_BOOK_EXIST: {
                } break;
                case PKS_ZC_AbilityOpenSlot2And3.RESULT.NOT_ENOUGH_DIAMOND: {
                } break;
        }
    }

    /// <summary>
    /// On success, the whole panel is redrawn from myBook. An intelligence shortage shows a yes/no
    /// box; other failures do nothing.
    /// </summary>
    public void OnXiLian(PKS_ZC_RecastResult msg ) {
        switch (msg.result) {
                case PKS_ZC_RecastResult.RESULT.SUCCESS: {
                    OnInvalidate();
                } break;
                case PKS_ZC_RecastResult.RESULT.FAIL_UNKNOWN: {//未知问题
                } break;
                case PKS_ZC_RecastResult.RESULT.NOT_BOOK_EXIST: {
                } break;
                case PKS_ZC_RecastResult.RESULT.NOT_ENOUGH_INTELLIGENCE: {//智力不足
                    UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_INTELLIGENCE"), "MESSAGE_YES", "MESSAGE_NO", null, SOUND_PATH.BuyFaild);
                } break;
        }
    }
    /// <summary>
    /// On success, the current lock states are copied in toggle order and passed with the ten
    /// results to the parent, which shows the ten-times panel.
    /// </summary>
    public void OnXiLian10T(PKS_ZC_RecastResult msg) {
        switch (msg.result) {
                case PKS_ZC_RecastResult.RESULT.SUCCESS: {
                    List<bool> tmpBool = new List<bool>();
                    foreach(var iter in toggleList) {
                        tmpBool.Add(iter.value);
                    }
                    parentPanel.OpenXiLian10Times(msg.books, myBook, tmpBool);
                } break;
                case PKS_ZC_RecastResult.RESULT.FAIL_UNKNOWN: {//未知问题
                } break;
                case PKS_ZC_RecastResult.RESULT.NOT_BOOK_EXIST: {
                } break;
                case PKS_ZC_RecastResult.RESULT.NOT_ENOUGH_INTELLIGENCE: {//智力不足
                    UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_INTELLIGENCE"), "MESSAGE_YES", "MESSAGE_NO", null);
                } break;
        }
    }
}
