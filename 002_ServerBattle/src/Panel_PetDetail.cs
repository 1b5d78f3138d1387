/*
 * Draws a pet detail panel with three tabbed pages: base stats, star raising and hatching. Init
 * stores the pet and the starting tab. OnOpen hides every page, checks the matching toggle and
 * draws that page, then locks the star and hatch tabs if their activities are not yet open. The
 * star and hatch pages store the cost list and the material card in fields, and the button
 * handlers read those fields back. Equip, star and hatch requests go through petInfo with a
 * callback that redraws the affected page. Each page redraw ends by refreshing every red dot.
 */
using UnityEngine;
using DataProperty;
using static NET;
using Util;
using Message.Server.Game.Protocol.ZC;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Panel registered with the UI manager in OnAwake; every element is found by name under its own
/// transform.
/// </summary>
public class Panel_PetDetail : IPanel
{
    /// <summary>
    /// Name-keyed caches built once in OnAwake; every indexer lookup such as mLabels["P1Level"]
    /// throws KeyNotFoundException if the prefab has no element with that name.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Set only by Init and read by every page, button and red-dot method, so Init must run before
    /// the panel is opened.
    /// </summary>
    PetInfoNew petInfo;
    Transform tabGroup;
    Transform pageGroup;
    Transform starGroup;
    /// <summary>
    /// Parent for the 3D preview model and for the delayed hatch effect.
    /// </summary>
    Transform mainModel;
    Transform starItem1, starItem2;
    Transform hatchItem1, hatchItem2;
    Transform LSMatGrid;
    Transform HMatGrid;
    /// <summary>
    /// Current preview model; CreateObj compares its name with the pet id to avoid rebuilding the
    /// same model.
    /// </summary>
    GameObject petObj;

    /// <summary>
    /// Tab toggles in hierarchy order; an index here matches the child index in pageGroup and the
    /// value of tabIndex.
    /// </summary>
    UIToggle[] togAry;

    /// <summary>
    /// With no close handler attached, the pet list panel is shown again before this panel hides.
    /// </summary>
    void OnClickClose(GameObject go)
    {
        if (OnCloseEvent == null) //close pet detail
            UI.GetPanel<Panel_Pet>().SetVisible(true);

        SetVisible(false);
    }

    /// <summary>
    /// 0 is the stats page, 1 the star page and 2 the hatch page; Init and each UpdatePage method
    /// write it, and OnOpen reads it.
    /// </summary>
    int tabIndex;
    public PetInfoNew Info { get { return petInfo; } }
    public int TabIndex { get { return tabIndex; } }
    /// <summary>
    /// Only stores state; nothing is drawn until OnOpen runs.
    /// </summary>
    public void Init(PetInfoNew petInfo, int tabIndex = 0)
    {
        this.petInfo = petInfo;
        this.tabIndex = tabIndex;
    }

    /// <summary>
    /// Toggle callback that runs on both check and uncheck, because UIToggle.current is the toggle
    /// that just changed; the page follows the value, the tab sprite is hidden while selected, and
    /// a redraw happens only on selection.
    /// </summary>
    public void ShowPage1()
    {
        pageGroup.GetChild(0).gameObject.SetActive(UIToggle.current.value);
        mSprites["Tab1"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value) UpdatePage1();
    }

    /// <summary>
    /// Passes false so that a tab switch never plays the star-raise effects.
    /// </summary>
    public void ShowPage2()
    {
        pageGroup.GetChild(1).gameObject.SetActive(UIToggle.current.value);
        mSprites["Tab2"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value) UpdatePage2(false);
    }

    public void ShowPage3()
    {
        pageGroup.GetChild(2).gameObject.SetActive(UIToggle.current.value);
        mSprites["Tab3"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value) UpdatePage3();
    }

    /// <summary>
    /// Full width of the three attribute bars on page 1; a normalized value of 0.5 gives (int)(0.5
    /// * 277) = 138.
    /// </summary>
    int maxPropWidth = 277;
    /// <summary>
    /// Fills the stats page from petInfo and makes it the current tab.
    /// </summary>
    private void UpdatePage1()
    {
        //Left Info
        InitLefInfo(petInfo, true); tabIndex = 0;

        pageGroup.GetChild(0).gameObject.SetActive(true);
        // The hatch info button is shown only on page 3.
        mSprites["Info"].enabled = false;

        UI.UpdateItemIconSprite(mSprites["P1Icon"], petInfo.AtlasName, petInfo.IconName);
        // The equip tag is shown or hidden through alpha, not through enabled.
        mSprites["P1Tag"].alpha = petInfo.IsEquip ? 1 : 0;
        mLabels["P1Level"].text = "Lv." + petInfo.Level;
        mLabels["P1Name"].text = petInfo.Name_CN;
        mLabels["P1Name"].color = petInfo.QualityColor;
        mSprites["P1Border"].spriteName = petInfo.QualityBorder;

        mLabels["Prop1Value"].text = petInfo.Ferity.ToString();
        mLabels["Prop2Value"].text = petInfo.Agility.ToString();
        mLabels["Prop3Value"].text = petInfo.Survival.ToString();

        // The cast to int truncates, so bars round down to whole widths.
        mSprites["Prop1Fg"].width = (int)(petInfo.FerityNormalized * maxPropWidth);
        mSprites["Prop2Fg"].width = (int)(petInfo.AgilityNormalized * maxPropWidth);
        mSprites["Prop3Fg"].width = (int)(petInfo.SurvivalNormalized * maxPropWidth);

        mLabels["EXP"].text = petInfo.EXP_Label;
        int expMin = 0, expMax = 0;
        // The bar shows progress within the current level. Example: a range of 100..300 with
        // LevelEXP 200 gives 353 * 100 / 200 = 176.5, drawn as 176. The 353f literal keeps the
        // division in float, and the clamp keeps the width within 0..353.
        Calc.GetPetExpRange(petInfo.Level, out expMin, out expMax);
        float len = 353f * (petInfo.LevelEXP - expMin) / (expMax - expMin);
        len = Mathf.Clamp(len, 0, 353);
        // The foreground is turned off when there is no progress rather than drawn at width zero.
        mSprites["expfg"].enabled = (len > 0) ? true : false;
        mSprites["expfg"].width = (int)len;

        //Property
        mLabels["BProp1Value"].text = PLAYER.PROP_Color + petInfo.Atk;
        mLabels["BProp2Value"].text = PLAYER.PROP_Color + petInfo.Tenacity;
        mLabels["BProp3Value"].text = PLAYER.PROP_Color + petInfo.Def;
        mLabels["BProp4Value"].text = PLAYER.PROP_Color + petInfo.Dodge;
        mLabels["BProp5Value"].text = PLAYER.PROP_Color + petInfo.Hit;
        mLabels["BProp6Value"].text = PLAYER.PROP_Color + petInfo.Crit;
        mLabels["BProp7Value"].text = PLAYER.PROP_Color + petInfo.MaxHP;

        // Runs last so the dots reflect the state that was just drawn.
        UpdateTabRedDot();
    }

