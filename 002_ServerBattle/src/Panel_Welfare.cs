/*
 * Runs a four-tab rewards panel that shows each tab's entries as list items in one shared
 * scrolling grid. Each tab is fed by its own PLAYER list: seven-day, sign, level or online
 * entries. On open, InitTab decides which tabs are visible and turns one on, and that toggle's
 * change calls the matching ShowPage method. ShowPage clears the grid, builds fresh items, sets
 * the layout and starts DoSVPos to scroll to the index PLAYER reports. OnInvalidate refreshes a
 * page in place through the UpdatePage methods, or opens the page named by TargetPage. Two buttons
 * confirm before calling PLAYER.Reissue or PLAYER.ReSign, and closing turns the current toggle off
 * and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_Welfare : IPanel
{
	/// <summary>
	/// Both dictionaries are filled once in OnAwake and read by the string keys used throughout, so
	/// a renamed child in the prefab surfaces as a missing-key error at the point of use.
	/// </summary>
	Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Tab toggles in hierarchy order; index 0 to 3 corresponds to ShowPage1 to ShowPage4, and the
    /// code assumes at least four exist.
    /// </summary>
    private UIToggle[] togAry;

    /// <summary>
    /// Toggle of the page last turned on, kept so OnCloseClick can switch it off.
    /// </summary>
    private UIToggle curTog;

    private Transform grid;
    private Transform tabGroup;

    private Transform qrlbTitle;
    private Transform qdjlTitle;

    private UISprite mBg;

    /// <summary>
    /// Item index DoSVPos scrolls to; each page sets it from its PLAYER index getter just before
    /// starting the coroutine.
    /// </summary>
    private int targetIndex;

    //查看7天奖励，请求按天显示奖励页面
    public int TargetPage = -1;

    public void ShowOnline()
    {
        // Waiting until the end of the frame lets the tab setup from opening finish first; tab 3
        // is only selected if InitTab left it visible.
        StartCoroutine(DoShowPage4());
    }

    IEnumerator DoShowPage4()
    {
        yield return new WaitForEndOfFrame();
        if (togAry[3].gameObject.activeSelf)
        {
            togAry[3].value = true;
        }
    }

    protected override void OnAwake()
    {
        // Registers this instance so other code can reach it through UI.GetPanel, as OnCloseClick
        // does for another panel.
        UI.AddPanel<Panel_Welfare>(this);

        tabGroup = transform.Find("TabGroup");
        togAry = tabGroup.GetComponentsInChildren<UIToggle>();
        grid = transform.Find("ScrollView/grid");
        qrlbTitle = transform.Find("qrlbTitle");  //补领礼包
        qdjlTitle = transform.Find("qdjlTitle");  //已连续签到
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        // The background sprite is swapped per page, using "bgUpdate" for three pages and "bg1"
        // for the sign page.
        mBg = transform.FindChild("bg/Sprite_bgUpdate").GetComponent<UISprite>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["GetBtn1"].gameObject).onClick = OnGet1Click;
        UIEventListener.Get(mSprites["GetBtn2"].gameObject).onClick = OnGet2Click;
    }

    protected override void OnInvalidate()
    {
        //查看7天奖励 请求按天显示奖励页面
        if (TargetPage != -1)
        {
            // TargetPage is one-based, so TargetPage 1 gives index 0 and refreshes page 1; the tab
            // is forced visible even if InitTab hid it.
            int index = TargetPage - 1;
            // The refresh only re-inits items already in the grid, so the page's items must
            // already have been built by its ShowPage method.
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
        }
        else
        {
            // Without a requested page, the first tab that is both visible and on is refreshed,
            // and at most one page is updated per call.
            if (togAry[0].gameObject.activeSelf && togAry[0].value)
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
        }
        // Cleared so the next invalidate falls back to the selected tab instead of repeating the
        // request.
        TargetPage = -1;
    }

    protected override void OnOpen()
    {
        // Called before InitTab so the tab visibility flags read from PLAYER are current.
        PLAYER.CheckZeroOclock();
        InitTab();
    }

    public void SetTabEvent(int mode, bool enable)
    {
        if (enable)
        {
            // mode is appended to the child name, so mode 2 toggles the marker "Tab2/red"; the
            // mode number follows the tab object names rather than the zero-based togAry index.
            tabGroup.Find("Tab" + mode + "/red").gameObject.SetActive(true);
        }
        else
        {
            tabGroup.Find("Tab" + mode + "/red").gameObject.SetActive(false);
        }
    }

    void InitTab()
    {
        // With the seven-day tab on, page 1 is selected and page 2 is shown per the sign flag.
        // Otherwise page 2 is selected if signing is open, else page 3. Page 3's tab visibility is
        // never changed here.
        if (PLAYER.SevenDayIsEnable)
        {
            togAry[0].gameObject.SetActive(true);
            togAry[1].gameObject.SetActive(PLAYER.WelfareSignOpen);
            togAry[0].value = true;
        }
        else
        {
            togAry[0].gameObject.SetActive(false);
            if (PLAYER.WelfareSignOpen)
            {
                togAry[1].gameObject.SetActive(true);
                togAry[1].value = true;
            }
            else
            {
                togAry[1].gameObject.SetActive(false);
                togAry[2].value = true;
            }
        }

        togAry[3].gameObject.SetActive(PLAYER.OnlineWelfareIsEnable);

        // Repositions the tab grid so hidden tabs leave no gaps.
        tabGroup.GetComponent<UIGrid>().Reposition();
    }

    void SetGridLayout(bool flag)
    {
        UIGrid _grid = grid.GetComponent<UIGrid>();
        // true gives one column of 145-high rows; maxPerLine 0 lets the vertical grid run without
        // wrapping. false gives 135 by 135 cells, six per row, for the sign page.
        if (flag)
        {
            _grid.arrangement = UIGrid.Arrangement.Vertical;
            _grid.cellHeight = 145;
            _grid.maxPerLine = 0;

            _grid.transform.localPosition = new Vector3(30, 195.8f, 0);
        }
        else
        {
            _grid.arrangement = UIGrid.Arrangement.Horizontal;
            _grid.cellWidth = 135;
            _grid.cellHeight = 135;
            _grid.maxPerLine = 6;

            _grid.transform.localPosition = new Vector3(4, 184, 0);
        }
    }

    public void ShowPage1()
    {
        // UIToggle.current is the toggle whose change fired this handler, so the method runs for
        // both switching on and switching off.
        if (UIToggle.current.value)
        {
            curTog = UIToggle.current;
            // The tab's text label is hidden while its tab is selected and re-enabled in the else
            // branch when the tab turns off.
            mLabels["Tab1"].enabled = false;
            mSprites["Title"].spriteName = "qrlb";
            qdjlTitle.gameObject.SetActive(false);
            mLabels["djlbTitle"].gameObject.SetActive(false);
            mLabels["zxlbTitle"].gameObject.SetActive(false);
            mBg.spriteName = "bgUpdate";
            // Old items are removed first because the grid is shared by all four pages.
            ClearGrid();
            foreach (Welfare7Days data in PLAYER.reward7DaysList)
            {
                ListItem_Welfare item = UI.CreateListItem<ListItem_Welfare>(grid, Vector3.zero);
                item.Init(data);
            }
            if (PLAYER.ReparationDaySeven > 0)
            {
                qrlbTitle.gameObject.SetActive(true);
                // NGUI colour tags wrap the localized text and the day count separately, so the
                // count renders in its own colour inside the sentence.
                mLabels["BuLing1"].text = string.Format("[57443c]" + TEXT.LABEL(5113) + "[-]", "[ff4a4a]" + PLAYER.ReparationDaySeven + "[-]");
                mLabels["Desc"].text = PLAYER.RestTime;
            }
            else
            {
                qrlbTitle.gameObject.SetActive(false);
            }
            SetGridLayout(true);
            // Layout is applied after the items exist so Reposition places them with the new cell
            // sizes.
            grid.GetComponent<UIGrid>().Reposition();
            targetIndex = PLAYER.GetWelfare7DaysIndex();
            StartCoroutine(DoSVPos());
        }
        else
        {
            mLabels["Tab1"].enabled = true;
        }
    }

    void UpdatePage1()
    {
        if (PLAYER.ReparationDaySeven > 0)
        {
            qrlbTitle.gameObject.SetActive(true);
            mLabels["BuLing1"].text = string.Format("[57443c]" + TEXT.LABEL(5113) + "[-]", "[ff4a4a]" + PLAYER.ReparationDaySeven + "[-]");
            mLabels["Desc"].text = PLAYER.RestTime;
        }
        else
        {
            qrlbTitle.gameObject.SetActive(false);
        }
        // Items are matched to list entries by position, so the list must not have grown since
        // ShowPage1 built the grid.
        ListItem_Welfare[] items = grid.GetComponentsInChildren<ListItem_Welfare>();
        int index = 0;
        foreach (Welfare7Days data in PLAYER.reward7DaysList)
        {
            items[index++].Init(data);
        }

        targetIndex = PLAYER.GetWelfare7DaysIndex();
        StartCoroutine(DoSVPos());
    }

    public void ShowPage2()
    {
        if (UIToggle.current.value)
        {
            curTog = UIToggle.current;
            mLabels["Tab2"].enabled = false;
            mSprites["Title"].spriteName = "qdjl";
            qrlbTitle.gameObject.SetActive(false);
            qdjlTitle.gameObject.SetActive(true);
            mLabels["djlbTitle"].gameObject.SetActive(false);
            mLabels["zxlbTitle"].gameObject.SetActive(false);
            mBg.spriteName = "bg1";
            ClearGrid();
            foreach (WelfareSign data in PLAYER.rewardSignList)
            {
                ListItem_Welfare1 item = UI.CreateListItem<ListItem_Welfare1>(grid, Vector3.zero);
                item.Init(data);
            }

            mLabels["qdCnt"].text = PLAYER.SignTitle;

            if (PLAYER.ReparationDaySign > 0)
            {
                mSprites["GetBtn2"].gameObject.SetActive(true);
                mLabels["BuLing2"].text = string.Format("[57443c]" + TEXT.LABEL(5114) + "[-]", "[ff4a4a]" + PLAYER.ReparationDaySign + "[-]");
            }
            else
            {
                mSprites["GetBtn2"].gameObject.SetActive(false);
                // With nothing to make up, the button, text and its background are all hidden.
                mLabels["BuLing2"].text = string.Empty;
                mSprites["bulingBg"].gameObject.SetActive(false);
            }
            SetGridLayout(false);
            grid.GetComponent<UIGrid>().Reposition();
            targetIndex = PLAYER.GetWelfareSignIndex();
            StartCoroutine(DoSVPos());
        }
        else
        {
            mLabels["Tab2"].enabled = true;
        }
    }

    void UpdatePage2()
    {
        mLabels["qdCnt"].text = PLAYER.SignTitle;

        if (PLAYER.ReparationDaySign > 0)
        {
            mSprites["GetBtn2"].gameObject.SetActive(true);
            mLabels["BuLing2"].text = string.Format("[57443c]" + TEXT.LABEL(5114) + "[-]", "[ff4a4a]" + PLAYER.ReparationDaySign + "[-]");
        }
        else
        {
            mSprites["GetBtn2"].gameObject.SetActive(false);
            mLabels["BuLing2"].text = string.Empty;
            mSprites["bulingBg"].gameObject.SetActive(false);
        }
        // Re-inits the sign items in order, assuming their count still matches
        // PLAYER.rewardSignList.
        ListItem_Welfare1[] items = grid.GetComponentsInChildren<ListItem_Welfare1>();
        int index = 0;
        foreach (WelfareSign data in PLAYER.rewardSignList)
        {
            items[index++].Init(data);
        }
        targetIndex = PLAYER.GetWelfareSignIndex();
        StartCoroutine(DoSVPos());
    }

    public void ShowPage3()
    {
        if (UIToggle.current.value)
        {
            curTog = UIToggle.current;
            mLabels["Tab3"].enabled = false;
            mSprites["Title"].spriteName = "djlb";
            qdjlTitle.gameObject.SetActive(false);
            qrlbTitle.gameObject.SetActive(false);
            mLabels["djlbTitle"].gameObject.SetActive(true);
            mLabels["zxlbTitle"].gameObject.SetActive(false);
            mBg.spriteName = "bgUpdate";
            ClearGrid();
            foreach (WelfareLevel wLevel in PLAYER.rewardLevelList)
            {
                ListItem_Welfare item = UI.CreateListItem<ListItem_Welfare>(grid, Vector3.zero);
                item.Init(wLevel);
            }
            SetGridLayout(true);
            grid.GetComponent<UIGrid>().Reposition();
            targetIndex = PLAYER.GetWelfareLevelIndex();
            StartCoroutine(DoSVPos());
        }
        else
        {
            mLabels["Tab3"].enabled = true;
        }
    }

    void UpdatePage3()
    {
        // Page 3 reuses ListItem_Welfare, so this finds whatever items the last ShowPage built.
        ListItem_Welfare[] items = grid.GetComponentsInChildren<ListItem_Welfare>();
        int index = 0;
        foreach (WelfareLevel wLevel in PLAYER.rewardLevelList)
        {
            items[index++].Init(wLevel);
        }
        targetIndex = PLAYER.GetWelfareLevelIndex();
        StartCoroutine(DoSVPos());
    }

    public void ShowPage4()
    {
        if (UIToggle.current.value)
        {
            curTog = UIToggle.current;
            mLabels["Tab4"].enabled = false;
            mSprites["Title"].spriteName = "zxjl";
            qdjlTitle.gameObject.SetActive(false);
            qrlbTitle.gameObject.SetActive(false);
            mLabels["djlbTitle"].gameObject.SetActive(false);
            mLabels["zxlbTitle"].gameObject.SetActive(true);
            mBg.spriteName = "bgUpdate";
            ClearGrid();
            foreach (WelfareOnline time in PLAYER.rewardOnlineList)
            {
                ListItem_Welfare item = UI.CreateListItem<ListItem_Welfare>(grid, Vector3.zero);
                item.Init(time);
            }
            SetGridLayout(true);
            grid.GetComponent<UIGrid>().Reposition();
            targetIndex = PLAYER.GetWelfareOnlineIndex();
            StartCoroutine(DoSVPos());
        }
        else
        {
            mLabels["Tab4"].enabled = true;
        }
    }

    void UpdatePage4()
    {
        // Same in-place refresh as page 3, driven by PLAYER.rewardOnlineList.
        ListItem_Welfare[] items = grid.GetComponentsInChildren<ListItem_Welfare>();
        int index = 0;
        foreach (WelfareOnline time in PLAYER.rewardOnlineList)
        {
            items[index++].Init(time);
        }
        targetIndex = PLAYER.GetWelfareOnlineIndex();
        StartCoroutine(DoSVPos());
    }

    IEnumerator DoSVPos()
    {
        // Resetting first and waiting a frame lets the scroll view and grid settle before the
        // offset is applied.
        grid.parent.GetComponent<UIScrollView>().ResetPosition();
        yield return new WaitForEndOfFrame();
        UIGrid _grid = grid.GetComponent<UIGrid>();
        // The clip offset moves down by targetIndex rows while the panel moves up by the same
        // amount, so the visible area starts at that row. With targetIndex 3 and cellHeight 145,
        // clipOffset.y is -435 + 51 = -384 and localPosition.y is -91 + 435 = 344.
        grid.parent.GetComponent<UIPanel>().clipOffset = -Vector2.up * targetIndex * _grid.cellHeight + new Vector2(0, 51);
        Vector3 locPos = grid.parent.localPosition;
        locPos.y = -91f;
        locPos.y = locPos.y + targetIndex * _grid.cellHeight;
        grid.parent.localPosition = locPos;
        yield return new WaitForEndOfFrame();
        // A tiny scroll after another frame nudges the scroll view to update from its new
        // position.
        grid.parent.GetComponent<UIScrollView>().Scroll(0.01f);
        yield return new WaitForEndOfFrame();
    }

    void ClearGrid()
    {
        // DestroyImmediate removes the child at once, so childCount drops each pass. The following
        // Reposition and GetComponentsInChildren calls then no longer see the old items.
        while (grid.childCount > 0)
            DestroyImmediate(grid.GetChild(0).gameObject);
    }

    void OnGet1Click(GameObject go)
    {
        // The message is filled with the cost and the next day number, e.g. ReceiveDaySeven 2
        // shows day 3; Reissue runs only if the player confirms.
        string message = string.Format(TEXT.MESSAGE("ReparationWelfare"), PLAYER.ReissueCost, (PLAYER.ReceiveDaySeven + 1));
        UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", ReissueCallback);
    }

    void OnGet2Click(GameObject go)
    {
        string message = string.Format(TEXT.MESSAGE("ReparationSign"), PLAYER.ReissueCost);
        UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", ReSignCallback);
    }

    void ReissueCallback(bool isYes)
    {
        if (isYes)
        {
            PLAYER.Reissue();
        }
    }

    void ReSignCallback(bool isYes)
    {
        if (isYes)
        {
            // Below 50 diamonds a floating notice is shown.
            if (PLAYER.Currrencise[CurrenciesType.Diamond] < 50)
            {
                UI.FloatingBox(TEXT.MESSAGE("NoSignIn"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            PLAYER.ReSign();
        }
    }

    void OnCloseClick(GameObject go)
    {
        // optionCanBeNone is enabled just long enough to switch the grouped toggle off, which
        // fires its ShowPage handler and re-enables the tab label; it is then restored.
        curTog.optionCanBeNone = true;
        curTog.value = false;
        curTog.optionCanBeNone = false;
        SetVisible(false, false, false);
        // After hiding, the panel named here is told to re-run InitWelfare on its action.
        UI.GetPanel<Panel_PlayerInfoSimple>().action.InitWelfare();
    }
}
