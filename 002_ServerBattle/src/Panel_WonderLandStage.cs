/*
 * Drives the panel for one stage of a map: its title, star progress slider, reward boxes, a
 * scrolling list of dungeon items, and the selected dungeon's stars, boss name and rewards, with
 * enter and buy-attempt buttons. OnAwake caches elements and OnStart wires click handlers and
 * builds one list item per dungeon; both InitMonsterList and UpdateBox read mWonderLandMap, so it
 * must already be set by then. OnOpen and later changes call Invalidate, whose OnInvalidate clamps
 * mPageIndex, picks the map and current dungeon, and redraws everything from that shared state.
 * Box clicks keep curBoxIdx so the later OnBoxReward call knows which box to mark open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.CZ;
using UnityEngine;

public class Panel_WonderLandStage : IPanel
{
    Transform mStageRoot = null;
    /// <summary>
    /// Zero-based page into PLAYER.WLMap. The map panel is told the one-based number (mPageIndex +
    /// 1).
    /// </summary>
    int mPageIndex = 0;
    /// <summary>
    /// One-shot request: an index into PLAYER.TotalWLInfo that OnInvalidate selects and then resets
    /// to -1.
    /// </summary>
    public int SelectedIndex = -1;
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;

    UIScrollView mGridRoot = null;
    UIGrid mGrid = null;
    UICenterOnChild mCenter = null;
    ScrollViewItem_WonderLandMonster mMonsterList = null;

    UISlider mySlider = null;
    /// <summary>
    /// Slider positions reached at the first, second and third box thresholds, so each third of the
    /// bar belongs to one box.
    /// </summary>
    float sliderValue1 = 0.334f;
    float sliderValue2 = 0.667f;
    float sliderValue3 = 1.0f;

    WonderLandMap mWonderLandMap;
    WLDungeonInfo mCurDungeon;
    /// <summary>
    /// Diamond cost of the next purchase, stored by OnClickBuyEnterCnt and read by DoBuyEnterCnt
    /// after the confirm box answers. It stays -1 until the first click.
    /// </summary>
    int mBuyEnterDimandCost = -1;
    /// <summary>
    /// Tracks whether the description is shown so OnClickInstruction can toggle it. OnDesBGClick
    /// clears it when the description is closed another way.
    /// </summary>
    bool InstructionPressed = false;


    Transform mInstruction;
    Transform mResult;
    Transform boxPreview;
    Transform DesScrollView;
    Transform rewardBoxRoot;
    ListItem_WonderLandStageDescription mInstructionDes;
    /// <summary>
    /// Queue of reward items animated one after another by DoBoxReward, which empties it when done.
    /// </summary>
    List<ListItem_WonderLandBoxReward> boxRewardList = new List<ListItem_WonderLandBoxReward>();

    UITexture myTexture;

    public int PageIndex
    {
        get { return mPageIndex; }
        set { mPageIndex = value; }
    }

    public WLDungeonInfo CurDungeon
    {
        get
        {
            return mCurDungeon;
        }
        set
        {
            mCurDungeon = value;
        }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WonderLandStage>(this);
        // The label and sprite dictionaries are later read by string keys such as "Close",
        // "Enter", "Box1" and "Star1". A missing key throws at the lookup.
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mStageRoot = transform;
        boxPreview = transform.Find("RewardBox/BoxPreview");
        DesScrollView = transform.Find("Stage/Description/ScrollView");
        rewardBoxRoot = transform.Find("RewardBox");
        mySlider = transform.Find("slider").GetComponent<UISlider>();
        myTexture = transform.Find("Stage/Texture").GetComponent<UITexture>();
        // The box reward preview starts hidden and appears only through ShowBoxPreview.
        boxPreview.gameObject.SetActive(false);
        mItem = transform.Find("Stage/Result/Reward/Grid_Item").GetComponent<UIGrid>();
    }

    protected override void OnStart()
    {
        InitPageBtn();
        InitCloseBtn();
        InitGrid();
        InitMonsterList();
        UpdateBox();
        InitEnter();
        InitInstruction();
        InitBuyEnterCnt();
        InitDescription();
    }

    protected override void OnSetDepth()
    {
        mGridRoot = mStageRoot.GetComponentInChildren<UIScrollView>();
        // The scroll list sits two above this panel, and the preview and description two above
        // that, so they draw over the list. Worked example: with a base depth of 10, the list is
        // at 12 and the overlays at 14.
        int tmpDepth = GetComponent<UIPanel>().depth + 2;
        mGridRoot.GetComponent<UIPanel>().depth = tmpDepth;
        boxPreview.GetComponent<UIPanel>().depth = tmpDepth + 2;
        DesScrollView.GetComponent<UIPanel>().depth = tmpDepth + 2;
    }

    void InitDescription()
    {
        // Keeps the description and result groups so OnClickInstruction and OnDesBGClick can show
        // or hide them.
        Transform mDesctiption = transform.FindChild("Stage");
        mInstruction = mDesctiption.FindChild("Description");
        mResult = mDesctiption.FindChild("Result");
        UIEventListener.Get(transform.Find("Stage/Description/ScrollView/DesBG").gameObject).onClick += OnDesBGClick;
    }

    /// <summary>
    /// Closing via the background also resets InstructionPressed, so the next instruction click
    /// opens the description again rather than closing it.
    /// </summary>
    void OnDesBGClick(GameObject go)
    {
        InstructionPressed = false;
        mInstruction.gameObject.SetActive(false);
    }

    void InitBuyEnterCnt()
    {
        UIEventListener.Get(mSprites["Add"].gameObject).onClick += OnClickBuyEnterCnt;
    }

    void InitInstruction()
    {
    }

    void InitEnter()
    {
        UIEventListener.Get(mSprites["Enter"].gameObject).onClick += OnClickEnter;
    }

    void InitGrid()
    {
        mGridRoot = mStageRoot.GetComponentInChildren<UIScrollView>();
        monsterPanelClipOffset = mGridRoot.GetComponent<UIPanel>().clipOffset;
        monsterPanelLocPos = mGridRoot.transform.localPosition;
        mGrid = mGridRoot.GetComponent<Transform>().FindChild("MonsterGrid").GetComponent<UIGrid>();
    }

    /// <summary>
    /// Works out the cost of the next purchase whatever the remaining allowance, then asks for
    /// confirmation or offers the pay box.
    /// </summary>
    void OnClickBuyEnterCnt(GameObject go)
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_UNREALBUY);
        // Purchases still allowed: the VIP limit "UnrealBuyFreq" minus the purchases already
        // counted in the player's currencies. Zero or less means none are left.
        int freqIndex = PLAYER.CurrentActor.Info.VIPData.GetInt("UnrealBuyFreq") - PLAYER.Currrencise[CurrenciesType.UnrealBuyFreq];
        // One-based number of the purchase being made. With two purchases already used, this reads
        // the "ChallengeFreqFee3" field.
        int curFreq = PLAYER.Currrencise[CurrenciesType.UnrealBuyFreq] + 1;
        DataProperty.Data wonderLandConfigList = DataProperty.DataListManager.inst.GetData("WonderlandConfig", 1);
        // The fee field is colon-separated and the part after the first colon is the diamond cost.
        // A field without a colon throws here.
        int cost = ZALVEROUtil.ToInt(wonderLandConfigList.GetString("ChallengeFreqFee" + curFreq).Split(':')[1]);
        mBuyEnterDimandCost = cost;
        if (freqIndex > 0)
        {
            string hint = string.Format(TEXT.LABEL("WonderLandBuy"), cost);
            UI.MessageBoxInfo1(hint, "MESSAGE_YES", "MESSAGE_NO", false, "UI", DoBuyEnterCnt);
        }
        else
        {
            UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack);
        }
    }

    /// <summary>
    /// Runs only on a yes answer. Too few diamonds leads to the pay prompt; otherwise it requests
    /// exactly one extra entry.
    /// </summary>
    void DoBuyEnterCnt(bool isYes)
    {
        if (isYes)
        {
            if (PLAYER.Currrencise[CurrenciesType.Diamond] < mBuyEnterDimandCost)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
            else
            {
                NET.GAME_REQ.Request_WonderLandBuyEnterNum(1);
            }
        }
    }

    /// <summary>
    /// Locked dungeons only get a floating notice. Otherwise the dungeon is stored on PLAYER before
    /// the enter request is sent, and all sound is paused.
    /// </summary>
    void OnClickEnter(GameObject go)
    {
        if (mCurDungeon.LockStatus == WLDungeonInfo.Status.Lock)
        {
            UI.FloatingBox("Can't Enter", GetComponent<UIPanel>().depth + 2);
            return;
        }
        PLAYER.CurWLDungeonInfo = mCurDungeon;
        NET.GAME_REQ.Request_EnterDungeon(mCurDungeon.ID, PLAYER.CurrentActor.Info.uid, PKS_CZ_ENTER_DUNGEON.DungeonIdType.Wonderland);
        SOUND.PauseAllSound();
    }

    void InitPageBtn()
    {
    }

    void InitCloseBtn()
    {
        UIEventListener.Get(mSprites["Close"].gameObject).onClick += OnCloseClick;
    }

    /// <summary>
    /// Any sender other than the right page sprite moves back one page. No bounds check happens
    /// here; UpdatePageBtn clamps the index during Invalidate.
    /// </summary>
    void OnPageClick(GameObject go)
    {
        if (go.name == "Sprite_RightPage")
        {
            mPageIndex++;
        }
        else
        {
            mPageIndex--;
        }
        // The list scroll is reset before the redraw so the new page's items start from the first
        // one.
        ResetMonsterListScrollView();
        UpdateWonderLandMap();
        Invalidate();
    }

    void UpdateWonderLandMap()
    {
        Panel_WonderLandMap wlp = UI.GetPanel<Panel_WonderLandMap>();
        wlp.SwitchStage(mPageIndex + 1);
    }

	/// <summary>
	/// Hides this panel and the resources panel, then redraws the map panel behind them.
	/// </summary>
	void OnCloseClick ( GameObject go )
	{
        SetVisible(false);
        UI.GetPanel<Panel_Resources>().SetVisible(false);
        UI.GetPanel<Panel_WonderLandMap>().Invalidate();
    }

    protected override void OnOpen()
    {
        // Picks the map for the current page before Invalidate. UpdatePageBtn then re-picks it
        // after clamping the page.
        mWonderLandMap = PLAYER.WLMap[mPageIndex];
        Invalidate();
        // The opening sound is skipped when PLAYER.IsFromWonder is set.
        if (!PLAYER.IsFromWonder)
        {
            SOUND.PlaySound("Sound/system/skill_window_close");
        }
    }

    void UpdateBgTexture()
    {
        // Background textures cycle through four files named 0 to 3. Worked example: page 5 loads
        // texture 1.
        Texture2D tTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/WonderLand/" + (mPageIndex % 4), typeof(Texture2D)) as Texture2D;
        myTexture.mainTexture = tTexture;
    }

    /// <summary>
    /// UpdatePageBtn must run first because it clamps the page and sets mWonderLandMap and
    /// CurDungeon, which every later step reads.
    /// </summary>
    protected override void OnInvalidate()
    {
        UpdatePageBtn();
        UpdateTitle();
        UpdateBox();
        UpdateStarCnt();
        UpdateSliderValue();
        UpdateDungeonInfo();
        UpdateRestTime();
        UpdateMonsterList();
        UpdateEnterBtn();
        UpdateBgTexture();
        // A pending selection overrides the default dungeon chosen by UpdatePageBtn, after the
        // default view has been drawn.
        if (SelectedIndex != -1)
        {
            SelectMonsterItem(SelectedIndex);
        }
        SelectedIndex = -1;
    }

    void InitMonsterList()
    {
        // Builds one clickable item per dungeon ID on the current map. The count is fixed here,
        // and UpdateMonsterList only rebinds these same items.
        for (int i = 0; i < mWonderLandMap.DungeonList.Count; i++)
        {
            ScrollViewItem_WonderLandMonster item = UI.CreateScrollViewItem<ScrollViewItem_WonderLandMonster>(mGrid.GetComponent<Transform>(), Vector3.zero);
            item.Info = PLAYER.TotalWLInfo[mWonderLandMap.DungeonList[i]];
            item.OnAvalidate();
            UIEventListener.Get(item.gameObject).onClick += OnClickMonsterItem;
        }
    }

    void UpdateMonsterList()
    {
        ScrollViewItem_WonderLandMonster[] tmpItems = mGrid.transform.GetComponentsInChildren<ScrollViewItem_WonderLandMonster>();
        // Items are rebound in DungeonList order only when the child count matches the map's
        // dungeon count. Otherwise they keep their old data.
        if (mGrid.transform.childCount == mWonderLandMap.DungeonList.Count)
        {
            int idx = 0;
            foreach (ScrollViewItem_WonderLandMonster item in tmpItems)
            {
                item.Info = PLAYER.TotalWLInfo[mWonderLandMap.DungeonList[idx]];
                item.OnAvalidate();
                idx++;
            }
        }
    }

    /// <summary>
    /// Clip offset and position of the list's scroll panel, captured once in InitGrid.
    /// ResetMonsterListScrollView restores them to scroll the list back to its start.
    /// </summary>
    Vector2 monsterPanelClipOffset;
    Vector3 monsterPanelLocPos;

    public void ResetMonsterListScrollView()
    {
        mGridRoot.GetComponent<UIPanel>().clipOffset = monsterPanelClipOffset;
        mGridRoot.transform.localPosition = monsterPanelLocPos;
    }

    /// <summary>
    /// Toggles the description. The description item is created on the first open only, then
    /// rebound to the current dungeon on every open.
    /// </summary>
    void OnClickInstruction(GameObject go)
    {
        if (!InstructionPressed)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);

            mInstruction.gameObject.SetActive(true);
            if (mInstructionDes == null)
            {
                mInstructionDes = UI.CreateListItem<ListItem_WonderLandStageDescription>(mInstruction.FindChild("ScrollView"), Vector3.zero);
            }
            mInstructionDes.Info = mCurDungeon;
            mInstructionDes.OnInvalidate();
        }
        else
        {
            mInstruction.gameObject.SetActive(false);
        }

        InstructionPressed = !InstructionPressed;

    }

    /// <summary>
    /// Clicks on locked dungeons are ignored and leave the current selection and dungeon unchanged.
    /// </summary>
    void OnClickMonsterItem(GameObject go)
    {
        ScrollViewItem_WonderLandMonster item = go.GetComponent<ScrollViewItem_WonderLandMonster>();
        if (item.Info.LockStatus != WLDungeonInfo.Status.Lock)
        {
            SelectItem(item);
            CurDungeon = item.Info;
            UpdateDungeonInfo();
            UpdateEnterBtn();
        }
    }

    public void RefreshSVPanel()
    {
        StartCoroutine(DoRefreshSVPanel());
    }

    /// <summary>
    /// Hides the list panel for one frame, then shows it again.
    /// </summary>
    IEnumerator DoRefreshSVPanel()
    {
        mGridRoot.GetComponent<UIPanel>().alpha = 0;
        yield return new WaitForEndOfFrame();
        mGridRoot.GetComponent<UIPanel>().alpha = 1;
    }

    /// <summary>
    /// index addresses PLAYER.TotalWLInfo, not the list. The list highlight is matched through the
    /// dungeon's IndexInStage.
    /// </summary>
    public void SelectMonsterItem(int index)
    {
        WLDungeonInfo info = PLAYER.TotalWLInfo[index];
        SelectItem(info.IndexInStage);
        CurDungeon = info;
        UpdateDungeonInfo();
        UpdateEnterBtn();
    }
    /// <summary>
    /// Highlights the list item whose IndexInStage equals index and clears every other one.
    /// </summary>
    void SelectItem(int index)
    {
        ScrollViewItem_WonderLandMonster[] items = mGrid.transform.GetComponentsInChildren<ScrollViewItem_WonderLandMonster>();
        foreach (ScrollViewItem_WonderLandMonster item in items)
        {
            item.UpdateState(item.Info.IndexInStage == index);
        }
    }

    /// <summary>
    /// Same highlighting as the other overload, but matched by item identity.
    /// </summary>
    void SelectItem(ScrollViewItem_WonderLandMonster selItem)
    {
        ScrollViewItem_WonderLandMonster[] items = mGrid.transform.GetComponentsInChildren<ScrollViewItem_WonderLandMonster>();
        foreach (ScrollViewItem_WonderLandMonster item in items)
        {
            item.UpdateState(item == selItem);
        }
    }

    void UpdateEnterBtn()
    {

    }

    void UpdateTitle()
    {
        mLabels["Title"].text = mWonderLandMap.Title;
    }

    /// <summary>
    /// Refreshes the reset timer before printing PLAYER.WondLandRestTime, so the label shows the
    /// value just computed.
    /// </summary>
    public void UpdateRestTime()
    {
        mLabels["Rest"].text = TEXT.LABEL("RestTime");
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_WONDERLANDRESET);
        mLabels["RestVal"].text = PLAYER.WondLandRestTime.ToString();
    }

    void UpdateStamina()
    {

    }

    /// <summary>
    /// Clamps the page to the range 0 to StageID - 1 of the stage in progress. Worked example:
    /// StageID 3 with page 5 gives 2; StageID 0 gives -1, raised to 0.
    /// </summary>
    void UpdatePageBtn()
    {
        int curMaxStageIdx = PLAYER.ProcessingWLInfo.StageID;
        if (curMaxStageIdx <= 1)
        {
            if (mPageIndex >= curMaxStageIdx)
            {
                mPageIndex = curMaxStageIdx - 1;
            }
            mPageIndex = mPageIndex >= 0 ? mPageIndex : 0;
        }
        else
        {
            if (mPageIndex >= curMaxStageIdx)
            {
                mPageIndex = curMaxStageIdx - 1;
            }
            mPageIndex = mPageIndex >= 0 ? mPageIndex : 0;
        }

        mWonderLandMap = PLAYER.WLMap[mPageIndex];

        // A fully reached page defaults to its first dungeon. The page of the stage in progress
        // defaults to the dungeon in progress.
        if (mPageIndex != curMaxStageIdx - 1)
        {
            CurDungeon = PLAYER.TotalWLInfo[mWonderLandMap.DungeonList[0]];
        }
        else
        {
            CurDungeon = PLAYER.ProcessingWLInfo;
        }
    }

    /// <summary>
    /// Sets each box sprite from its status: LOCK has no light or tick, UNOPEN shows the light,
    /// OPEN shows the tick. The shared "event" sprite is set on every pass, so the last box decides
    /// it.
    /// </summary>
    void UpdateBoxIcon()
    {
        for (int i = 0; i < mWonderLandMap.BoxInfo.Length; i++)
        {
            RewardBoxInfo info = mWonderLandMap.BoxInfo[i];
            BoxCollider boxCollider=mSprites["Box" + (i+1)].GetComponent<BoxCollider>();
            if (info.Status == RewardBoxStatus.LOCK)
            {
                mSprites["BoxLight" + (i + 1)].gameObject.SetActive(false);
                mSprites["Ok" + (i + 1)].alpha = 0;
                mSprites["event"].alpha = 0;
            }
            else if (info.Status == RewardBoxStatus.UNOPEN)
            {
                mSprites["BoxLight" + (i + 1)].gameObject.SetActive(true);
                mSprites["Ok" + (i + 1)].alpha = 0;
                mSprites["event"].alpha = 1;
            }
            else if (info.Status == RewardBoxStatus.OPEN)
            {
                mSprites["BoxLight" + (i + 1)].gameObject.SetActive(false);
                mSprites["Ok" + (i + 1)].alpha = 1;
                mSprites["event"].alpha = 0;
            }
            // Handlers are assigned with "=", so repeated calls replace the handler instead of
            // adding another.
            UIEventListener.Get(mSprites["Box" + (i + 1)].gameObject).onClick = OnBoxClick;
        }

        UIEventListener.Get(mSprites["BoxRewardMask"].gameObject).onClick = OnBoxRewardInfoClose;
    }

    int curBoxIdx = -1;

    /// <summary>
    /// The last character of the sprite name is the one-based box number. For example, "Box2" gives
    /// 2 and reads BoxInfo[1].
    /// </summary>
    void OnBoxClick(GameObject go)
    {
        curBoxIdx = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        // An unopened box asks the server for its reward using the one-based page and the box's
        // Degree. Locked or opened boxes only show the preview.
        if (mWonderLandMap.BoxInfo[curBoxIdx - 1].Status == RewardBoxStatus.UNOPEN)
        {
            SOUND.PlaySound("Sound/system/reward_get");
            NET.GAME_REQ.Request_WonderLandBoxReward(PageIndex + 1, mWonderLandMap.BoxInfo[curBoxIdx - 1].Degree);
        }
        else
        {
            ShowBoxPreview(curBoxIdx - 1);
        }
    }

    /// <summary>
    /// Uses curBoxIdx from the most recent OnBoxClick to mark that box open and redraw the boxes
    /// and star text. It then shows one floating message per reward entry.
    /// </summary>
    public void OnBoxReward()
    {
        mWonderLandMap.BoxInfo[curBoxIdx - 1].Status = RewardBoxStatus.OPEN;
        UpdateBoxIcon();
        UpdateStarCnt();

        foreach (KeyValuePair<int, int> goal in mWonderLandMap.BoxInfo[curBoxIdx - 1].Reward)
        {
            string rewardName = string.Empty;
            // Ids with a currency label use it; any other id is looked up as a card and uses its
            // ItemName.
            if (!string.IsNullOrEmpty(GetRewardName(goal.Key)))
            {
                rewardName = GetRewardName(goal.Key);
            }
            else
            {
                DataProperty.Data card = DataProperty.DataListManager.inst.GetData("Card", goal.Key);
                rewardName = card.GetString("ItemName");
            }
            string str = string.Format(TEXT.LABEL("WonderLandBoxReward"),rewardName, goal.Value);
            UI.FloatingBox(str, GetComponent<UIPanel>().depth + 2);
        }
    }

    /// <summary>
    /// Maps the fixed currency ids to their text labels. Any other id returns empty so callers fall
    /// back to the card table.
    /// </summary>
    string GetRewardName(int id)
    {
        switch (id)
        {
            case 1:
                return TEXT.LABEL("Coin1");
            case 2:
                return TEXT.LABEL("Coin2");
            case 3:
                return TEXT.LABEL("Coin3");
            case 4:
                return TEXT.LABEL("Coin4");
            case 5:
                return TEXT.LABEL("Coin5");
            case 6:
                return TEXT.LABEL("Coin6");
            case 7:
                return TEXT.LABEL("Coin7");
            case 8:
                return TEXT.LABEL("Coin8");
            case 14:
                return TEXT.LABEL("Coin14");
            case 36:
                return TEXT.LABEL("Coin36");
            case 37:
                return TEXT.LABEL("Coin37");
            case 38:
                return TEXT.LABEL("Coin38");
            default:
                return string.Empty;
        }
    }


    /// <summary>
    /// Starts the first item at once, then one more each time over delay seconds have passed,
    /// checking once per frame. Worked example: delay 0.5 with three items starts them at about 0,
    /// 0.5 and 1.0 seconds. The list must hold at least one item.
    /// </summary>
    IEnumerator DoBoxReward(float delay)
    {
        boxRewardList[0].Begin(1f);
        int idx = 1;
        float startTime = Time.time;
        while (idx < boxRewardList.Count)
        {
            if (Time.time - startTime > delay)
            {
                boxRewardList[idx].Begin(1f);
                idx++;
                startTime = Time.time;
            }
            yield return new WaitForEndOfFrame();
        }
        boxRewardList.Clear();
    }

    void OnBoxRewardInfoClose(GameObject go)
    {
        boxPreview.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the preview 113 units below the box's parent and lists each reward as "name x count"
    /// on its own line.
    /// </summary>
    void ShowBoxPreview(int boxIdx)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);

        boxPreview.gameObject.SetActive(true);
        Transform boxTrans = mSprites["Box" + (boxIdx + 1)].transform.parent;
        boxPreview.localPosition = Vector3.up * -113 + boxTrans.localPosition;
        string rewardStr = string.Empty;
        foreach (KeyValuePair<int, int> goal in mWonderLandMap.BoxInfo[boxIdx].Reward)
        {
            string rewardName = string.Empty;
            // Ids 1 to 999 go through GetRewardName; all others are read as cards. An id in that
            // range without a currency label gets an empty name.
            if (goal.Key > 0 && goal.Key < 1000)
            {
                rewardName = GetRewardName(goal.Key);
            }
            else
            {
                DataProperty.Data card = DataProperty.DataListManager.inst.GetData("Card", goal.Key);
                rewardName = card.GetString("ItemName");
            }

            rewardStr += rewardName + " x " + goal.Value + "\n";
        }

        // Background height grows 25 per reward plus 60. Worked example: three rewards give 135.
        mSprites["BoxRewardBg"].height = mWonderLandMap.BoxInfo[boxIdx].Reward.Count *25+60;
        mLabels["BoxReward"].text = TEXT.LABEL("BoxReward");
        mLabels["BoxRewardValue"].text = rewardStr;
    }

    void UpdateStarCnt()
    {
        // Shown as "stars on this page / threshold of the next box not yet opened".
        mLabels["Passed"].text = PLAYER.GetWonderLandMapStarCnt(mPageIndex)+"/"+GetFirstLockBoxStarCnt();
    }

    /// <summary>
    /// Returns the threshold of the first box that is not OPEN, whether LOCK or UNOPEN. It returns
    /// 30 once all boxes are open.
    /// </summary>
    int GetFirstLockBoxStarCnt()
    {
        foreach (RewardBoxInfo info in mWonderLandMap.BoxInfo)
        {
            if (info.Status != RewardBoxStatus.OPEN)
            {
                return info.UnLockStarNum;
            }
        }
        return 30;
    }

    /// <summary>
    /// Reads boxes 0 to 2, so the map needs at least three boxes. Each reached threshold adds stars
    /// past it times 1/MaxStarCnt to that box's slider position. Worked example: MaxStarCnt 30,
    /// thresholds 10/20/30, 15 stars gives 0.334 + 5/30 = 0.5.
    /// </summary>
    void UpdateSliderValue()
    {
        float sliderValue = 0;
        int starNum = PLAYER.GetWonderLandMapStarCnt(mPageIndex);
        int starNumToShow = 0;
        float selfValue = 1.0f / mWonderLandMap.MaxStarCnt;
        if (starNum == mWonderLandMap.BoxInfo[2].UnLockStarNum)
        {
            sliderValue = sliderValue3;
        }
        else if (starNum >= mWonderLandMap.BoxInfo[1].UnLockStarNum)
        {
            float tmpValue = (starNum - mWonderLandMap.BoxInfo[1].UnLockStarNum) * selfValue;
            sliderValue = sliderValue2 + tmpValue;
        }
        else if (starNum >= mWonderLandMap.BoxInfo[0].UnLockStarNum)
        {
            float tmpValue = (starNum - mWonderLandMap.BoxInfo[0].UnLockStarNum) * selfValue;
            sliderValue = sliderValue1 + tmpValue;
        }
        else
        {
            // Below the first threshold the bar is proportional, plus 0.1 once any star is earned.
            // Worked example: 4 of 30 stars gives about 0.233; 0 stars stays empty.
            sliderValue = starNum * selfValue;
            if (sliderValue > 0)
            {
                sliderValue += 0.1f;
            }
        }
        mySlider.value = sliderValue;
    }

    /// <summary>
    /// Derives each box's status from the page's star count: below the threshold it is LOCK,
    /// otherwise UNOPEN unless already OPEN. An open box goes back to LOCK if the count drops below
    /// its threshold.
    /// </summary>
    void UpdateBox()
    {
        int starCnt = PLAYER.GetWonderLandMapStarCnt(mPageIndex);
        for (int i = 0; i < mWonderLandMap.BoxInfo.Length; i++)
        {
            RewardBoxInfo info = mWonderLandMap.BoxInfo[i];
            if (starCnt < info.UnLockStarNum)
            {
                info.Status = RewardBoxStatus.LOCK;
            }
            else if (info.Status != RewardBoxStatus.OPEN)
            {
                info.Status = RewardBoxStatus.UNOPEN;
            }
        }
        UpdateBoxIcon();
    }

    public void UpdateDungeonInfo()
    {
        UpdateDungeonStarNum();
        UpdateDungeonReward();
        UpdateDungeonBG();
        UpdateBossName();
    }

    void UpdateBossName()
    {
        // MonsterID is colon-separated, and the part after the first colon is the boss's id in the
        // Monster table.
        int bossID = ZALVEROUtil.ToInt(mCurDungeon.WLDungeonData.GetString("MonsterID").Split(':')[1]);
        DataProperty.Data bossInfo = DataProperty.DataListManager.inst.GetData("Monster", bossID);
        mLabels["BossName"].text = "BOSS-" + bossInfo.GetString("MonsterName");

    }
    void UpdateDungeonBG()
    {
    }

    /// <summary>
    /// Lights star sprites 1 to 3 up to the dungeon's StarNum. Worked example: StarNum 2 lights
    /// Star1 and Star2 and darkens Star3.
    /// </summary>
    void UpdateDungeonStarNum()
    {
        for (int i = 1; i <= 3; i++)
        {
            if (i <= mCurDungeon.StarNum)
            {
                mSprites["Star" + i].spriteName = "star";
            }
            else
            {
                mSprites["Star" + i].spriteName = "star_dark";
            }
        }
    }

    void onRewardClick(GameObject go)
    {
        // Reuses the last-digit naming rule for the reward item sprites; the 1-based digit indexes
        // RewardItem, which holds one entry per shown ITEM or PET slot, in slot order.
        curBoxIdx = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
      
        // Fills the shared item info panel with the clicked card as a plain item. It is placed two
        // above the nearest parent panel and offset left of this panel.
        Panel_DungeonItemInfo DungeonItemPanel = UI.GetPanel<Panel_DungeonItemInfo>();
        DataProperty.Data CardData = DataProperty.DataListManager.inst.GetData("Card", RewardItem[curBoxIdx-1]);
        DungeonItemPanel.DataInfo = CardData;
        DungeonItemPanel.Type = ListItem_DungeonItem.ItemType.ITEM;
        DungeonItemPanel.Atlas = string.Empty;
        DungeonItemPanel.isBoss = false;
        DungeonItemPanel.isPiece = false;
        UIPanel UiPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        DungeonItemPanel.SetDepth(UiPanel.depth + 2);
        DungeonItemPanel.Init();
        DungeonItemPanel.SetVisible(true, false);
        DungeonItemPanel.SetPos(transform.position + (-Vector3.right * 0.52f));

    }
    /// <summary>
    /// Card ids of the ITEM and PET slots in display order, rebuilt on each UpdateDungeonReward.
    /// </summary>
    List<int> RewardItem = new List<int>();
    /// <summary>
    /// Hides every reward slot, then shows the first-clear rewards if IsFirReward is set, otherwise
    /// the normal rewards. Each entry is colon-separated: field 0 is the id and field 2 the count.
    /// </summary>
    void UpdateDungeonReward()
    {
        RewardItem.Clear();
        PLAYER.RewardInfo reward = null;

        EnableReward(false);
        if (mCurDungeon.IsFirReward)
        {
            mLabels["RewardTitle"].text = TEXT.LABEL("FirReward");
            int RewardItemIndex = 1;
            for (int i = 0; i < mCurDungeon.FirReward.Count; i++)
            {
                string[] rawreward = mCurDungeon.FirReward[i].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                reward = PLAYER.ParseReward(rawreward[0], ZALVEROUtil.ToInt(rawreward[2]));
                // Gold, exp and the local coin each have one fixed slot, so a later entry of the
                // same type overwrites the earlier count.
                if (reward.Type == PLAYER.RewardInfo.RewardType.GOLD)
                {
                    EnableReputation(true);
                    mLabels["Reputation"].text = "x"+reward.Num;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.EXP)
                {
                    EnableIntelligence(true);
                    mLabels["Intelligence"].text = "x" + reward.Num;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.WONDERLAND_COIN)
                {
                    EnableVirtues(true);
                    mLabels["Virtues"].text ="x" +reward.Num;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.ITEM)
                {
                    // Item and pet rewards fill Item slots from 1 upward in entry order. Only five
                    // Item slots are hidden and shown by EnableReward.
                    EnableItem(true, RewardItemIndex);
                    UI.UpdateItemIconSprite(mSprites["Item" + RewardItemIndex], reward.AtlasName, reward.Icon);
                    Share.CardInfo tItemInfo = new Share.CardInfo(reward.DataInfo);
                    PLAYER.UpdateItemEdge(mSprites["Border" + RewardItemIndex], tItemInfo);
                    UIEventListener.Get(mSprites["Item" + RewardItemIndex].gameObject).onClick += onRewardClick;
                    RewardItem.Add(ZALVEROUtil.ToInt(rawreward[0]));
                    RewardItemIndex++;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.PET)
                {
                    EnableItem(true, RewardItemIndex);
                    UI.UpdateItemIconSprite(mSprites["Item" + RewardItemIndex], reward.AtlasName, reward.Icon);
                    // Pet borders depend on the card's TypeID: 2 uses "border1", anything else
                    // "border2".
                    if (reward.DataInfo.GetInt("TypeID") == 2)
                        mSprites["Border" + RewardItemIndex].spriteName = "border1";
                    else
                        mSprites["Border" + RewardItemIndex].spriteName = "border2";
                    RewardItem.Add(ZALVEROUtil.ToInt(rawreward[0]));
                    RewardItemIndex++;
                }
            }
        }
        else
        {
            mLabels["RewardTitle"].text = TEXT.LABEL("NormalReward");
            int RewardItemIndex = 1;
            for (int i = 0; i < mCurDungeon.NormalReward.Count; i++)
            {
                // Same slot filling as the first-clear branch, but from the normal reward list.
                string[] rawreward = mCurDungeon.NormalReward[i].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                reward = PLAYER.ParseReward(rawreward[0], ZALVEROUtil.ToInt(rawreward[2]));
                if (reward.Type == PLAYER.RewardInfo.RewardType.GOLD)
                {
                    EnableReputation(true);
                    mLabels["Reputation"].text = "x" + reward.Num;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.EXP)
                {
                    EnableIntelligence(true);
                    mLabels["Intelligence"].text = "x" + reward.Num;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.WONDERLAND_COIN)
                {
                    EnableVirtues(true);
                    mLabels["Virtues"].text = "x" + reward.Num;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.ITEM)
                {
                    EnableItem(true, RewardItemIndex);
                    UI.UpdateItemIconSprite(mSprites["Item" + RewardItemIndex], reward.AtlasName, reward.Icon);
                    Share.CardInfo tItemInfo = new Share.CardInfo(reward.DataInfo);
                    PLAYER.UpdateItemEdge(mSprites["Border" + RewardItemIndex], tItemInfo);
                    UIEventListener.Get(mSprites["Item" + RewardItemIndex].gameObject).onClick += onRewardClick;
                    RewardItem.Add(ZALVEROUtil.ToInt(rawreward[0]));
                    RewardItemIndex++;
                }
                else if (reward.Type == PLAYER.RewardInfo.RewardType.PET)
                {
                    EnableItem(true, RewardItemIndex);
                    UI.UpdateItemIconSprite(mSprites["Item" + RewardItemIndex], reward.AtlasName, reward.Icon);
                    if (reward.DataInfo.GetInt("TypeID") == 2)
                        mSprites["Border" + RewardItemIndex].spriteName = "border1";
                    else
                        mSprites["Border" + RewardItemIndex].spriteName = "border2";
                    RewardItem.Add(ZALVEROUtil.ToInt(rawreward[0]));
                    RewardItemIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Turns every reward slot on or off: the three single slots and Item slots 1 to 5.
    /// </summary>
    void EnableReward(bool enable)
    {
        EnableReputation(enable);
        EnableIntelligence(enable);
        EnableVirtues(enable);
        EnableItem(enable, 1);
        EnableItem(enable, 2);
        EnableItem(enable, 3);
        EnableItem(enable, 4);
        EnableItem(enable, 5);
    }

    UIGrid mItem;

    /// <summary>
    /// Repositions the reward grid after each toggle so the visible items close up the gaps.
    /// </summary>
    void EnableItem(bool enable, int index)
    {
        mSprites["Item" + index].gameObject.SetActive(enable);
        mItem.Reposition();
    }

    /// <summary>
    /// Toggles the sprite's parent so the icon and its count label show or hide together.
    /// </summary>
    void EnableReputation(bool enable)
    {
        Transform parent = mSprites["Reputation"].transform.parent;
        parent.gameObject.SetActive(enable);
    }

    void EnableIntelligence(bool enable)
    {
        Transform parent = mSprites["Intelligence"].transform.parent;
        parent.gameObject.SetActive(enable);
    }


    void EnableVirtues(bool enable)
    {
        Transform parent = mSprites["Virtues"].transform.parent;
        parent.gameObject.SetActive(enable);
    }

    void EnablePrayCnt(bool enable)
    {

    }
}