    /// <summary>
    /// Static and shared by every instance. Its Done callback, if one is set, runs when the star
    /// page is drawn and when the equip, quality, level-up and star buttons are clicked; nothing
    /// here clears it.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    // STAR
    private void UpdatePage2(bool isRaiseStar = false)
    {
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();

        tabIndex = 1;

        //Left Info
        InitLefInfo(petInfo, true);

        pageGroup.GetChild(1).gameObject.SetActive(true);
        mSprites["Info"].enabled = false;

        //Current
        UI.UpdateItemIconSprite(mSprites["LSIcon1"], petInfo.AtlasName, petInfo.IconName);
        mSprites["LSBorder1"].spriteName = petInfo.QualityBorder;
        mLabels["LSScore1"].text = petInfo.Score.ToString();

        // Current stars are drawn on the first item's own star row, separate from the left
        // column's row.
        Transform starPanel = starItem1.Find("stars");
        SetStarColor(starPanel, petInfo.StarCount, isRaiseStar);

        //Top reached
        bool isTopReached = petInfo.IsFinalStar;

        // At the final star only the current item is shown, moved sideways, and the arrow, next
        // item, materials and button are hidden; the stats show no additions.
        if (isTopReached)
        {
            starItem1.transform.localPosition = new Vector3(-185.87f, 80f, 0);
            starItem2.gameObject.SetActive(false);
            LSMatGrid.gameObject.SetActive(false);
            mSprites["ArrowStar"].enabled = false;
            mLabels["LSText"].enabled = true;
            mSprites["LevelStar"].gameObject.SetActive(false);

            mLabels["LSBProp1Value"].text = PLAYER.PROP_Color + petInfo.Atk;
            mLabels["LSBProp2Value"].text = PLAYER.PROP_Color + petInfo.Tenacity;
            mLabels["LSBProp3Value"].text = PLAYER.PROP_Color + petInfo.Def;
            mLabels["LSBProp4Value"].text = PLAYER.PROP_Color + petInfo.Dodge;
            mLabels["LSBProp5Value"].text = PLAYER.PROP_Color + petInfo.Hit;
            mLabels["LSBProp6Value"].text = PLAYER.PROP_Color + petInfo.Crit;
            mLabels["LSBProp7Value"].text = PLAYER.PROP_Color + petInfo.MaxHP;
        }
        else
        {
            // Below the final star the next item shows StarCount + 1 stars, with no effects.
            starItem1.transform.localPosition = new Vector3(-354f, 80f, 0);
            starItem2.gameObject.SetActive(true);
            LSMatGrid.gameObject.SetActive(true);
            mSprites["LevelStar"].gameObject.SetActive(true);
            Transform starNextPanel = starItem2.Find("stars");
            SetStarColor(starNextPanel, petInfo.StarCount + 1, false);

            //Materials
            matList = petInfo.GetRaiseStarCost();

            // card is a field shared with page 3 and with OnClickLevelStar; it is null when the
            // player owns no copy.
            card = PLAYER.GetCardByID(matList[1].Id);
            int cardCnt = card != null ? card.CurrentCount : 0;
            UI.UpdateItemIconSprite(mSprites["LSMIcon2"], matList[1].AtlasName, matList[1].IconName);
            mLabels["LSMName1"].text = matList[0].Name.ToString();
            mLabels["LSMName2"].text = matList[1].Name.ToString();
            mLabels["LSCount1"].text = matList[0].Count.ToString();
            SetMatNum(mLabels["LSCount2"], cardCnt, matList[1].Count);

            // The first material slot is given no card; only the second slot gets the card.
            ListItem_PetMaterial item = mLabels["LSMName1"].transform.parent.GetComponent<ListItem_PetMaterial>();
            item.Init(null);
            item = mLabels["LSMName2"].transform.parent.GetComponent<ListItem_PetMaterial>();

            // An unowned card is built from the "Card" data table with a count of 0. Because this
            // is the same field, OnClickLevelStar then reads 0 and opens the material source
            // panel.
            if (card == null)
            {
                card = new Share.CardInfo(DataListManager.inst.GetData("Card", matList[1].Id));
                card.CurrentCount = 0;
            }
            item.Init(card);

            //Can't Raise Star
            if (!PLAYER.IsGetMaterialEnable)
            {
                if (matList[1].Count > cardCnt)
                {
                    mSprites["LevelStar"].spriteName = "grayBtn";
                    mSprites["LevelStar"].collider.enabled = false;
                    mLabels["Star"].effectColor = COLOR.EffColor_Gray;
                }
                else
                {
                    mSprites["LevelStar"].spriteName = "greenBtn";
                    mSprites["LevelStar"].collider.enabled = true;
                    mLabels["Star"].effectColor = COLOR.EffColor_Green;
                }
            }

            //Target
            mSprites["ArrowStar"].enabled = true;
            mLabels["LSText"].enabled = false;
            UI.UpdateItemIconSprite(mSprites["LSIcon2"], petInfo.AtlasName, petInfo.IconName);
            mSprites["LSBorder2"].spriteName = petInfo.QualityBorder;
            mLabels["LSScore2"].text = petInfo.NextStarScore.ToString();

            // Each line shows the base value and the gain in two colors, each closed by "[-]"; Atk
            // 120 with AtkAddition 15 reads "120 + 15".
            mLabels["LSBProp1Value"].text = PLAYER.PROP_Color + petInfo.Atk + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.AtkAddition + "[-]";
            mLabels["LSBProp2Value"].text = PLAYER.PROP_Color + petInfo.Tenacity + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.TenacityAddition + "[-]";
            mLabels["LSBProp3Value"].text = PLAYER.PROP_Color + petInfo.Def + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.DefAddition + "[-]";
            mLabels["LSBProp4Value"].text = PLAYER.PROP_Color + petInfo.Dodge + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.DodgeAddition + "[-]";
            mLabels["LSBProp5Value"].text = PLAYER.PROP_Color + petInfo.Hit + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.HitAddition + "[-]";
            mLabels["LSBProp6Value"].text = PLAYER.PROP_Color + petInfo.Crit + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.CritAddition + "[-]";
            mLabels["LSBProp7Value"].text = PLAYER.PROP_Color + petInfo.MaxHP + "[-]" + PLAYER.PROPADD_Color + " + " + petInfo.MaxHPAddition + "[-]";
        }

        UpdateTabRedDot();
    }

