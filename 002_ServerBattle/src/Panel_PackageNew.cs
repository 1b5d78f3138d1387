/*
 * Builds and runs the inventory screen. It shows six equipment slots and three badge slots filled
 * from PLAYER.equipSlots, a preview model of the current character, and a scrolling grid of
 * package items filtered by the selected tab. OnOpen and OnInvalidate rebuild all of these from
 * PLAYER data, and OnClose tears them down. Tab toggles set curTabKey, which InitPackageItems
 * reads to choose the list. PlayEquipAnim blocks input with the guide mask, flies a copy of an
 * item to its slot, then sends the equip request. The mask is lifted by OnEquip or after a three
 * second timeout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Share;
using Message.Server.Game.Protocol.ZC;
using System;

public class Panel_PackageNew : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private GameObject characterObj;

    private Transform mainModel;

    private Transform packageGrid;
    private Transform equipGrid;
    private Transform bottomPanel;
    private UIToggle fashionTog;
    private UIToggle allTog;
    /// <summary>
    /// Key into PLAYER.cardDic for the current tab; 0 means the whole inventory except equipment
    /// pieces. OnTogValueChanged sets it from the tab name, and OnClose resets it to 0.
    /// </summary>
    private int curTabKey = 0;
    /// <summary>
    /// Captured once in OnAwake, before any scrolling, so ResetScollView can return the scroll view
    /// to its starting place.
    /// </summary>
    private Vector3 originSVPos;
    /// <summary>
    /// Lower bound for the grid background height computed in InitPackageItems.
    /// </summary>
    private int originSVBgHeight;
    /// <summary>
    /// Set only when OnOpen hid the welfare panel, so OnClose reopens that panel only in that case.
    /// </summary>
    private bool welfarePanelClosed = false;
    /// <summary>
    /// Copy of the item being equipped; CreateReplica creates it, animates it and destroys it.
    /// </summary>
    private ListItem_ItemNew item_replica;
    /// <summary>
    /// Row height in pixels used to size the grid background, with five items per row.
    /// </summary>
    private int itemHeight = 96;

    /// <summary>
    /// Looks up elements by name from the dictionaries returned by UI.GetUIElement. A missing name
    /// throws KeyNotFoundException here, so each key used below must exist in the prefab.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PackageNew>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        packageGrid = transform.Find("Scroll View/Grid");
        bottomPanel = transform.Find("bottomPanel");
        equipGrid = transform.Find("equipRoot");

        mainModel = transform.Find("MainModel");

        fashionTog = transform.Find("tabGroup/Tab5").GetComponent<UIToggle>();
        allTog = transform.Find("tabGroup/Tab1").GetComponent<UIToggle>();
        originSVPos = packageGrid.parent.transform.localPosition;
        originSVBgHeight = mSprites["SVBg"].height;


        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;

        UIEventListener.Get(mSprites["Fashion"].gameObject).onClick = OnFashionClick;
        UIEventListener.Get(mSprites["Decompose"].gameObject).onClick = OnDecomposeClick;
        UIEventListener.Get(mSprites["Combine"].gameObject).onClick = OnCombineClick;
        UIEventListener.Get(mSprites["Sell"].gameObject).onClick = OnSellClick;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnAddClick;
        UIEventListener.Get(mSprites["TipStar"].gameObject).onClick = OnTipStarClick;
        UIEventListener.Get(mSprites["TipJewel"].gameObject).onClick = OnTipJewelClick;
        UIEventListener.Get(mSprites["Badge0"].gameObject).onClick = OnMessagebadge0;
        UIEventListener.Get(mSprites["Badge1"].gameObject).onClick = OnMessagebadge1;
        UIEventListener.Get(mSprites["Badge2"].gameObject).onClick = OnMessagebadge2;
    }


    /// <summary>
    /// Each badge handler shows a floating message; the three differ only in the message key.
    /// </summary>
    private void OnMessagebadge0(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NotBadge0"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
    }

    private void OnMessagebadge1(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NotBadge1"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
    }
    private void OnMessagebadge2(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NotBadge2"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
    }
    /// <summary>
    /// Keeps the scroll view one depth above this panel and the bottom panel two above it, so grid
    /// items draw over the background and the bottom controls draw over the grid.
    /// </summary>
    protected override void OnSetDepth()
    {
        packageGrid.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
        bottomPanel.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
    }

    private void OnTipStarClick(GameObject go)
    {
        Panel_EquipInfoTip panel = UI.GetPanel<Panel_EquipInfoTip>();
        panel.Init(Panel_EquipInfoTip.Mode.RaiseStar);
        panel.SetVisible(true);
    }
    private void OnTipJewelClick(GameObject go)
    {
        Panel_EquipInfoTip panel = UI.GetPanel<Panel_EquipInfoTip>();
        panel.Init(Panel_EquipInfoTip.Mode.Inlay);
        panel.SetVisible(true);
    }
    /// <summary>
    /// Has three outcomes. If buying is allowed and PackNeedCert is strictly below PackCertCnt, it
    /// asks to buy with certificates. With equal counts, for example 3 and 3, it falls to the
    /// second branch, which offers the diamond route through MsgBoxCallback1. If buying is not
    /// allowed, it offers the pay dialog.
    /// </summary>
    private void OnAddClick(GameObject go)
    {
        if (PLAYER.CanBuyPack == true)
        {
            if (PLAYER.PackNeedCert < PLAYER.PackCertCnt)
            {
                string message = string.Format(TEXT.MESSAGE("PackBuy"), PLAYER.PackNeedCert);
                UI.MessageBox_YesNo(message, MsgBoxCallback);

            }
            else
            {
                string message = string.Format(TEXT.MESSAGE("PackCertNotEnough"), PLAYER.PackCertCnt, PLAYER.NeedDiamond);
                UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxCallback1);

            }
        }
        else
        {
            UI.MessageBox_YesNo(TEXT.MESSAGE("BagBuyLimit"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack);
        }
    }

    private void MsgBoxCallback(bool isYes)
    {
        if (isYes == true)
        {
            PLAYER.PackBuy(OnPackBuy);
        }
    }

    /// <summary>
    /// Handles the diamond route. When the diamond balance is below NeedDiamond, it sends the
    /// player to the pay prompt instead of calling PackBuy. For example, with 50 diamonds and a
    /// need of 80, no request is sent.
    /// </summary>
    private void MsgBoxCallback1(bool isYes)
    {
        if (isYes == true)
        {
            if (PLAYER.Currrencise[CurrenciesType.Diamond] < PLAYER.NeedDiamond)
            {
                UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack);
            }
            else
            {
                PLAYER.PackBuy(OnPackBuy);
            }
        }
    }

    /// <summary>
    /// Only a SUCCEES result refreshes the item count label and shows the floating notice; any
    /// other result leaves the screen unchanged. The notice uses depth + 2, the same level as the
    /// bottom panel.
    /// </summary>
    public void OnPackBuy(PKS_ZC_ADD_INVENTORY_COUNT msg)
    {
        if (msg.Result == PKS_ZC_ADD_INVENTORY_COUNT.RESULT.SUCCEES)
        {
            mLabels["Count"].text = PLAYER.GetPackgeItemCnt() + "/" + PLAYER.PackCntMax;
            UI.FloatingBox(TEXT.MESSAGE("PackBuySuccess"), GetComponent<UIPanel>().depth + 2, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
    }

    /// <summary>
    /// Sends every decomposable card except jewels to the item operation panel.
    /// </summary>
    private void OnDecomposeClick(GameObject go)
    {
        Panel_ItemOperation panel = UI.GetPanel<Panel_ItemOperation>();
        List<CardInfo> list = PLAYER.DecomposableList();
        List<CardInfo> composableList = new List<CardInfo>();
        composableList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsJewel == false)
            {
                composableList.Add(list[i]);
            }
        }
        panel.InitCombine(false);
        panel.Init(Panel_ItemOperation.OptType.Decompose, composableList);
        panel.SetVisible(true);
    }

    /// <summary>
    /// Moves this panel to y 10000 before opening the combine operation, and passes only non-jewel
    /// cards, just as decompose does.
    /// </summary>
    private void OnCombineClick(GameObject go)
    {
        transform.localPosition = new Vector3(0, 10000, 0);
        Panel_ItemOperation panel = UI.GetPanel<Panel_ItemOperation>();
        List<CardInfo> list = PLAYER.ComposableList();
        List<CardInfo> composableList = new List<CardInfo>();
        composableList.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsJewel == false)
            {
                composableList.Add(list[i]);
            }
        }
        panel.InitCombine(false);
        panel.Init(Panel_ItemOperation.OptType.Combine, composableList);
        panel.SetVisible(true);
    }

    /// <summary>
    /// Unlike combine and decompose, passes SellList without filtering jewels and calls OnCheckbox
    /// after the panel is shown.
    /// </summary>
    private void OnSellClick(GameObject go)
    {
        transform.localPosition = new Vector3(0, 10000, 0);
        Panel_ItemOperation panel = UI.GetPanel<Panel_ItemOperation>();
        List<CardInfo> list = PLAYER.SellList();
        panel.Init(Panel_ItemOperation.OptType.Sell, list);
        panel.SetVisible(true);
        panel.OnCheckbox();
    }

    private void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    /// <summary>
    /// Selects the fifth tab, which GetCardDicKey maps to key 1.
    /// </summary>
    private void OnFashionClick(GameObject go)
    {
        fashionTog.value = true;
    }

    /// <summary>
    /// DestroyImmediate lowers childCount at once, which is what lets the while loop end; each
    /// equipGrid slot is emptied fully. Badge holders lose only their first child, since
    /// InitEquipItems puts at most one item under each.
    /// </summary>
    private void ClearEquip()
    {
        foreach (Transform child in equipGrid)
        {
            while (child.childCount > 0)
            {
                GameObject.DestroyImmediate(child.GetChild(0).gameObject);
            }
        }

        if (mSprites["Badge0"].transform.childCount > 0)
        {
            GameObject.DestroyImmediate(mSprites["Badge0"].transform.GetChild(0).gameObject);
        }

        if (mSprites["Badge1"].transform.childCount > 0)
        {
            GameObject.DestroyImmediate(mSprites["Badge1"].transform.GetChild(0).gameObject);
        }
        if (mSprites["Badge2"].transform.childCount > 0)
        {
            GameObject.DestroyImmediate(mSprites["Badge2"].transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Package items are not destroyed. InitPackageItems reuses grid children and hides the extras,
    /// so clearing only needs to reset the scroll.
    /// </summary>
    private void ClearPackage()
    {
        ResetScollView();
    }

    /// <summary>
    /// PLAYER.InitPackage runs first because the labels, equipment and grid all read the data it
    /// prepares. Setting allTog selects tab 1, which maps to key 0.
    /// </summary>
    protected override void OnOpen()
    {
        PLAYER.InitPackage();
        mLabels["PowerValue"].text = TEXT.LABEL("Combat") + PLAYER.Power;
        mLabels["Count"].text = PLAYER.GetPackgeItemCnt() + "/" + PLAYER.PackCntMax;
        CreateCharacter();
        InitEquipItems();
        InitPackageItems();

        allTog.value = true;
        InitTip();

        UI.GetPanel<Panel_Resources>().SetVisible(true);

        Panel_Welfare panelwf = UI.GetPanelExist<Panel_Welfare>();
        if (panelwf != null && panelwf.IsVisible())
        {
            panelwf.SetVisible(false);
            welfarePanelClosed = true;
        }
    }

    /// <summary>
    /// Rebuilds the same content as OnOpen after clearing the old slot items and the old preview
    /// model. The active tab, the resources panel and the welfare state are left as they are.
    /// </summary>
    protected override void OnInvalidate()
    {
        ClearEquip();
        ClearPackage();
        GameObject.DestroyImmediate(characterObj);

        PLAYER.InitPackage();
        mLabels["PowerValue"].text = TEXT.LABEL("Combat") + PLAYER.Power;
        mLabels["Count"].text = PLAYER.GetPackgeItemCnt() + "/" + PLAYER.PackCntMax;
        CreateCharacter();
        InitEquipItems();
        InitPackageItems();

        InitTip();
    }

    /// <summary>
    /// Hides the resources panel, destroys the slot items and the preview, reopens the welfare
    /// panel only if OnOpen hid it, and resets the tab key to 0.
    /// </summary>
    protected override void OnClose()
    {

        UI.GetPanel<Panel_Resources>().SetVisible(false);

        ClearEquip();
        ClearPackage();
        GameObject.DestroyImmediate(characterObj);

        if (welfarePanelClosed)
        {
            UI.SetVisiblePanel<Panel_Welfare>(true);
            welfarePanelClosed = false;
        }
        curTabKey = 0;

        ClearEquip();
        ClearPackage();
        if (characterObj != null)
        {
            GameObject.DestroyImmediate(characterObj);
            characterObj = null;
        }
    }

    /// <summary>
    /// Equip slots 0 to 5 map to equipGrid children 0 to 5, and a new list item is created in each
    /// on every call. That is why callers run ClearEquip first. Slots 10, 11 and 12 are badges, and
    /// a value above 0 is treated as an occupied slot.
    /// </summary>
    private void InitEquipItems()
    {
        // Badge background sprites are re-enabled first, then hidden below only for badges that
        // hold an item.
        mSprites["Badge0"].enabled = true;
        mSprites["Badge1"].enabled = true;
        mSprites["Badge2"].enabled = true;
        for (int i = 0; i < 6; i++)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(equipGrid.GetChild(i), Vector3.zero);
			item.inPackage = false;
            CardInfo equip = PLAYER.GetCardByUID(PLAYER.equipSlots[i]);
            item.Init(equip, false);
        }
        if (PLAYER.equipSlots[10] > 0)
        {
            ListItem_ItemNew item;
            // Reuses the existing badge item if one is present, so repeated calls do not stack
            // items under the holder.
            if (mSprites["Badge0"].transform.childCount == 0)
            {
                item = UI.CreateListItem<ListItem_ItemNew>(mSprites["Badge0"].transform, Vector3.zero);
            }
            else
            {
                item = mSprites["Badge0"].transform.GetChild(0).GetComponent<ListItem_ItemNew>();
            }
			item.inPackage = false;
            CardInfo equip = PLAYER.GetCardByUID(PLAYER.equipSlots[10]);
            item.Init(equip, false);
            item.BadgeStyle(false);
            mSprites["Badge0"].enabled = false;
        }
        if (PLAYER.equipSlots[11] > 0)
        {
            ListItem_ItemNew item;
            if (mSprites["Badge1"].transform.childCount == 0)
            {
                item = UI.CreateListItem<ListItem_ItemNew>(mSprites["Badge1"].transform, Vector3.zero);
            }
            else
            {
                item = mSprites["Badge1"].transform.GetChild(0).GetComponent<ListItem_ItemNew>();
            }
			item.inPackage = false;
            CardInfo equip = PLAYER.GetCardByUID(PLAYER.equipSlots[11]);
            item.Init(equip, false);
            item.BadgeStyle(false);
            mSprites["Badge1"].enabled = false;
        }
        if (PLAYER.equipSlots[12] > 0)
        {
            ListItem_ItemNew item;
            if (mSprites["Badge2"].transform.childCount == 0)
            {
                item = UI.CreateListItem<ListItem_ItemNew>(mSprites["Badge2"].transform, Vector3.zero);
            }
            else
            {
                item = mSprites["Badge2"].transform.GetChild(0).GetComponent<ListItem_ItemNew>();
            }
			item.inPackage = false;
            CardInfo equip = PLAYER.GetCardByUID(PLAYER.equipSlots[12]);
            item.Init(equip, false);
            item.BadgeStyle(false);
            mSprites["Badge2"].enabled = false;
        }
    }

    /// <summary>
    /// Shows each tip icon only when its feature is unlocked. The sprite name is the quality prefix
    /// for data's FontColor plus a suffix. When data is null it uses the black variant. Of the out
    /// values, only data is used.
    /// </summary>
    private void InitTip()
    {
        if (PLAYER.CheckRaiseStarUnlock())
        {
            mSprites["TipStar"].gameObject.SetActive(true);
            DataProperty.Data data;
            DataProperty.Data data2;
            int x, y, h, w;
            PLAYER.GetRaiseStarExt(out x, out y, out h, out w, out data, out data2);
            if (data != null)
            {
                int colorIndex = data.GetInt("FontColor");
                mSprites["TipStar"].spriteName = COLOR_CARD.GetQualityTipTitle(colorIndex, false) + "_startip";
            }
            else
            {
                mSprites["TipStar"].spriteName = "tip_black_startip";
            }
        }
        else
        {
            mSprites["TipStar"].gameObject.SetActive(false);
        }
        if (PLAYER.CheckInlayUnlock())
        {
            mSprites["TipJewel"].gameObject.SetActive(true);
            DataProperty.Data data;
            DataProperty.Data data2;
            int x, y, h, w;
            PLAYER.GetInlayExt(out x, out y, out h, out w, out data, out data2);
            if (data != null)
            {
                int colorIndex = data.GetInt("FontColor");
                mSprites["TipJewel"].spriteName = COLOR_CARD.GetQualityTipTitle(colorIndex, false) + "_jeweltip";
            }
            else
            {
                mSprites["TipJewel"].spriteName = "tip_black_jeweltip";
            }
        }
        else
        {
            mSprites["TipJewel"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Key 0 lists the whole inventory minus equipment pieces, and any other key uses the cardDic
    /// list for that key. A missing key gives an empty list, so every grid child is hidden.
    /// Recommendation marks apply only to keys 0 and 4.
    /// </summary>
    private void InitPackageItems()
    {
        List<CardInfo> list = new List<CardInfo>();
        if (curTabKey == 0)
        {
            foreach (var item in PLAYER.inven)
            {
                if (item.Value.Type == (int)eCardType.EQUIP_PIECE)
                    continue;
                list.Add(item.Value);
            }
        }
        else if (PLAYER.cardDic.ContainsKey(curTabKey))
        {
            list = PLAYER.cardDic[curTabKey];
        }
        List<ulong> recommend = null;
        if (curTabKey == 0 || curTabKey == 4)
        {
            recommend = PLAYER.GetRecommendList();
        }

        int childCnt = packageGrid.childCount;
        int childIdx = 0;

        for (int i = 0; i < list.Count; i++)
        {
            CardInfo card = list[i];
            // Equipped equipment is already shown in the slots, so it is skipped and does not use
            // up a grid cell.
            if (card.Type == (int)eCardType.EQUIP && card.IsEquipped == true) continue;

            ListItem_ItemNew item = null;
            // Reuses grid children by index and creates new ones only past the existing count, so
            // the grid never shrinks; extra children are hidden below.
            if (childIdx < childCnt)
                item = packageGrid.GetChild(childIdx).GetComponent<ListItem_ItemNew>();
            else
                item = UI.CreateListItem<ListItem_ItemNew>(packageGrid, Vector3.zero);

            item.gameObject.SetActive(true);
            item.inPackage = true;
            if (recommend != null && recommend.Contains(card.uid))
            {
                item.Init(card, true);
            }
            else
            {
                item.Init(card, false);
            }
            childIdx += 1;
        }
        for (int i = childIdx; i < childCnt; i++)
        {
            packageGrid.GetChild(i).gameObject.SetActive(false);
        }
        packageGrid.GetComponent<UITable>().Reposition();

        int totalHeight = 0;
        // Rounds up to whole rows of five and counts hidden children too. For example, 23 children
        // give (23 + 4) / 5 = 5 rows, or 480 pixels, and the clamp never lets the height drop
        // below the starting height.
        totalHeight = (packageGrid.childCount + 4) / 5 * itemHeight;
        totalHeight = Mathf.Clamp(totalHeight, originSVBgHeight, int.MaxValue);
        mSprites["SVBg"].height = totalHeight;
    }

    /// <summary>
    /// Reads the toggle that raised the event from UIToggle.current. The tab number is the last
    /// character of its name, so "Tab3" gives 3, which maps to key 2. The selected tab's label is
    /// hidden with alpha 0, and a deselected tab's label is shown again.
    /// </summary>
    public void OnTogValueChanged()
    {
        if (UIToggle.current)
        {
            UILabel label = UIToggle.current.transform.Find("Background/tab").GetComponent<UILabel>();

            if (UIToggle.current.value == true)
            {
                string name = UIToggle.current.name;
                int endChar = ZALVEROUtil.ToInt(name.Substring(name.Length - 1, 1));
                curTabKey = GetCardDicKey(endChar);
                ClearPackage();
                InitPackageItems();
                ResetScollView();
                label.alpha = 0;
            }
            else
            {
                label.alpha = 1;
            }
        }
    }

    /// <summary>
    /// Resets both the panel position and clipOffset, because the scroll view moves these two
    /// together; resetting only one would shift the clip area away from the items.
    /// </summary>
    private void ResetScollView()
    {
        packageGrid.parent.transform.localPosition = originSVPos;
        packageGrid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    /// <summary>
    /// Maps the tab number to a cardDic key. Any other number returns -1, which shows an empty grid
    /// unless cardDic has a -1 entry.
    /// </summary>
    private int GetCardDicKey(int idx)
    {
        switch (idx)
        {
            case 1:
                return 0;
            case 2:
                return 4;
            case 3:
                return 2;
            case 4:
                return 3;
            case 5:
                return 1;
        }
        return -1;
    }

    /// <summary>
    /// Builds the preview under mainModel at a fixed offset and scale. Removing its BoxCollider
    /// means the model gets no collider-based input.
    /// </summary>
    private void CreateCharacter()
    {
        int[] equips = PLAYER.GetCharacterEquipInfo();
        characterObj = ZooUtil.MakePreviewCharacter(PLAYER.CurrentActorInfo.jobID, equips, mainModel);
        characterObj.transform.localPosition = new Vector3(0, -108.52f, 0);
        characterObj.transform.localScale = Vector3.one * 260;
        GameObject.DestroyImmediate(characterObj.GetComponent<BoxCollider>());
    }

    /// <summary>
    /// Finds the grid cell by reference equality of mCardInfo and starts the animation for the
    /// first match only. If no cell holds this card, the mask stays off and no equip request is
    /// sent.
    /// </summary>
    public void PlayEquipAnim(CardInfo Equip)
    {
        CardInfo equip = Equip;
        for (int i = 0; i < packageGrid.childCount; i++)
        {
            if (packageGrid.GetChild(i).GetComponent<ListItem_ItemNew>().mCardInfo == equip)
            {
                EnableMask(true);
                StartCoroutine(CreateReplica(equip, i));
                break;
            }

        }
    }

    /// <summary>
    /// Runs the equip sequence: create a hidden copy, scroll if needed, lift the copy above the
    /// grid, hide the original, tween it to its slot, play the effect, then send the equip request.
    /// </summary>
    IEnumerator CreateReplica(CardInfo equip, int equip_id)
    {
        yield return new WaitForSeconds(0.2f);

        item_replica = UI.CreateListItem<ListItem_ItemNew>(packageGrid, Vector3.zero);
        item_replica.Init(equip, false);
        item_replica.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        // Indices above 19 are past the first four rows of five, so the view scrolls to the item's
        // row. For example, index 24 gives (24 + 1) / 5 = 5 rows, so clipOffset y is -485 and the
        // panel y is 48.5 + 485 = 533.5.
        if (equip_id > 19)
        {
            packageGrid.parent.GetComponent<UIPanel>().clipOffset = -Vector2.up * ((equip_id + 1) / 5) * 97;
            Vector3 locPos = packageGrid.parent.localPosition;
            locPos.y = 48.5f;
            locPos.y += ((equip_id + 1) / 5) * 97;
            packageGrid.parent.localPosition = locPos;
            packageGrid.parent.GetComponent<UIScrollView>().Scroll(0.01f);

            yield return new WaitForSeconds(0.3f);
        }

        // Its own UIPanel at depth 25, plus raised sprite depths, draws the copy above the grid
        // while it flies.
        item_replica.gameObject.AddComponent<UIPanel>().depth = 25;
        // The position is copied while the copy is still under packageGrid. Setting
        // Transform.parent then keeps the world position, so the copy starts exactly over the
        // original cell.
        item_replica.transform.localPosition = packageGrid.GetChild(equip_id).GetComponent<ListItem_ItemNew>().transform.localPosition;
        item_replica.transform.parent = equipGrid;

        item_replica.transform.FindChild("Sprite_Bg").GetComponent<UISprite>().depth = 507;
        item_replica.transform.FindChild("Sprite_Border").GetComponent<UISprite>().depth = 509;
        item_replica.transform.FindChild("Sprite_Icon").GetComponent<UISprite>().depth = 510;
        item_replica.transform.localPosition += Vector3.forward * -10;
        item_replica.gameObject.SetActive(true);
		
		SOUND.PlaySound("Sound/system/forge_loop");
		
        yield return new WaitForSeconds(0.2f);
        packageGrid.GetChild(equip_id).GetComponent<ListItem_ItemNew>().gameObject.SetActive(false);

        // CheckPos and CheckDuration are keyed by ItemType, which picks the target slot. The wait
        // adds 0.1 seconds so the tween finishes before the copy is reparented.
        TweenPosition.Begin(item_replica.gameObject, CheckDuration(equip.ItemType), CheckPos(equip.ItemType));
        yield return new WaitForSeconds(CheckDuration(equip.ItemType) + 0.1f);
        item_replica.transform.parent = transform;
		
		SOUND.PlaySound("Sound/system/sys_equipreinforce_jinjie");
		
		GameObject eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_zhuangbeitihuan", item_replica.transform);
		eff.transform.parent = transform;
		UIAdapterUtil.SetParticleEffectAdapter(eff);
		GameObject.Destroy(eff, 1f);

        yield return new WaitForSeconds(0.2f);
        // The equip request goes out only after the animation. OnEquip handles the reply and lifts
        // the mask.
        equip.Equip(OnEquip);
        GameObject.Destroy(item_replica.gameObject);

    }
    /// <summary>
    /// For success, missing card and not enough cost, it lifts the mask and stops the timeout.
    /// Success also plays a sound. Any other result leaves the mask for CloseMask_delay to lift
    /// after three seconds.
    /// </summary>
    private void OnEquip(PKS_ZC_CARD_EQUIP msg)
    {
        UI.ReleaseWait();
        if (msg.result == PKS_ZC_CARD_EQUIP.RESULT.SUCCEES)
        {
            SOUND.PlaySound("Sound/system/pickup");
			
            EnableMask(false);
            // The string form of StopCoroutine matches EnableMask starting this coroutine by name.
            StopCoroutine("CloseMask_delay");
        }
        else if (msg.result == PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTFOUND_CARD)
        {
            EnableMask(false);
            StopCoroutine("CloseMask_delay");
        }
        else if (msg.result == PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTENOUGH_COST)
        {
            EnableMask(false);
            StopCoroutine("CloseMask_delay");
        }
    }

    /// <summary>
    /// Gives the tween target in equipGrid space, the copy's parent during the tween. Even slots
    /// use the x -493.5 column, odd slots the x -182 column, and slots 0 to 5 fall into three rows.
    /// Any other value gives the zero vector.
    /// </summary>
    private Vector3 CheckPos(int slot)
    {
        Vector3 pos = Vector3.zero;
        switch (slot)
        {
            case 0:
                pos = new Vector3(-493.5f, 106, -10);
                break;
            case 1:
                pos = new Vector3(-182, 106, -10);
                break;
            case 2:
                pos = new Vector3(-493.5f, -5, -10);
                break;
            case 3:
                pos = new Vector3(-182, -5, -10);
                break;
            case 4:
                pos = new Vector3(-493.5f, -117.5f, -10);
                break;
            case 5:
                pos = new Vector3(-182, -117.5f, -10);
                break;
        }
        return pos;
    }

    /// <summary>
    /// Slots 0, 2 and 4 take 0.6 seconds and slots 1, 3 and 5 take 0.4 seconds. Any other value
    /// uses the 0.5 second default.
    /// </summary>
    private float CheckDuration(int slot)
    {
        float duration = 0.5f;
        switch (slot)
        {
            case 0:
                duration = 0.6f;
                break;
            case 1:
                duration = 0.4f;
                break;
            case 2:
                duration = 0.6f;
                break;
            case 3:
                duration = 0.4f;
                break;
            case 4:
                duration = 0.6f;
                break;
            case 5:
                duration = 0.4f;
                break;

        }
        return duration;
    }

    /// <summary>
    /// Enabling limits the first UICamera to Guide-layer events, moves the guide mask to that layer
    /// at depth 100, and starts the three second timeout. Disabling sets a new receiver mask and
    /// hides the mask at depth -1.
    /// </summary>
    private void EnableMask(bool enable)
    {
        int layer = LayerMask.NameToLayer("UI");
        if (enable)
        {
            layer = LayerMask.NameToLayer("Guide");
            UICamera.list[0].eventReceiverMask = 1 << layer;
            UI.GetPanel<Panel_GuideMask>().SetMode(1);
            UI.GetPanel<Panel_GuideMask>().SetVisible(true);
            UI.GetPanel<Panel_GuideMask>().gameObject.layer = layer;
            UI.GetPanel<Panel_GuideMask>().GetComponent<UIPanel>().depth = 100;
            StartCoroutine("CloseMask_delay");
        }
        else
        {

            UICamera.list[0].eventReceiverMask = LayerMask.NameToLayer("Everything");
            UI.GetPanel<Panel_GuideMask>().GetComponent<UIPanel>().depth = -1;
            UI.GetPanel<Panel_GuideMask>().SetVisible(false);
        }
    }

    /// <summary>
    /// If no equip reply lifts the mask within three seconds, this releases the wait and lifts the
    /// mask, so input is not blocked for good.
    /// </summary>
    IEnumerator CloseMask_delay()
    {
        yield return new WaitForSeconds(3.0f);
        if (UI.GetPanel<Panel_GuideMask>().IsVisible())
        {
            UI.ReleaseWait();
            EnableMask(false);
        }
    }
}
