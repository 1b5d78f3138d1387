/*
 * Runs a four-tab pet screen: a summon page with gold-paid "fruit" draws and diamond-paid
 * "crystal" draws, an owned-pet list, a gold-card page and a pet-piece list. Init picks the
 * starting tab, OnAwake caches the named labels, sprites and transforms and wires the click
 * handlers, and OnOpen checks the matching toggle and fills that page; OnInvalidate later
 * refreshes whichever page tabIndex names. Draw buttons check the balance, play a sound and
 * effect, then start SendOpenTreasure, which sends the request after a 0.6 second wait. Free-draw
 * countdowns run as DoTimer coroutines kept in cDic under key 0 for fruit and 1 for crystal; when
 * one ends it clears fruitTS or crystalTS and calls ShowFruitBuy or ShowCrystalBuy again by name.
 * Handlers added to CloseEvent are stored in the static acp and fire when the close button is
 * clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DataProperty;
using UnityEngine;

public class Panel_Pet : IPanel {
    /// <summary>
    /// Shared by every instance; its Done callback, when set, runs when the second tab is selected
    /// and after a single or free crystal draw.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    //Tab索引 0.抽取  1.宠物 2.金色卡组  3.宠物碎片
    public int tabIndex;
    /// <summary>
    /// Static delegate behind CloseEvent, so subscribers stay registered across panel instances;
    /// only OnClickClose invokes it.
    /// </summary>
    private static Action acp;

    //红绿点更新
    // P1：TabGroup-0-RedDot
    // P2：TabGroup-1-RedDot
    // P3：TabGroup-3-RedDot
    private Dictionary<string, UILabel> mLabels;
    /// <summary>
    /// Filled by UI.GetUIElement in OnAwake and read by fixed keys such as "Icon1" or "2Buy10"; the
    /// dictionary indexer throws if a key is absent.
    /// </summary>
    private Dictionary<string, UISprite> mSprites;
    private UIGrid table1;
    private UIGrid table2;
    private Transform tabGroup;
    private Transform pageGroup;
    private Transform selGroup;
    /// <summary>
    /// Time left until the next free fruit draw, computed in UpdatePage1 from the last draw time
    /// plus the configured interval; it is negative once that interval has passed, and DoTimer
    /// resets it to zero when its countdown ends.
    /// </summary>
    public TimeSpan fruitTS = new TimeSpan();
    /// <summary>
    /// Same as fruitTS for the crystal draw, using CrystalFreeInterval.
    /// </summary>
    public TimeSpan crystalTS = new TimeSpan();
    private UIToggle[] togAry;
    private Transform item1;
    private Transform item11;
    private Transform item2;
    private Transform item21;
    private Transform previewGrid;
    private Transform bg1Texture;
    private Transform bg2Texture;
    /// <summary>
    /// Running countdown coroutines by draw type: key 0 for fruit, key 1 for crystal, so a new
    /// countdown can stop the old one first.
    /// </summary>
    public Dictionary<int, Coroutine> cDic = new Dictionary<int, Coroutine>();
    /// <summary>
    /// Ten-draw discount badge; OnUpdate only counts down while it is active, and CheckDiscount
    /// switches it on or off.
    /// </summary>
    private GameObject mTenDiscount;

    public static event Action CloseEvent
    {
        // Synchronized on a static accessor locks on the type, so concurrent add and remove calls
        // on the shared acp are serialized.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            acp += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            acp -= value;
        }
    }

    /// <summary>
    /// Must run before the panel opens, because OnOpen reads tabIndex; guide steps 109, 110 and 115
    /// override the requested tab with 1.
    /// </summary>
    public void Init(int tabIndex) {
        if (Singleton<GuideManager>.inst.CurGuideInfo != null) {
            //召唤引导
            if (Singleton<GuideManager>.inst.CurGuideInfo.ID == 109 ||
                Singleton<GuideManager>.inst.CurGuideInfo.ID == 110 ||
                Singleton<GuideManager>.inst.CurGuideInfo.ID == 115) {
                tabIndex = 1;
            }
        }
        this.tabIndex = tabIndex;
    }

    //更新已选择的宠物
    private void UpdateSelPet() {
        //伙伴信息背景
        selGroup.gameObject.SetActive(true);
        //宠物组1
        Boolean o = Util.Verification.Verify((int)SystemID.PetSlot1, PLAYER.CurrentActor);
        // Slots beyond the pet list's length get null, which CheckOpen shows as an empty open
        // slot; with two pets, the third slot receives null.
        PetInfoNew p = PLAYER.m_pet_list.Count <= 0 ? null : PLAYER.m_pet_list[0];
        CheckOpen(o, mSprites["Icon1"], mSprites["Border1"], mLabels["Unlock1"], 0, p);
        //宠物组2
        o = Util.Verification.Verify((int)SystemID.PetSlot2, PLAYER.CurrentActor);
        p = PLAYER.m_pet_list.Count <= 1 ? null : PLAYER.m_pet_list[1];
        CheckOpen(o, mSprites["Icon2"], mSprites["Border2"], mLabels["Unlock2"], 1, p);
        //宠物组3
        o = Util.Verification.Verify((int)SystemID.PetSlot3, PLAYER.CurrentActor);
        p = PLAYER.m_pet_list.Count <= 2 ? null : PLAYER.m_pet_list[2];
        CheckOpen(o, mSprites["Icon3"], mSprites["Border3"], mLabels["Unlock3"], 2, p);
    }

    //检查是否开启
    private void CheckOpen(Boolean isOpen, UISprite icon, UISprite border, UILabel label, int equipIdx, PetInfoNew petInfo = null) {
        // Three outcomes: a locked slot hides icon and border and shows the unlock-level text; an
        // open slot with no pet, or with a pet that is not equipped, hides everything; only an
        // equipped pet shows its icon, quality border and a clickable collider.
        if (isOpen) {
            if (petInfo == null) {
                //icon隐藏
                icon.enabled = false;
                //碰撞禁用
                icon.collider.enabled = false;
                //边框隐藏
                border.enabled = false;
                //解锁条件文本隐藏
                label.enabled = false;
            } else {
                //如果宠物存在
                if (petInfo != null && petInfo.IsEquip) {
                    //如果宠物已装备
                    icon.enabled = true;
                    icon.collider.enabled = true;
                    UI.UpdateItemIconSprite(icon, petInfo.AtlasName, petInfo.IconName);
                    border.enabled = true;
                    border.spriteName = petInfo.QualityBorder;
                    label.enabled = false;
                } else {
                    //如果宠物未装备
                    icon.enabled = false;
                    icon.collider.enabled = false;
                    label.enabled = false;
                    border.enabled = false;
                }
            }
        } else {
            // The unlock level comes from the slot index, so the text for slot 2 reports the level
            // that opens the third slot.
            String str = String.Format(TEXT.LABEL("PetUnLock"), PLAYER.GetPetSlotUnlockLevel(equipIdx));
            //icon隐藏
            icon.enabled = false;
            //碰撞禁用
            icon.collider.enabled = false;
            //边框隐藏
            border.enabled = false;
            //解锁条件文本显示
            label.enabled = true;
            label.text = str;
        }
    }

    //伙伴页
    public void ShowPage1() {
        // Toggle handler: UIToggle.current is the toggle that changed, so this runs on both select
        // and deselect, showing or hiding the first page to match and refreshing it only when
        // selected.
        tabIndex = 0;
        pageGroup.GetChild(0).gameObject.SetActive(UIToggle.current.value);
        selGroup.gameObject.SetActive(false);

        if (UIToggle.current.value) {
            tabIndex = 0;
            UpdatePage1();
        }
    }

    //抽取页
    public void ShowPage2() {
        pageGroup.GetChild(1).gameObject.SetActive(UIToggle.current.value);
        if (UIToggle.current.value) {
            tabIndex = 1;
            UpdatePage2();
            // Selecting the second tab can advance a running guide step.
            if (GuideDoneList.Done != null) {
                GuideDoneList.Done();
            }
        }
    }

    //金色卡组页
    public void ShowPage3() {
        pageGroup.GetChild(2).gameObject.SetActive(UIToggle.current.value);
        selGroup.gameObject.SetActive(false);

        if (UIToggle.current.value) {
            tabIndex = 2;
            UpdatePage3();
        }
    }

    //碎片页
    public void ShowPage4() {
        pageGroup.GetChild(3).gameObject.SetActive(UIToggle.current.value);
        if (UIToggle.current.value) {
            tabIndex = 3;
            UpdatePage4();
        }
    }

    /// <summary>
    /// Every lookup here is by fixed hierarchy path or element name, so renaming a child in the
    /// prefab breaks the matching field.
    /// </summary>
    protected override void OnAwake() {
        UI.AddPanel<Panel_Pet>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        tabGroup = transform.Find("TabGroup");
        pageGroup = transform.Find("PageGroup");
        selGroup = transform.Find("Selected");
        table1 = pageGroup.Find("Page2/Scroll View/Table").GetComponent<UIGrid>();
        table2 = pageGroup.Find("Page4/Scroll View/Table").GetComponent<UIGrid>();
        togAry = tabGroup.GetComponentsInChildren<UIToggle>();
        item1 = transform.Find("PageGroup/Page1/item1");
        item2 = transform.Find("PageGroup/Page1/item2");
        item11 = transform.Find("PageGroup/Page1/item11");
        item21 = transform.Find("PageGroup/Page1/Bg2_Texture/item21");
        previewGrid = transform.Find("PageGroup/Page1/bg/Scroll View/Grid");
        bg1Texture = transform.Find("PageGroup/Page1/Bg1_Texture");
        bg2Texture = transform.Find("PageGroup/Page1/Bg2_Texture");
        // Starts hidden; CheckDiscount, called from UpdatePage1, turns it on while the discount
        // window is open.
        mTenDiscount = bg2Texture.Find("item21/Sprite_TenDiscount").gameObject;
        mTenDiscount.SetActive(false);

        // The three slot icons share one handler, and preview open and close are separate buttons
        // toggled by OnClickPetPreview and OnClickClose1.
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["CheckBtn1"].gameObject).onClick = OnClickCB1;
        UIEventListener.Get(mSprites["CheckBtn2"].gameObject).onClick = OnClickCB2;
        UIEventListener.Get(mSprites["PetPreview"].gameObject).onClick = OnClickPetPreview;
        UIEventListener.Get(mSprites["Close1"].gameObject).onClick = OnClickClose1;
        UIEventListener.Get(mSprites["Icon1"].gameObject).onClick = OnClickEquipPet;
        UIEventListener.Get(mSprites["Icon2"].gameObject).onClick = OnClickEquipPet;
        UIEventListener.Get(mSprites["Icon3"].gameObject).onClick = OnClickEquipPet;

        mLabels["2Buy1"].text = TEXT.LABEL("PetCallOne");
        mLabels["1Buy1"].text = TEXT.LABEL("PetCallOne");
        mLabels["Buy10"].text = TEXT.LABEL("PetCallTen");
    }

    protected override void OnSetDepth() {
        // Puts the two scroll views two and three depth levels above this panel so their clipped
        // contents draw on top of it.
        Int32 depth = GetComponent<UIPanel>().depth + 2;
        pageGroup.Find("Page2/Scroll View").GetComponent<UIPanel>().depth = depth;
        pageGroup.Find("Page4/Scroll View").GetComponent<UIPanel>().depth = depth + 1;
    }

    private void UnOpenClick(GameObject go) {
        UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, new Color(), 400, "UI",
            "Sound/system/button_click_2");
    }

    /// <summary>
    /// When the condition fails, the tab's toggle and its page are both hidden; when it passes, the
    /// toggle is shown and its click override removed so normal toggle switching works.
    /// </summary>
    private void SetTabStatus(Int32 toggleIndex, Int32 conditioIndex) {
        if (!Util.Verification.Verify(conditioIndex, PLAYER.CurrentActor)) {
            togAry[toggleIndex].gameObject.SetActive(false);
            UIEventListener.Get(togAry[toggleIndex].gameObject).onClick = UnOpenClick;
            pageGroup.GetChild(toggleIndex).gameObject.SetActive(false);
        } else {
            togAry[toggleIndex].gameObject.SetActive(true);
            UIEventListener.Get(togAry[toggleIndex].gameObject).onClick = null;
        }
    }

    /// <summary>
    /// The toggle for tabIndex is checked before the page is filled, and the pet list is scrolled
    /// back to the top a moment later by Page2RePosition.
    /// </summary>
    protected override void OnOpen() {
        //执行打开表现后触发。
        togAry[tabIndex].value = true;
        StartCoroutine(Page2RePosition());
        switch (tabIndex) {
            case (Int32)Enum_PetTab.伙伴:
                UpdatePage1();
                break;
            case (Int32)Enum_PetTab.抽取:
                UpdatePage2();
                break;
            case (Int32)Enum_PetTab.金色卡组:
                UpdatePage3();
                break;
            case (Int32)Enum_PetTab.碎片:
                UpdatePage4();
                break;
        }

        // Only the first three tabs are gated by system conditions; the fourth is always left as
        // it is.
        SetTabStatus(0, (Int32)SystemID.PetBtn1);
        SetTabStatus(1, (Int32)SystemID.PetBtn2);
        SetTabStatus(2, (Int32)SystemID.PetBtn3);
        UI.GetPanel<Panel_Resources>().SetVisible(true, false, false);
        // Re-lays out the tab grid so hidden toggles leave no gaps.
        tabGroup.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Lets outside code switch a single tab's red dot by key; strings other than "OP", "PetPiece"
    /// and "FreePet" are ignored.
    /// </summary>
    public void UpdateRedDot(String str, Boolean enable) {
        if (str == "OP")
            mSprites["TabRedDot2"].enabled = enable;
        else if (str == "PetPiece")
            mSprites["TabRedDot4"].enabled = enable;
        else if (str == "FreePet") {
            mSprites["TabRedDot1"].enabled = enable;
        }
    }

    //刷新Tab红点
    private void UpdateTabRedDot() {
        //刷新召唤伙伴红点
        mSprites["TabRedDot1"].enabled = PLAYER.FruitRedDot || PLAYER.CrystalRedDot;
        //宠物页面红点Tab
        mSprites["TabRedDot2"].enabled = PLAYER.FightPetRedDot ||
                                         (PLAYER.QualityRedDot.Value && PLAYER.QualityRedDot.Key.Count > 0) ||
                                         (PLAYER.LevelRedDot.Value && PLAYER.LevelRedDot.Key.Count > 0) ||
                                         (PLAYER.StarRedDot.Value && PLAYER.StarRedDot.Key.Count > 0) ||
                                         (PLAYER.HatchRedDot.Value && PLAYER.HatchRedDot.Key.Count > 0);

        //界面：宠物Page Tab中碎片页的红点
        mSprites["TabRedDot4"].enabled = PLAYER.PieceRedDot.Count > 0;
    }

    /// <summary>
    /// Refreshes only the page tabIndex names, so pages not on screen are rebuilt the next time
    /// they are selected.
    /// </summary>
    protected override void OnInvalidate() {
        //刷新UI，如皮肤信息，属性信息，按钮状态等。
        if (tabIndex == (Int32)Enum_PetTab.伙伴) UpdatePage1();
        if (tabIndex == (Int32)Enum_PetTab.抽取) UpdatePage2();
        if (tabIndex == (Int32)Enum_PetTab.金色卡组) UpdatePage3();
        if (tabIndex == (Int32)Enum_PetTab.碎片) UpdatePage4();
    }

    /// <summary>
    /// Runs every frame only while the discount badge is active. With one day and three hours left,
    /// the label reads 1 day 3 hours; with under a day, hours and minutes. Once the time runs out
    /// it shows zero and calls CheckDiscount, which hides the badge and so ends these updates.
    /// </summary>
    protected override void OnUpdate() {
        if (mTenDiscount.activeSelf) {
            DateTime local = Singleton<RefreshTimer>.inst.GetSyncTime();
            DateTime closeTime = GetDiscountCloseTime();
            TimeSpan remain = closeTime - local;
            String str = String.Empty;
            if (remain.Ticks > 0) {
                if (remain.Days > 0) {
                    str = Convert.ToString(remain.Days) + TEXT.LABEL("DAYS") + Convert.ToString(remain.Hours) +
                          TEXT.LABEL("HOURS");
                } else {
                    str = Convert.ToString(remain.Hours) + TEXT.LABEL("HOURS") + Convert.ToString(remain.Minutes) +
                          TEXT.LABEL("MINUTES1");
                }
            } else {
                str = Convert.ToString(0) + TEXT.LABEL("HOURS") + Convert.ToString(0) + TEXT.LABEL("MINUTES1");
                CheckDiscount();
            }

            mLabels["RestTime"].text = str;
        }
    }

    /// <summary>
    /// Close time is the server's open time plus PetTreasureDay days, cut back to midnight of that
    /// day: a server opened at 10:30 with PetTreasureDay of 7 closes at the start of the seventh
    /// day after opening. DateTime.Parse throws if OpenTime cannot be parsed.
    /// </summary>
    private DateTime GetDiscountCloseTime() {
        DateTime openTime = DateTime.Parse(ServerManager.Instance.CurServer.OpenTime);
        Data data = DataListManager.inst.GetData("ConstConfig", 1);
        int day = data.GetInt("PetTreasureDay");
        openTime = openTime.AddDays(day);
        DateTime closeTime = new DateTime(openTime.Year, openTime.Month, openTime.Day, 0, 0, 0);
        return closeTime;
    }

    /// <summary>
    /// Shares its window test with OnCrystalBuy10, so the shown price and the price actually
    /// checked stay in step.
    /// </summary>
    private void CheckDiscount() {
        DateTime local = Singleton<RefreshTimer>.inst.GetSyncTime();
        DateTime closeTime = GetDiscountCloseTime();
        Data data = DataListManager.inst.GetData("ConstConfig", 1);
        float discount = data.GetFloat("PetTreasureDiscount");
        // Turns the configured multiplier into a single-digit label value: a discount of 0.8 gives
        // 8.
        int discountLabel = (int)(discount * 10);
        if (local < closeTime) {
            mTenDiscount.SetActive(true);
            mSprites["2Buy10"]
                .transform.FindChild("coin")
                .gameObject.SetActive(true);
            // The discounted ten-draw cost is truncated to an integer: 2800 at 0.8 shows 2240.
            mLabels["2Buy10"].text = ((int)(PLAYER.CrystalCostTen * discount)).ToString();
            mSprites["Discount"].enabled = true;
        } else {
            mTenDiscount.SetActive(false);
            mSprites["2Buy10"]
                .transform.FindChild("coin")
                .gameObject.SetActive(false);
            mLabels["2Buy10"].text = TEXT.LABEL("PetCallTen");
            mSprites["Discount"].enabled = false;
        }

        mLabels["TenDiscount"].text = string.Format(TEXT.LABEL("PetDiscount"), discountLabel);
    }

    //更新伙伴页
    private void UpdatePage1() {
        // A preview grid left open from earlier is closed without animation before the page is
        // redrawn.
        if (previewGrid.gameObject.activeSelf) {
            OnClickClose1(null);
        }

        //召唤伙伴
        Data data = DataListManager.inst.GetData("PetConfig", 1);
        int reopenTime = 0;
        // Picks the fruit wait by how many free draws are used: 0 or 1 reads "FruitFreeInterval1",
        // 3 reads "FruitFreeInterval3". The + 1 concatenates onto the key string rather than
        // adding.
        int freeNum = PLAYER.FruitFreeNum - PLAYER.fruitFreeNum;
        if (freeNum == 0 || freeNum == 1) {
            reopenTime = data.GetInt("FruitFreeInterval" + 1);
        } else {
            reopenTime = data.GetInt("FruitFreeInterval" + freeNum);
        }

        // Rebuilding the time from its parts drops any fraction of a second from the last draw
        // time.
        DateTime openTime =
            new DateTime(PLAYER.fruitTime.Year, PLAYER.fruitTime.Month, PLAYER.fruitTime.Day, PLAYER.fruitTime.Hour,
                PLAYER.fruitTime.Minute, PLAYER.fruitTime.Second);
        fruitTS = openTime.AddSeconds(reopenTime) - Singleton<RefreshTimer>.inst.GetSyncTime();
        reopenTime = data.GetInt("CrystalFreeInterval");
        openTime = new DateTime(PLAYER.crystalTime.Year, PLAYER.crystalTime.Month, PLAYER.crystalTime.Day,
            PLAYER.crystalTime.Hour, PLAYER.crystalTime.Minute, PLAYER.crystalTime.Second);
        crystalTS = openTime.AddSeconds(reopenTime) - Singleton<RefreshTimer>.inst.GetSyncTime();
        // && binds tighter than ||, so the buy view shows when the wait is exactly over with free
        // draws left, or whenever it is already showing; otherwise the card is shown and the buy
        // view hidden.
        if (fruitTS.Ticks == 0 && PLAYER.fruitFreeNum > 0 || item11.gameObject.activeSelf) {
            ShowFruitBuy();
            item1.gameObject.SetActive(false);
        } else {
            item1.gameObject.SetActive(true);
            item11.gameObject.SetActive(false);
        }

        // Crystal has no free-count check: the buy view shows when its wait is exactly zero or it
        // is already open.
        if (crystalTS.Ticks == 0 || item21.gameObject.activeSelf) {
            ShowCrystalBuy();
            item2.gameObject.SetActive(false);
        } else {
            item2.gameObject.SetActive(true);
            item21.gameObject.SetActive(false);
        }

        mSprites["TabRedDot1"].enabled = PLAYER.FruitRedDot || PLAYER.CrystalRedDot;
        // Rechecks the discount window each time this page is drawn, which also restarts
        // OnUpdate's countdown if the window is open.
        CheckDiscount();
    }

    /// <summary>
    /// Reuses existing rows in order, creates rows only past the current child count, and hides
    /// leftover rows, so shrinking the list never destroys objects. Five pets over seven rows
    /// leaves rows 5 and 6 hidden.
    /// </summary>
    private void UpdatePage2() {
        var count = table1.transform.childCount;
        for (var i = 0; i < PLAYER.m_pet_list.Count; i++) {
            if (i < count) {
                var item = table1.transform.GetChild(i).GetComponent<ListItem_Pet>();
                item.gameObject.SetActive(true);
                item.Init(PLAYER.m_pet_list[i]);
            } else {
                var item = UI.CreateListItem<ListItem_Pet>(table1.transform, Vector3.zero);
                item.Init(PLAYER.m_pet_list[i]);
            }
        }

        for (var i = PLAYER.m_pet_list.Count; i < count; i++)
            table1.transform.GetChild(i).gameObject.SetActive(false);
        table1.Reposition();
        // The slot display at the top is redrawn whenever the list is.
        UpdateSelPet();
    }

    /// <summary>
    /// After a short wait, resets the scroll view's y position and clip offset to zero so the list
    /// starts at its top.
    /// </summary>
    private IEnumerator Page2RePosition() {
        yield return new WaitForSeconds(0.01f);
        var pos = table1.transform.parent.transform.localPosition;
        table1.transform.parent.transform.localPosition = new Vector3(pos.x, 0, pos.z);
        var clipPos = table1.transform.parent.GetComponent<UIPanel>().clipOffset;
        table1.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(clipPos.x, 0);
    }

    private void UpdatePage3() {
        if (previewGrid.gameObject.activeSelf) {
            OnClickClose1(null);
        }
    }

    /// <summary>
    /// Same reuse-create-hide pattern as UpdatePage2, driven by the pet-piece list and its row
    /// type.
    /// </summary>
    private void UpdatePage4() {
        var count = table2.transform.childCount;
        for (var i = 0; i < PLAYER.pet_piece_list.Count; i++) {
            if (i < count) {
                var item = table2.transform.GetChild(i).GetComponent<ListItem_PetPiece>();
                item.gameObject.SetActive(true);
                item.Init(PLAYER.pet_piece_list[i]);
            } else {
                var item = UI.CreateListItem<ListItem_PetPiece>(table2.transform, Vector3.zero);
                item.Init(PLAYER.pet_piece_list[i]);
            }
        }

        for (var i = PLAYER.pet_piece_list.Count; i < count; i++)
            table2.transform.GetChild(i).gameObject.SetActive(false);
        table2.Reposition();
        UpdateSelPet();
    }

    /// <summary>
    /// DestroyImmediate is required here: plain Destroy waits until the end of the frame, so
    /// childCount would never drop and the loop would not end.
    /// </summary>
    private void ClearTable(Transform table) {
        while (table.childCount > 0)
            DestroyImmediate(table.transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// Hides the resource bar that OnOpen showed.
    /// </summary>
    protected override void OnClose() {
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
        UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
    }

    #region 点击事件

    /// <summary>
    /// Stopping all coroutines also ends both free-draw countdowns and any draw request still
    /// waiting in SendOpenTreasure.
    /// </summary>
    private void OnClickClose(GameObject go) {
        StopAllCoroutines();
        if (previewGrid.gameObject.activeSelf) {
            OnClickClose1(null);
        }

        SetVisible(false, false, false);
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
        if (acp != null) {
            acp();
        }
    }

    private void OnClickEquipPet(GameObject go) {
    }

    private void OnClickHandbook(GameObject go) {
        if (!Util.Verification.Verify((Int32)SystemID.Handbook, PLAYER.CurrentActor)) {
            UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, new Color(), 400, "UI",
                "Sound/system/button_click_2");
        }
    }

    /// <summary>
    ///     点击招募卡片
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCB1(GameObject go) {
        // Swaps the fruit card for its buy view.
        item1.gameObject.SetActive(false);
        ShowFruitBuy();
    }

    //点击金钻抽取卡按钮
    private void OnClickCB2(GameObject go) {
        // Swaps the crystal card for its buy view.
        item2.gameObject.SetActive(false);
        ShowCrystalBuy();
    }

    /// <summary>
    /// Uses DestroyImmediate for the same reason as ClearTable.
    /// </summary>
    private void ClearPreviewGrid() {
        while (previewGrid.childCount > 0)
            DestroyImmediate(previewGrid.GetChild(0).gameObject);
    }

    /// <summary>
    /// Fills the grid with one item per entry in the orange list, with item colliders off so only
    /// the icon responds, then slides it from y 127 to y 2.4 over 0.3 seconds.
    /// </summary>
    private void OnClickPetPreview(GameObject go) {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        previewGrid.transform.localPosition = new Vector2(-361, 127);
        mSprites["PetPreview"].gameObject.SetActive(false);
        mSprites["Close1"].gameObject.SetActive(true);
        previewGrid.gameObject.SetActive(true);
        foreach (var orange in PLAYER.OrangeList) {
            var info = new PetInfoNew(orange, 1, 1);
            var item = UI.CreateListItem<ListItem_PetItem>(previewGrid, Vector3.zero);
            item.Init(info);
            item.transform.localScale = new Vector2(1, 1);
            item.DisableCollider();
            UIEventListener.Get(item.Icon.gameObject).onClick = OnItemPreview;
        }

        previewGrid.GetComponent<UIGrid>().Reposition();
        TweenPosition.Begin(previewGrid.gameObject, 0.3f, new Vector2(-361, 2.4f));
    }

    /// <summary>
    /// Relies on the clicked icon being a direct child of the list item that holds the pet info.
    /// </summary>
    private void OnItemPreview(GameObject go) {
        var item = go.transform.parent.GetComponent<ListItem_PetItem>();
        var pinfo = UI.GetPanel<Panel_PetPreviewNew>();
        pinfo.Init(item.petInfo, false, true, false);
        pinfo.SetVisible(true, false, false);
    }

    /// <summary>
    /// A null go means closing from code: no sound, and the grid snaps back to y 127 instead of
    /// tweening.
    /// </summary>
    private void OnClickClose1(GameObject go) {
        mSprites["PetPreview"].gameObject.SetActive(true);
        mSprites["Close1"].gameObject.SetActive(false);
        ClearPreviewGrid();
        if (go != null) {
            SOUND.PlaySound(SOUND_PATH.BtnClick1);
            TweenPosition.Begin(previewGrid.gameObject, 0.3f, new Vector2(-361, 127));
        } else {
            previewGrid.transform.localPosition = new Vector2(-361, 127);
        }

        previewGrid.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pads to two digits: 5 gives "05", while 12 and 120 are unchanged.
    /// </summary>
    private String TimeFormat(Int32 num) {
        string str = num.ToString();
        if (str.Length < 2) {
            return "0" + str;
        }
        return str;
    }

    /// <summary>
    /// Days fold into hours, so one day and two hours shows 26. Each frame it checks whether a
    /// second has passed by Time.time; when it has, the seconds drop, borrowing from minutes and
    /// hours, so 0:01:00 becomes 0:00:59. The loop ends at all zeros.
    /// </summary>
    private IEnumerator DoTimer(TimeSpan ts, UILabel label, String finishCall) {
        //计数
        float lastTime = Time.time;
        Int32 hour = ts.Hours + ts.Days * 24;
        Int32 minute = ts.Minutes;
        Int32 second = ts.Seconds;
        String str = String.Format("{0} : {1} : {2}", TimeFormat(hour), TimeFormat(minute), TimeFormat(second));
        label.text = str + TEXT.LABEL("PetFreeTips");
        //执行
        while (hour > 0 || minute > 0 || second > 0) {
            if (Time.time - lastTime >= 1) {
                second--;
                if (second < 0) {
                    second = 59;
                    minute--;
                }

                if (minute < 0) {
                    minute = 59;
                    hour--;
                }

                if (hour < 0)
                    hour = 0;

                lastTime = Time.time;
                str = String.Format("{0} : {1} : {2}", TimeFormat(hour), TimeFormat(minute), TimeFormat(second));
                label.text = str + TEXT.LABEL("PetFreeTips");
            }

            yield return new WaitForEndOfFrame();
        }

        // Which TimeSpan to reset is chosen by the label's GameObject name.
        if (label.name == "Label_FreeCnt1") {
            fruitTS = new TimeSpan();
        } else if (label.name == "Label_FreeCnt2") {
            crystalTS = new TimeSpan();
        }

        // Calls the refresh method by name so the view redraws once the wait is over.
        Invoke(finishCall, 0);
    }


    /// <summary>
    /// The red dot decides the mode: when set, the single button becomes a free draw; otherwise it
    /// shows the gold cost and, if free draws remain and time is left, starts a countdown.
    /// </summary>
    private void ShowFruitBuy() {
        item11.gameObject.SetActive(true);
        if (PLAYER.FruitRedDot) {
            // Shows remaining free draws over the total, such as 2 of 5.
            mLabels["FreeCnt1"].text = string.Format(TEXT.LABEL("PetFreeCnt"), PLAYER.fruitFreeNum, PLAYER.FruitFreeNum);
            mSprites["Text1"].enabled = true;
            mLabels["Cost1"].gameObject.SetActive(false);
            UIEventListener.Get(mSprites["1Buy1"].gameObject).onClick = OnFruitFree;
            mSprites["1Buy1"].transform.Find("redDot").GetComponent<UISprite>().enabled = true;
            mSprites["1Buy1"].spriteName = "greenBtn1";
            mSprites["1Buy1"].height = 50;
            mLabels["1Buy1"].alpha = 0;
        } else {
            mSprites["Text1"].enabled = false;
            mLabels["Cost1"].gameObject.SetActive(true);
            mLabels["Cost1"].text = PLAYER.FruitCostOne.ToString();
            UIEventListener.Get(mSprites["1Buy1"].gameObject).onClick = OnFruitBuy;
            mSprites["1Buy1"].transform.Find("redDot").GetComponent<UISprite>().enabled = false;
            mSprites["1Buy1"].spriteName = "orangeBtn1";
            mSprites["1Buy1"].height = 50;
            mLabels["1Buy1"].alpha = 1;
            // With no free draws left the countdown text is blank and no timer starts.
            if (PLAYER.fruitFreeNum == 0) {
                mLabels["FreeCnt1"].text = string.Empty;
            } else {
                if (fruitTS.Ticks > 0) {
                    // Stops the earlier fruit countdown so only one updates the label.
                    if (cDic.ContainsKey(0) && cDic[0] != null) {
                        StopCoroutine(cDic[0]);
                        cDic.Remove(0);
                    }

                    var cr = StartCoroutine(DoTimer(fruitTS, mLabels["FreeCnt1"], "ShowFruitBuy"));
                    cDic.Add(0, cr);
                }
            }
        }

        // The ten-draw button is rewired the same way in both modes.
        mLabels["1Cost10"].text = PLAYER.FruitCostTen.ToString();
        UIEventListener.Get(mSprites["1Buy10"].gameObject).onClick = OnFruitBuy10;
    }

    /// <summary>
    ///     点击Icon激活购买果实。
    /// </summary>
    /// <param name="go"></param>
    private void OnFruitBuy(GameObject go) {
        // Requires more gold than the cost; a balance exactly equal to it opens the
        // not-enough-gold box.
        if (PLAYER.Currrencise[CurrenciesType.GOLD] > PLAYER.FruitCostOne) {
            UI.Wait(true, null);
            // Records the currency type before the request goes out.
            PLAYER.isCostDiamond = false;
            StartCoroutine(SendOpenTreasure(1, false, false));
            SOUND.PlaySound("Sound/system/pet_chest_start");
            UI.AddEffect(bg1Texture.transform, "Eff_UI_ChongWu_zhaohuan_lv");
        } else {
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), MsgBoxCallback);
        }
    }

    /// <summary>
    /// Yes opens the coin purchase panel; no does nothing.
    /// </summary>
    private void MsgBoxCallback(Boolean isYes) {
        if (isYes) {
            var p = UI.GetPanel<Panel_BuyCoin>();
            p.Init();
            p.SetVisible(true, false, false);
        }
    }

    /// <summary>
    ///     点击Icon激活购买果实。
    /// </summary>
    /// <param name="go"></param>
    private void OnFruitBuy10(GameObject go) {
        // Same check as OnFruitBuy against the ten-draw cost.
        if (PLAYER.Currrencise[CurrenciesType.GOLD] > PLAYER.FruitCostTen) {
            UI.Wait(true, null);
            PLAYER.isCostDiamond = false;
            StartCoroutine(SendOpenTreasure(10, false, false));
            SOUND.PlaySound("Sound/system/pet_chest_start");
            UI.AddEffect(bg1Texture.transform, "Eff_UI_ChongWu_zhaohuan_lv");
        } else {
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), MsgBoxCallback);
        }
    }

    /// <summary>
    ///     点击免费
    /// </summary>
    /// <param name="go"></param>
    private void OnFruitFree(GameObject go) {
        // No balance check: the free draw goes straight to the request with the free flag set.
        UI.Wait(true, null);
        PLAYER.isCostDiamond = false;
        StartCoroutine(SendOpenTreasure(1, false, true));
        SOUND.PlaySound("Sound/system/pet_chest_start");
        UI.AddEffect(bg1Texture.transform, "Eff_UI_ChongWu_zhaohuan_lv");
    }

    /// <summary>
    ///     延迟请求
    /// </summary>
    /// <param name="count"></param>
    /// <param name="isDiamond"></param>
    /// <param name="isFree"></param>
    /// <returns></returns>
    private IEnumerator SendOpenTreasure(int count, Boolean isDiamond, Boolean isFree) {
        // The request is sent 0.6 seconds after the click, while the sound and effect started by
        // the caller are playing.
        yield return new WaitForSeconds(0.6f);
        NET.GAME_REQ.Request_PetTreasure(count, isDiamond, isFree);
    }

    /// <summary>
    /// Same mode switch as ShowFruitBuy, but when not free it always stops any earlier crystal
    /// countdown, and starts a new one only while time remains.
    /// </summary>
    private void ShowCrystalBuy() {
        item21.gameObject.SetActive(true);
        if (PLAYER.CrystalRedDot) {
            mLabels["FreeCnt2"].enabled = false;
            mSprites["Text2"].enabled = true;
            mLabels["Cost2"].gameObject.SetActive(false);
            UIEventListener.Get(mSprites["2Buy1"].gameObject).onClick = OnCrystalFree;
            mSprites["2Buy1"].transform.Find("redDot").GetComponent<UISprite>().enabled = true;
            mSprites["2Buy1"].spriteName = "greenBtn1";
            mLabels["2Buy1"].alpha = 0;
        } else {
            mLabels["FreeCnt2"].text = string.Empty;
            mLabels["FreeCnt2"].enabled = true;
            mSprites["Text2"].enabled = false;
            mLabels["Cost2"].gameObject.SetActive(true);
            mLabels["Cost2"].text = PLAYER.CrystalCostOne.ToString();
            UIEventListener.Get(mSprites["2Buy1"].gameObject).onClick = OnCrystalBuy;
            mSprites["2Buy1"].transform.Find("redDot").GetComponent<UISprite>().enabled = false;
            mSprites["2Buy1"].spriteName = "orangeBtn1";
            mLabels["2Buy1"].alpha = 1;
            if (cDic.ContainsKey(1)) {
                if (cDic[1] != null) {
                    StopCoroutine(cDic[1]);
                }

                cDic.Remove(1);
            }

            if (crystalTS.Ticks > 0) {
                var cr = StartCoroutine(DoTimer(crystalTS, mLabels["FreeCnt2"], "ShowCrystalBuy"));
                cDic.Add(1, cr);
            }
        }

        // The ten-draw label differs while the first ten-draw has not yet been used.
        if (!PLAYER.firstCrystalTen) {
            mLabels["B10"].text = TEXT.MESSAGE("Crystal");
        } else {
            mLabels["B10"].text = TEXT.MESSAGE("FirstCrystal");
        }

        mLabels["2Cost10"].text = PLAYER.CrystalCostTen.ToString();
        UIEventListener.Get(mSprites["2Buy10"].gameObject).onClick = OnCrystalBuy10;
    }

    /// <summary>
    ///     点击Icon激活购买金石1次。
    /// </summary>
    /// <param name="go"></param>
    private void OnCrystalBuy(GameObject go) {
        // Unlike the gold draws, an exactly equal diamond balance is enough.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= PLAYER.CrystalCostOne) {
            UI.Wait(true, null);
            PLAYER.isCostDiamond = true;
            StartCoroutine(SendOpenTreasure(1, true, false));
            SOUND.PlaySound("Sound/system/pet_chest_start");
            UI.AddEffect(bg2Texture.transform, "Eff_UI_ChongWu_zhaohuan_cheng");
            // A paid single crystal draw can also advance a running guide step.
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
        } else {
            UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_YES", "MESSAGE_NO",
                UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
    }

    /// <summary>
    /// Charges the discounted price while the window from GetDiscountCloseTime is open: 3000 at 0.8
    /// needs 2400.
    /// </summary>
    private void OnCrystalBuy10(GameObject go) {
        var price = PLAYER.CrystalCostTen;
        DateTime local = Singleton<RefreshTimer>.inst.GetSyncTime();
        DateTime closeTime = GetDiscountCloseTime();
        if (local < closeTime) {
            price = (int)(DataListManager.inst.GetData("ConstConfig", 1).GetFloat("PetTreasureDiscount") * price);
        }

        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= price) {
            UI.Wait(true, null);
            PLAYER.isCostDiamond = true;
            // Cleared as soon as the request is started, so the first-draw label is gone the next
            // time ShowCrystalBuy runs.
            PLAYER.firstCrystalTen = false;
            StartCoroutine(SendOpenTreasure(10, true, false));
            SOUND.PlaySound("Sound/system/pet_chest_start");
            UI.AddEffect(bg2Texture.transform, "Eff_UI_ChongWu_zhaohuan_cheng");
        } else {
            UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_YES", "MESSAGE_NO",
                UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
    }

    /// <summary>
    /// Free crystal draw: no balance check, and the request is sent with the diamond and free flags
    /// both set.
    /// </summary>
    private void OnCrystalFree(GameObject go) {
        UI.Wait(true, null);
        PLAYER.isCostDiamond = true;
        StartCoroutine(SendOpenTreasure(1, true, true));
        SOUND.PlaySound("Sound/system/pet_chest_start");
        UI.AddEffect(bg2Texture.transform, "Eff_UI_ChongWu_zhaohuan_cheng");
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }

    #endregion
}