    /// <summary>
    /// Bar width on the hatch page while both the current and the post-hatch bars are shown.
    /// </summary>
    int maxPropWidth1 = 284;
    /// <summary>
    /// Fills the hatch page, or the no-hatch view when petInfo.CanHatch is false.
    /// </summary>
    private void UpdatePage3()
    {
        tabIndex = 2;

        //Left Info
        InitLefInfo(petInfo, true, true);

        //Revive
        pageGroup.GetChild(2).gameObject.SetActive(true);
        mSprites["Info"].enabled = true;

        //Current
        UI.UpdateItemIconSprite(mSprites["HIcon1"], petInfo.AtlasName, petInfo.IconName);
        mSprites["HBorder1"].spriteName = petInfo.QualityBorder;
        mLabels["HName1"].text = petInfo.Name_CN;
        mLabels["HName1"].color = petInfo.QualityColor;

        Transform starPanel = hatchItem1.Find("stars");
        SetStarColor(starPanel, petInfo.StarCount);

        // When the pet can hatch, the target item, materials, condition text and Hatch button are
        // shown.
        if (petInfo.CanHatch)
        {
            //Target
            UI.UpdateItemIconSprite(mSprites["HIcon2"], petInfo.HatchAtlasName, petInfo.HatchIconName);
            mSprites["HBorder2"].spriteName = petInfo.HatchQualityBorder;
            mLabels["HName2"].text = petInfo.HatchName;
            mLabels["HName2"].color = petInfo.HatchQualityColor;
            hatchItem1.localPosition = new Vector3(-332.3f, 156.8f, 0);
            hatchItem2.gameObject.SetActive(true);
            HMatGrid.gameObject.SetActive(true);
            mSprites["Arrow"].enabled = true;
            mSprites["ArrowStar1"].enabled = true;
            mLabels["HText"].enabled = false;
            mSprites["LevelStar"].gameObject.SetActive(true);
            mLabels["HCondition"].gameObject.SetActive(true);
            mSprites["Hatch"].gameObject.SetActive(true);

            // The totals after hatching are used both for the longest-bar scale and for the second
            // bar of each pair. The Fg bar passes the base value and the Fg1 bar passes the total
            // into PetInfoNew.GetNormalized, with the same ratio and width.
            int ferity = petInfo.FerityAddition + petInfo.Ferity;
            int agility = petInfo.AgilityAddition + petInfo.Agility;
            int survival = petInfo.SurvivalAddition + petInfo.Survival;
            int MaxProp = PetInfoNew.GetMaxPropLength(ferity, agility, survival);

            // The float casts stop integer division; with ferity 60 and MaxProp 120 the ratio is
            // 0.5, not 0.
            mSprites["HProp1Fg"].width = (int)PetInfoNew.GetNormalized(petInfo.Ferity, ferity, (float)ferity / (float)MaxProp, maxPropWidth1);
            mSprites["HProp1Fg1"].width = (int)PetInfoNew.GetNormalized(ferity, ferity, (float)ferity / (float)MaxProp, maxPropWidth1);

            mSprites["HProp2Fg"].width = (int)PetInfoNew.GetNormalized(petInfo.Agility, agility, (float)agility / (float)MaxProp, maxPropWidth1);
            mSprites["HProp2Fg1"].width = (int)PetInfoNew.GetNormalized(agility, agility, (float)agility / (float)MaxProp, maxPropWidth1);

            mSprites["HProp3Fg"].width = (int)PetInfoNew.GetNormalized(petInfo.Survival, survival, (float)survival / (float)MaxProp, maxPropWidth1);
            mSprites["HProp3Fg1"].width = (int)PetInfoNew.GetNormalized(survival, survival, (float)survival / (float)MaxProp, maxPropWidth1);

            mLabels["HProp1"].text = PLAYER.PROP1_Color + TEXT.LABEL("PetFerity") + "[-]";
            mLabels["HProp1Val"].text = petInfo.Ferity + "[D4F79F]+" + petInfo.FerityAddition + "[-]";
            mLabels["HProp2"].text = PLAYER.PROP1_Color + TEXT.LABEL("PetAgility") + "[-]";
            mLabels["HProp2Val"].text = petInfo.Agility + "[D4F79F]+" + petInfo.AgilityAddition + "[-]";
            mLabels["HProp3"].text = PLAYER.PROP1_Color + TEXT.LABEL("PetSurvival") + "[-]";
            mLabels["HProp3Val"].text = petInfo.Survival + "[D4F79F]+" + petInfo.SurvivalAddition + "[-]";

            // Index 0 is compared with gold in OnClickHatch, index 1 is a card and index 2 is a
            // pet, so the list needs three entries.
            List<PetMaterial> hatchMatList = petInfo.GetHatchCost();

            // Overwrites the shared card field that page 2 also sets.
            card = PLAYER.GetCardByID(hatchMatList[1].Id);
            int cardCnt = card != null ? card.CurrentCount : 0;
            UI.UpdateItemIconSprite(mSprites["MIcon2"], hatchMatList[1].AtlasName, hatchMatList[1].IconName);

            // Slots 1 and 3 are given no card; only slot 2 gets the card.
            ListItem_PetMaterial item = mSprites["MIcon1"].transform.parent.GetComponent<ListItem_PetMaterial>();
            item.Init(null);
            item = mSprites["MIcon3"].transform.parent.GetComponent<ListItem_PetMaterial>();
            item.Init(null);

            item = mSprites["MIcon2"].transform.parent.GetComponent<ListItem_PetMaterial>();
            // An unowned card is built from the data table so that the slot can still show it.
            if (card == null)
            {
                card = new Share.CardInfo(DataListManager.inst.GetData("Card", hatchMatList[1].Id));
            }
            item.Init(card);

            mLabels["MName1"].text = hatchMatList[0].Name.ToString();
            mLabels["MName2"].text = hatchMatList[1].Name.ToString();
            mLabels["MName3"].text = hatchMatList[2].Name.ToString();
            mLabels["MCount1"].text = hatchMatList[0].Count.ToString();
            // The first cost is drawn in a fixed yellow and is not compared with the player's gold
            // here.
            mLabels["MCount1"].color = COLOR.CostYellowColor;
            SetMatNum(mLabels["MCount2"], cardCnt, hatchMatList[1].Count);

            PetInfoNew tmpInfo = null;
            // The current pet's Uid is passed along with two flags; the count is drawn red or
            // green by SetMatNum.
            int petCnt = PLAYER.GetPetCntById(hatchMatList[2].Id, out tmpInfo, false, true, petInfo.Uid);
            SetMatNum(mLabels["MCount3"], petCnt, hatchMatList[2].Count);

            UI.UpdateItemIconSprite(mSprites["MIcon3"], hatchMatList[2].AtlasName, hatchMatList[2].IconName);
            // A PetInfoNew is built from the material pet id only to read its quality border.
            PetInfoNew tinfo = new PetInfoNew(hatchMatList[2].Id, 1);
            mSprites["MBorder3"].spriteName = tinfo.QualityBorder;

            //Can't Hatch
            if (!PLAYER.IsGetMaterialEnable)
            {
                if ((cardCnt < hatchMatList[1].Count) || (!petInfo.HatchCondition) || (petCnt < hatchMatList[2].Count))
                {
                    mSprites["Hatch"].spriteName = "grayBtn";
                    mSprites["Hatch"].collider.enabled = false;
                    mLabels["Hatch"].effectColor = COLOR.EffColor_Gray;
                }
                else
                {
                    mSprites["Hatch"].spriteName = "greenBtn";
                    mSprites["Hatch"].collider.enabled = true;
                    mLabels["Hatch"].effectColor = COLOR.EffColor_Green;
                }
            }
        }
        else
        {
            // With no hatch target only the current item, stats and text stay visible.
            hatchItem1.localPosition = new Vector3(-332.3f, 156.8f, 0);
            hatchItem2.gameObject.SetActive(false);
            HMatGrid.gameObject.SetActive(false);
            mSprites["Arrow"].enabled = false;
            mSprites["ArrowStar1"].enabled = false;
            mLabels["HText"].enabled = true;
            mSprites["LevelStar"].gameObject.SetActive(false);
            mLabels["HCondition"].gameObject.SetActive(false);
            mSprites["Hatch"].gameObject.SetActive(false);

            //Property
            int ferity = petInfo.Ferity;
            int agility = petInfo.Agility;
            int survival = petInfo.Survival;
            int MaxProp = PetInfoNew.GetMaxPropLength(ferity, agility, survival);

            // Here only the base values are used, and 408 is the bar width.
            mSprites["HProp1Fg"].width = (int)PetInfoNew.GetNormalized(petInfo.Ferity, ferity, (float)ferity / (float)MaxProp, 408);
            mSprites["HProp2Fg"].width = (int)PetInfoNew.GetNormalized(petInfo.Agility, agility, (float)agility / (float)MaxProp, 408);
            mSprites["HProp3Fg"].width = (int)PetInfoNew.GetNormalized(petInfo.Survival, survival, (float)survival / (float)MaxProp, 408);

            // The second bars are zeroed so that no widths are left over from an earlier hatchable
            // pet.
            mSprites["HProp1Fg1"].width = 0;
            mSprites["HProp2Fg1"].width = 0;
            mSprites["HProp3Fg1"].width = 0;

            mLabels["HProp1"].text = "[ffffff]" + TEXT.LABEL("PetFerity") + ":[-]";
            mLabels["HProp1Val"].text = "[ffffff]" + petInfo.Ferity + "[-]";
            mLabels["HProp2"].text = "[ffffff]" + TEXT.LABEL("PetAgility") + ":[-]";
            mLabels["HProp2Val"].text = "[ffffff]" + petInfo.Agility + "[-]";
            mLabels["HProp3"].text = "[ffffff]" + TEXT.LABEL("PetSurvival") + ":[-]";
            mLabels["HProp3Val"].text = "[ffffff]" + petInfo.Survival + "[-]";
        }

        UpdateTabRedDot();
    }

