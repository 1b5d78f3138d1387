/*
 * A tabbed holiday-event panel that switches between page roots under "Pages": a reward list, a
 * material-exchange list, a mount preview, a red-packet wall and a limited-time pet preview. Each
 * tab toggle calls a ShowPageN handler. When its toggle turns on, the handler activates the page
 * through SwitchPages, rebuilds the shared scroll grid or the pet preview, and rebinds the two
 * shared action buttons. OnInvalidate refreshes the page whose toggle is on, or the page requested
 * through TargetPage, using UpdatePageN methods that reuse the list items already built. OnAwake
 * must run first, because it caches the page transforms, the widget lookups and the config IDs
 * that every other method reads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Util;
using DataProperty;

public class Panel_ChristmasActivity : IPanel
{
    /// <summary>
    /// Name-keyed widget lookups filled once in OnAwake; every page handler reaches labels and
    /// sprites through these by name, so a renamed widget fails with a missing key.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Page roots keyed by the names built in OnAwake; SwitchPages and OnAwake read "Page1And2",
    /// "Page3", "Page4" and "Page6".
    /// </summary>
    private Dictionary<string, Transform> mPages;

    /// <summary>
    /// Toggles under TabGroup in child order; OnInvalidate uses indices 0 to 4 and maps them to
    /// pages 1, 2, 3, 4 and 6.
    /// </summary>
    private UIToggle[] togAry;

    private UIToggle curTog;

    private UIScrollView view;
    /// <summary>
    /// Grid under Page1And2's scroll view, shared by pages 1 and 2 and emptied by pages 3, 4 and 6.
    /// </summary>
    private Transform grid;
    private Transform tabGroup;
    private Transform exchangeBar;
    private Transform petBgTexture;

    /// <summary>
    /// Parent of the preview model, used by both page 3 and page 6.
    /// </summary>
    private Transform mainModel;
    private UITexture mNPCTexture;

    private Panel_RedPackWall redPackWall;

    /// <summary>
    /// Preview model currently shown; pages 3 and 6 keep it when the pet ID matches and otherwise
    /// destroy it and build a new one.
    /// </summary>
    private GameObject petObj;
    /// <summary>
    /// Mount chosen by ShowPage3; it stays null until a matching pet is found, and UpdatePage3,
    /// OnBuyClick, OnGoToClick and MsgBoxCallBack all read it.
    /// </summary>
    private IPetInfo petInfo;

    /// <summary>
    /// Page 3 compares this with each pet's "ActivateType" and with the mount's condition key, and
    /// also uses it as an item ID, a sprite name and a Card row ID.
    /// </summary>
    private int mountPieceNum;

    private int limitTimePetID;
    private int limitTimePetPieceID;

    /// <summary>
    /// Pet shown on page 6: the owned instance returned by GetPetCntById, or one built from the Pet
    /// config row when the player owns none.
    /// </summary>
    private PetInfoNew petInfoNew;
    /// <summary>
    /// Built once in OnAwake from the piece's Pet row; page 6 reads its PieceCntMax and name for
    /// the summon requirement.
    /// </summary>
    private PetInfoNew petPieceInfoNew;

    string currentClickBtn;

    /// <summary>
    /// One-based tab position to force on at the next OnInvalidate; -1 means none. For example,
    /// TargetPage 5 gives index 4, which shows and switches on togAry[4] and runs UpdatePage6.
    /// </summary>
    public int TargetPage = -1;


    public Data redPacketLootConfig;


    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChristmasActivity>(this);

        // Row 1 of WelfareConfig supplies the limited-time pet and piece IDs and is later passed
        // to GetFirstHolidayMountID.
        Data welfare = DataListManager.inst.GetData("WelfareConfig", 1);
        limitTimePetID = welfare.GetInt("HolidayPet");
        limitTimePetPieceID = welfare.GetInt("HolidayPetPiece");
            
        Data pet = DataListManager.inst.GetData("Pet", limitTimePetPieceID.ToString());
        petPieceInfoNew = new PetInfoNew(pet, 1, 1);

        tabGroup = transform.Find("TabGroup");

        Transform pageRoot = transform.Find("Pages");
        mPages = new Dictionary<string, Transform>();
        // Child 0 is stored as "Page1And2", and child i > 0 is looked up as "Page" + (i + 2), so i
        // = 1 gives "Page3" and i = 2 gives "Page4"; the keys that exist depend on the child
        // count.
        for (int i = 0; i < pageRoot.childCount; i++)
        {
            if (i == 0)
            {
                mPages["Page1And2"] = pageRoot.Find("Page1And2");
            }
            else
            {
                string pageName = "Page" + (i + 2).ToString();
                mPages[pageName] = pageRoot.Find(pageName);
            }
        }

        // Order follows the hierarchy, and that order is what OnInvalidate's index-to-page mapping
        // relies on.
        togAry = tabGroup.GetComponentsInChildren<UIToggle>();

        grid = mPages["Page1And2"].Find("ScrollView/grid");
        exchangeBar = mPages["Page1And2"].Find("ExchangeBar");

        petBgTexture = mPages["Page3"].Find("PetMount_Texture");

        mainModel = mPages["Page3"].Find("MainModel");


        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mNPCTexture = transform.Find("NPC_Texture").GetComponent<UITexture>();

        redPackWall = transform.Find("Pages/Page4/RedPackWall").GetComponent<Panel_RedPackWall>();

        // The "as" casts yield null if a loaded asset is not of the requested type.
        Material NPCMat = Singleton<ResManager>.inst.ResLoad("UI/Texture/npc_lihui/NewYearGirl_b", typeof(Material)) as Material;
        Texture2D bgTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/Barracks/texture_bg", typeof(Texture2D)) as Texture2D;

        petBgTexture.GetComponent<UITexture>().mainTexture = bgTexture;
        mNPCTexture.material = NPCMat;

        UIEventListener.Get(mSprites["Close"].gameObject).onClick =  OnCloseClick;

        mountPieceNum = Singleton<GameManager>.inst.GetFirstHolidayMountID(welfare);
        

    }

    protected override void OnInvalidate()
    {
        // A requested page takes priority; otherwise the chain refreshes the first toggle that is
        // both active and on.
        if (TargetPage != -1)
        {
            int index = TargetPage - 1;
            togAry[index].gameObject.SetActive(true);
            togAry[index].value = true;
            if (index == 0)
            {
                UpdatePage1();
            }
            else if (index == 1)
            {
                UpdatePage2();
            }
            else if (index == 2)
            {
                UpdatePage3();
            }
            else if (index == 3)
            {
                UpdatePage4();
            }
            else if (index == 4)
            {
                UpdatePage6();
            }
        }
        else if (togAry[0].gameObject.activeSelf && togAry[0].value)
        {
            UpdatePage1();
        }
        else if (togAry[1].gameObject.activeSelf && togAry[1].value)
        {
            UpdatePage2();
        }
        else if (togAry[2].gameObject.activeSelf && togAry[2].value)
        {
            UpdatePage3();
        }
        else if (togAry[3].gameObject.activeSelf && togAry[3].value)
        {
            UpdatePage4();
        }
        else if (togAry[4].gameObject.activeSelf && togAry[4].value)
        {
            UpdatePage6();
        }
        // Cleared so later invalidations follow the toggles again.
        TargetPage = -1;
    }

    protected override void OnOpen()
    {
        PLAYER.CheckZeroOclock();
        InitTab();
    }

    /// <summary>
    /// Shows or hides the "red" marker under "Tab" + mode; for example, mode 4 targets "Tab4/red".
    /// </summary>
    public void SetTabEvent(int mode, bool enable)
    {
        if (enable)
        {
            tabGroup.Find("Tab" + mode + "/red").gameObject.SetActive(true);
        }
        else
        {
            tabGroup.Find("Tab" + mode + "/red").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Turns the first tab on, repositions the tab grid, then hides the tabs whose verification
    /// fails.
    /// </summary>
    void InitTab()
    {
        togAry[0].gameObject.SetActive(true);
        togAry[0].value = true;
        tabGroup.GetComponent<UIGrid>().Reposition();
        CheckHolidayCondition();
    }

    /// <summary>
    /// Each check hides one tab for the current actor; this method only hides tabs and never
    /// re-shows ones that pass.
    /// </summary>
    void CheckHolidayCondition()
    {
        if (!Verification.Verify(151, PLAYER.CurrentActor))
        {           
            tabGroup.Find("Tab3").gameObject.SetActive(false);
        }
        if (!Verification.Verify(153, PLAYER.CurrentActor))
        {
            tabGroup.Find("Tab6").gameObject.SetActive(false);
        }
        if (!Verification.Verify(152, PLAYER.CurrentActor))
        {
            tabGroup.Find("Tab4").gameObject.SetActive(false);
        }
        if (!Verification.Verify(158, PLAYER.CurrentActor))
        {
            tabGroup.Find("Tab2").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only a true flag changes anything: a vertical arrangement with maxPerLine 0 puts every item
    /// in one column of 130-unit rows at a fixed position.
    /// </summary>
    void SetGridLayout(bool flag)
    {
        UIGrid iGrid = grid.GetComponent<UIGrid>();
        if (flag)
        {
            iGrid.arrangement = UIGrid.Arrangement.Vertical;
            iGrid.cellHeight = 130;
            iGrid.maxPerLine = 0;
            iGrid.transform.localPosition = new Vector3(92, 202, 0);
        }
    }

    /// <summary>
    /// Toggle callback; UIToggle.current is the toggle that fired. The "on" branch builds the page,
    /// and the "off" branch only restores the tab's sprite, the same pattern used by each
    /// ShowPageN.
    /// </summary>
    public void ShowPage1()
    {
        if (UIToggle.current && UIToggle.current.value)
        {
            
            SwitchPages(1);
            curTog = UIToggle.current;
            mSprites["Tab1"].enabled = false;
            mLabels["DetailTitle"].enabled = true;
            exchangeBar.gameObject.SetActive(false);
            redPackWall.gameObject.SetActive(false);
            
            // Removes items left by the other grid page before new ones are added.
            ClearGrid();

            foreach (var item in PLAYER.rewardChristmasList)
            {
                ListItem_Welfare li = UI.CreateListItem<ListItem_Welfare>(grid, Vector3.zero);
                li.Init(item);               
            }

            SetGridLayout(true);
            grid.GetComponent<UIGrid>().Reposition();

            // Row to scroll to once layout settles; DoSVPos reads this field.
            targetIndex = PLAYER.GetWelfareChristmasIndex();
            StartCoroutine(DoSVPos());
        }
        else
        {
            mSprites["Tab1"].enabled = true;
        }
    }

    /// <summary>
    /// Re-initialises the existing items in list order without rebuilding them, so ShowPage1 must
    /// already have created at least one item per reward entry.
    /// </summary>
    private void UpdatePage1()
    {
        ListItem_Welfare[] lis = grid.GetComponentsInChildren<ListItem_Welfare>();
        int index = 0;
        foreach (var item in PLAYER.rewardChristmasList)
        {
            lis[index++].Init(item);
        }
        targetIndex = PLAYER.GetWelfareChristmasIndex();
        SetGridLayout(true);
        StartCoroutine(DoSVPos());
    }

    /// <summary>
    /// Shows the exchange bar, writes material counts and icons, and creates one exchange item per
    /// gift entry.
    /// </summary>
    public void ShowPage2()
    {
        if (UIToggle.current && UIToggle.current.value)
        {
            SwitchPages(2);
            curTog = UIToggle.current;
            mSprites["Tab2"].enabled = false;            
            mLabels["DetailTitle"].enabled = false;

            exchangeBar.gameObject.SetActive(true);
            redPackWall.gameObject.SetActive(false);

            ClearGrid();

            List<int> materials = PLAYER.GetCombineMaterialCnts();
            Dictionary<int, List<Share.CardInfo>> exchanges = PLAYER.GetCardsFromChristmasGifts();

            for (int i = 0; i < materials.Count; i++)
            {
                // Counter i fills labels and icons with a one-based suffix while taking icons from
                // entry 0's list at i + 1. For example, i = 0 writes "ItemNum1" and "BarItem1"
                // from exchanges[0][1], so entry 0 needs at least materials.Count + 1 cards.
                mLabels["ItemNum" + (i + 1).ToString()].text = materials[i].ToString();
                UI.UpdateItemIconSprite(mSprites["BarItem" + (i + 1).ToString()], exchanges[0][i + 1].AtlasName, exchanges[0][i + 1].IconName);
            }

            foreach (List<Share.CardInfo> item in exchanges.Values)
            {
                ListItem_ChristmasExchange li = UI.CreateListItem<ListItem_ChristmasExchange>(grid, Vector3.zero);
                li.Init(item);
            }

            grid.GetComponent<UIGrid>().Reposition();
            // Resets the scroll view and forces the vertical layout used by this page.
            SVPos();
        }
        else
        {
            mSprites["Tab2"].enabled = true;
        }
    }

    /// <summary>
    /// Refreshes only the counts, not the icons, and re-initialises the existing exchange items in
    /// the dictionary's enumeration order.
    /// </summary>
    private void UpdatePage2()
    {

        List<int> materials = PLAYER.GetCombineMaterialCnts();
        Dictionary<int, List<Share.CardInfo>> exchanges = PLAYER.GetCardsFromChristmasGifts();

        for (int i = 0; i < materials.Count; i++)
        {
            mLabels["ItemNum" + (i + 1).ToString()].text = materials[i].ToString();
        }

        ListItem_ChristmasExchange[] lis = grid.GetComponentsInChildren<ListItem_ChristmasExchange>();

        int index = 0;
        foreach (List<Share.CardInfo> item in exchanges.Values)
        {
            lis[index++].Init(item);
        }

        grid.GetComponent<UIGrid>().Reposition();
        SVPos();
    }

    /// <summary>
    /// Uses the first pet whose "ActivateType" matches mountPieceNum. If none matches, petInfo
    /// keeps its earlier value, the widgets are left as they were, and the buttons are still
    /// rebound.
    /// </summary>
    public void ShowPage3()
    {

        if (UIToggle.current && UIToggle.current.value)
        {
         
            SwitchPages(3);
            curTog = UIToggle.current;
            mSprites["Tab3"].enabled = false;
            
            ClearGrid();

            redPackWall.gameObject.SetActive(false);

            mainModel.gameObject.SetActive(true);
            mLabels["PetTitle"].GetComponent<UI_Label>().SetText("ChristmasMountLabel");

            foreach (var item in PetTree.Pets.Values)
            {
                if (item.PetData.GetInt("ActivateType") == mountPieceNum)
                {
                    petInfo = item;
                    break;
                }               
            }

            if (petInfo != null)
            {
                // Rebuilds the model only when there is none or its ID differs; either way the yaw
                // is reset to -30 degrees.
                if (petObj == null || petInfo.ID != petObj.GetComponent<Actor>().petData.ID)
                {
                    if (petObj != null)
                        Destroy(petObj);

                    petObj = ZooUtil.MakePreviewPet(petInfo.PetData.Name, mainModel, true, true);
                    petObj.transform.localPosition = Vector3.up * -149;
                    petObj.transform.localScale = Vector3.one * 260;
                    petObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
                }
                else
                {
                    petObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
                }

                mLabels["ActiveLimit1"].gameObject.SetActive(true);
                // The message is formatted with the mount's required amount and the player's count
                // of mountPieceNum items.
                mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("NeedHolidayMount"), petInfo.ConditionKVP.Value, PLAYER.GetItemNum(mountPieceNum));

                PLAYER.curPetInfo = petInfo;

                mSprites["RedBtn"].transform.Find("red").gameObject.SetActive(petInfo.OtherCondition);

                // An owned mount gets the green "go to" button; otherwise the red buy button shows
                // the price with the piece sprite.
                if (petInfo.IsHave)
                {
                    mSprites["GreenBtn"].gameObject.SetActive(true);
                    mLabels["GreenBtnGo"].text = TEXT.LABEL("GoToMount");
                    mSprites["RedBtn"].gameObject.SetActive(false);
                }
                else
                {
                    mSprites["Diamond"].enabled = true;
                    mSprites["Diamond"].spriteName = mountPieceNum.ToString();
                    mLabels["RedBtn"].text = string.Empty;
                    mLabels["page3Diamond"].text = petInfo.ConditionKVP.Value.ToString();
                    mLabels["Buy"].text = TEXT.LABEL("buy");
                           
                    mSprites["GreenBtn"].gameObject.SetActive(false);
                    mSprites["RedBtn"].gameObject.SetActive(true);
                }
            }
           
            // Rebound on every show, because page 6 assigns different handlers to the same two
            // buttons.
            UIEventListener.Get(mSprites["GreenBtn"].gameObject).onClick = OnGoToClick;
            UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnBuyClick;
             
           
        }
        else
        {
            
            mSprites["Tab3"].enabled = true;
        }
    }

    /// <summary>
    /// Swaps the two buttons by ownership. It needs petInfo to be non-null, so ShowPage3 must have
    /// found a mount first.
    /// </summary>
    private void UpdatePage3()
    {
        mSprites["GreenBtn"].gameObject.SetActive(petInfo.IsHave);
        mSprites["RedBtn"].gameObject.SetActive(!petInfo.IsHave);
            
        if (petInfo.IsHave)
        {
            mLabels["GreenBtnGo"].text = TEXT.LABEL("GoToMount");
        }
    }

    /// <summary>
    /// Red-packet page: while on, it also shows Panel_Resources and enables the wall component;
    /// turning off hides both again.
    /// </summary>
    public void ShowPage4()
    {
        if(UIToggle.current && UIToggle.current.value)
        {
            UI.SetVisiblePanel<Panel_Resources>(true);         
            curTog = UIToggle.current;
            mSprites["Tab4"].enabled = false;
            SwitchPages(4);

            // This label is shared with pages 3 and 6, so it is cleared here.
            mLabels["ActiveLimit1"].text = string.Empty;
            ClearGrid();
            mainModel.gameObject.SetActive(false);
            redPackWall.gameObject.SetActive(true);
            redPackWall.enabled = true;
        }
        else
        {
            UI.SetVisiblePanel<Panel_Resources>(false);
            mSprites["Tab4"].enabled = true;
            redPackWall.enabled = false;
        }
    }


    private void UpdatePage4()
    {
        redPackWall.Refresh();
    }

    /// <summary>
    /// Limited-time pet page. Unlike the other tabs it disables the "Tab6" label rather than a
    /// sprite, and it rebinds the shared buttons to the detail and summon handlers.
    /// </summary>
    public void ShowPage6()
    {
        if (UIToggle.current && UIToggle.current.value)
        {
            SwitchPages(6);
            curTog = UIToggle.current;
            mLabels["Tab6"].enabled = false;
            ClearGrid();
            redPackWall.gameObject.SetActive(false);
            mainModel.gameObject.SetActive(true);
            mLabels["PetTitle"].GetComponent<UI_Label>().SetText("LitmitTimePetLabel");

            // The count decides the branch below: above zero means owned, and zero means the
            // preview is built from the Pet config row instead.
            int cnt = PLAYER.GetPetCntById(limitTimePetID, out petInfoNew, true, true);

            if (cnt == 0)
            {
                Data d = DataListManager.inst.GetData("Pet", limitTimePetID.ToString());
                petInfoNew = new PetInfoNew(d, 1, 1);
            }

            if (petInfoNew != null)
            {
                if (petObj == null || petInfoNew.ID != petObj.GetComponent<Actor>().petData.ID)
                {
                    if (petObj != null)
                        Destroy(petObj);

                    petObj = ZooUtil.MakePreviewPet(petInfoNew.Name, mainModel, true, true);
                    petObj.transform.localPosition = Vector3.up * -149;
                    petObj.transform.localScale = Vector3.one * 260;
                    petObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
                }
                else
                {
                    petObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
                }

                // The text is filled with the pieces required, the piece name and the pieces held.
                mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("LimitTimePet"), petPieceInfoNew.PieceCntMax, petPieceInfoNew.Name_CN, PLAYER.GetHavePetNum(petPieceInfoNew, true));

                if (cnt > 0)
                {
                    mSprites["GreenBtn"].gameObject.SetActive(true);
                    mLabels["GreenBtnGo"].text = TEXT.LABEL("OpenPetDetail");
                    mSprites["RedBtn"].gameObject.SetActive(false);
                    mLabels["ActiveLimit1"].gameObject.SetActive(false);
                }
                else
                {
                    mSprites["Diamond"].enabled = true;
                    mSprites["Diamond"].spriteName = "limit_time_pet_piece";
                    mLabels["RedBtn"].text = string.Empty;
                    mLabels["Diamond"].text = petPieceInfoNew.PieceCntMax.ToString();
                    mLabels["Buy"].text = TEXT.LABEL("Call");

                    mSprites["GreenBtn"].gameObject.SetActive(false);
                    mSprites["RedBtn"].gameObject.SetActive(true);
                    // The marker appears once enough pieces are held; for example, PieceCntMax 50
                    // with 50 held gives 50 >= 50, so it shows.
                    mSprites["RedBtn"].transform.Find("red").gameObject.SetActive(PLAYER.GetHavePetNum(petPieceInfoNew, true) >= petPieceInfoNew.PieceCntMax);
                    mLabels["ActiveLimit1"].gameObject.SetActive(true);
                }
            }

            UIEventListener.Get(mSprites["GreenBtn"].gameObject).onClick = OnPetDetail;
            UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnGetPet;
        }
        else
        {
            mLabels["Tab6"].enabled = true;
        }
    }

    /// <summary>
    /// ShowPage6 only acts when UIToggle.current is on, so Tab6's toggle is set as current for the
    /// call and the previous value is restored afterwards; this performs a full rebuild.
    /// </summary>
    private void UpdatePage6()
    {
        UIToggle previous = UIToggle.current;
        UIToggle.current = tabGroup.Find("Tab6").GetComponent<UIToggle>();
        ShowPage6();
        UIToggle.current = previous;
    }

    /// <summary>
    /// Page3's root stays active for page 6 because both pages share the model and buttons; Page6
    /// adds its own content on top.
    /// </summary>
    void SwitchPages(int page)
    {
        mPages["Page1And2"].gameObject.SetActive(page == 1 || page == 2);
        mPages["Page3"].gameObject.SetActive(page == 3 || page == 6);
        mPages["Page4"].gameObject.SetActive(page == 4);
        mPages["Page6"].gameObject.SetActive(page == 6);
    }


    int targetIndex;

    /// <summary>
    /// Resets the scroll view, then waits a frame for layout before reading cellHeight.
    /// </summary>
    IEnumerator DoSVPos()
    {

        grid.parent.GetComponent<UIScrollView>().ResetPosition();
        yield return new WaitForEndOfFrame();
        UIGrid iGrid = grid.GetComponent<UIGrid>();
        // The clip offset moves down and the panel moves up by the same amount, so the clip window
        // stays put while content scrolls. For example, targetIndex 3 with cellHeight 130 gives a
        // clipOffset y of -390 and a local y of -42 + 390 = 348.
        grid.parent.GetComponent<UIPanel>().clipOffset = -Vector2.up * targetIndex * iGrid.cellHeight;

        Vector3 locPos = grid.parent.localPosition;
        locPos.x = -38.0f;
        locPos.y = -42 ;
        locPos.y+= targetIndex * iGrid.cellHeight;
        grid.parent.localPosition = locPos;
        yield return new WaitForEndOfFrame();
        // A tiny scroll step is issued a frame after the move.
        grid.parent.GetComponent<UIScrollView>().Scroll(0.01f);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Resets the scroll view and forces a vertical single-column layout with 130-unit rows,
    /// keeping the grid's current y and setting x to 85.
    /// </summary>
    void SVPos()
    {
        grid.parent.GetComponent<UIScrollView>().ResetPosition();

        UIGrid iGrid = grid.GetComponent<UIGrid>();

        iGrid.arrangement = UIGrid.Arrangement.Vertical;
        iGrid.cellHeight = 130;
        iGrid.maxPerLine = 0;
        iGrid.transform.localPosition = new Vector3(85.0f, iGrid.transform.localPosition.y, 0);
    }

    /// <summary>
    /// DestroyImmediate lowers childCount at once; a deferred Destroy would leave the count
    /// unchanged and the loop would not end.
    /// </summary>
    void ClearGrid()
    {
        while (grid.childCount > 0)
        {
            GameObject.DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Also hides Panel_Resources, which page 4 may have shown.
    /// </summary>
    private void OnCloseClick(GameObject go)
    {
        UI.SetVisiblePanel<Panel_Resources>(false);
        SetVisible(false);
    }

    /// <summary>
    /// If OtherCondition holds, a confirmation box appears and "yes" activates the mount through
    /// MsgBoxCallBack. Otherwise, when the mount's condition item is the piece, the material panel
    /// opens with that Card's drop info and this panel as its return target.
    /// </summary>
    private void OnBuyClick(GameObject go)
    {
        if (petInfo.OtherCondition)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            string pName = TEXT.LABEL("ChristmasPetPiece");
            string str = string.Format(TEXT.MESSAGE("BuyMount"), pName, petInfo.ConditionKVP.Value, petInfo.Name);
            UI.MessageBoxInfo1(str, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxCallBack);
        }
        else
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            if (petInfo.ConditionKVP.Key == mountPieceNum)
            {
                Panel_GetMaterialNew iPanel = UI.GetPanel<Panel_GetMaterialNew>();
                iPanel.prevPanel = this;
                iPanel.Init(new Share.CardInfo(DataListManager.inst.GetData("Card", mountPieceNum)).dropInfo);
                iPanel.SetVisible(true);
            }
        }
    }

    /// <summary>
    /// Hides this panel behind the pet detail panel; that panel's close event shows this one again
    /// through ShowSelf.
    /// </summary>
    private void OnPetDetail(GameObject go)
    {

        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_PetDetail iPanel = UI.GetPanel<Panel_PetDetail>();
        iPanel.Init(petInfoNew, 0);
        iPanel.OnCloseEvent = delegate
        {
            ShowSelf(iPanel);
        };
        iPanel.SetVisible(true);
        SetVisible(false);
    }

    private void OnGetPet(GameObject go)
    {

        SOUND.PlaySound(SOUND_PATH.BtnClick6);

        // With enough pieces it opens Panel_Pet in mode 3. Otherwise it builds a drop source from
        // "HolidayPetPieceDrop" split on '_'; unless there are exactly three parts, only the click
        // sound plays.
        if (PLAYER.GetHavePetNum(petPieceInfoNew, true) >= petPieceInfoNew.PieceCntMax)
        {
            Panel_Pet iPanel = UI.GetPanel<Panel_Pet>();
            iPanel.Init(3);
            iPanel.SetVisible(true);
            iPanel.OnCloseEvent = delegate
            {
                ShowSelf(iPanel);
            };
            SetVisible(false);
        }
        else
        {
            Data d = DataListManager.inst.GetData("WelfareConfig", 1);
            string[] cost = d.GetString("HolidayPetPieceDrop").Split('_');
            if (cost.Length == 3)
            {
                Panel_GetMaterialNew iPanel = UI.GetPanel<Panel_GetMaterialNew>();
				iPanel.prevPanel =this;
				IDropInfoNew drop = new DropInfoNew(limitTimePetPieceID, cost[0], cost[1], cost[2]);
                iPanel.Init(drop);

                iPanel.SetVisible(true);
            }
        }
    }

    /// <summary>
    /// Clears the close handler after use so it runs only once.
    /// </summary>
    private void ShowSelf(IPanel panel)
    {
        SetVisible(true);
        panel.OnCloseEvent = null;
    }

    private void MsgBoxCallBack(bool isYes)
    {
        if (isYes)
        {
            petInfo.Activate();
        }
    }

    /// <summary>
    /// Opens the mount panel and clears item toggles in order until the item with this mount's ID
    /// is selected; count ends at that item's position, or at the list length if none matches, and
    /// is passed to DoSVPos. This panel hides whether or not the mount is owned.
    /// </summary>
    private void OnGoToClick(GameObject go)
    {
        if (petInfo.IsHave)
        {
            Panel_MountNew iPanel = UI.GetPanel<Panel_MountNew>();
            iPanel.Invalidate();
            iPanel.SetVisible(true);

            ListItem_MountNew[] lis = iPanel.grid.GetComponentsInChildren<ListItem_MountNew>();
            int count = 0;
            foreach (var li in lis)
            {
                li.GetComponent<UIToggle>().value = false;
                if (li.petInfo.ID == petInfo.ID)
                {
                    iPanel.curMount = li;
                    li.GetComponent<UIToggle>().value = true;
                    break;
                }
                count++;
            }

            iPanel.Invalidate();
            StartCoroutine(iPanel.DoSVPos(count));
        }

        SetVisible(false);
    }

}
