/*
 * Drives one popup panel that works in four modes chosen by Init: combining materials (a plain
 * layout or a jewel layout with selectable odds options), decomposing items, building a sell list,
 * and forging equipment. Init activates the matching root, wires the buttons and fills the shared
 * left-hand grid through InitItems; OnOpen then picks a row, and ChangeCur fills the right-hand
 * detail for the current card. Action buttons check gold, material counts and package space, then
 * send a request on the card. The server callback reloads the package and rebuilds the grid,
 * trying to keep the same card selected. curCard, curIdx, curType and the per-mode last-selected
 * indexes are the state shared across these steps, InitCombine must run before Init to choose the
 * jewel layout, and OnClose clears the grids and restores the hidden package panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Share;
using Message.Server.Game.Protocol.ZC;
using System.Linq;

// 材料合成/材料分解/装备锻造/装备出售 面板
public class Panel_ItemOperation : IPanel
{
	/// <summary>
	/// Selects the mode set by Init. It decides which root objects are active, which handlers the
	/// shared buttons get, and which branch ChangeCur, InitItems and GetLastSelected take.
	/// </summary>
	public enum OptType
	{
		Combine,
		Decompose,
		Sell,
		Forge,
	}
	
	/// <summary>
	/// Label and sprite lookups keyed by element name, filled once in OnAwake. Every later access
	/// uses these string keys, so renaming an object in the prefab breaks the matching lookup.
	/// </summary>
	Dictionary<string, UILabel>     mLabels;
	Dictionary<string, UISprite>    mSprites;
	
	private OptType type;
	/// <summary>
	/// True puts Combine mode into the jewel layout (the RandomCombine root). It is set through
	/// InitCombine before Init, and OnDecompose also reads it to choose which cards to list.
	/// </summary>
	private bool isRandom = false;
    /// <summary>
    /// Remembered from the last jewel-combine click so OnRandomCombine knows whether to show the
    /// batch summary popup or the single-result effect.
    /// </summary>
    private bool isAllCombine = false;  // 是否全部合成
    /// <summary>
    /// isChange is true when ChangeCur switched to a different card; changeType holds the curType
    /// in force before that switch, which OnRandomCombine restores after a batch combine.
    /// </summary>
    private bool isChange = false;
    private int changeType = 2;
    /// <summary>
    /// Selected option of the jewel combine. OnFirstClick, OnSecondClick and OnThirdClick set it to
    /// CombineType2, 3 or 4 of the current card; it serves both as the material count checked and
    /// as the key for the price lookup.
    /// </summary>
    private int curType = 2;
    /// <summary>
    /// Height in pixels of one sell-bar row, used by CulSVBgHeight.
    /// </summary>
    private int itemHeight = 96;
    /// <summary>
    /// Requirement text built by the option handlers and reused by ChangeCur when it redraws the
    /// jewel layout.
    /// </summary>
    string contentStr = string.Empty;
	
	Transform sellRoot;
	Transform sellGrid;
    Transform Item2;
    Transform Item3;
	
	Transform combineRoot;
    Transform combineRandomRoot;
	Transform forgeRoot;
	Transform aboveSlot;
	Transform btm1Slot;
	Transform btm2Slot;
	Transform btm3Slot;
	
	Transform grid;
	/// <summary>
	/// Rows of the left grid in display order; combineLastSelected, decombineLastSelected and
	/// curIdx are indexes into this list. InitItems only appends, so ClearGrid empties it before
	/// each rebuild.
	/// </summary>
	List<ListItem_ItemDetail> mItemList= new List<ListItem_ItemDetail>();
	
	/// <summary>
	/// Card currently shown on the right side. After a package reload, InitItems replaces it with
	/// the fresh inventory instance of the same uid, or clears it outside Forge mode.
	/// </summary>
	CardInfo curCard;
	
	/// <summary>
	/// Row index of the last selected card for each mode, -1 when there is none. It is used to
	/// reselect a row after a rebuild and on reopening.
	/// </summary>
	int combineLastSelected = -1;
	int decombineLastSelected = -1;

    UIToggle checkbox;
    /// <summary>
    /// Forge data keyed by type_id: each list holds the result at index 0 and the materials at 1 to
    /// 3. The field holds the same dictionary object passed to Init, so ClearGrid empties the
    /// caller's instance as well.
    /// </summary>
    Dictionary<int, List<Share.CardInfo>> forgeDic = new Dictionary<int, List<Share.CardInfo>>();
    /// <summary>
    /// Cards placed in the sell bar and sent by PLAYER.Sell; ChangeCur uses ContainsSellItem to
    /// keep the same uid from being added twice.
    /// </summary>
    List<Share.CardInfo> sell_list = new List<Share.CardInfo>();
	/// <summary>
	/// Scroll view positions and the sell background height are captured in OnAwake and restored
	/// after each rebuild, so a refreshed list starts at the top.
	/// </summary>
	Vector3 originSVPos;
    Vector3 originSellSVPos;
    int originSVBgHeight;

    /// <summary>
    /// Set when Init received a target card; GetLastSelected then selects row curIdx instead of the
    /// remembered per-mode index.
    /// </summary>
    bool isHavTarget = false;

    Panel_PetDescription desPanel;

    /// <summary>
    /// Keeps both clipped scroll panels above this panel: the item grid two depth levels up and the
    /// sell grid three, so the sell list draws over the item grid.
    /// </summary>
    protected override void OnSetDepth()
    {
        int panelDepth = GetComponent<UIPanel>().depth + 2;
        grid.parent.GetComponent<UIPanel>().depth = panelDepth;
        sellGrid.parent.GetComponent<UIPanel>().depth = panelDepth + 1;
    }

    /// <summary>
    /// Must be called before Init to choose the jewel layout for Combine. The flag stays set until
    /// changed again, so later Init calls reuse it.
    /// </summary>
    public void InitCombine(bool isJewel = false)
    {
        this.isRandom = isJewel;
    }
	/// <summary>
	/// Moves the package panel out of sight (OnClose moves it back to the origin), then sets up one
	/// mode. card_list fills the grid in Combine, Decompose and Sell; Forge ignores it and builds
	/// its list from cardDic. When target is given, curIdx counts the rows before the row with the
	/// same ID.
	/// </summary>
	public void Init(OptType type, List<Share.CardInfo> card_list = null, CardInfo target = null, Dictionary<int, List<Share.CardInfo>> cardDic = null)
	{
		// 隐藏装备包裹
        Panel_PackageNew package = UI.GetPanel<Panel_PackageNew>();
        package.transform.localPosition = new Vector3(0f, 10000f, 0f);
		this.type = type;
        if (type == OptType.Combine)
        {
            // The jewel layout starts on the first odds option: its button gets the selected
            // sprites and the single-outcome Item2 block is shown.
            if (isRandom == true)
            {
                sellRoot.gameObject.SetActive(false);
                forgeRoot.gameObject.SetActive(false);
                combineRoot.gameObject.SetActive(false);
                combineRandomRoot.gameObject.SetActive(true);
                mLabels["ruleRandomTitle"].text = TEXT.LABEL("combineRuleText11");
                mSprites["First"].spriteName = "btn_select";
                mSprites["FirstText"].spriteName = "2h1_select";
                mSprites["Second"].spriteName = "btn_h";
                mSprites["SecondText"].spriteName = "3h1";
                mSprites["Third"].spriteName = "btn_h";
                mSprites["ThirdText"].spriteName = "4h1";
                Item2.gameObject.SetActive(true);
                Item3.gameObject.SetActive(false);
                mSprites["RandomCombineAllText"].spriteName = "allCombine";
                mSprites["RandomCombineText"].spriteName = "combine";
                UIEventListener.Get(mSprites["RandomCombineAll"].gameObject).onClick = OnRandomCombineAllClick;
                UIEventListener.Get(mSprites["RandomCombine"].gameObject).onClick = OnRandomCombineClick;
                InitItems(card_list);
            }
            else
            {
                sellRoot.gameObject.SetActive(false);
                forgeRoot.gameObject.SetActive(false);
                combineRoot.gameObject.SetActive(true);
                combineRandomRoot.gameObject.SetActive(false);
                mLabels["ruleTitle"].text = TEXT.LABEL("combineRuleText11");
                mSprites["CombineAllText"].spriteName = "allCombine";
                mSprites["CombineText"].spriteName = "combine";
                mLabels["Rule"].text = TEXT.MESSAGE("combineRule");
                UIEventListener.Get(mSprites["CombineAll"].gameObject).onClick = OnCombineAllClick;
                UIEventListener.Get(mSprites["Combine"].gameObject).onClick = OnCombineClick;
                InitItems(card_list);
            }
        }
        else if (type == OptType.Decompose)
        {
            sellRoot.gameObject.SetActive(false);
            forgeRoot.gameObject.SetActive(false);
            combineRoot.gameObject.SetActive(true);
            combineRandomRoot.gameObject.SetActive(false);
            mLabels["ruleTitle"].text = TEXT.LABEL("disposeRuleText11");
            mSprites["CombineAllText"].spriteName = "allDecompose";
            mSprites["CombineText"].spriteName = "decompose";
            mLabels["Rule"].gameObject.SetActive(true);
            mLabels["Rule"].text = TEXT.MESSAGE("DecomposeRule");
            UIEventListener.Get(mSprites["CombineAll"].gameObject).onClick = OnDecomposeAllClick;
            UIEventListener.Get(mSprites["Combine"].gameObject).onClick = OnDecomposeClick;
            InitItems(card_list);
        }
        else if (type == OptType.Sell)
        {
            sellRoot.gameObject.SetActive(true);
            forgeRoot.gameObject.SetActive(false);
            combineRoot.gameObject.SetActive(false);
            combineRandomRoot.gameObject.SetActive(false);
            InitItems(card_list);
            
            // SellConfirm submits the whole sell bar. The running total restarts from zero here
            // because AddSellItem and DeselectItem only add to or subtract from it.
            UIEventListener.Get(mSprites["SellConfirm"].gameObject).onClick = OnSellAllClick;

            totalPrice = 0;
            UpdateSellPrice();
        }
        else if (type == OptType.Forge)
        {
			forgeDic = cardDic;
            forgeRoot.gameObject.SetActive(true);
            sellRoot.gameObject.SetActive(false);
            combineRoot.gameObject.SetActive(false);
            combineRandomRoot.gameObject.SetActive(false);

            // The grid shows the index-1 entry of each forge list, one row per type_id; InitItems
            // later looks the full list up again by that type_id.
            List<CardInfo> list = new List<CardInfo>();
            foreach (var item in forgeDic)
            {
                list.Add(item.Value[1]);
            }

            UIEventListener.Get(mSprites["Forge"].gameObject).onClick = OnForgeClick;
            UIEventListener.Get(mSprites["Info"].gameObject).onClick = OnInfoClick;
            InitItems(list);
        }

        // Counting stops at the first row whose ID matches; if no row matches, curIdx ends at the
        // row count. curIdx is not reset here, only in OnClose, so the count is added to its
        // current value.
        if (target != null)
        {
            isHavTarget = true;
            foreach(var item in mItemList)
            {
                if (item.Card.ID == target.ID)
                    break;
                else
                    curIdx++;
            }
        }
	}

    /// <summary>
    /// Row to scroll to and select. Init sets it from the target, GetLastSelected from the
    /// remembered row, and the server callbacks after a rebuild.
    /// </summary>
    int curIdx = 0;
    /// <summary>
    /// Waits until the end of the frame so the grid has been laid out, then scrolls so row curIdx
    /// is at the top: the clip offset and the panel position move by the same amount in opposite
    /// directions. With curIdx 3 and a cell height of 100, the clip offset becomes (0, -300) and
    /// the panel's y becomes the fixed base plus 300, after which the scroll view is nudged by a
    /// small delta.
    /// </summary>
    IEnumerator DoSVPos()
    {
        yield return new WaitForEndOfFrame();
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        grid.parent.GetComponent<UIPanel>().clipOffset = -Vector2.up * curIdx * uiGrid.cellHeight;
        Vector3 locPos = grid.parent.localPosition;
        locPos.y = -13.3f;
        locPos.y = locPos.y + curIdx * uiGrid.cellHeight;
        grid.parent.localPosition = locPos;
        grid.parent.GetComponent<UIScrollView>().Scroll(0.01f);
    }

    /// <summary>
    /// Frame sprite for an icon: a null card gets "white", otherwise PLAYER.UpdateItemEdge supplies
    /// the name.
    /// </summary>
    private string GetIconBG(CardInfo info)
    {
        string bgName = string.Empty;
        if (info == null)
        {
            bgName = "white";
        }
        else
        {
            bgName = PLAYER.UpdateItemEdge(info);
        }
        return bgName;
    }
    /// <summary>
    /// Subscribed to PLAYER.RefreshCurrenciesTask while the panel is open. Only Forge mode reacts:
    /// the forge cost turns gold when GOLD covers curCard.Evolution_Price and pale red otherwise,
    /// so curCard must already be set in that mode.
    /// </summary>
    public void UpdateCoin()
    {
        if (type == OptType.Combine)
        {
        }
        else if (type == OptType.Decompose)
        {
        }
        else if (type == OptType.Forge)
        {
            mLabels["ForgeCost"].color = (PLAYER.Currrencise[CurrenciesType.GOLD] >= curCard.Evolution_Price) ? COLOR.Coin_GlodColor : COLOR.PaleRedColor;
        }
    }
    /// <summary>
    /// Makes card current and redraws the right side for the active mode. Before switching,
    /// isChange records whether a different card was chosen and changeType saves the option in
    /// force. The Forge and Sell branches do not draw card itself: Forge swaps curCard for the
    /// result card of its type_id, and Sell adds card to the sell bar once per uid. UpdateCoin runs
    /// last so the forge cost colour follows the new card.
    /// </summary>
    public void ChangeCur(CardInfo card)
    {
        if (curCard != card)
        {
            changeType = curType;
            isChange = true;
        }
        else
        {
            isChange = false;
        }
        curCard = card;
        if (type == OptType.Combine)
        {
            // The plain combine layout is drawn when combineRoot is active, and the jewel layout
            // otherwise.
            if (combineRoot.gameObject.activeSelf == true)
            {
                combineLastSelected = GetSelectedItem();
                contentStr = string.Format(TEXT.LABEL("CombineReq"), (object)card.CombineNeedCnt);

                SetRightItem(card.Name, mLabels["ItemName1"], COLOR_CARD.GetQualityColor(card.quality, card.IsJewel, true), contentStr, mLabels["Content1"], card.AtlasName, card.IconName, mSprites["Icon1"], card.CurrentCount, mLabels["Count1"], GetIconBG(card), mSprites["IconBg1"]);
                // The target count is an integer quotient: holding 7 with CombineNeedCnt 3 shows
                // 2.
                SetRightItem(card.CombineTarget.Name, mLabels["ItemName2"], COLOR_CARD.GetQualityColor(card.CombineTarget.quality, card.IsJewel, true), string.Empty, null, card.CombineTarget.AtlasName, card.CombineTarget.IconName, mSprites["Icon2"], card.CurrentCount / card.CombineNeedCnt, mLabels["Count2"], GetIconBG(card.CombineTarget), mSprites["IconBg2"]);
                string cost = string.Format( TEXT.MESSAGE("CombineCost"), card.CombineCost);
                mLabels["Cost"].text = cost;
            }
            else
            {
                combineLastSelected = GetSelectedItem();
                // contentStr here is whatever the last option handler built; when the card
                // changed, OnFirstClick below rebuilds it along with the rest of the layout for
                // the first option.
                SetRandomRightItem(card.Name, mLabels["RandomItemName1"], COLOR_CARD.GetQualityColor(card.quality, card.IsJewel, true), contentStr, mLabels["RandomContent1"], card.AtlasName, card.IconName, mSprites["RandomIcon1"], card.CurrentCount, mLabels["RandomCount1"], GetIconBG(card), mSprites["RandomIconBg1"]);
                SetRandomRightItem(card.RandomCombineTarget2.Name, mLabels["RandomItemName2"], COLOR_CARD.GetQualityColor(card.RandomCombineTarget2.quality, card.IsJewel, true), string.Empty, null, card.RandomCombineTarget2.AtlasName, card.RandomCombineTarget2.IconName, mSprites["RandomIcon2"], card.CurrentCount / card.CombineNeedCnt, mLabels["RandomCount2"], GetIconBG(card.RandomCombineTarget2), mSprites["RandomIconBg2"]);
                // The stored success value is divided by 100 before the percent sign is appended.
                string successRate = string.Format(TEXT.LABEL("SeccessRate"), (card.CombineSucceed2 / 100) + "%");
                mLabels["RandomContent2"].text = successRate;

                if(isChange == true)
                {
                    OnFirstClick(mSprites["First"].gameObject);
                }
            }
        }
        else if (type == OptType.Decompose)
        {
            decombineLastSelected = GetSelectedItem();
            SetRightItem(card.Name, mLabels["ItemName1"], COLOR_CARD.GetQualityColor(card.quality, card.IsJewel, true), string.Empty, mLabels["Content1"], card.AtlasName, card.IconName, mSprites["Icon1"], card.CurrentCount, mLabels["Count1"], GetIconBG(card), mSprites["IconBg1"]);

            // The decompose output is shown as CurrentCount × DecomNeedCnt, so 4 held with
            // DecomNeedCnt 3 shows 12.
            SetRightItem(card.DecomTarget.Name, mLabels["ItemName2"], COLOR_CARD.GetQualityColor(card.DecomTarget.quality, card.DecomTarget.IsJewel, true), string.Empty, null, card.DecomTarget.AtlasName, card.DecomTarget.IconName, mSprites["Icon2"], card.CurrentCount * card.DecomNeedCnt, mLabels["Count2"], GetIconBG(card.DecomTarget), mSprites["IconBg2"]);
            string cost = string.Format( TEXT.MESSAGE("DecomposeCost"), card.DecomCost);
            mLabels["Cost"].text = cost;
        }
        else if (type == OptType.Forge)
        {
            // Forge lists need at least four entries: index 0 is the result shown in the Above
            // slot, and indices 1 to 3 are the three materials. curCard becomes the result card,
            // so the forge cost and OnForgeClick use its price.
            List<CardInfo> cardList = forgeDic[card.type_id];
            curCard = cardList[0];
            mLabels["EquipName"].text = cardList[0].Name;
            mLabels["EquipName"].color = COLOR_CARD.GetQualityColor(cardList[0].quality, false, false);
            mLabels["Score"].text = TEXT.LABEL("weaponScore") + cardList[0].EquipScore;
            mLabels["Score"].color = mLabels["EquipName"].color;

            // The first child of propGroup is a template label used for the first property. Each
            // further property gets a clone placed one label height lower per index, so the third
            // property (i = 2) sits two heights below. ClearForgeProp first removes the clones
            // left from an earlier card.
            Transform propGroup = forgeRoot.Find("propGroup");
            int i = 0;
            ClearForgeProp();
            foreach (var prop in cardList[0].BaseProp)
            {
                Transform propItem = propGroup.GetChild(0);
                if (i == 0)
                {
                    propItem.GetComponent<UILabel>().text = prop.Value.CName + " : " + prop.Value.Num;
                }
                else
                {
                    GameObject obj = (GameObject)GameObject.Instantiate(propItem.gameObject);
                    obj.transform.parent = propGroup;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = propItem.localPosition - Vector3.up * i * propItem.GetComponent<UILabel>().height;
                    obj.GetComponent<UILabel>().text = prop.Value.CName + " : " + prop.Value.Num;
                }
                i++;
            }
            mLabels["Detail"].text = cardList[0].ItemDescription;

			
            // Fresh item views are created in the four slots each time; the ClearForgeProp call
            // above destroyed the previous ones.
            ListItem_ItemNew tmp = UI.CreateListItem<ListItem_ItemNew>(aboveSlot);
            tmp.inPackage = false;
            tmp.Init(cardList[0], false, false, true);
            tmp = UI.CreateListItem<ListItem_ItemNew>(btm1Slot);
            tmp.inPackage = false;
            tmp.Init(cardList[1], false, false, true);
            tmp = UI.CreateListItem<ListItem_ItemNew>(btm2Slot);
            tmp.inPackage = false;
            tmp.Init(cardList[2], false, false, true);
            tmp = UI.CreateListItem<ListItem_ItemNew>(btm3Slot);
            tmp.inPackage = false;
            tmp.Init(cardList[3], false, false, true);

            // Each material count is shown as held/needed, in red while below ForgeNeedCnt and in
            // green once it is reached.
            if (cardList[1].CurrentCount < cardList[1].ForgeNeedCnt)
            {
                mLabels["ItemNum1"].text = COLOR.NRed + cardList[1].CurrentCount + COLOR.NEnd + "/" + cardList[1].ForgeNeedCnt.ToString();
            }
            else
            {
                mLabels["ItemNum1"].text = COLOR.NGreen + cardList[1].CurrentCount + COLOR.NEnd + "/" + cardList[1].ForgeNeedCnt.ToString();
            }

            if (cardList[2].CurrentCount < cardList[2].ForgeNeedCnt)
            {
                mLabels["ItemNum2"].text = COLOR.NRed + cardList[2].CurrentCount + COLOR.NEnd + "/" + cardList[2].ForgeNeedCnt.ToString();
            }
            else
            {
                mLabels["ItemNum2"].text = COLOR.NGreen + cardList[2].CurrentCount + COLOR.NEnd + "/" + cardList[2].ForgeNeedCnt.ToString();
            }

            if (cardList[3].CurrentCount < cardList[3].ForgeNeedCnt)
            {
                mLabels["ItemNum3"].text = COLOR.NRed + cardList[3].CurrentCount + COLOR.NEnd + "/" + cardList[3].ForgeNeedCnt.ToString();
            }
            else
            {
                mLabels["ItemNum3"].text = COLOR.NGreen + cardList[3].CurrentCount + COLOR.NEnd + "/" + cardList[3].ForgeNeedCnt.ToString();
            }

            mLabels["ForgeCost"].text = TEXT.LABEL("costGoldText") + cardList[0].Evolution_Price;
            // The forge button is greyed and its collider disabled unless every material has
            // enough; gold is checked separately on click.
            bool isEnough = CanForge(cardList);
            mSprites["Forge"].spriteName = isEnough ? "redBtn" : "grayBtn";
            mSprites["Forge"].collider.enabled = isEnough;
            mLabels["Forge"].effectColor = isEnough ? COLOR.EffColor_Red : COLOR.EffColor_Gray;
        }
        else if (type == OptType.Sell)
        {
            // Selecting a row in Sell mode adds it to the sell bar once per uid, then updates the
            // total, the background height and the layout.
            if (!ContainsSellItem(card.uid))
            {
                AddSellItem(card);
                UpdateSellPrice();
                CulSVBgHeight();
                sellGrid.GetComponent<UITable>().Reposition();
            }
        }

        UpdateCoin();
    }

    /// <summary>
    /// True when every entry after index 0 has CurrentCount at least ForgeNeedCnt; index 0 is the
    /// result and is not checked. A list holding only the result returns true.
    /// </summary>
    private bool CanForge(List<CardInfo> cardList)
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            if (i == 0)
                continue;
            CardInfo card = cardList[i];
            if (card.CurrentCount < card.ForgeNeedCnt)
                return false;
        }
        return true;
    }

	/// <summary>
	/// 删除该装备
	/// </summary>
	public void DeleteSellItem(CardInfo card)
	{
		// Acts only in Sell mode. The bar entry is found by uid, and nothing happens if the card
		// is not in the bar.
		if(type == OptType.Sell)
		{
            ListItem_ItemNew item = GetSellItem(card);
            if(item != null)
                DeselectItem(item);
		}
	}

    /// <summary>
    /// Overload for a bar entry already in hand, with the same Sell-mode guard.
    /// </summary>
    public void DeleteSellItem(ListItem_ItemNew item)
    {
        if (type == OptType.Sell && item != null)
        {
            DeselectItem(item);
        }
    }

    /// <summary>
    /// Sizes the sell background to whole rows of six. (childCount + 5) / 6 is a rounded-up row
    /// count, so 7 entries give 2 rows and 192 pixels at itemHeight 96. The result is never smaller
    /// than the height captured in OnAwake, so a short list keeps the original background.
    /// </summary>
    private void CulSVBgHeight()
    {
        int newHeight = 0;
            newHeight = (sellGrid.childCount + 5) / 6 * itemHeight;
        newHeight = Mathf.Clamp(newHeight, originSVBgHeight, int.MaxValue);
        mSprites["SellBg"].height = newHeight;
    }

    /// <summary>
    /// Linear scan by uid, used by ChangeCur to keep a card from entering the sell bar twice.
    /// </summary>
    private bool ContainsSellItem(ulong uid)
    {
        foreach(var info in sell_list)
        {
            if(info.uid == uid)
            {
                return true;
            }
        }
        return false;
    }
	/// <summary>
	/// Creates a bar entry and adds the card's value to the total as SellPrice × pileNum, so 3
	/// stacked at 50 adds 150. The entry's toggle is destroyed so a click goes to OnSellItemClick,
	/// which removes the entry. Callers handle duplicates and refresh the price label and layout
	/// themselves.
	/// </summary>
	private void AddSellItem(CardInfo card)
	{
		ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(sellGrid);
        item.Init(card, false, true, true);
        item.inPackage = true;
        DestroyImmediate(item.GetComponent<UIToggle>());
        UIEventListener.Get(item.gameObject).onClick = OnSellItemClick;
        sell_list.Add(card);
        totalPrice += card.SellPrice * card.pileNum;
	}

    /// <summary>
    /// Ticks the checkbox from code. UIToggle.current is set by hand so the guard in
    /// OnCheckboxValueChanged passes.
    /// </summary>
    public void OnCheckbox()
    {
        UIToggle.current = checkbox;
        checkbox.value = true;
        OnCheckboxValueChanged();
    }
    /// <summary>
    /// Handles the auto-select checkbox and ignores change events from any other toggle.
    /// </summary>
    public void OnCheckboxValueChanged()
    {
        if (UIToggle.current == checkbox)
        {
            List<CardInfo> equipList = PLAYER.GetSellEquip();
            ListItem_ItemNew[] itemAry = sellGrid.GetComponentsInChildren<ListItem_ItemNew>();
            if (checkbox.value == true)
            {
                List<CardInfo> addList = new List<CardInfo>();
                List<ListItem_ItemNew> deleteList = new List<ListItem_ItemNew>();
                int color = 3;
                foreach (var item in itemAry)
                {
                    if (item.CardInfo.Type != 4)
                    {
                        deleteList.Add(item);
                    }
                    else if(item.CardInfo.Quality > color){
                        deleteList.Add(item);
                    }
                }
                for (int i = 0; i < deleteList.Count; i++)
                {
                    DeleteSellItem(deleteList[i]);
                }
                // The array is read again because DestroyImmediate removed the pruned entries from
                // the hierarchy.
                itemAry = sellGrid.GetComponentsInChildren<ListItem_ItemNew>();
                //遍历可出售的装备，看是否在已选列表中
				
                for (int i = 0; i < equipList.Count; i++)
                {
                    bool isNewAdd = false;
                    CardInfo newCard = equipList[i];
                    foreach (var temp in itemAry)
                    {
                        if (equipList[i].type_id == temp.mCardInfo.type_id)
                        {
                            isNewAdd = true;
                        }
                    }
                    if (isNewAdd == false)
                    {
                        addList.Add(newCard);
                    }
                }

                foreach (var item in addList)
                {
                    AddSellItem(item);
                }
            }
            else
            {
                // Unticked: removes each bar entry whose type_id matches any sellable equipment
                // card. An entry can be listed more than once here; after the first DeselectItem
                // destroys it, the Unity null check in DeselectItem makes the repeats return
                // early.
                List<ListItem_ItemNew> deleteList = new List<ListItem_ItemNew>();
                for (int i = 0; i < equipList.Count; i++)
                {
                    foreach(var temp in itemAry)
                    {
                        if (equipList[i].type_id == temp.mCardInfo.type_id)
                        {
                            deleteList.Add(temp);
                        }
                    }
                }
                foreach (var item in deleteList)
                {
                    DeselectItem(item);
                }
            }

            // 将出售栏中的装备在列表上设为选中状态
            itemAry = sellGrid.GetComponentsInChildren<ListItem_ItemNew>();
            // Every entry left in the bar gets its grid row highlighted, then the bar layout and
            // the total label are refreshed.
            foreach (var detail in itemAry)
            {
                SelectDetailItem(detail.CardInfo);
            }
            sellGrid.GetComponent<UITable>().Reposition();
            UpdateSellPrice();
        }
    }
    /// <summary>
    /// Refreshes both sell labels from totalPrice. Only AddSellItem, DeselectItem and the resets in
    /// Init and OnSellAll change the total itself.
    /// </summary>
    private void UpdateSellPrice()
    {
        mLabels["SellGold"].text = TEXT.MESSAGE("PackageSell");
        mLabels["SellGoldValue"].text = totalPrice.ToString();
    }
    private void OnSellItemClick(GameObject go)
    {
        ListItem_ItemNew item = go.GetComponent<ListItem_ItemNew>();
        DeselectItem(item);
    }
    /// <summary>
    /// Removes one bar entry and undoes its effect: it drops the card from sell_list, subtracts
    /// SellPrice × pileNum from the total, and destroys the entry at once so Reposition and
    /// CulSVBgHeight see the new child count. It then clears the matching grid highlight. The early
    /// return also covers entries Unity has already destroyed, which compare equal to null.
    /// </summary>
    private void DeselectItem(ListItem_ItemNew item)
    {
        if (item == null || item.gameObject == null)
            return;
        sell_list.Remove(item.mCardInfo);
        totalPrice -= item.mCardInfo.SellPrice * item.mCardInfo.pileNum;
        UpdateSellPrice();

        DestroyImmediate(item.gameObject);
        sellGrid.GetComponent<UITable>().Reposition();
        CulSVBgHeight();
        DeselectDetailItem(item.mCardInfo);
    }
    private void DeselectDetailItem(CardInfo info)
    {
        ListItem_ItemDetail match = GetDetailItem(info);
        match.OnSetHighLight(false);
    }
    private void SelectDetailItem(CardInfo info)
    {
        ListItem_ItemDetail match = GetDetailItem(info);
        match.OnSetHighLight(true);
    }
    /// <summary>
    /// Finds the grid row for a card by uid and returns null when no row has it.
    /// </summary>
    private ListItem_ItemDetail GetDetailItem(CardInfo info)
    {
        ListItem_ItemDetail item = null;
        for (int i = 0; i < mItemList.Count; i++)
        {
            if (mItemList[i].Card.uid == info.uid)
            {
                item = mItemList[i];
                break;
            }
        }
        return item;
    }
	
	/// <summary>
	/// When gold is below curCard.Evolution_Price, offers the buy-coin panel instead of forging.
	/// Otherwise it records whether the package has room for one more item and sends the forge
	/// request, with OnForge as the reply handler.
	/// </summary>
	void OnForgeClick(GameObject go)
	{
        if (PLAYER.Currrencise[CurrenciesType.GOLD] < curCard.Evolution_Price)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
            return;
        }

        if(!PLAYER.CheckPackageVolume(1))
        {
            isPackFull = true;
        }
        curCard.Forge(OnForge);
	}
    /// <summary>
    /// Answering yes on the not-enough-gold box opens the buy-coin panel two depth levels above
    /// this one and pushes it forward on z.
    /// </summary>
    private void MsgBoxCallback(bool isYes)
    {
        if (isYes == true)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
            panel.SetDepth(GetComponent<UIPanel>().depth + 2);
            panel.Init();
            panel.SetVisible(true, false, false);
            panel.transform.localPosition = Vector3.forward * (-400);
        }
    }
	void OnInfoClick(GameObject go)
	{
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        desPanel.Open(TEXT.LABEL("ForgeDetailTitle"), TEXT.LABEL("ForgeDetailText"));
	}
    private bool isPackFull = false;
	/// <summary>
	/// SUCCESS plays the success sequence and then closes the panel; FAIL shows a floating message
	/// and leaves the panel open. Other result values are ignored.
	/// </summary>
	void OnForge(Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_FORGE pks)
	{
		if (pks.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_FORGE.RESULT.SUCCESS)
		{
            StartCoroutine(DoSuccess());
		}
		else if (pks.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_FORGE.RESULT.FAIL)
		{
            UI.FloatingBox(TEXT.MESSAGE("ForgeFail"), GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
	}

    /// <summary>
    /// The effect plays first, the success message appears 1.5 seconds later when the effect is
    /// destroyed, and the panel closes 0.6 seconds after that, about 2.1 seconds in all.
    /// </summary>
    IEnumerator DoSuccess()
    {
        PlayForgeEff();
        yield return new WaitForSeconds(1.5f);
        UI.FloatingBox(TEXT.MESSAGE("ForgeSuccess"), GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
        yield return new WaitForSeconds(0.6f);
        OnCloseClick(null);
    }

    /// <summary>
    /// Starts the looping forge sound and schedules the success sound 0.6 seconds in. The effect is
    /// parented under forgeRoot/forgeRoot and destroyed after 1.5 seconds, the same wait DoSuccess
    /// uses before its message.
    /// </summary>
    void PlayForgeEff()
    {
        SOUND.PlaySound("Sound/system/forge_loop");
		StartCoroutine( SOUND.PlaySoundDelay("Sound/system/forge_sucess",0.6f));
        GameObject eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_zhuangbeicailiaohechen_duocailiao", forgeRoot.FindChild("forgeRoot"), true);
        eff.transform.localPosition = new Vector3(0, -68, 0);
        Destroy(eff, 1.5f);
    }

    /// <summary>
    /// Refuses an empty bar. When a card is quality 5 or more, or is strengthened Type 4 equipment,
    /// CheckContainHighEquip shows a yes/no box and the sale waits for CheckSellMsg. Otherwise the
    /// bar is sold at once, with OnSellAll as the reply handler.
    /// </summary>
    void OnSellAllClick(GameObject go)
    {
        if (sell_list.Count <= 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("SelectItemForSell"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (CheckContainHighEquip(true, sell_list, 5))
        {
            return;
        }

        PLAYER.curCard = null;
		PLAYER.Sell(sell_list, OnSellAll);
    }
    /// <summary>
    /// Stops at the first card in list order that needs confirmation, opens one yes/no box for it
    /// and returns true; false means no box was shown and the caller proceeds. Quality at or above
    /// color is tested first: qualities 5 to 8 pick message keys, Type 4 uses the Equip key and
    /// other types the Item key, and isSell chooses the sell or decompose wording and callback.
    /// Below that threshold, Type 4 cards with IsStrengthened also trigger the box.
    /// </summary>
    bool CheckContainHighEquip(bool isSell, List<CardInfo> list, int color)
    {
        foreach (var card in list)
        {
            if (card.Quality >= color)
            {
                string value = string.Empty;
                string value2 = string.Empty;
                switch (card.Quality)
                {
                    case 5:
                        value = TEXT.MESSAGE("OrangeEquip");
                        value2 = TEXT.MESSAGE("OrangeItem");
                        break;
                    case 6:
                        value = TEXT.MESSAGE("GoldEquip");
                        value2 = TEXT.MESSAGE("GoldItem");
                        break;
                    case 7:
                        value = TEXT.MESSAGE("PinkEquip");
                        value2 = TEXT.MESSAGE("PinkItem");
                        break;
                    case 8:
                        value = TEXT.MESSAGE("RedEquip");
                        value2 = TEXT.MESSAGE("RedItem");
                        break;
                    default:
                        break;
                }
                string value3 = string.Empty;
                if (isSell)
                {
                    if (card.Type == 4)
                    {
                        value3 = string.Format(TEXT.MESSAGE("ContainHighEquip"), value);
                    }
                    else
                    {
                        value3 = string.Format(TEXT.MESSAGE("ContainHighEquip"), value2);
                    }
                    UI.MessageBox_YesNo(value3, CheckSellMsg);
                }
                else
                {
                    if (card.Type == 4)
                    {
                        value3 = string.Format(TEXT.MESSAGE("DecompContainHighEquip"), value);
                    }
                    else
                    {
                        value3 = string.Format(TEXT.MESSAGE("DecompContainHighEquip"), value2);
                    }
                    UI.MessageBox_YesNo(value3, CheckDecomposeMsg);
                }
                return true;
            }
            else if (card.Type == 4)
            {
                if (card.IsStrengthened)
                {
                    if (isSell)
                    {
                        string value3 = string.Format(TEXT.MESSAGE("ContainHighEquip"), TEXT.MESSAGE("StrengthenedEquip"));
                        UI.MessageBox_YesNo(value3, CheckSellMsg);
                    }
                    else
                    {
                        string value3 = string.Format(TEXT.MESSAGE("DecompContainHighEquip"), TEXT.MESSAGE("StrengthenedEquip"));
                        UI.MessageBox_YesNo(value3, CheckDecomposeMsg);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Confirmation path of a sale: sells the whole current sell_list.
    /// </summary>
    void CheckSellMsg(bool isYes)
    {
        if (isYes)
        {
            PLAYER.curCard = null;
            PLAYER.Sell(sell_list, OnSellAll);
        }
    }

    /// <summary>
    /// Confirmation path of a decompose: uses curCard and the decompAll flag already set by the
    /// button that asked.
    /// </summary>
    void CheckDecomposeMsg(bool isYes)
    {
        if (isYes)
        {
            curCard.Decompose(OnDecompose);
        }
    }

    // 出售栏总价
    private int totalPrice = 0;
    /// <summary>
    /// Destroys every sell-bar entry and empties sell_list; totalPrice is left for the caller to
    /// reset.
    /// </summary>
    void ClearSellGrid()
    {
        while (sellGrid.childCount > 0)
        {
            DestroyImmediate(sellGrid.GetChild(0).gameObject);
        }
        sell_list.Clear();
    }

    /// <summary>
    /// Unhighlights the existing grid rows but keeps them for InitItems to reuse, then empties
    /// mItemList and forgeDic. The boolean cast is Unity's check that grid still exists.
    /// </summary>
    void ClearGrid()
    {
        if ((bool)grid)
        {
            for (int i = 0; i < grid.childCount; i++)
            {
                ListItem_ItemDetail temp = grid.transform.GetChild(i).GetComponent<ListItem_ItemDetail>();
                if (temp != null)
                    temp.ResetHighlight(false);
            }
        }
        mItemList.Clear();
        forgeDic.Clear();
    }

    /// <summary>
    /// Keeps only the first, template child of propGroup, and destroys every item view under
    /// forgeRoot, including those in the four card slots.
    /// </summary>
    void ClearForgeProp()
    {
        Transform propGroup = forgeRoot.Find("propGroup");
        while(propGroup.childCount > 1)
        {
            DestroyImmediate(propGroup.GetChild(1).gameObject);
        }

        ListItem_ItemNew[] itemAry = forgeRoot.GetComponentsInChildren<ListItem_ItemNew>();
        foreach (var item in itemAry)
        {
            DestroyImmediate(item.gameObject);
        }

    }
    /// <summary>
    /// Rebuilds only when the reply lists removed uids. It reloads the package, refills the grid
    /// from PLAYER.SellList in sell mode, resets the total, and puts both scroll views back at
    /// their starting positions. The local sell_list here is the fresh list of sellable cards; it
    /// shadows the field, which ClearSellGrid has just emptied.
    /// </summary>
    void OnSellAll(PKS_ZC_CARD_REMOVE msg)
    {
        if (msg.card_uid_list.Count > 0)
        {
            ClearGrid();
            ClearSellGrid();
            sellGrid.parent.transform.localPosition = originSellSVPos;
            sellGrid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            PLAYER.InitPackage();
            List<CardInfo> sell_list = PLAYER.SellList();
            InitItems(sell_list);
            foreach (var item in mItemList)
            {
                item.SetSellMode(true);
            }
            totalPrice = 0;
            UpdateSellPrice();

            grid.GetComponent<UIGrid>().Reposition();
            grid.parent.transform.localPosition = originSVPos;
            grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }
    }
    /// <summary>
    /// Fills the left grid for the active root: existing rows are reused in order, extra rows are
    /// created, and leftover rows are hidden rather than destroyed. Rows are appended to mItemList,
    /// so callers clear it first. Combine and Decompose keep only cards with a CombineTarget or
    /// DecomTarget, so there can be fewer rows than input cards: 5 cards of which 2 lack a target
    /// fill rows 0 to 2 and hide the rest.
    /// </summary>
    private void InitItems(List<CardInfo> card_list)
    {
        // After PLAYER.InitPackage the old curCard object is swapped for the inventory entry with
        // the same uid. If the uid is gone, the selection is dropped, except in Forge mode, which
        // keeps its result card.
        if (curCard != null && PLAYER.inven.ContainsKey(curCard.uid) == true)
        {
            curCard = PLAYER.inven[curCard.uid];
        }
        else if (type != OptType.Forge)
        {
            curCard = null;
        }

        // The branch is chosen from the roots Init activated, with Sell tested first.
        if (sellRoot.gameObject.activeSelf == true)
        {
            int childCnt = grid.transform.childCount;
            for (int i = 0; i < card_list.Count; ++i)
            {
                ListItem_ItemDetail item = null;
                if (i < childCnt)
                    item = grid.GetChild(i).GetComponent<ListItem_ItemDetail>();
                else
                    item = UI.CreateListItem<ListItem_ItemDetail>(grid);
                item.gameObject.SetActive(true);
                item.InitForSell(card_list[i]);
                mItemList.Add(item);
            }
            for (int i = card_list.Count; i < childCnt; i++)
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        else if (forgeRoot.gameObject.activeSelf == true)
        {
            int childCnt = grid.transform.childCount;
            for (int i = 0; i < card_list.Count; ++i)
            {
                ListItem_ItemDetail item = null;
                CardInfo info = card_list[i];
                if (i < childCnt)
                    item = grid.GetChild(i).GetComponent<ListItem_ItemDetail>();
                else
                    item = UI.CreateListItem<ListItem_ItemDetail>(grid);
                item.gameObject.SetActive(true);
                // Each forge row also receives CanForget of the result card (index 0) for its
                // type_id.
                item.InitForForge(info, forgeDic[info.type_id][0].CanForget);
                mItemList.Add(item);
            }
            for (int i = card_list.Count; i < childCnt; i++)
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        else if (combineRoot.gameObject.activeSelf == true)
        {
            int childCnt = grid.transform.childCount;
            int index = 0;
            for (int i = 0; i < card_list.Count; ++i)  
            {
                ListItem_ItemDetail item = null;
                CardInfo info = card_list[i];
                if (((type == OptType.Combine && info.CombineTarget != null) ||
                    (type == OptType.Decompose && info.DecomTarget != null)) )
                {
                    if (index < childCnt)
                        item = grid.GetChild(index).GetComponent<ListItem_ItemDetail>();
                    else
                        item = UI.CreateListItem<ListItem_ItemDetail>(grid);
                    item.gameObject.SetActive(true);
                    item.InitForCombine(info);
                    mItemList.Add(item);
                    index++;
                }
            }
            for (int i = index; i < childCnt; i++)
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            // Reached in jewel combine, where combineRandomRoot is the active root; it filters the
            // same way as the plain combine branch.
            int childCnt = grid.transform.childCount;
            int index = 0;
            for (int i = 0; i < card_list.Count; ++i)
            {
                ListItem_ItemDetail item = null;
                CardInfo info = card_list[i];
                if (((type == OptType.Combine && info.CombineTarget != null) ||
                    (type == OptType.Decompose && info.DecomTarget != null)))
                {
                    if (index < childCnt)
                        item = grid.GetChild(index).GetComponent<ListItem_ItemDetail>();
                    else
                        item = UI.CreateListItem<ListItem_ItemDetail>(grid);
                    item.gameObject.SetActive(true);
                    item.InitForCombine(info);
                    mItemList.Add(item);
                    index++;
                    
                }
            }
            for (int i = index; i < childCnt; i++)
            {
                grid.GetChild(i).gameObject.SetActive(false);
            }
        }


        // Blanks the right side when the filtered list is empty.
        InitRightPage();
        
    }
    /// <summary>
    /// Only Combine and Decompose have a right side to blank. Passing an empty atlas and a zero
    /// count makes SetRightItem hide the icons and clear the count labels.
    /// </summary>
    private void InitRightPage()
    {
        if (type == OptType.Decompose || type == OptType.Combine)
        {
            if (mItemList.Count == 0)
            {
                SetRightItem(string.Empty, mLabels["ItemName1"], COLOR.WhiteColor, string.Empty, mLabels["Content1"], string.Empty, string.Empty, mSprites["Icon1"], 0, mLabels["Count1"], null, mSprites["IconBg1"]);
                SetRightItem(string.Empty, mLabels["ItemName2"], COLOR.WhiteColor, string.Empty, null, string.Empty, string.Empty, mSprites["Icon2"], 0, mLabels["Count2"], null, mSprites["IconBg2"]);
                mLabels["Cost"].text = string.Empty;
            }
        }
    }
    /// <summary>
    /// The clicked icon decides the card. Sprite_Icon1 shows curCard in the upper mode, and any
    /// other icon shows the combine or decompose target in the lower mode. The detail panel is
    /// placed two depth levels above this one.
    /// </summary>
    private void ShowDetailInfo(GameObject obj)
    {
        Panel_ItemSimpleDetail panel = UI.GetPanel<Panel_ItemSimpleDetail>();
        CardInfo info = null;
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        if (obj.name == "Sprite_Icon1")
        {
            info = curCard;
            panel.Init(info, Panel_ItemSimpleDetail.Mode.Up, false);
            panel.SetVisible(true, false, false);
        }
        else
        {
            if (type == OptType.Combine)
                info = curCard.CombineTarget;
            else if (type == OptType.Decompose)
                info = curCard.DecomTarget;

            panel.Init(info, Panel_ItemSimpleDetail.Mode.Down, false);
            panel.SetVisible(true, false, false);
        }
        panel.SetDepth(transform.GetComponent<UIPanel>().depth + 2);
    }
	
	//刷新右侧合成分解详细内容
	private void SetRightItem(string name, UILabel nameLabel, Color nameColor, string content, UILabel contentLabel, string atlas, string icon, UISprite iconSprite, int cnt, UILabel cntLabel, string iconBgName, UISprite iconBG)
	{
		// An empty atlas hides the icon; otherwise the icon is drawn and a click on it opens
		// ShowDetailInfo. A null contentLabel skips the content text, and a zero count blanks the
		// count label.
		nameLabel.text = name;
        nameLabel.color = nameColor;
        // Names longer than 7 characters are cut to their first 7 and followed by "..", so a
        // 10-character name loses its last 3.
        if (name.Length > 7)
            nameLabel.text = name.Substring(0, 7) + "..";

        if (contentLabel != null)
        {
            contentLabel.text = content;
        }
		
		if (atlas == string.Empty)
		{
			iconSprite.enabled = false;
		}
		else
		{
			iconSprite.enabled = true;
			UI.UpdateItemIconSprite(iconSprite, atlas, icon);
            UIEventListener.Get(iconSprite.gameObject).onClick = ShowDetailInfo;
		}
		
		if (cnt == 0)
		{
			cntLabel.text = string.Empty;
		}
		else
		{
			cntLabel.text = cnt.ToString();
		}
        iconBG.spriteName = iconBgName;
	}

    /// <summary>
    /// Same steps as SetRightItem, used for the jewel layout labels.
    /// </summary>
    private void SetRandomRightItem(string name, UILabel nameLabel, Color nameColor, string content, UILabel contentLabel, string atlas, string icon, UISprite iconSprite, int cnt, UILabel cntLabel, string iconBgName, UISprite iconBG)
    {
        nameLabel.text = name;
        nameLabel.color = nameColor;
        if (name.Length > 7)
            nameLabel.text = name.Substring(0, 7) + "..";

        if (contentLabel != null)
        {
            contentLabel.text = content;
        }

        if (atlas == string.Empty)
        {
            iconSprite.enabled = false;
        }
        else
        {
            iconSprite.enabled = true;
            UI.UpdateItemIconSprite(iconSprite, atlas, icon);
            UIEventListener.Get(iconSprite.gameObject).onClick = ShowDetailInfo;
        }

        if (cnt == 0)
        {
            cntLabel.text = string.Empty;
        }
        else
        {
            cntLabel.text = cnt.ToString();
        }
        iconBG.spriteName = iconBgName;
    }

	/// <summary>
	/// Compares CombineNeedCnt with pileNum and shows the not-enough message when the stack is
	/// smaller; equal counts pass.
	/// </summary>
	private bool CheckCombineNum()
	{
		bool isEnoughCards = true;
		if (curCard.CombineNeedCnt > curCard.pileNum)
		{
			UI.FloatingBox(string.Format(TEXT.MESSAGE("CombineNoCnt"), curCard.Name), 100);
			isEnoughCards = false;
		}
        return isEnoughCards;
	}

    /// <summary>
    /// Uses the selected option value curType as the required count: with curType 3 and pileNum 2,
    /// the message appears and false is returned.
    /// </summary>
    private bool CheckRandomCombineNum()
    {
        bool isEnoughCards = true;
        if (curType > curCard.pileNum)
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("CombineNoCnt"), curCard.Name), 100);
            isEnoughCards = false;
        }
        return isEnoughCards;
    }

	/// 当前货币是否支持分解
	private bool CheckDecombineMoney(int num = 1)
	{
		// Gold must cover DecomCost × num, and num is 1 at every call here. When gold is short,
		// the buy-coin panel opens and false is returned.
		bool isEnough = false;
        if (PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD] >= curCard.DecomCost * num)
		{
			isEnough = true;
		}
		else
		{
            Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
            panel.SetDepth(GetComponent<UIPanel>().depth + 2);
            panel.Init();
            panel.SetVisible(true, false, false);
		}
		return isEnough;
	}
	/// 当前货币是否支持合成
	private bool CheckCombineMoney(int num = 1)
	{
		// Same rule as the decompose check, using CombineCost.
		bool isEnough = false;
        if (PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD] >= curCard.CombineCost * num)
		{
			isEnough = true;
		}
		else
		{
            Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
            panel.SetDepth(GetComponent<UIPanel>().depth + 2);
            panel.Init();
            panel.SetVisible(true, false, false);
		}
		return isEnough;
	}

    /// <summary>
    /// Uses the price of whichever option type equals curType, checked in the order 2, 3, 4. If
    /// none equals curType, the result is false and no panel opens.
    /// </summary>
    private bool CheckRandomCombineMoney(int num = 1)
    {
        bool isEnough = false;
        if (curType == curCard.CombineType2)
        {
            if (PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD] >= curCard.CombinePrice2 * num)
            {
                isEnough = true;
            }
            else
            {
                Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
                panel.SetDepth(GetComponent<UIPanel>().depth + 2);
                panel.Init();
                panel.SetVisible(true, false, false);
            }
        }
        else if (curType == curCard.CombineType3)
        {
            if (PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD] >= curCard.CombinePrice3 * num)
            {
                isEnough = true;
            }
            else
            {
                Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
                panel.SetDepth(GetComponent<UIPanel>().depth + 2);
                panel.Init();
                panel.SetVisible(true, false, false);
            }
        }
        else if (curType == curCard.CombineType4)
        {
            if (PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD] >= curCard.CombinePrice4 * num)
            {
                isEnough = true;
            }
            else
            {
                Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
                panel.SetDepth(GetComponent<UIPanel>().depth + 2);
                panel.Init();
                panel.SetVisible(true, false, false);
            }
        }
        return isEnough;
    }

    /// <summary>
    /// Checks run in order: gold, material count, then room in the package for CombineTarget; the
    /// first failing check ends the click. The card then carries the single-combine flag and the
    /// chosen option type into RandomCombine.
    /// </summary>
    private void OnRandomCombineClick(GameObject go)
    {
        if (CheckRandomCombineMoney() == false)
            return;
        // 检查是否材料个数足够
        if (CheckRandomCombineNum() == false)
            return;
        if (PLAYER.IsRestPackageEnough(curCard.CombineTarget) == false)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoCombineSpace"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        curCard.randomCombineAll = false;
        isAllCombine = false;
        curCard.randomCombineType = curType;
        curCard.RandomCombine(OnRandomCombine);
    }

    /// <summary>
    /// Batch version: sets randomCombineAll and isAllCombine so OnRandomCombine shows the summary
    /// popup.
    /// </summary>
    private void OnRandomCombineAllClick(GameObject go)
    {
        if (CheckRandomCombineMoney() == false)
            return;
        // 检查是否材料个数足够
        if (CheckRandomCombineNum() == false)
            return;
        curCard.randomCombineAll = true;
        isAllCombine = true;
        curCard.randomCombineType = curType;
        curCard.RandomCombine(OnRandomCombine);
    }
	// 服务器回报合成结果
    private void OnRandomCombine(PKS_ZC_ITEM_RANDOM_COMBIN msg)
	{
		// Only a SUCCESS reply updates anything. The package is reloaded and the grid rebuilt from
		// jewel cards only; InitItems maps curCard to its fresh instance, or clears it when the
		// stack is gone.
		if (msg.result == PKS_ZC_ITEM_RANDOM_COMBIN.RESULT.SUCCESS)
		{
            PLAYER.InitPackage();
            List<CardInfo> can_combine_list = PLAYER.ComposableList();
            List<CardInfo> can_combine_list2 = new List<CardInfo>();
            can_combine_list2.Clear();
            for (int index = 0; index < can_combine_list.Count; ++index)
            {
                if (can_combine_list[index].IsJewel == true)
                {
                    can_combine_list2.Add(can_combine_list[index]);
                }
            }
            ClearGrid();
            InitItems(can_combine_list2);
            grid.GetComponent<UIGrid>().Reposition();
            grid.parent.transform.localPosition = originSVPos;
            grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            // When curCard survived, its count, price and odds labels are refreshed for the
            // current option. ChangeCur then redraws the side (the same card, so isChange becomes
            // false), and the card's row is reselected and scrolled into view. When curCard is
            // null, the previous row index is reused if still in range, otherwise row 0.
            if (curCard != null)
            {
                mLabels["RandomCount1"].text = curCard.CurrentCount.ToString();
                if (curType == curCard.CombineType2)
                {
                    string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice2);
                    mLabels["RandomCost"].text = cost;
                    string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed2 / 100) + "%");
                    mLabels["RandomContent2"].text = successRate;
                }
                else if (curType == curCard.CombineType3)
                {
                    string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice3);
                    mLabels["RandomCost"].text = cost;
                    string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed3 / 100) + "%");
                    mLabels["RandomContent2"].text = successRate;
                }
                else if (curCard.quality == 8)
                {
                    string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice4);
                    mLabels["RandomCost"].text = cost;
                    string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed4 / 100) + "%");
                    mLabels["RandomContent2"].text = successRate;
                }
                else
                {
                    string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice4);
                    mLabels["RandomCost"].text = cost;
                    string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed4 / 100) + "%");
                    mLabels["LeftContent2"].text = successRate;
                    string successRate2 = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed5 / 100) + "%");
                    mLabels["RightContent2"].text = successRate2;
                }

                ChangeCur(curCard);
                combineLastSelected = GetSelectedItem();
                if (combineLastSelected != -1)
                {
                    mItemList[combineLastSelected].OnSetHighLight(true);
                    curIdx = combineLastSelected;
                    StartCoroutine(DoSVPos());
                }
            }
            else if (mItemList.Count > 0)
            {
                if (combineLastSelected < mItemList.Count && combineLastSelected != -1)
                {
                    ChangeCur(mItemList[combineLastSelected].Card);
                    mItemList[combineLastSelected].OnSetHighLight(true);
                    curIdx = combineLastSelected;
                    StartCoroutine(DoSVPos());
                }
                else
                {
                    ChangeCur(mItemList[0].Card);
                    mItemList[0].OnSetHighLight(true);
                }
            }
            else
            {
                SetRandomRightItem(string.Empty, mLabels["RandomItemName1"], COLOR.WhiteColor, string.Empty, mLabels["RandomContent1"], string.Empty, string.Empty, mSprites["RandomIcon1"], 0, mLabels["RandomCount1"], null, mSprites["RandomIconBg1"]);
                SetRandomRightItem(string.Empty, mLabels["RandomItemName2"], COLOR.WhiteColor, string.Empty, null, string.Empty, string.Empty, mSprites["RandomIcon2"], 0, mLabels["RandomCount2"], null, mSprites["RandomIconBg2"]);
            }

            // A batch reply shows a popup with NormalNum and FailNum, or with NormalNum and
            // SpecialNum when the fourth option is selected; after a card change, the saved option
            // is restored and OnFirstClick then resets the layout. A single reply plays the
            // failure effect when both counts are zero, the special effect when SpecialNum is
            // positive, and the success effect otherwise.
            if (isAllCombine == true)
            {
                if (isChange == true)
                {
                    curType = changeType;
                }
                SOUND.PlaySound(SOUND_PATH.BtnClick6);
                Panel_RandomCombineTips panel = UI.GetPanel<Panel_RandomCombineTips>();
                
                if (curCard == null || curType != curCard.CombineType4)
                {
                    string num = string.Format(TEXT.LABEL("CombineSucceedCount"), msg.NormalNum);
                    string num2 = string.Format(TEXT.LABEL("CombineFailCount"), msg.FailNum);
                    panel.Init(num, num2);
                }
                else
                {
                    string num = string.Format(TEXT.LABEL("CombineBasisCount"), msg.NormalNum);
                    string num2 = string.Format(TEXT.LABEL("CombineSuperTitle"), msg.SpecialNum);
                    panel.Init(num, num2);
                }
                panel.SetVisible(true, false, false);

                if (isChange == true && curCard != null)
                {
                    OnFirstClick(mSprites["First"].gameObject);
                }
            }
            else
            {
                if (msg.NormalNum == 0 && msg.SpecialNum == 0)
                {
                    UI.AddEffect(mSprites["RandomIconBg1"].transform, "Eff_UI_BaoShihecheng_SB", string.Empty);
                    UI.TradeCompleteBox(TRADE_TYPE.CombineFail, 100, COLOR.LightRedColor);
                }
                else
                {
                    if (msg.SpecialNum > 0)
                    {
                        UI.AddEffect(mSprites["RandomIconBg1"].transform, "Eff_UI_BaoShihecheng_TJ", string.Empty);
                    }
                    else
                    {
                        UI.AddEffect(mSprites["RandomIconBg1"].transform, "Eff_UI_BaoShihecheng_CG", string.Empty);
                    }
                    UI.TradeCompleteBox(TRADE_TYPE.CombineSuccess, 100, COLOR.LightGreenColor);
                }
            }
		}
	}
	
	/// <summary>
	/// Combines one batch. Gold, material count and package room for CombineTarget are checked in
	/// that order before the request, with OnCombine as the handler.
	/// </summary>
	private void OnCombineClick(GameObject go)
	{
		// 检查玩家货币是否足够
		if (CheckCombineMoney() == false)
			return;
		// 检查是否材料个数足够
		if (CheckCombineNum() == false)
			return;
		if (PLAYER.IsRestPackageEnough(curCard.CombineTarget) == false)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoCombineSpace"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
		}
		curCard.combineAll = false;
		curCard.Combine(OnCombine);
	}
	// 服务器回报合成结果
	private void OnCombine(PKS_ZC_ITEM_COMBIN msg)
	{
		// SUCCESS reloads the package and rebuilds the grid from non-jewel composable cards. When
		// curCard survives, only its two count labels change, with the target count again an
		// integer quotient. Otherwise the previous row or row 0 is selected, or the right side is
		// blanked when nothing is left.
		if (msg.result == PKS_ZC_ITEM_COMBIN.RESULT.SUCCESS)
		{
			PLAYER.InitPackage();
            List<CardInfo> can_combine_list = PLAYER.ComposableList();
			ClearGrid();
            List<CardInfo> can_combine_list2 = new List<CardInfo>();
            can_combine_list2.Clear();
            for (int index = 0; index < can_combine_list.Count; ++index)
            {
                if (can_combine_list[index].IsJewel == false)
                {
                    can_combine_list2.Add(can_combine_list[index]);
                }
            }
			InitItems(can_combine_list2);
            grid.GetComponent<UIGrid>().Reposition();
            grid.parent.transform.localPosition = originSVPos;
            grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			if (curCard != null)
			{
				// 只更新数量
				mLabels["Count1"].text = curCard.CurrentCount.ToString();
				mLabels["Count2"].text = (curCard.CurrentCount / curCard.CombineNeedCnt).ToString();
				combineLastSelected = GetSelectedItem();
				if (combineLastSelected != -1)
				{
					mItemList[combineLastSelected].OnSetHighLight(true);
					curIdx = combineLastSelected;
					StartCoroutine(DoSVPos());
				}
			}
			else if (mItemList.Count > 0)
			{
				if (combineLastSelected < mItemList.Count && combineLastSelected != -1)
				{
					ChangeCur(mItemList[combineLastSelected].Card);
					mItemList[combineLastSelected].OnSetHighLight(true);
					curIdx = combineLastSelected;
					StartCoroutine(DoSVPos());
				}
				else
				{
					ChangeCur(mItemList[0].Card);
					mItemList[0].OnSetHighLight(true);
				}
			}
			else
			{
				SetRightItem(string.Empty, mLabels["ItemName1"], COLOR.WhiteColor, string.Empty, mLabels["Content1"], string.Empty, string.Empty, mSprites["Icon1"], 0, mLabels["Count1"], null, mSprites["IconBg1"]);
                SetRightItem(string.Empty, mLabels["ItemName2"], COLOR.WhiteColor, string.Empty, null, string.Empty, string.Empty, mSprites["Icon2"], 0, mLabels["Count2"], null, mSprites["IconBg2"]);
			}
            UI.TradeCompleteBox(TRADE_TYPE.CombineSuccess, 100, COLOR.LightGreenColor, "img_01");
		}
	}

    /// <summary>
    /// Returns the row index of curCard by uid, or -1 when it has no row; curCard must not be null.
    /// </summary>
    int GetSelectedItem()
    {
        int index = -1;
        for (int i = 0; i < mItemList.Count; i++)
        {
            if (mItemList[i].Card.uid == curCard.uid)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Returns the bar entry for a card by uid, or null; every bar child is expected to carry a
    /// ListItem_ItemNew.
    /// </summary>
    ListItem_ItemNew GetSellItem(CardInfo info)
    {
        ListItem_ItemNew res = null;
        for (int i = 0; i < sellGrid.childCount; i++)
        {
            ListItem_ItemNew item = sellGrid.GetChild(i).GetComponent<ListItem_ItemNew>();
            if(item.CardInfo.uid == info.uid)
            {
                res = item;
                break;
            }
        }
        return res;
    }

    /// <summary>
    /// Combine-all passes the same gold and count checks as a single combine, then sets combineAll
    /// before the request.
    /// </summary>
    private void OnCombineAllClick(GameObject go)
    {
        if (CheckCombineMoney() == false)
            return;
        // 检查是否材料个数足够
        if (CheckCombineNum() == false)
            return;
        curCard.combineAll = true;
        curCard.Combine(OnCombine);
    }

    /// <summary>
    /// An empty grid shows a message first. Then package room for DecomTarget and gold are checked.
    /// decompAll is set before CheckContainHighEquip so that a decompose confirmed through
    /// CheckDecomposeMsg sends the same flag; high-quality or strengthened equipment needs that
    /// confirmation.
    /// </summary>
    private void OnDecomposeClick(GameObject go)
    {
        if (mItemList.Count == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoDecomItem"), GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (PLAYER.IsRestPackageEnough(curCard.DecomTarget) == false)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoDecombineSpace"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (CheckDecombineMoney() == false)
        {
            return;
        }

        List<CardInfo> list = new List<CardInfo>() { curCard };
        curCard.decompAll = false;
        if (CheckContainHighEquip(false, list, 5))
            return;
        curCard.Decompose(OnDecompose);
    }
    // 服务器回报分解结果
    private void OnDecompose(PKS_ZC_ITEM_UNRAVEL msg)
    {
        // SUCCESS rebuilds from DecomposableList, keeping jewels when isRandom is set and
        // non-jewels otherwise. It then restores the selection the same way as OnCombine, showing
        // the output count as CurrentCount × DecomNeedCnt.
        if (msg.result == PKS_ZC_ITEM_UNRAVEL.RESULT.SUCCESS)
        {
            PLAYER.InitPackage();
            List<CardInfo> de_list = PLAYER.DecomposableList();
            List<CardInfo> de_list2 = new List<CardInfo>();
            List<CardInfo> de_list3 = new List<CardInfo>();

            ClearGrid();
            if (!isRandom)
            {
                de_list2.Clear();
                for (int index = 0; index < de_list.Count; ++index)
                {
                    if (de_list[index].IsJewel == false)
                    {
                        de_list2.Add(de_list[index]);
                    }
                }
                InitItems(de_list2);
            }
            else
            {
                de_list3.Clear();
                for (int index = 0; index < de_list.Count; ++index)
                {
                    if (de_list[index].IsJewel == true)
                    {
                        de_list3.Add(de_list[index]);
                    }
                }
                InitItems(de_list3);
            }
            grid.GetComponent<UIGrid>().Reposition();
            grid.parent.transform.localPosition = originSVPos;
            grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            
            if (curCard != null)
            {
                mLabels["Count1"].text = curCard.CurrentCount.ToString();
                mLabels["Count2"].text = (curCard.CurrentCount * curCard.DecomNeedCnt).ToString();
                decombineLastSelected = GetSelectedItem();
                if (decombineLastSelected != -1)
                {
                    mItemList[decombineLastSelected].OnSetHighLight(true);
                    curIdx = decombineLastSelected;
                    StartCoroutine(DoSVPos());
                }
            }
            else if (mItemList.Count > 0)
            {
                if (decombineLastSelected < mItemList.Count && decombineLastSelected != -1)
                {
                    ChangeCur(mItemList[decombineLastSelected].Card);
                    mItemList[decombineLastSelected].OnSetHighLight(true);
                    curIdx = decombineLastSelected;
                    StartCoroutine(DoSVPos());
                }
                else
                {
                    ChangeCur(mItemList[0].Card);
                    mItemList[0].OnSetHighLight(true);
                }
            }
            else
            {
                SetRightItem(string.Empty, mLabels["ItemName1"], COLOR.WhiteColor, string.Empty, mLabels["Content1"], string.Empty, string.Empty, mSprites["Icon1"], 0, mLabels["Count1"], null, mSprites["IconBg1"]);
                SetRightItem(string.Empty, mLabels["ItemName2"], COLOR.WhiteColor, string.Empty, null, string.Empty, string.Empty, mSprites["Icon2"], 0, mLabels["Count2"], null, mSprites["IconBg2"]);
            }
            UI.TradeCompleteBox(TRADE_TYPE.DecomposeSuccess, 100, COLOR.LightGreenColor, "img_01");
        }
    }

    /// <summary>
    /// Runs the empty-grid and gold checks, then sets decompAll and applies the same confirmation
    /// check as a single decompose.
    /// </summary>
    private void OnDecomposeAllClick(GameObject go)
    {
        if (mItemList.Count == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("NoDecomItem"), GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (CheckDecombineMoney() == false)
        {
            return;
        }

        List<CardInfo> list = new List<CardInfo>() { curCard };
        curCard.decompAll = true;
        if (CheckContainHighEquip(false, list, 5))
            return;
        curCard.Decompose(OnDecompose);
    }

    /// <summary>
    /// Also called by DoSuccess after a successful forge.
    /// </summary>
    private void OnCloseClick(GameObject go)
    {
        SetVisible(false, false, false);
    }

    /// <summary>
    /// Registers the panel, builds the name lookups and caches the roots and slots by path. The
    /// starting scroll positions and the sell background height are read here, before anything
    /// scrolls, so later resets return to them. The option buttons and Close are wired once;
    /// mode-specific buttons are wired in Init.
    /// </summary>
    protected override void OnAwake()
    {
		UI.AddPanel<Panel_ItemOperation>(this);
		
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

        sellRoot = transform.Find("Sell");
        sellGrid = transform.Find("Sell/ScrollView/Grid");
        checkbox = transform.Find("Sell/CheckBox").GetComponent<UIToggle>();

        combineRoot = transform.Find("Combine");
        forgeRoot = transform.Find("Forge");
		aboveSlot = transform.Find("Forge/forgeRoot/Cards/Above");
        btm1Slot = transform.Find("Forge/forgeRoot/Cards/Bottom1");
        btm2Slot = transform.Find("Forge/forgeRoot/Cards/Bottom2");
        btm3Slot = transform.Find("Forge/forgeRoot/Cards/Bottom3");
		grid = transform.Find("ScrollView/Grid");

        combineRandomRoot = transform.Find("RandomCombine");
        Item2 = combineRandomRoot.Find("Item2");
        Item3 = combineRandomRoot.Find("Item3");

        UIEventListener.Get(mSprites["First"].gameObject).onClick = OnFirstClick;
        UIEventListener.Get(mSprites["Second"].gameObject).onClick = OnSecondClick;
        UIEventListener.Get(mSprites["Third"].gameObject).onClick = OnThirdClick;
        UIEventListener.Get(mSprites["Tips"].gameObject).onClick = OnTipsClick;

        originSVPos = grid.parent.transform.localPosition;
        originSellSVPos = sellGrid.parent.transform.localPosition;
        originSVBgHeight = mSprites["SellBg"].height;

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;

        desPanel = transform.Find("Forge/Panel_Description").GetComponent<Panel_PetDescription>();
        desPanel.Init(this);
    }

    /// <summary>
    /// Selects the first jewel option: curType becomes CombineType2, and contentStr and the right
    /// side are rebuilt for RandomCombineTarget2 with CombinePrice2 and CombineSucceed2. Only this
    /// button shows the selected sprites. curCard must be set.
    /// </summary>
    private void OnFirstClick(GameObject go)
    {
        Item2.gameObject.SetActive(true);
        Item3.gameObject.SetActive(false);
        contentStr = string.Format(TEXT.LABEL("CombineReq"), curCard.CombineType2);
        curType = curCard.CombineType2;
        SetRandomRightItem(curCard.Name, mLabels["RandomItemName1"], COLOR_CARD.GetQualityColor(curCard.quality, curCard.IsJewel, true), contentStr, mLabels["RandomContent1"], curCard.AtlasName, curCard.IconName, mSprites["RandomIcon1"], curCard.CurrentCount, mLabels["RandomCount1"], GetIconBG(curCard), mSprites["RandomIconBg1"]);
        SetRandomRightItem(curCard.RandomCombineTarget2.Name, mLabels["RandomItemName2"], COLOR_CARD.GetQualityColor(curCard.RandomCombineTarget2.quality, curCard.IsJewel, true), string.Empty, null, curCard.RandomCombineTarget2.AtlasName, curCard.RandomCombineTarget2.IconName, mSprites["RandomIcon2"], curCard.CurrentCount / curCard.CombineNeedCnt, mLabels["RandomCount2"], GetIconBG(curCard.RandomCombineTarget2), mSprites["RandomIconBg2"]);
        string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice2);
        mLabels["RandomCost"].text = cost;
        string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed2 / 100) + "%");
        mLabels["RandomContent2"].text = successRate;
        mSprites["First"].spriteName = "btn_select";
        mSprites["FirstText"].spriteName = "2h1_select";
        mSprites["Second"].spriteName = "btn_h";
        mSprites["SecondText"].spriteName = "3h1";
        mSprites["Third"].spriteName = "btn_h";
        mSprites["ThirdText"].spriteName = "4h1";
    }
    /// <summary>
    /// Second option, with the same steps using CombineType3, RandomCombineTarget3, CombinePrice3
    /// and CombineSucceed3.
    /// </summary>
    private void OnSecondClick(GameObject go)
    {
        Item2.gameObject.SetActive(true);
        Item3.gameObject.SetActive(false);
        contentStr = string.Format(TEXT.LABEL("CombineReq"), curCard.CombineType3);
        curType = curCard.CombineType3;
        SetRandomRightItem(curCard.Name, mLabels["RandomItemName1"], COLOR_CARD.GetQualityColor(curCard.quality, curCard.IsJewel, true), contentStr, mLabels["RandomContent1"], curCard.AtlasName, curCard.IconName, mSprites["RandomIcon1"], curCard.CurrentCount, mLabels["RandomCount1"], GetIconBG(curCard), mSprites["RandomIconBg1"]);
        SetRandomRightItem(curCard.RandomCombineTarget3.Name, mLabels["RandomItemName2"], COLOR_CARD.GetQualityColor(curCard.RandomCombineTarget3.quality, curCard.IsJewel, true), string.Empty, null, curCard.RandomCombineTarget3.AtlasName, curCard.RandomCombineTarget3.IconName, mSprites["RandomIcon2"], curCard.CurrentCount / curCard.CombineNeedCnt, mLabels["RandomCount2"], GetIconBG(curCard.RandomCombineTarget3), mSprites["RandomIconBg2"]);
        string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice3);
        mLabels["RandomCost"].text = cost;
        string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed3 / 100) + "%");
        mLabels["RandomContent2"].text = successRate;
        mSprites["First"].spriteName = "btn_h";
        mSprites["FirstText"].spriteName = "2h1";
        mSprites["Second"].spriteName = "btn_select";
        mSprites["SecondText"].spriteName = "3h1_select";
        mSprites["Third"].spriteName = "btn_h";
        mSprites["ThirdText"].spriteName = "4h1";
    }
    /// <summary>
    /// The third option uses CombineType4 and CombinePrice4. Quality 8 cards keep the
    /// single-outcome block. Other cards switch to Item3 and show two outcomes:
    /// RandomCombineTarget4 with CombineSucceed4 on the left, and RandomCombineTarget5 with
    /// CombineSucceed5 on the right.
    /// </summary>
    private void OnThirdClick(GameObject go)
    {
        if (curCard.quality == 8)
        {
            Item2.gameObject.SetActive(true);
            Item3.gameObject.SetActive(false);
            contentStr = string.Format(TEXT.LABEL("CombineReq"), curCard.CombineType4);
            curType = curCard.CombineType4;
            SetRandomRightItem(curCard.Name, mLabels["RandomItemName1"], COLOR_CARD.GetQualityColor(curCard.quality, curCard.IsJewel, true), contentStr, mLabels["RandomContent1"], curCard.AtlasName, curCard.IconName, mSprites["RandomIcon1"], curCard.CurrentCount, mLabels["RandomCount1"], GetIconBG(curCard), mSprites["RandomIconBg1"]);
            SetRandomRightItem(curCard.RandomCombineTarget4.Name, mLabels["RandomItemName2"], COLOR_CARD.GetQualityColor(curCard.RandomCombineTarget4.quality, curCard.IsJewel, true), string.Empty, null, curCard.RandomCombineTarget4.AtlasName, curCard.RandomCombineTarget4.IconName, mSprites["RandomIcon2"], curCard.CurrentCount / curCard.CombineNeedCnt, mLabels["RandomCount2"], GetIconBG(curCard.RandomCombineTarget4), mSprites["RandomIconBg2"]);
            string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice4);
            mLabels["RandomCost"].text = cost;
            string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed4 / 100) + "%");
            mLabels["RandomContent2"].text = successRate;
        }
        else
        {
            Item2.gameObject.SetActive(false);
            Item3.gameObject.SetActive(true);
            contentStr = string.Format(TEXT.LABEL("CombineReq"), curCard.CombineType4);
            curType = curCard.CombineType4;
            SetRandomRightItem(curCard.Name, mLabels["RandomItemName1"], COLOR_CARD.GetQualityColor(curCard.quality, curCard.IsJewel, true), contentStr, mLabels["RandomContent1"], curCard.AtlasName, curCard.IconName, mSprites["RandomIcon1"], curCard.CurrentCount, mLabels["RandomCount1"], GetIconBG(curCard), mSprites["RandomIconBg1"]);
            SetRandomRightItem(curCard.RandomCombineTarget4.Name, mLabels["LeftItemName2"], COLOR_CARD.GetQualityColor(curCard.RandomCombineTarget4.quality, curCard.IsJewel, true), string.Empty, null, curCard.RandomCombineTarget4.AtlasName, curCard.RandomCombineTarget4.IconName, mSprites["LeftIcon2"], curCard.CurrentCount / curCard.CombineNeedCnt, mLabels["LeftCount2"], GetIconBG(curCard.RandomCombineTarget4), mSprites["LeftIconBg2"]);
            SetRandomRightItem(curCard.RandomCombineTarget5.Name, mLabels["RightItemName2"], COLOR_CARD.GetQualityColor(curCard.RandomCombineTarget5.quality, curCard.IsJewel, true), string.Empty, null, curCard.RandomCombineTarget5.AtlasName, curCard.RandomCombineTarget5.IconName, mSprites["RightIcon2"], curCard.CurrentCount / curCard.CombineNeedCnt, mLabels["RightCount2"], GetIconBG(curCard.RandomCombineTarget5), mSprites["RightIconBg2"]);
            string cost = string.Format(TEXT.MESSAGE("CombineCost"), curCard.CombinePrice4);
            mLabels["RandomCost"].text = cost;
            string successRate = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed4 / 100) + "%");
            mLabels["LeftContent2"].text = successRate;
            string successRate2 = string.Format(TEXT.LABEL("SeccessRate"), (curCard.CombineSucceed5 / 100) + "%");
            mLabels["RightContent2"].text = successRate2;
        }
        mSprites["First"].spriteName = "btn_h";
        mSprites["FirstText"].spriteName = "2h1";
        mSprites["Second"].spriteName = "btn_h";
        mSprites["SecondText"].spriteName = "3h1";
        mSprites["Third"].spriteName = "btn_select";
        mSprites["ThirdText"].spriteName = "4h1_select";
    }

    /// <summary>
    /// Opens the combine tips panel.
    /// </summary>
    private void OnTipsClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_CombineTips panel = UI.GetPanel<Panel_CombineTips>();
        panel.SetVisible(true, false, false);
        panel.Init();
    }

    /// <summary>
    /// Removing UpdateCoin before adding it keeps a single subscription across repeated opens. The
    /// grid is reset to its top, GetLastSelected picks a row, the panel is pushed to z -100, and
    /// the list scrolls to curIdx when it is past the first row. ChangeCur then fills the right
    /// side for row curIdx, which must be below the row count.
    /// </summary>
    protected override void OnOpen()
    {
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;
        PLAYER.RefreshCurrenciesTask += UpdateCoin;
        grid.GetComponent<UIGrid>().Reposition();
        grid.parent.transform.localPosition = originSVPos;
        grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        GetLastSelected();
        Vector3 pos = transform.localPosition;
        pos.z = -100;
        transform.localPosition = pos;
        if(curIdx > 0)
            StartCoroutine(DoSVPos());
        if (mItemList.Count > 0)
            ChangeCur(mItemList[curIdx].Card);
    }
    /// <summary>
    /// Combine and Decompose turn sell mode off on each row and tick one row's toggle: the target
    /// row from Init, else the remembered row when still in range, else row 0; a remembered row
    /// also becomes curIdx. Forge always ticks row 0, and Sell turns sell mode on for every row
    /// without ticking any.
    /// </summary>
    void GetLastSelected()
    {
        int lastIndex = -1;
        if (type == OptType.Combine || type == OptType.Decompose)
        {
            foreach (var item in mItemList)
            {
                item.SetSellMode(false);
            }
            if (type == OptType.Combine)
                lastIndex = combineLastSelected;
            else if (type == OptType.Decompose)
                lastIndex = decombineLastSelected;
            if (!isHavTarget)
            {
                if (lastIndex != -1 && lastIndex < mItemList.Count)
                {
                    grid.GetChild(lastIndex).GetComponent<UIToggle>().@value = true;
                    curIdx = lastIndex;
                }
                else if (grid.childCount > 0)
                {
                    grid.GetChild(0).GetComponent<UIToggle>().@value = true;
                }
            }
            else
            {
                if (grid.childCount  > curIdx)
                {
                    grid.GetChild(curIdx).GetComponent<UIToggle>().value = true;
                }
            }
        }
        else if (type == OptType.Forge)
        {
            if (grid.childCount > 0)
            {
                grid.GetChild(0).GetComponent<UIToggle>().@value = true;
            }
        }
        else if (type == OptType.Sell)
        {
            if (grid.childCount > 0)
            {
                foreach (var item in mItemList)
                {
                    item.SetSellMode(true);
                }
            }
        }
    }

    /// <summary>
    /// Destroys every child under the first jewel icon background, where UI.AddEffect placed the
    /// combine result effects.
    /// </summary>
    void ClearEffect()
    {
        while (mSprites["RandomIconBg1"].transform.childCount > 0)
        {
            DestroyImmediate(mSprites["RandomIconBg1"].transform.GetChild(0).gameObject);
        }
    }

	/// <summary>
	/// Drops the currency subscription, rewinds the grid, and zeroes curIdx and the target flag. It
	/// clears the item grid, the sell bar and the forge views so the next Init starts empty;
	/// ClearGrid also empties the forge dictionary shared with Init's caller. The package panel
	/// moved away in Init is put back at the origin and refreshed.
	/// </summary>
	protected override void OnClose ()
	{
        PLAYER.RefreshCurrenciesTask -= UpdateCoin;
        grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		grid.parent.localPosition = originSVPos;
        curIdx = 0;
        isHavTarget = false;
		ClearGrid();
        ClearSellGrid();
        ClearForgeProp();
        checkbox.value = false;
		Panel_PackageNew package = UI.GetPanel<Panel_PackageNew>();
		package.transform.localPosition = Vector3.zero;
        package.Invalidate();
        ClearEffect();
	}

	
}