    /// <summary>
    /// Enough counts as equal or more: 5 owned of 5 needed gives a green "5 / 5", and 3 of 5 gives
    /// a red "3 / 5".
    /// </summary>
    void SetMatNum(UILabel label, int curNum, int needNum)
    {
        if (curNum >= needNum)
            label.text = COLOR.NGreen + curNum + COLOR.NEnd + " / " + needNum;
        else
            label.text = COLOR.NRed + curNum + COLOR.NEnd + " / " + needNum;
    }

    //Set star color
    void SetStarColor(Transform trans, int starCnt, bool isRaiseStar = false)
    {
        // Effects fire only for stars whose sprite actually changes. Raising from 2 to 3 stars
        // with the same icon set leaves stars 0 and 1 unchanged, so only star 2 plays the burst
        // and the icon effect.
        for (int idx = 0; idx < starCnt; idx++)
        {
            UISprite starSp = trans.GetChild(idx).GetComponent<UISprite>();
            if (starSp.spriteName != petInfo.StarIconNext)
            {
                if (isRaiseStar)
                {
                    SOUND.PlaySound("Sound/system/pet_reward");
                    UI.AddEffect(starSp.transform, "Eff_UI_ChongWu_shengxing_xingxingbao");

                    // When star 0 changes, it gets the delayed level-up sound and a sweep effect
                    // on the icon; any other changed star gets the round effect.
                    if (idx == 0)
                    {
                        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/sys_levelup", 0.3f));
                        UI.AddEffect(mSprites["LSIcon1"].transform, "Eff_UI_ChongWu_shengxing_saoguangbao");
                    }
                    else
                        UI.AddEffect(mSprites["LSIcon1"].transform, "Eff_UI_ChongWu_shengxing_yuan");
                }
            }

            starSp.spriteName = petInfo.StarIconNext;
        }
        for (int idx = starCnt; idx < 5; idx++)
        {
            UISprite starSp = trans.GetChild(idx).GetComponent<UISprite>();

            // On a star raise, the last unlit star triggers the sound and icon effect only while
            // RaiseStarEff compares equal to null. Unity's == treats a destroyed object as null,
            // so the hatch effect stops counting after its 1.6 second lifetime. If no star is lit,
            // the last star also gets the burst.
            if (isRaiseStar && idx == 4)
                if (RaiseStarEff == null)
                {
                    SOUND.PlaySound("Sound/system/pet_reward");
                    if (starCnt == 0)
                    {
                        UI.AddEffect(starSp.transform, "Eff_UI_ChongWu_shengxing_xingxingbao");
                    }
                    UI.AddEffect(mSprites["LSIcon1"].transform, "Eff_UI_ChongWu_shengxing_yuan");
                }
            starSp.spriteName = petInfo.GetStarColorByLevel(petInfo.StarLevel);
        }
    }

