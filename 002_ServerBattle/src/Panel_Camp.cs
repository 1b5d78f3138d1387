/*
 * Runs a three-tab camp screen: tab 0 shows the camp title, player level, prestige bar and a grid
 * of totem items; tab 1 drives a FamilyParent component and FamilyManager requests; tab 2 drives
 * wedding buttons through WeddingManager. OnAwake caches labels, sprites and child transforms and
 * wires every click handler, so it must run before OnOpen or any ShowPage call. OnOpen selects the
 * toggle for tabIndex, refreshes that page, and hides the family and wedding tabs when their
 * verification checks fail. tabIndex is shared state: Init, the toggle callbacks and
 * UpdateTabStatus write it, and OnInvalidate reads it to choose the page to refresh. Several
 * handlers hide this panel, open another, and come back through that panel's close callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;

public class Panel_Camp : IPanel 
{
	/// <summary>
	/// Static, so the guide callback is shared by every instance; ShowPage2 invokes Done each time
	/// tab 2 is switched on, if one is set.
	/// </summary>
	public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    /// <summary>
    /// Filled by name in OnAwake; every key indexed below must exist under this panel or the lookup
    /// throws KeyNotFoundException.
    /// </summary>
    Dictionary<String, UILabel> mLabels;
	Dictionary<String, UISprite> mSprites;

    Transform tabGroup;
    Transform pageGroup;

    Transform family;

    Transform broadcast;

    UIGrid grid;

    /// <summary>
    /// Toggle order comes from GetComponentsInChildren on TabGroup, and indexes are used as if they
    /// match PageGroup's child order (0 camp, 1 family, 2 wedding).
    /// </summary>
    UIToggle[] togAry;

    UITexture myHudIcon;

    UISlider expSlider;

    UITexture CampShopIcon;

    /// <summary>
    /// Head icon placement: customIconPos when the player has a face URL, defaultIconPos otherwise;
    /// UpdatePage1 pairs them with sizes 124 and 145.
    /// </summary>
    Vector3 customIconPos = new Vector3(-306, 150, 0);
    Vector3 defaultIconPos = new Vector3(-308, 163, 0);

    Transform mLoveDetail;

    public int tabIndex = 0;

    WeddingManager weddingManager;

    /// <summary>
    /// Set by ChangeTabDelay, then run once and cleared by InitPage2.
    /// </summary>
    Action mActionAfterChangeTab = null;

    /// <summary>
    /// Only stores the tab; it takes effect on the next OnOpen.
    /// </summary>
    public void Init(int tabIndex) 
	{
        this.tabIndex = tabIndex;
    }

    /// <summary>
    /// Toggle callback: reads UIToggle.current, so it is only valid inside a toggle change event.
    /// The page is active while the toggle is on, and the tab's text label is shown only while it
    /// is off.
    /// </summary>
    public void ShowPage1() {
        tabIndex = 0;

        (pageGroup.GetChild(0).gameObject).SetActive(UIToggle.current.value);
        mLabels["Tab1"].enabled = UIToggle.current.value == false;

        if (UIToggle.current.value == true) 
		{
            tabIndex = 0;
            UpdatePage1();
        }
    }

    /// <summary>
    /// When switched off this also hides the family object; InitPage2 is what activates it again.
    /// </summary>
    public void ShowPage2() {
        (pageGroup.GetChild(1).gameObject).SetActive(UIToggle.current.value);
        mLabels["Tab2"].enabled = UIToggle.current.value == false;

        if (UIToggle.current.value == true) 
		{
            tabIndex = 1;
            UpdatePage2();
			if(GuideDoneList.Done != null)
			{
				GuideDoneList.Done();
			}
        } 
		else 
		{
            family.gameObject.SetActive(false);
        }
    }

    public void ShowPage3()
    {
        (pageGroup.GetChild(2).gameObject).SetActive(UIToggle.current.value);
        mLabels["Tab3"].enabled = UIToggle.current.value == false;

        if (UIToggle.current.value == true)
        {
            tabIndex = 2;
            UpdatePage3();
        }

        // Runs on every change of this toggle, on or off: when condition 156 fails the lovers
        // mount button is hidden and the not-married panel is resized to 184x232.
        if (Util.Verification.Verify(156, PLAYER.CurrentActor) == false)
        {
            mSprites["LoversMount"].gameObject.SetActive(false);
            mSprites["NotMarriedPanel"].SetDimensions(184, 232);
        }
    }

    /// <summary>
    /// Registers the panel and caches lookups; the rule detail popup and the broadcast object start
    /// hidden.
    /// </summary>
    protected override void OnAwake() {
        UI.AddPanel<Panel_Camp>(this);
        mLabels 	= UI.GetUIElement<UILabel>(transform);
		mSprites 	= UI.GetUIElement<UISprite>(transform);

        tabGroup = transform.Find("TabGroup");
        pageGroup = transform.Find("PageGroup");

        family = pageGroup.Find("Page2/Family");

        broadcast = pageGroup.Find("Page1/Broadcast");

        grid = pageGroup.Find("Page1/Scroll View/Grid").GetComponent<UIGrid>();
        myHudIcon = pageGroup.Find("Page1/Texture").GetComponent<UITexture>();
        
        expSlider = pageGroup.Find("Page1/Slider").GetComponent<UISlider>();
        
        CampShopIcon = pageGroup.Find("Page1/Texture_CampShop").GetComponent<UITexture>();

        togAry = tabGroup.GetComponentsInChildren<UIToggle>();

        mLoveDetail = pageGroup.Find("Page3/DetailPanel");
        mLoveDetail.gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["ChangeCamp"].gameObject).onClick = OnClickChange;
        UIEventListener.Get(mSprites["Preview"].gameObject).onClick = OnPreviewClick;
        UIEventListener.Get(mSprites["Election"].gameObject).onClick = OnElectionClick;
        UIEventListener.Get(mSprites["Celebrity"].gameObject).onClick = OnCelebrityClick;
        UIEventListener.Get(mSprites["Worship"].gameObject).onClick = OnWorshipClick;

        UIEventListener.Get(CampShopIcon.gameObject).onClick = OnClickShop;

        broadcast.gameObject.SetActive(false);

        UIEventListener.Get(mSprites["WeddingApply"].gameObject).onClick = OnWeddingApply;
        UIEventListener.Get(mSprites["LoversGift"].gameObject).onClick = OnMarriageCertificateClick;
        UIEventListener.Get(mSprites["JoinWedding"].gameObject).onClick = OnGoToWeddingClick;
        UIEventListener.Get(mSprites["LoveI"].gameObject).onClick = OnWeddingRuleClick;
        UIEventListener.Get(mSprites["LoversRoom"].gameObject).onClick = OnLoversRoomClick;
        UIEventListener.Get(mSprites["WeddingTrumpet"].gameObject).onClick = OnWeddingTrumpClick;
        UIEventListener.Get(mSprites["LoversShop"].gameObject).onClick = OnLoversShopClick;
        UIEventListener.Get(mSprites["LoversMount"].gameObject).onClick = OnLoversMountClick;
        UIEventListener.Get(mSprites["WeddingInvitation"].gameObject).onClick = OnWeddingInvitationClick;
        UIEventListener.Get(mSprites["HappyRank"].gameObject).onClick = OnLoverRankingClick;
        UIEventListener.Get(mSprites["LoveMask"].gameObject).onClick = CloseWeddingRule;
    }
      
    /// <summary>
    /// Hides this panel, opens the shop with Init(7), and reshows this panel through showWonder
    /// when the shop closes.
    /// </summary>
    private void OnClickShop(GameObject go)
    {
        SetVisible(false);

        var shop = UI.GetPanel<Panel_ShopSystem>();
        shop.Init(7);
        shop.SetVisible(true);

        shop.OnCloseEvent = new Action(showWonder);
    }

    private void showWonder()
    {
        SetVisible(true);
    }

    private void OnBroadcast(GameObject go)
    {
    }

    void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }

    private void OnPreviewClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        var panel = UI.GetPanel<Panel_Peerage>();
        panel.SetVisible(true);
    }

    private void OnElectionClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        CampManager.OpenElection(1);
    }

    private void OnWorshipClick(GameObject go)
    {
        CampManager.OpenWorship();
    }

    private void OnCelebrityClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        CampManager.OpenCelebrity();
    }

    /// <summary>
    /// Opens camp selection with Init(false); on close showCamp resets to tab 0 before showing this
    /// panel again.
    /// </summary>
    void OnClickChange(GameObject go)
    {
        SetVisible(false);

        var panel = UI.GetPanel<Panel_CampSelect>();
        panel.Init(false);
        panel.SetVisible(true);
        panel.OnCloseEvent = new Action(showCamp);
    }

    void showCamp()
    {
        Init(0);
        SetVisible(true);
    }
    

    /// <summary>
    /// Always removes child 0 until none remain. DestroyImmediate is required: Destroy defers
    /// removal to the end of the frame, so childCount would never drop and the loop would not end.
    /// </summary>
    void ClearGrid()
    {
        while (grid.transform.childCount > 0)
        {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Shows or hides a toggle and its page together, from the same verification result.
    /// </summary>
    private void SetTabStatus(int toggleIndex, int conditioIndex)
    {
        if (Util.Verification.Verify(conditioIndex, PLAYER.CurrentActor) == false)
        {
            togAry[toggleIndex].gameObject.SetActive(false);
            pageGroup.GetChild(toggleIndex).gameObject.SetActive(false);
        }
        else
        {
            togAry[toggleIndex].gameObject.SetActive(true);
            pageGroup.GetChild(toggleIndex).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Click handler that only shows the "closed" floating message.
    /// </summary>
    private void UnOpenClick(GameObject go)
    {
        UI.FloatingBox(
            TEXT.MESSAGE("Function_ClosedForVersion"),
            100,
            default(Color),
            400,
            "UI",
            "Sound/system/button_click_2");
    }

	protected override void OnOpen()
	{
        // Fetched before the page switch so UpdatePage3 and the wedding click handlers have a
        // manager.
        weddingManager = WeddingManager.inst;
        togAry[tabIndex].value = true;
        // Refreshes only the page for tabIndex 0 to 2; any other value refreshes nothing, and
        // togAry[tabIndex] above would already throw if it is out of range.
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
        }
        UI.GetPanel<Panel_Resources>().SetVisible(true);

        UpdateRedDot();

        CheckFamilyFunctionCondition();
        CheckWeddingFunctionCondition();
    }


    /// <summary>
    /// "Camp" drives the first tab's red dot and "Family" the second; any other string is ignored.
    /// </summary>
    public void UpdateTabRed(string str , bool enable)
    {
        if (str == "Camp")
        {
            mSprites["TabRedDot1"].enabled = enable;
        }
        else if (str == "Family")
        {
            mSprites["TabRedDot2"].enabled = enable;
        }
    }

    void UpdateRedDot()
    {

    }

    /// <summary>
    /// Coroutine that waits 0.1 s before switching tabs. The action is stored, not run; it runs
    /// only when InitPage2 is next called.
    /// </summary>
    public IEnumerator ChangeTabDelay(int index, Action action)
    {
        yield return new WaitForSeconds(0.1f);
        UpdateTabStatus(index);
        this.mActionAfterChangeTab = action;
    }

    /// <summary>
    /// Sets tabIndex first, then turns the matching toggle on.
    /// </summary>
    public void UpdateTabStatus(int index)
    {
        tabIndex = index;
        togAry[tabIndex].value = true;
    }

	/// <summary>
	/// Refreshes whichever page tabIndex names; the three checks are exclusive because tabIndex
	/// holds one value.
	/// </summary>
	protected override void OnInvalidate() 
	{
        if(tabIndex == 0)
        {
            UpdatePage1();
        }

        if (tabIndex == 1)
        {
            UpdatePage2();
        }

        if (tabIndex == 2)
        {
            UpdatePage3();
        }
	}

	protected override void OnClose()
	{
        UI.GetPanel<Panel_Resources>().SetVisible(false);
		
	}

	/// <summary>
	/// Camp ID 1 gets one title/level sprite pair; any other ID gets the other.
	/// </summary>
	void UpdatePage1()
	{
        if (CampManager.CurCamp.ID == 1)
        {
            mSprites["Title"].spriteName = "qi_zylm";
            mSprites["TLevel"].spriteName = "camptitle1_bg";
        }
        else
        {
            mSprites["Title"].spriteName = "qi_hjwd";
            mSprites["TLevel"].spriteName = "camptitle_bg";
        }
        mLabels["PlayerLevel"].text = "Lv" +  PLAYER.CurrentActorInfo.level;
        mLabels["TLevel"].text = CampManager.CampLvName;
        // An empty or null face URL selects the default placement at 145x145; otherwise 124x124 at
        // the custom position.
        if (string.IsNullOrEmpty(PLAYER.CurrentActorInfo.faceUrl))
        {
            myHudIcon.transform.localPosition = defaultIconPos;
            myHudIcon.SetDimensions(145, 145);
        }
        else
        {
            myHudIcon.transform.localPosition = customIconPos;
            myHudIcon.SetDimensions(124, 124);
        }

        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myHudIcon, PLAYER.CurrentActorInfo.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        mLabels["EXP"].text = TEXT.LABEL("ShengWang") + PLAYER.Currrencise[CurrenciesType.Prestige] + "/" + CampManager.NextPrestige;
        // Float division: e.g. 300 prestige with NextPrestige 1200 gives 0.25. The fill sprite is
        // enabled only when the value is above 0, so an empty bar shows no foreground.
        expSlider.value = (float)PLAYER.Currrencise[CurrenciesType.Prestige] / (float)CampManager.NextPrestige;
        if (expSlider.value > 0)
        {
            mSprites["Foreground"].enabled = true;
        }
        else
        {
            mSprites["Foreground"].enabled = false;
        }

        int start = 0;
        int count = grid.transform.childCount;

        // Existing grid children are reused by index and only the shortfall is created. For
        // example, 3 children and 5 totems reuse 0–2 and create 3–4; each item gets its totem and
        // index.
        for(int i = 0; i < CampManager.CurCamp.totemList.Count; i++)
        {
            ListItem_CampTotem item;
            if (i < count)
            {
                item = grid.transform.GetChild(i).GetComponent<ListItem_CampTotem>();
            }
            else
            {
                item = UI.CreateListItem<ListItem_CampTotem>(grid.transform);
            }
            item.Init(CampManager.CurCamp.totemList[i], i);
        }
        grid.Reposition();
    }

    /// <summary>
    /// Sets one totem's charge red dot; an out-of-range index or a child without ListItem_CampTotem
    /// is ignored.
    /// </summary>
    public void UpdateChargeRed(int index , bool enable)
    {
        if(grid.transform.childCount > index)
        {
            Transform trans = grid.transform.GetChild(index);
            if(trans != null)
            {
                ListItem_CampTotem camp = trans.GetComponent<ListItem_CampTotem>();
                if(camp != null)
                {
                    camp.SetChargeRed(enable);
                }
            }
        }
    }

    /// <summary>
    /// Clears the cached family list before requesting the page, then resets both scroll views. The
    /// reply is not handled here; InitPage2 is what activates and fills the family object.
    /// </summary>
    void UpdatePage2()
    {
        FamilyManager.Inst.FamilyList.Clear();
        FamilyManager.Inst.RequestFamliyPage();
        FamilyManager.Inst.InitPractice();

        family.GetComponent<FamilyParent>().ResetDetailScroll();
        family.GetComponent<FamilyParent>().ResetSelectFamilyScroll();
    }

    public void UpdateFamilyApplyBtn(bool enable)
    {
        family.GetComponent<FamilyParent>().SetApplyBtnEvent(enable);
    }

    /// <summary>
    /// The member-list coroutine is started only while this panel's GameObject is active, because
    /// Unity cannot start a coroutine on an inactive object. The pending tab-change action then
    /// runs once and is cleared.
    /// </summary>
    public void InitPage2(bool alreadyJoin)
    {
        family.gameObject.SetActive(true);
        family.GetComponent<FamilyParent>().Init(alreadyJoin);

        family.GetComponent<FamilyParent>().UpdateFamilyDungeonRedEvent();

        if (gameObject.activeSelf)
        {
            StartCoroutine(family.GetComponent<FamilyParent>().ReflushMemList());
        }

        if (mActionAfterChangeTab != null)
        {
            mActionAfterChangeTab();
            mActionAfterChangeTab = null;
        }
    }

    public void UpdateFamilySearch(List<FamilyInfo> results, bool isEnermy)
    {
        family.GetComponent<FamilyParent>().UpdateSearchInfo(results, isEnermy);
    }

    /// <summary>
    /// Requests wedding info and shows or hides the config-gated wedding buttons.
    /// </summary>
    void UpdatePage3()
    {
        weddingManager.GetWeddingInfo();
        InitNotOpenFunction();
    }

    /// <summary>
    /// Finds the tab by name ("Tab2") instead of through togAry, and hides its page with it.
    /// Nothing here shows them again when the check passes.
    /// </summary>
    private void CheckFamilyFunctionCondition()
    {
        if (Util.Verification.Verify(113, PLAYER.CurrentActor) == false)
        {
            tabGroup.Find("Tab2").gameObject.SetActive(false);
            pageGroup.GetChild(1).gameObject.SetActive(false);
        }
    }

    private void CheckWeddingFunctionCondition()
    {
        if (Util.Verification.Verify(154, PLAYER.CurrentActor) == false)
        {
            tabGroup.Find("Tab3").gameObject.SetActive(false);
            pageGroup.GetChild(2).gameObject.SetActive(false);
        }
    }

    private void OnWeddingApply(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        weddingManager.ShowWeddingRegistryPanel();
    }

    private void OnMarriageCertificateClick(GameObject go) 
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        weddingManager.ShowMarriageCertificate();
    }

    /// <summary>
    /// Three cases, checked in order. Wedding number 0 for the synced time shows "not open". Being
    /// in a team asks to leave it first. Otherwise entry is throttled to one request per 10 s: with
    /// the last request at t=100 s, a click at t=107 s (7 &lt; 10) shows the wait message, and one
    /// at t=110 s proceeds.
    /// </summary>
    private void OnGoToWeddingClick(GameObject go)
    {
        if (weddingManager.CalcCurWeddingNo(RefreshTimer.inst.GetSyncTime()) == 0)
        {
            UI.FloatingBox(
                TEXT.MESSAGE("WeddingRoomNotOpen"),
                100,
                default(Color),
                400,
                "UI", 
                "Sound/system/button_click_2");
        }
        else if (TeamManager.InTeam)
        {
            string strMsg = string.Format(TEXT.MESSAGE("QuitTeamJoinWedding"));
            UI.MessageBox_YesNo(strMsg, "MESSAGE_YES", "MESSAGE_NO", JoinWeddingCallback);
        }
        else
        {
            if ((RefreshTimer.inst.GetSyncTime() - weddingManager.lastReqTimeEnterDungeon).TotalSeconds < 10)
            {
                UI.FloatingBox(
                    TEXT.MESSAGE("WeddingEnterWait"),
                    100,
                    default(Color),
                    400,
                    "UI",
                    "Sound/system/button_click_2");
                return;
            }
            // The timestamp is stored before the request, so a second click is throttled even
            // while the first is pending; UI.Wait shows the waiting indicator.
            weddingManager.lastReqTimeEnterDungeon = RefreshTimer.inst.GetSyncTime();
            SOUND.PlaySound(SOUND_PATH.BtnClick1);
            UI.Wait();
            weddingManager.Request_EnterMarriageDungeon();
        }
    }
    /// <summary>
    /// Declining does nothing. Accepting sets joinWeddingFlag before QuitTeam is called.
    /// </summary>
    private void JoinWeddingCallback(bool isYes)
    {
        if (isYes)
        {
            TeamManager.joinWeddingFlag = true;
            TeamManager.QuitTeam();
        }
    }

    /// <summary>
    /// Opens the rule popup and fills its title and text; the LoveMask click closes it through
    /// CloseWeddingRule.
    /// </summary>
    private void OnWeddingRuleClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        mLoveDetail.gameObject.SetActive(true);
        InitWeddingDetail();
    }

    private void InitWeddingDetail()
    {
        mLabels["LoveDetailTitle"].text = TEXT.LABEL("WeddingRuleTitle");
        mLabels["LoveDetail"].text = TEXT.LABEL("WeddingRuleDetail");
    }

    private void CloseWeddingRule(GameObject obj)
    {
        mLoveDetail.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// This button only ever shows the "not open" message.
    /// </summary>
    private void OnLoversRoomClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        UI.FloatingBox(
                TEXT.MESSAGE("LoverRoomNotOpen"),
                100,
                default(Color),
                400,
                "UI",
                "Sound/system/button_click_2");
    }

    private void OnWeddingInvitationClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        weddingManager.ShowWeddingInvitationPanel();
    }
    
    private void OnLoverRankingClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        weddingManager.Request_GetLoverRanking();
    }
    
    private void OnWeddingTrumpClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        weddingManager.ShowWeddingTrumpetPanel();
    }

    /// <summary>
    /// Hides this panel and hands itself to the lover shop as mPreviousPanel before showing and
    /// invalidating the shop.
    /// </summary>
    private void OnLoversShopClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
        var loverShopPanel = UI.GetPanel<Panel_LoverShop>();
        loverShopPanel.mPreviousPanel = this;
        loverShopPanel.SetVisible(true);
        loverShopPanel.Invalidate();
    }
    
    /// <summary>
    /// Also hides the resources bar, which OnClose would otherwise hide. WeddingConfig row 1's
    /// LoversMount value is an activate type. The first pet whose ActivateType matches, in
    /// dictionary enumeration order, supplies mountId; if none matches, 0 is passed to the mount
    /// panel.
    /// </summary>
    private void OnLoversMountClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        SetVisible(false);
        UI.GetPanel<Panel_Resources>().SetVisible(false);

        var weddingConfig = DataListManager.inst.GetData("WeddingConfig", 1);

        var activateType = weddingConfig.GetInt("LoversMount");
        
        int mountId = 0;
        foreach (var mountInfo in PetTree.Pets.Values)
        {
            if (mountInfo.PetData.GetInt("ActivateType") == activateType)
            {
                mountId = mountInfo.ID;
                break;
            }
        }

        var panel = UI.GetPanel<Panel_MountNew>();
        panel.SetCurMount(mountId);
        panel.Invalidate();
        panel.SetVisible(true);
    }

    /// <summary>
    /// One config flag shows or hides the invitation, lovers room and ranking buttons together.
    /// </summary>
    void InitNotOpenFunction()
    {
        bool isFunctionOpen = CFG.isWeddingFunctionOpen();
        mSprites["WeddingInvitation"].gameObject.SetActive(isFunctionOpen);
        mSprites["LoversRoom"].gameObject.SetActive(isFunctionOpen);
        mSprites["HappyRank"].gameObject.SetActive(isFunctionOpen);
    }
}
