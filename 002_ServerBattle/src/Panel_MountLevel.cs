/*
 * Drives a two-tab NGUI panel that upgrades the current mount: "Tab1" raises its property level
 * with materials from a grid, and "Tab2" raises its star level for gold plus two fixed material
 * items. OnAwake caches labels and sprites by name and wires the buttons. OnOpen stores petInfo in
 * PLAYER.curMount, builds a character preview and selects the first tab. A toggle change sets
 * curTog and calls OnInvalidate, which fills the current and next stats, layout, cost and
 * materials for that tab. OnBtnClick rechecks that tab's conditions, then sends the matching
 * upgrade request or opens a coin-purchase or material-source panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;

/// <summary>
/// 坐骑升级面板
/// </summary>
public class Panel_MountLevel : IPanel
{
    /// <summary>
    /// Keyed by the UI element name, so lookups such as "Prop2" + i depend on the prefab's element
    /// naming.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    public IPetInfo petInfo;
    Transform grid;
    Transform items;
    Transform mainModel;
    GameObject actorObj;
    UISlider slider;

    /// <summary>
    /// Star-upgrade gold cost, loaded by the Tab2 refresh and compared against the player's gold in
    /// OnBtnClick.
    /// </summary>
    int goldCost;
    /// <summary>
    /// The two star materials filled by UpdateMaterialItem; OnClickIcon and OnBtnClick read them,
    /// so they reflect the last Tab2 refresh.
    /// </summary>
    CardInfo mFirMat;
    CardInfo mSecMat;

    /// <summary>
    /// The level-up materials loaded by the Tab1 refresh; CheckMaterial reads this list.
    /// </summary>
    List<CardInfo> matList;

    UIToggle[] togList;
    UIToggle curTog;

    #region 面板底部特效伸缩用
    /// <summary>
    /// Each pair holds the Tab1 and Tab2 layout for the same element; OnInvalidate applies one set
    /// according to curTog.
    /// </summary>
    Vector3 lvTab1Pos = new Vector3(36.9f, 236.5f, 0);
    Vector3 lvTab2Pos = new Vector3(36.9f, 250, 0);

    Vector3 attrTab1Pos = new Vector3(-75.9f, 187.1f, 0);
    Vector3 attrTab2Pos = new Vector3(-75.9f, 208.9f, 0);

    Vector3 flagTab1Pos = new Vector3(-52.1f, 273.66f, 0);
    Vector3 flagTab2Pos = new Vector3(-52.1f, 280.47f, 0);


    int bgLHeightTab1 = 180;
    int bgLHeightTab2 = 187;
    int bgRHeightTab1 = 188;
    int bgRHeightTab2 = 195;

    Transform attr1;
    Transform attr2;
    #endregion

    #region Init
    protected override void OnAwake()
    {
        UI.AddPanel(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        slider = this.transform.GetComponentInChildren<UISlider>();
        grid = this.transform.Find("btm/grid");
        items = this.transform.Find("Item");
        mainModel = this.transform.Find("RoleInfo/MainModel");
        // The toggles under "tabGroup"; index 0 is the tab selected on open and reset on close.
        togList = transform.Find("tabGroup").GetComponentsInChildren<UIToggle>();

        attr1 = transform.Find("level1/attr1");
        attr2 = transform.Find("level2/attr2");

        // The Exit sprite closes the panel; the Btn sprite runs the active tab's upgrade.
        UIEventListener.Get(mSprites["Exit"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
    }
    protected override void OnOpen()
    {
        PLAYER.curMount = petInfo;
        ClearGrid();
        CreateCharacterPreview(Vector3.up * -105f, 230);
        // curTog is assigned directly so OnInvalidate and OnBtnClick, which read its name, have a
        // tab to work from.
        curTog = togList[0];
        togList[0].value = true;
        Panel_MountNew panel = UI.GetPanel<Panel_MountNew>();
        panel.ShowModel(true);

        RefreshRedDot();
    }

    void RefreshRedDot()
    {
        mSprites["Tab1Event"].GetComponent<UISprite>().enabled = PLAYER.MountCondition1();
        mSprites["Tab2Event"].GetComponent<UISprite>().enabled = PLAYER.MountCondition2();
    }

    void ClearGrid()
    {
        // DestroyImmediate lowers childCount at once; a deferred Destroy would leave the children
        // in place and the loop would never end.
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }

    protected override void OnClose()
    {
        // The first toggle sits in a group that normally keeps one option on, so optionCanBeNone
        // is briefly allowed to switch it off. Reopening then sets it to true as a real change.
        togList[0].optionCanBeNone = true;
        togList[0].value = false;
        togList[0].optionCanBeNone = false;

        UI.GetPanel<Panel_MountNew>().Invalidate();
    }
    #endregion

    #region Events
    public void OnClickClose(GameObject go)
    {
        ClearGrid();
        togList[0].optionCanBeNone = true;
        togList[0].value = false;
        togList[0].optionCanBeNone = false;

        SetVisible(false, false, false);
    }

    public void OnTogValueChanged()
    {
        // UIToggle.current is the toggle raising the event. Only the newly selected one refreshes
        // the panel; its "Background/txt" sprite is hidden while selected and shown again when
        // deselected.
        if (UIToggle.current.value)
        {
            curTog = UIToggle.current;
            curTog.transform.Find("Background/txt").GetComponent<UISprite>().enabled = false;
            OnInvalidate();
        }
        else
        {
            UIToggle.current.transform.Find("Background/txt").GetComponent<UISprite>().enabled = true;
        }
    }

    protected override void OnInvalidate()
    {
        mLabels["MountName"].text = petInfo.Name;
        mLabels["MountName"].color = petInfo.QualityColor;
        mLabels["MountLevel"].text = TEXT.LABEL("MountLevel") + PetInfo.propLevel;
        mLabels["MountImmune"].text = TEXT.LABEL("MountStar") + PetInfo.immuneLevel;
        mLabels["Level2"].gameObject.SetActive(true);
        mLabels["Tip"].text = string.Empty;

        int i = 1;
        Dictionary<int, PropInfo> baseProp = PetInfo.GetBaseProp(PetInfo.propLevel);
        // Fills Prop11, Prop12, … in the dictionary's enumeration order, one label per base
        // property.
        foreach (PropInfo info in baseProp.Values)
        {
            mLabels["Prop1" + i].text = "[927161]" + info.CName + ":[-][705142]" + info.Num + "+" + PetInfo.PropRatio1() + "%[-]";
            i++;
        }
        i = 1;

        Dictionary<int, PropInfo> nextlProp = PetInfo.GetBaseProp(PetInfo.propLevel + 1);

        bool isOver;
        // On Tab1 this is true when the next property level has base properties; on Tab2 it is the
        // negation of PetInfo.IsOver.
        isOver = (curTog.gameObject.name == "Tab1") ? (nextlProp.Count > 0) : (!PetInfo.IsOver);

        if (isOver)
        {
            // The next-step column appears only once immuneLevel has reached ImmuneLevelLimit;
            // below that it is hidden and MountLevelTip1 is shown.
            if (PetInfo.immuneLevel >= PetInfo.ImmuneLevelLimit())
            {
                mLabels["Level2"].gameObject.SetActive(true);
                mLabels["Immune2"].gameObject.SetActive(true);
                // Tab1 previews the next level's properties; Tab2 shows the current properties
                // with the next star's ratio.
                Dictionary<int, PropInfo> propInfos = (curTog.gameObject.name == "Tab1") ? (nextlProp) : (baseProp);
                foreach (PropInfo info in propInfos.Values)
                {
                    mLabels["Prop2" + i].alpha = 1;
                    if (curTog.gameObject.name == "Tab1")
                    {
                        mLabels["Prop2" + i].text = "[927161]" + info.CName + ":[-]   [4DA34A]" + info.Num + "[-][705142]+" + PetInfo.PropRatio1() + "%[-]";
                    }
                    else
                    {
                        mLabels["Prop2" + i].text = "[927161]" + info.CName + ":[-]   [4DA34A]" + info.Num + "+[-][705142]" + PetInfo.PropRatioNext2() + "%[-]";
                    }
                    i++;
                }
            }
            else
            {
                mLabels["Level2"].gameObject.SetActive(false);
                mLabels["Immune2"].gameObject.SetActive(false);
                // The three next-step property rows are faded by alpha rather than deactivated.
                mLabels["Prop21"].alpha = 0;
                mLabels["Prop22"].alpha = 0;
                mLabels["Prop23"].alpha = 0;
                mLabels["Tip"].text = TEXT.LABEL("MountLevelTip1");
            }
        }
        else
        {
            mLabels["Level2"].gameObject.SetActive(false);
            mLabels["Immune2"].gameObject.SetActive(false);
            mLabels["Prop21"].alpha = 0;
            mLabels["Prop22"].alpha = 0;
            mLabels["Prop23"].alpha = 0;

            mLabels["Tip"].text = (curTog.gameObject.name == "Tab1") ? (TEXT.LABEL("MountLevelTip2")) : (TEXT.LABEL("MountLevelTip3"));
        }

        if (curTog.gameObject.name == "Tab1")
        {
            mLabels["Level1"].transform.localPosition = lvTab1Pos;
            mLabels["Level2"].transform.localPosition = lvTab1Pos;

            attr1.localPosition = attrTab1Pos;
            attr2.localPosition = attrTab1Pos;

            mSprites["BgL"].height = bgLHeightTab1;
            mSprites["BgR"].height = bgRHeightTab1;

            mSprites["Flag"].transform.localPosition = flagTab1Pos;

            mLabels["Btn"].text = TEXT.LABEL("MountUpgrade");
            mLabels["Level1"].text = TEXT.LABEL("MountLevel") + PetInfo.propLevel;
            mLabels["Level2"].text = TEXT.LABEL("MountLevel") + PetInfo.NextPropLevel();
            mLabels["Immune1"].gameObject.SetActive(false);
            mLabels["Immune2"].gameObject.SetActive(false);
            mLabels["LevelCur"].text = "Lv." + PetInfo.propLevel;
            // NextPropLevel returns text; when it equals the MaxText label it is shown bare,
            // otherwise it gets a "Lv." prefix.
            mLabels["LevelNext"].text = PetInfo.NextPropLevel() != TEXT.LABEL("MaxText") ? ("Lv." + PetInfo.NextPropLevel()) : PetInfo.NextPropLevel();
            slider.gameObject.SetActive(true);
            slider.value = PetInfo.EXPProcess();
            // Shows progress within the current level. With exp 150, Exp() 100 and EXPNext() 300,
            // the label reads "50/200".
            mLabels["Slider"].text = (PetInfo.exp - PetInfo.Exp()) + "/" + (PetInfo.EXPNext() - PetInfo.Exp());
            mLabels["Text"].text = string.Empty;
            mLabels["Desc"].text = TEXT.LABEL("MountLevelTitle1");

            matList = PLAYER.GetMountLvMaterial();

            items.gameObject.SetActive(false);
            grid.gameObject.SetActive(true);

            ClearGrid();
            // Builds one scaled list item per material, with a clone of the Name1 label under it
            // in the material's quality colour. The item's toggle is disabled and a click opens
            // the item detail.
            foreach (var material in matList)
            {
                var itemListItem = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero, null, null);
                itemListItem.Init(material, false, false, true);
                itemListItem.SetCount(material.CurrentCount);
                itemListItem.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

                GameObject obj = (GameObject)GameObject.Instantiate(mLabels["Name1"].gameObject, Vector3.zero, Quaternion.identity);
                obj.transform.parent = itemListItem.transform;
                obj.transform.localPosition = Vector3.up * -66;
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<UILabel>().text = material.CNName;
                obj.GetComponent<UILabel>().color = COLOR_CARD.GetQualityColor(material.Quality);
                itemListItem.GetComponent<UIToggle>().enabled = false;
                UIEventListener.Get(itemListItem.gameObject).onClick = MaterialClick;
            }
            // The grid is repositioned only after all items are added.
            grid.GetComponent<UIGrid>().Reposition();
        }
        else if (curTog.gameObject.name == "Tab2")
        {
            mLabels["Level1"].transform.localPosition = lvTab2Pos;
            mLabels["Level2"].transform.localPosition = lvTab2Pos;

            attr1.localPosition = attrTab2Pos;
            attr2.localPosition = attrTab2Pos;

            mSprites["BgL"].height = bgLHeightTab2;
            mSprites["BgR"].height = bgRHeightTab2;

            mSprites["Flag"].transform.localPosition = flagTab2Pos;

            mLabels["Btn"].text = TEXT.LABEL("MountUpgradeStar");
            mLabels["Level1"].text = TEXT.LABEL("MountStar") + PetInfo.immuneLevel;
            mLabels["Level2"].text = TEXT.LABEL("MountStar") + PetInfo.ImmuneNextLevel();
            mLabels["Immune1"].gameObject.SetActive(true);
            mLabels["LevelCur"].text = string.Empty;
            mLabels["LevelNext"].text = string.Empty;
            slider.gameObject.SetActive(false);
            mLabels["Slider"].text = string.Empty;
            mLabels["Text"].text = TEXT.LABEL("MountImmuneDesc");
            mLabels["Desc"].text = TEXT.LABEL("MountLevelTitle2");
            mLabels["Immune1"].text = "[FA4122]" + TEXT.LABEL("MountImmune") + petInfo.ImmuneTime + "+" + PetInfo.ImmuneTimeExt() + TEXT.LABEL("Second") + "[-]";
            mLabels["Immune2"].text = "[FA4122]" + TEXT.LABEL("MountImmune") + petInfo.ImmuneTime + "[-][4DA34A]+" + PetInfo.ImmuneNextTimeExt() + TEXT.LABEL("Second") + "[-]";
            items.gameObject.SetActive(true);
            grid.gameObject.SetActive(false);

            // The PetMountImmune row for the next star level supplies Cost and two ItemID/Num
            // pairs for the material slots.
            var data = DataProperty.DataListManager.inst.GetData("PetMountImmune", PetInfo.ImmuneNextLevel());
            goldCost = data.GetInt("Cost");
            mLabels["Num1"].text = goldCost.ToString();
            mLabels["Num1"].color = COLOR.CostYellowColor;

            UpdateMaterialItem(data.GetInt("ItemID1"), data.GetInt("Num1"), mLabels["Name2"], mLabels["Num2"], mSprites["Item2"], mSprites["Boder2"], out mFirMat);
            UpdateMaterialItem(data.GetInt("ItemID2"), data.GetInt("Num2"), mLabels["Name3"], mLabels["Num3"], mSprites["Item3"], mSprites["Boder3"], out mSecMat);
        }

        RefreshRedDot();
    }

    /// <summary>
    /// Names the slot from the Card table and shows owned/needed, red when short and green
    /// otherwise. If the player owns none, a CardInfo is built from the table row so the icon and
    /// detail view still work. Returns whether enough are owned.
    /// </summary>
    bool UpdateMaterialItem(int itemId, int needNum, UILabel labelName, UILabel labelNum, UISprite icon, UISprite boder, out CardInfo matData)
    {
        string itemName;

        CardInfo card = null;
        itemName = DataProperty.DataListManager.inst.GetData("Card", itemId).GetString("ItemName");
        card = PLAYER.GetCardByID(itemId);
        labelName.text = itemName;

        bool flag = true;
        if (card != null)
        {
            if (card.pileNum < needNum)
            {
                labelNum.text = COLOR.NRed + card.pileNum + COLOR.NEnd + "/" + needNum;
                flag = false;
            }
            else
            {
                labelNum.text = COLOR.NGreen + card.pileNum + COLOR.NEnd + "/" + needNum;
            }
        }
        else
        {
            flag = false;
            labelNum.text = COLOR.NRed + "0" + COLOR.NEnd + "/" + needNum;
            card = new CardInfo(DataProperty.DataListManager.inst.GetData("Card", itemId));
        }

        UI.UpdateItemIconSprite(icon, card.AtlasName, card.IconName);
        UpdateIconBg(card, boder);
        matData = card;
        // CombineNeedCnt carries the required amount to OnBtnClick, which compares it with
        // CurrentCount.
        card.CombineNeedCnt = needNum;
        UIEventListener.Get(icon.gameObject).onClick = OnClickIcon;

        return flag;
    }

    void OnClickIcon(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        CardInfo simpleDetailCard = null;

        // Picks the material by the clicked sprite's object name; any other name passes a null
        // card to the detail panel.
        if (go.name == "Sprite_Item2")
        {
            simpleDetailCard = mFirMat;
        }
        else if (go.name == "Sprite_Item3")
        {
            simpleDetailCard = mSecMat;
        }

        Panel_ItemSimpleDetail panel = UI.GetPanel<Panel_ItemSimpleDetail>();
        IPanel fpanel = NGUITools.FindInParents<IPanel>(this.gameObject);
        panel.Init(simpleDetailCard, Panel_ItemSimpleDetail.Mode.Center, true, fpanel);
        panel.SetVisible(true);
        // Two above this panel's depth so the detail panel draws on top.
        panel.SetDepth(GetComponent<UIPanel>().depth + 2);
    }

    void MaterialClick(GameObject go)
    {
        ListItem_ItemNew item = go.GetComponent<ListItem_ItemNew>();

        Panel_ItemSimpleDetail panel = UI.GetPanel<Panel_ItemSimpleDetail>();
        IPanel fpanel = NGUITools.FindInParents<IPanel>(this.gameObject);
        panel.Init(item.CardInfo, Panel_ItemSimpleDetail.Mode.Center, true, fpanel);
        panel.SetVisible(true);

        panel.SetDepth(GetComponent<UIPanel>().depth + 2);
        // Moves the detail panel to the same layer the character preview uses.
        ZooUtil.ChangeLayersRecursively(panel.transform, LayerMask.NameToLayer("UI_Overstory"));
    }

    void UpdateIconBg(CardInfo info, UISprite sprite)
    {
        if (info == null)
        {
            // With no card the border falls back to the "white" sprite; otherwise PLAYER picks the
            // edge for the card.
            sprite.spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(sprite, info);
        }
    }

    public bool CheckMaterial()
    {
        // A single material with a count above zero is enough; an empty list gives false.
        foreach (var item in matList)
        {
            if (item.CurrentCount > 0)
            {
                return true;
            }
        }

        return false;
    }

    public void OnBtnClick(GameObject go)
    {
        if (curTog.gameObject.name == "Tab1")
        {
            // Tab1 checks in order: star level below its limit, then an empty next level, then
            // whether any material is owned, and only then sends the request.
            if (PetInfo.immuneLevel < PetInfo.ImmuneLevelLimit())
            {
                UI.FloatingBox(TEXT.MESSAGE("MountLevelLimit"));
            }
            else if (string.IsNullOrEmpty(PetInfo.NextPropLevel()))
            {
                UI.FloatingBox(TEXT.LABEL("MountLevelTip2"));
            }
            else if (CheckMaterial())
            {
                NET.GAME_REQ.Request_MountStrengthenLevel();
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("MountLevelMat"));
            }
        }
        else if (curTog.gameObject.name == "Tab2")
        {
            CardInfo needGetMat = null;
            // Tab2 checks gold first and returns after opening the coin-purchase panel. Otherwise
            // the first short material, then the second, opens the material-source panel with its
            // dropInfo.
            if (PLAYER.Currrencise[CurrenciesType.GOLD] < goldCost)
            {
                Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
                panel.Init();
                panel.SetVisible(true);

                panel.transform.localPosition = Vector3.forward * -400;
                return;
            }
            else if (mFirMat.CurrentCount < mFirMat.CombineNeedCnt)
            {
                needGetMat = mFirMat;
            }
            else if (mSecMat.CurrentCount < mSecMat.CombineNeedCnt)
            {
                needGetMat = mSecMat;
            }

            if (needGetMat != null)
            {
                Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
                panel.prevPanel = NGUITools.FindInParents<IPanel>(this.gameObject);
                panel.Init(needGetMat.dropInfo);
                panel.SetVisible(true);
            }
            else if (PetInfo.immuneLevel == PetInfo.ImmuneNextLevel())
            {
                UI.FloatingBox(TEXT.LABEL("MountLevelTip3"));
            }
            else
            {
                NET.GAME_REQ.Request_MountStrengthenStar();
            }
        }
    }

    public void playEff()
    {
        GameObject obj = OBJ.CreateObject("Effect/UI/effect/UI_effect/mount_levelup_Bomb", this.transform.Find("level1").transform, true);
        // The effect is parented under "level1" and destroyed after one second.
        Destroy(obj, 1);
    }

    void CreateCharacterPreview(Vector3 localPos, float scaleFactor)
    {
        // The previous preview is destroyed first, so mainModel holds one preview at a time; both
        // preview builders share actorObj.
        DestroyImmediate(actorObj);
        int[] equipIDs = PLAYER.GetCharacterEquipInfo();
        actorObj = ZooUtil.MakePreviewCharacter(
            PLAYER.CurrentActorInfo.jobID,
            equipIDs,
            mainModel, true);
        ZooUtil.ChangeLayersRecursively(mainModel, LayerMask.NameToLayer("UI_Overstory"));
        actorObj.transform.localPosition = localPos;
        actorObj.transform.localScale = Vector3.one * scaleFactor;
        actorObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -30f, 0f));
        // The preview keeps no BoxCollider, so it takes no part in collider hits.
        DestroyImmediate(actorObj.GetComponent<BoxCollider>());
    }

    void CreatePetPreview(Vector3 localPos, float scaleFactor)
    {
        DestroyImmediate(actorObj);
        actorObj = ZooUtil.MakePreviewPet(petInfo.PetData.Name, mainModel);
        actorObj.transform.localPosition = localPos;
        actorObj.transform.localScale = Vector3.one * scaleFactor;
        actorObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, -30f, 0f));
        DestroyImmediate(actorObj.GetComponent<BoxCollider>());
    }
    #endregion
}