    //To equip or unequip pet
    void OnClickEquip(GameObject go)
    {
        int ccnt = 0;
        for (int idx = 0; idx < PLAYER.m_pet_list.Count; idx++)
        {
            if (PLAYER.m_pet_list[idx].IsEquip) ccnt += 1;
        }

        if (ccnt >= 3 && !petInfo.IsEquip)
        {
            //equip
            UI.FloatingBox(TEXT.MESSAGE("PetEquipBeyond"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            if (!petInfo.IsEquip)
            {
                if (PLAYER.CanEquipPet())
                {
                    SOUND.PlaySound("Sound/system/card_equip");
                    petInfo.Fighting(!petInfo.IsEquip, OnFighting);
                }
                else
                {
                    //equip falied due to slot is full
                    UI.FloatingBox(TEXT.MESSAGE("PetFSlotIsFull"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                }
            }
            else
            {
                //Unequip
                SOUND.PlaySound("Sound/system/pickup");
                petInfo.Fighting(!petInfo.IsEquip, OnFighting);
            }
        }

        //After Battle Red Dots
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    /// <summary>
    /// Always redraws page 1, which also sets tabIndex to 0 and turns on the first page.
    /// </summary>
    void OnFighting(PKS_ZC_PET_FIGHTING msg)
    {
        UpdatePage1();
    }

    //Primary
    void OnClickQuality(GameObject go)
    {
        if (!Verification.Verify((int)ActivityID.PetRefine, PLAYER.CurrentActor))
        {
            string sMsg1 = string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), (int)Verification.GetLimitLevel((int)ActivityID.PetRefine));
            UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (petInfo.IsFinalQuality == true)
        {
            //Quality has reach to the pinnacle
            UI.FloatingBox(TEXT.MESSAGE("PetHighestQuality"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (GuideDoneList.Done != null)
            GuideDoneList.Done();

        this.SetVisible(false);
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        Panel_PetQuality panel = UI.GetPanel<Panel_PetQuality>();
        panel.Init(petInfo);
        panel.SetVisible(true);
    }

    //Up
    void OnClickLevelUp(GameObject go)
    {
        if (!Verification.Verify((int)ActivityID.PetLevelUp, PLAYER.CurrentActor))
        {
            string sMsg1 = string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), (int)Verification.GetLimitLevel((int)ActivityID.PetLevelUp));
            UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        if (GuideDoneList.Done != null)
            GuideDoneList.Done();

        //pet card levelup button
        this.SetVisible(false);
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        Panel_PetLevel panel = UI.GetPanel<Panel_PetLevel>();
        panel.Init(petInfo);
        panel.Invalidate();
        panel.SetVisible(true);
    }

    //Star
    List<PetMaterial> matList;
    Share.CardInfo card;
    /// <summary>
    /// RaiseStarEff holds the hatch effect instance and is also checked by SetStarColor.
    /// </summary>
    GameObject RaiseStarEff, RaiseStarEff1;
    /// <summary>
    /// Checks run in order: gold against a freshly fetched cost[0], which opens the coin panel two
    /// depth steps above this one; then the card count against matList[1], which opens the material
    /// source panel with this panel as the one to go back to. Only then is the request sent.
    /// </summary>
    void OnClickLevelStar(GameObject go)
    {
        if (PLAYER.Currrencise[CurrenciesType.GOLD] < petInfo.GetRaiseStarCost()[0].Count)
        {
            Panel_BuyCoin panelBuyCoin = UI.GetPanel<Panel_BuyCoin>();
            panelBuyCoin.SetDepth(GetComponent<UIPanel>().depth + 2);
            panelBuyCoin.Init();
            panelBuyCoin.SetVisible(true);
            return;
        }

        int cardCnt = (card != null) ? (card.CurrentCount) : 0;
        if (matList[1].Count > cardCnt)//Material not enough
        {
            Panel_GetMaterialNew panelGetCard = UI.GetPanel<Panel_GetMaterialNew>();
            panelGetCard.prevPanel = this;
            if (card == null)
                card = new Share.CardInfo(DataListManager.inst.GetData("Card", matList[1].Id));
            panelGetCard.Init(card.dropInfo);
            panelGetCard.SetVisible(true);
            return;
        }

        // The UI waits until OnRaiseStar redraws the page and releases it.
        UI.Wait(true);
        petInfo.RaiseStar(OnRaiseStar);

        //After Battle Red Dots
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    /// <summary>
    /// Redraws with isRaiseStar true so the new stars play their effects, and only then releases
    /// the wait.
    /// </summary>
    void OnRaiseStar(PKS_ZC_PET_RAISE_STAR msg)
    {
        UpdatePage2(true);
        UI.ReleaseWait();
    }

    //Hatch
    void OnClickHatch(GameObject go)
    {
        List<PetMaterial> hatchMatList = petInfo.GetHatchCost();

        Share.CardInfo RefCard = PLAYER.GetCardByID(hatchMatList[1].Id);
        PetInfoNew tmpInfo = null;
        int petCnt = PLAYER.GetPetCntById(hatchMatList[2].Id, out tmpInfo, false, true, petInfo.Uid);

        // An unowned card is built from the data table with pileNum 0 so that the count check and
        // the source panel can still use it.
        if (RefCard == null)
        {
            RefCard = new Share.CardInfo(DataListManager.inst.GetData("Card", hatchMatList[1].Id));
            RefCard.pileNum = 0;
        }

        if (!petInfo.HatchCondition)
        {
            string sErrorMsg = TEXT.MESSAGE("PetHatchCondiError");
            UI.FloatingBox(sErrorMsg, 100, default(Color), 400, "UI", "Sound/system/button_click_2");

            return;
        }
        else if (PLAYER.Currrencise[CurrenciesType.GOLD] < hatchMatList[0].Count)
        {
            Panel_BuyCoin panelBuyCoin = UI.GetPanel<Panel_BuyCoin>();
            panelBuyCoin.SetDepth(GetComponent<UIPanel>().depth + 2);
            panelBuyCoin.Init();
            panelBuyCoin.SetVisible(true);
            return;
        }
        else if (RefCard.CurrentCount < hatchMatList[1].Count)//Material not enough
        {
            Panel_GetMaterialNew panelGetCard = UI.GetPanel<Panel_GetMaterialNew>();
            panelGetCard.prevPanel = this;
            panelGetCard.Init(RefCard.dropInfo);
            panelGetCard.SetVisible(true);
            return;
        }
        else if (petCnt < hatchMatList[2].Count)//Material not enough
        {
            string sErrorMsg = TEXT.MESSAGE("MaterialNotEnough");
            UI.FloatingBox(sErrorMsg, 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        else if (tmpInfo.Strengthed)
        {
            string ErrorConfirm = TEXT.MESSAGE("PetAlreadyStrengh");
            UI.MessageBoxInfo1(ErrorConfirm, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback);
            return;
        }

        // The delayed sound and playHatchEff both fire 0.65 seconds later, and the screen effect
        // is destroyed after 1.6 seconds.
        SOUND.PlaySound("Sound/system/card_equip");
        StartCoroutine(playHatchEff());
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_fanpai_start", 0.65f));

        RaiseStarEff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwuzhuansheng", pageGroup.GetChild(3));
        Destroy(RaiseStarEff, 1.6f);

        UI.Wait(true);
        petInfo.Hatch(OnHatch);
    }

    /// <summary>
    /// A yes answer repeats the hatch sequence from OnClickHatch; a no answer does nothing.
    /// </summary>
    void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            SOUND.PlaySound("Sound/system/card_equip");
            StartCoroutine(playHatchEff());
            StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_fanpai_start", 0.65f));

            RaiseStarEff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_chongwuzhuansheng", pageGroup.GetChild(2));
            Destroy(RaiseStarEff, 1.6f);

            UI.Wait(true);
            petInfo.Hatch(OnHatch);
        }
    }

    /// <summary>
    /// Waits 0.65 seconds, spawns the hatch effect under the model at half scale, and destroys it
    /// after 2 seconds.
    /// </summary>
    IEnumerator playHatchEff()
    {
        yield return new WaitForSeconds(0.65f);
        GameObject Eff = OBJ.CreateObject("Effect/System/Eff_PetHatch", mainModel);
        Eff.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        Destroy(Eff, 2.0f);
    }

    /// <summary>
    /// The redraw is started from a coroutine so that it can be delayed.
    /// </summary>
    void OnHatch(PKS_ZC_PET_REINCARNATION msg)
    {
        StartCoroutine(UpdateHatchInfo());
    }

    /// <summary>
    /// The page redraw and the release of the wait come 1.5 seconds after the server response.
    /// </summary>
    IEnumerator UpdateHatchInfo()
    {
        yield return new WaitForSeconds(1.5f);
        UpdatePage3();
        UI.ReleaseWait();
    }

    /// <summary>
    /// Type icon, score, skill icon and model come from info, but the star row always uses the
    /// panel's own petInfo. The skill icon name is read from the "Skill" table row for
    /// info.skillId1.
    /// </summary>
    void InitLefInfo(PetInfoNew info, bool showStar, bool isNext = false)
    {
        //TypeIcon
        mSprites["Type"].spriteName = info.TypeIcon;
        //Score
        mLabels["Score"].text = TEXT.LABEL("BattlePower") + ": " + info.Score.ToString();

        //Montage
        var dataMontage = DataListManager.inst.GetData("Skill", info.skillId1);
        mSprites["SkillIcon"].spriteName = dataMontage.GetString("icon");

        //Star
        if (showStar)
        {
            starGroup.gameObject.SetActive(true);
            SetStarColor(starGroup, petInfo.StarCount);
        }
        else
        {
            starGroup.gameObject.SetActive(false);
        }

        CreateObj(info, isNext);
    }

    /// <summary>
    /// Points the left column back at the current pet.
    /// </summary>
    void OnClickHatch1(GameObject go)
    {
        InitLefInfo(petInfo, true, false);
    }

    /// <summary>
    /// Builds a PetInfoNew from HatchID and shows it in the left column with the star row hidden.
    /// </summary>
    void OnClickHatch2(GameObject go)
    {
        PetInfoNew info = new PetInfoNew(petInfo.HatchID, 1);
        InitLefInfo(info, false, false);
    }

    //Skill
    void OnClickSkillIcon(GameObject go, bool press)
    {
        Panel_PetSkillDetailInfo panelSkillInfo = UI.GetPanel<Panel_PetSkillDetailInfo>();
        if (press)
        {
            panelSkillInfo.Init(petInfo);
            panelSkillInfo.SetPosition(new Vector2(-300f, 0f));
            panelSkillInfo.SetVisible(true);
        }
        else
        {
            panelSkillInfo.SetVisible(false);
        }
    }

    /// <summary>
    /// Skips the rebuild when the model's name equals info.Id and isNext is false. For isNext,
    /// HatchID is used, falling back to Id when HatchID is 0. The model is then placed, scaled and
    /// turned.
    /// </summary>
    void CreateObj(PetInfoNew info, bool isNext)
    {
        if (petObj != null)
        {
            if (petObj.name == info.Id.ToString() && !isNext) return;
        }

        DestroyImmediate(petObj);

        string showId = string.Empty;
        if (isNext)
        {
            showId = info.HatchID.ToString();
            if (showId == "0") showId = info.Id.ToString();
        }
        else
            showId = info.Id.ToString();

        petObj = ZooUtil.MakePreviewPet(showId, mainModel, true);
        petObj.transform.localPosition = Vector3.up * -148;
        petObj.transform.localScale = Vector3.one * 280;
        petObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 30f, 0f));
    }

    /// <summary>
    /// Registers the panel, caches named elements and child paths, collects the toggles in
    /// hierarchy order and wires the buttons. The hatch condition text is set once here.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        tabGroup = transform.Find("tabGroup");
        pageGroup = transform.Find("PageGroup");
        starGroup = transform.Find("stars");
        mainModel = transform.Find("MainModel");
        starItem1 = transform.Find("PageGroup/Page2/Item1");
        starItem2 = transform.Find("PageGroup/Page2/Item2");
        LSMatGrid = transform.Find("PageGroup/Page2/LSMatGrid");
        hatchItem1 = transform.Find("PageGroup/Page3/Item1");
        hatchItem2 = transform.Find("PageGroup/Page3/Item2");
        HMatGrid = transform.Find("PageGroup/Page3/HMatGrid");
        togAry = tabGroup.GetComponentsInChildren<UIToggle>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Equip"].gameObject).onClick = OnClickEquip;

        UIEventListener.Get(mSprites["Quality"].gameObject).onClick = OnClickQuality;
        UIEventListener.Get(mSprites["LevelUp"].gameObject).onClick = OnClickLevelUp;

        UIEventListener.Get(mSprites["LevelStar"].gameObject).onClick = OnClickLevelStar;
        UIEventListener.Get(mSprites["Hatch"].gameObject).onClick = OnClickHatch;

        UIEventListener.Get(mSprites["SkillIcon"].gameObject).onPress = OnClickSkillIcon;

        UIEventListener.Get(mSprites["Info"].gameObject).onClick = OnClickHatchInfo;

        mLabels["HCondition"].text = PetInfoNew.HatchStarCondition;
    }

    //Show hatch info
    void OnClickHatchInfo(GameObject go)
    {
        transform.Find("Img").gameObject.SetActive(false);
        mainModel.gameObject.SetActive(false);

        Panel_PetHatchPreview panelHatchPreview = UI.GetPanel<Panel_PetHatchPreview>();
        panelHatchPreview.Init(petInfo);
        panelHatchPreview.SetVisible(true);
    }

    public void ShowModel()
    {
        transform.Find("Img").gameObject.SetActive(true);
        mainModel.gameObject.SetActive(true);
    }

    void UnOpenClick(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }

    /// <summary>
    /// Used by SetTabStatus as the click handler on a locked hatch tab.
    /// </summary>
    void UnOpenClickRevive(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("PetRevive_unOpen"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }
    
    /// <summary>
    /// Used by SetTabStatus as the click handler on a locked star tab.
    /// </summary>
    void UnOpenClickStar(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("PetStar_unOpen"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }

    /// <summary>
    /// A locked activity disables the toggle and hides the page with the same index. PetRaiseLevel
    /// hides the tab entirely, while star and revive get a message on click. An open activity
    /// re-enables the toggle and clears that click handler.
    /// </summary>
    void SetTabStatus(int toggleIndex, int conditioIndex)
    {
        if (!Verification.Verify(conditioIndex, PLAYER.CurrentActor))
        {
            togAry[toggleIndex].enabled = false;
            if (conditioIndex == (int)ActivityID.PetRaiseLevel)
                togAry[toggleIndex].gameObject.SetActive(false);
            else if (conditioIndex == (int)ActivityID.PetRaiseStar)
                UIEventListener.Get(togAry[toggleIndex].gameObject).onClick = UnOpenClickStar;
            else if (conditioIndex == (int)ActivityID.PetRevive)
                UIEventListener.Get(togAry[toggleIndex].gameObject).onClick = UnOpenClickRevive;
            pageGroup.GetChild(toggleIndex).gameObject.SetActive(false);
        }
        else
        {
            togAry[toggleIndex].enabled = true;
            UIEventListener.Get(togAry[toggleIndex].gameObject).onClick = null;
        }
    }

    /// <summary>
    /// The current page is drawn before the tab locks are applied, so a locked tab's page drawn
    /// here is hidden again by SetTabStatus.
    /// </summary>
    protected override void OnOpen()
    {
        foreach (Transform child in pageGroup) child.gameObject.SetActive(false);

        togAry[tabIndex].value = true;

        switch (tabIndex)
        {
            case 0:
                UpdatePage1();
                break;
            case 1:
                UpdatePage2();
                break;
            case 2:
                UpdatePage3();
                break;
            default:
                break;
        }

        // disabled tabbar non-open page
        SetTabStatus(1, (int)ActivityID.PetRaiseStar);
        SetTabStatus(2, (int)ActivityID.PetRevive);

        // play anim
        if (tabIndex == 0)
            StartCoroutine(DoPlayAnim());
    }

    //Update Red Dot of pet fight
    public void UpdateFightRedNew()
    {
        if (petInfo.IsEquip)
        {
            mSprites["EquipTxt"].spriteName = "unequip";
            ((UISprite)mSprites["Equip"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = false;
        }
        else
        {
            mSprites["EquipTxt"].spriteName = "equip";
            if (PLAYER.FightSpace)
                ((UISprite)mSprites["Equip"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = true;
            else
                ((UISprite)mSprites["Equip"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = false;
        }
    }

    //Update Red Dot of pet Raise_Star
    public void UpdateRaiseStarRedNew()
    {
        mSprites["TabRedDot2"].enabled = false;
        if ((petInfo.IsEquip) && (petInfo.RaiseStarPass))
            mSprites["TabRedDot2"].enabled = true;
    }

    //Update Red Dot of pet Revive
    public void UpdateReviveRedNew()
    {
        mSprites["TabRedDot3"].enabled = false;
        if ((petInfo.IsEquip) && (petInfo.RevivePass))
            mSprites["TabRedDot3"].enabled = true;
    }

    //Update Red Dot of pet Refine
    public void UpdateRefineRedNew()
    {
        ((UISprite)mSprites["Quality"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = false;
        if ((petInfo.IsEquip) && (petInfo.RefinePass))
            ((UISprite)mSprites["Quality"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = true;
    }

    //Update Red Dot of pet LevelUp
    public void UpdateLevelUpRedNew()
    {
        ((UISprite)mSprites["LevelUp"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = false;
        if ((petInfo.IsEquip) && (petInfo.LevelUpPass))
            ((UISprite)mSprites["LevelUp"].transform.Find("RedDot").GetComponent<UISprite>()).enabled = true;
    }
    
    //Update Red Dot of Raise_Star/Revive/Fight operation
    public void UpdateTabRedDot()
    {
        mSprites["TabRedDot1"].enabled = false;
        mSprites["TabRedDot2"].enabled = false;
        mSprites["TabRedDot3"].enabled = false;

        UpdateFightRedNew();
        UpdateRaiseStarRedNew();
        UpdateReviveRedNew();
        UpdateRefineRedNew();
        UpdateLevelUpRedNew();
    }

    /// <summary>
    /// Plays "skill1" after 0.5 seconds, waits for that clip's length less 0.1 seconds, and blends
    /// back to "astd". After 3.5 seconds it restarts itself with a random pick, so the loop runs
    /// for as long as the component keeps its coroutines.
    /// </summary>
    IEnumerator DoPlayAnim(bool isRandom = false)
    {
        yield return new WaitForSeconds(0.5f);

        string anim = string.Empty;
        float delaytime = 0;
        if (isRandom)
        {
            // The int overload of Random.Range excludes its upper bound, so AnimID is 1, 2 or 3.
            int AnimID = UnityEngine.Random.Range(1, 4);
            switch (AnimID)
            {
                case 1:
                    anim = "atk1";
                    break;
                case 2:
                    anim = "run";
                    break;
                case 3:
                    anim = "skill1";
                    break;
                default:
                    break;
            }

        }
        else
        {
            anim = "skill1";
        }

        if (anim != string.Empty)
            delaytime = PlayAnim(anim);

        yield return new WaitForSeconds(delaytime-0.1f);

        Animator tmpAnim = petObj.transform.GetComponentInChildren<Animator>();
        if (tmpAnim)
        {
            tmpAnim.CrossFade("astd", 0.03f, 0, 0);
        }
        yield return new WaitForSeconds(3.5f);
        StartCoroutine(DoPlayAnim(true));
    }

    /// <summary>
    /// Cross-fades layer 0 from normalized time 0 and returns the length reported for that layer's
    /// current state, or 0 when the model has no Animator.
    /// </summary>
    private float PlayAnim(string anim)
    {
        Animator mAnim = petObj.transform.GetComponentInChildren<Animator>();
        if (mAnim)
        {
            mAnim.CrossFade(anim, 0.03f, 0, 0);
            return mAnim.GetCurrentAnimatorStateInfo(0).length;
        }
        return 0f;
    }
}
