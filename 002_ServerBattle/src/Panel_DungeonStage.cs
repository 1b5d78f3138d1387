/*
 * Drives the dungeon stage screen: a grid of dungeon maps for the tab in mCurTab (1 normal, 2
 * elite), the stage list and title of the selected map, and a three-box star reward bar. mCurStage
 * and mCurTab are the shared state that UpdateItemsList, UpdateTitle, UpdateSliderValue and
 * OnBoxClick all read, so a stage must be selected before any of them runs. OnAwake hooks player
 * events so box refreshes rebuild the grid and tab markers and recompute the reward bar. While
 * open, the panel listens for currency refreshes to keep the energy label current and offers an
 * energy purchase through an exchange request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Panel_DungeonStage : IPanel {

	/// <summary>
	/// Values line up with mCurTab, so Normal is 1 and Elite is 2; UpdateItemsList passes one of
	/// them to the stage list.
	/// </summary>
	public enum Mode : int
    {
        Normal = 1,
        Elite,
        Team,
    }

    private UIToggle mNormalTog;
    private UIToggle mEliteTog;
    /// <summary>
    /// Points at whichever toggle matches mCurTab after the last UpdateStageList.
    /// </summary>
    private UIToggle mCurTabTog;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
 
    /// <summary>
    /// The selected map; OnOpen, the reward bar and box clicks dereference it.
    /// </summary>
    private ListItem_DungeonStages mCurStage;
    /// <summary>
    /// Last map whose index is below the passed count of the current tab, selected when the tab
    /// changes.
    /// </summary>
    private ListItem_DungeonStages mLastestStage;

    //Item
    private ScrollViewItem_Dungeon mItems;
    private UIPanel mScrollView;

    private UISprite mBgR;
    private UIGrid mStages;
    private UILabel mTitle;
    private UILabel mStar;
    private UILabel mEnergy;
    private UISprite mEnergyAdd;
    private Transform mBox1;
    private Transform mBox2;
    private Transform mBox3;
    private Transform mBoxPreview;
    private UISlider mSlider;
    private Vector3 mOriginSVPos;
    private int mTargetIndex;
    private GameObject mHighLight;
    private int mCurBoxIdx;

    private int mCurTab = 1;
    private int mSV2Index = -1;
    private int mSpecifyTab = -1;
    /// <summary>
    /// True until the first UpdateStageList, which is also the only call that sets mCurStage from
    /// the grid.
    /// </summary>
    private bool mIsFir = true;

    public void SwitchTab(bool isNormal)
    {
        StartCoroutine(DoSwitchTab(isNormal));
    }

    /// <summary>
    /// Setting the toggle is put off to the end of the frame rather than done at once.
    /// </summary>
    IEnumerator DoSwitchTab(bool isNormal)
    {
        yield return new WaitForEndOfFrame();
        if (isNormal)
            mNormalTog.value = true;
        else
            mEliteTog.value = true;
    }

    public void SwitchMap(int index)
    {
        StartCoroutine(DoSwitchMap(index));
    }

    /// <summary>
    /// Waits two frame ends, then takes the grid child at index; index must be below the grid's
    /// child count.
    /// </summary>
    IEnumerator DoSwitchMap(int index)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ListItem_DungeonStages item = mStages.transform.GetChild(index).GetComponent<ListItem_DungeonStages>();
        OnStageChanged(item);
    }

    protected override void OnAwake()
    {
        // Every lookup below uses fixed child paths under this panel, so renaming them breaks it.
        UI.AddPanel<Panel_DungeonStage>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        mNormalTog = transform.Find("tabGroup/Tab1").GetComponent<UIToggle>();
        mEliteTog = transform.Find("tabGroup/Tab2").GetComponent<UIToggle>();
        mItems = transform.Find("Items").GetComponent<ScrollViewItem_Dungeon>();
        mStages = transform.Find("Stage/Grid").GetComponent<UIGrid>();
        mBgR = transform.Find("Sprite_BgR").GetComponent<UISprite>();
        mTitle = transform.Find("Reward/Sprite_Rewardtitle").GetComponent<UILabel>();
        mStar = transform.Find("Reward/Label_RewardStar").GetComponent<UILabel>();
        mBox1 = transform.Find("Reward/Box1");
        mBox2 = transform.Find("Reward/Box2");
        mBox3 = transform.Find("Reward/Box3");
        mSlider = transform.Find("Reward/slider").GetComponent<UISlider>();
        mEnergy = transform.Find("Energy/Label_Energy").GetComponent<UILabel>();
        mEnergyAdd = transform.Find("Energy/Sprite_Add").GetComponent<UISprite>();
        mBoxPreview = transform.Find("Reward/BoxPreview");

        mScrollView = mItems.transform.Find("ScrollView").GetComponent<UIPanel>();
        UIEventListener.Get(transform.FindChild("Sprite_Close").gameObject).onClick = OnClickClose;
        UIEventListener.Get(mEnergyAdd.gameObject).onClick = OnAddPowerClick;
        // Keeps the box preview two depth steps above this panel so it draws over the reward area.
        mBoxPreview.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;

        // Plain assignment replaces any handler already on the event before UpdateTabEvent is
        // added, so only this panel's two handlers stay subscribed; ReflushBox is likewise
        // replaced.
        PLAYER.ReflushBoxEvent = UpdateStageList;
        PLAYER.ReflushBoxEvent += UpdateTabEvent;
        PLAYER.ReflushBox = UpdateSliderValue;
    }

    protected override void OnOpen()
    {
        transform.localPosition = new Vector2(0, -12);
        mBoxPreview.gameObject.SetActive(false);
        // The first open builds the grid, which also sets mCurStage; later opens keep the previous
        // selection.
        if (mIsFir)
        {
            UpdateStageList();
            mIsFir = false;
        }
        // Removing before adding keeps a reopened panel from receiving UpdateEnergy twice.
        PLAYER.RefreshCurrenciesTask -= UpdateEnergy;
        PLAYER.RefreshCurrenciesTask += UpdateEnergy;
        mCurStage.GetComponent<UIToggle>().value = true;
        UpdateEnergy();
    }

    protected override void OnSetDepth()
    {
        // Scroll view gets panel depth +2, the stage grid +3 and the box preview +4, so the
        // preview draws above both lists.
        int depth = GetComponent<UIPanel>().depth + 2;
        mItems.transform.Find("ScrollView").GetComponent<UIPanel>().depth = depth;
        mStages.transform.parent.GetComponent<UIPanel>().depth = depth + 1;
        mBoxPreview.GetComponent<UIPanel>().depth = depth + 2;

        transform.localPosition = Vector3.forward * -200;
    }

    protected override void OnClose()
    {
        PLAYER.RefreshCurrenciesTask -= UpdateEnergy;
    }

    #region employee method
    UIToggle CheckTabUnlockEvent()
    {
        UIToggle tog = null;

        return tog;
    }

    private void OnClickClose(GameObject go)
    {
        PLAYER.SendTriggerWrap = false;
        PLAYER.LastSendTrigger = Time.time;
        // With no close handler set, closing brings the battle panel back into view.
        if (OnCloseEvent == null)
            UI.SetVisiblePanel<Panel_Battle>(true, false);
        SetVisible(false);
    }

    public void OnStageChanged(ListItem_DungeonStages stage)
    {
        // Resets clipping and position so the new stage list starts from the top.
        mScrollView.clipOffset = new Vector2(0, 0);
        mScrollView.transform.localPosition = new Vector3(-10, 0, 0);
        mCurStage = stage;
        UpdateItemsList();
        mCurStage.GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Acts only on the toggle that turned on; the last character of its name is the tab number,
    /// e.g. "Tab2" gives 2.
    /// </summary>
    public void OnTabValueChanged()
    {
        if (UIToggle.current && UIToggle.current.value)
        {
            string tabName = UIToggle.current.name;
            mCurTab = ZALVEROUtil.ToInt(tabName.Substring(tabName.Length - 1, 1));
            UpdateMode();
        }
    }

    void UpdateMode()
    {
        // The grid is rebuilt first so mLastestStage refers to the new tab before it is selected.
        UpdateStageList();
        OnStageChanged(mLastestStage);
        UpdateTabEvent();
        UpdateEnergy();
    }

    void UpdateTabEvent()
    {
        bool isHave = false;

        // Reads the first MaxBoxCnt entries of DungeonMapInfo, which must hold at least that many;
        // any map with an event on tab 1 lights the normal tab's marker.
        for (int i = 0; i < DungeonMap.MaxBoxCnt; i++)
        {
            DungeonMap dm = PLAYER.DungeonMapInfo[i];
            if (dm.IsHaveEvent(1))
            {
                isHave = true;
                break;
            }
        }

        if (isHave)
            mNormalTog.transform.FindChild("Event").gameObject.SetActive(true);
        else
            mNormalTog.transform.FindChild("Event").gameObject.SetActive(false);

        isHave = false;
        // Same scan for tab 2, driving the elite tab's marker.
        for (int i = 0; i < DungeonMap.MaxBoxCnt; i++)
        {
            DungeonMap dm = PLAYER.DungeonMapInfo[i];
            if (dm.IsHaveEvent(2))
            {
                isHave = true;
                break;
            }
        }

        if (isHave)
            mEliteTog.transform.FindChild("Event").gameObject.SetActive(true);
        else
            mEliteTog.transform.FindChild("Event").gameObject.SetActive(false);
    }

    void UpdateStageList()
    {
        int cnt = mStages.transform.childCount;
        ListItem_DungeonStages stage = null;
        int passedCnt = 0;
        int curTab;
        if (mCurTab == 1)
        {
            passedCnt = PLAYER.GetPassedMapCnt(1);
            curTab = 1;
            mCurTabTog = mNormalTog;
        }
        else
        {
            passedCnt = PLAYER.GetPassedMapCnt(2);
            curTab = 2;
            mCurTabTog = mEliteTog;
        }

        // Existing grid children are reused, extra maps get new items, and surplus children are
        // hidden below; maps below passedCnt are marked passed.
        int i = 0;
        for (; i < PLAYER.DungeonMapInfo.Length; i++)
        {
            if (i < cnt)
            {
                stage = mStages.transform.GetChild(i).GetComponent<ListItem_DungeonStages>();
                stage.Init(PLAYER.DungeonMapInfo[i], i < passedCnt, curTab);
                stage.gameObject.SetActive(true);
            }
            else
            {
                stage = UI.CreateListItem<ListItem_DungeonStages>(mStages.transform, Vector3.zero);
                stage.Init(PLAYER.DungeonMapInfo[i], i < passedCnt, curTab);
            }

            // Both fields end on the last passed map, e.g. passedCnt 3 leaves them on the third
            // item.
            if (mIsFir && i < passedCnt)
                mCurStage = stage;
            if (i < passedCnt)
                mLastestStage = stage;
        }

        for (; i < cnt; i++)
        {
            mStages.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps stars to a bar where the three boxes sit at 0.33, 0.66 and 1, adding 1/EliteCnt per
    /// star past a box threshold. Example with EliteCnt 10 and thresholds 5, 10, 15: 12 stars gives
    /// 0.66 + 2 * 0.1 = 0.86, 15 gives 1, 3 gives 0.3.
    /// </summary>
    private void UpdateSliderValue()
    {
        ///Slider Value Calc///
        float sliderEach1 = 0.33f;
        float sliderEach2 = 0.66f;
        float sliderEach3 = 1f;
        float sliderValue = 0;

        int curTab = 1;
        RewardBoxInfo[] boxInfo = null;

        if (mCurTab == 1)
        {
            curTab = 1;
            boxInfo = mCurStage.Info.NormalBoxInfo;
        }
        else if (mCurTab == 2)
        {
            curTab = 2;
            boxInfo = mCurStage.Info.EliteBoxInfo;
        }

        int passedCnt = mCurStage.Info.GetPassedStar(curTab);
        float stageValue = 1f / mCurStage.Info.EliteCnt;

        // The top box only matches exact equality; counts above it fall through to the second-box
        // branch.
        if (passedCnt == boxInfo[2].UnLockStarNum)
            sliderValue = sliderEach3;
        else if (passedCnt >= boxInfo[1].UnLockStarNum)
        {
            float valueAdd = (passedCnt - boxInfo[1].UnLockStarNum) * stageValue;
            sliderValue = sliderEach2 + valueAdd;
        }
        else if (passedCnt >= boxInfo[0].UnLockStarNum)
        {
            float valueAdd = (passedCnt - boxInfo[0].UnLockStarNum) * stageValue;
            sliderValue = sliderEach1 + valueAdd;
        }
        else
            sliderValue = passedCnt * stageValue;

        SetBoxStatus(mBox1, boxInfo[0].Status);
        SetBoxStatus(mBox2, boxInfo[1].Status);
        SetBoxStatus(mBox3, boxInfo[2].Status);
        mSlider.value = sliderValue;
        UIEventListener.Get(mSprites["BoxRewardMask"].gameObject).onClick = OnBoxRewardInfoClose;
    }

    /// <summary>
    /// LOCK shows neither finish mark nor highlight, UNOPEN shows the highlight, OPEN shows the
    /// finish mark.
    /// </summary>
    private void SetBoxStatus(Transform parent, RewardBoxStatus status)
    {
        UISprite open = parent.FindChild("Sprite_Finish").GetComponent<UISprite>();
        GameObject highLight = parent.FindChild("HighLight").gameObject;

        if (status == RewardBoxStatus.LOCK)
        {
            open.enabled = false;
            highLight.SetActive(false);
        }
        else if (status == RewardBoxStatus.UNOPEN)
        {
            open.enabled = false;
            highLight.SetActive(true);
        }
        else if (status == RewardBoxStatus.OPEN)
        {
            open.enabled = true;
            highLight.SetActive(false);
        }

        UIEventListener.Get(parent.FindChild("Sprite").gameObject).onClick = OnBoxClick;
    }

    void OnBoxClick(GameObject go)
    {
        RewardBoxInfo reward = null;
        // The box number comes from the last character of the parent's name, e.g. "Box2" gives 2
        // and array index 1.
        mCurBoxIdx = ZALVEROUtil.ToInt(go.transform.parent.gameObject.name.Substring(go.transform.parent.gameObject.name.Length - 1, 1));
        int curTab = 1;
        if (mCurTab == 1)
        {
            reward = mCurStage.Info.NormalBoxInfo[mCurBoxIdx - 1];
            curTab = 1;
        }
        else
        {
            reward = mCurStage.Info.EliteBoxInfo[mCurBoxIdx - 1];
            curTab = 2;
        }
            

        // An unopened box plays an effect removed after one second and asks the server to open it
        // by tab, map index and 1-based box number; any other state shows the preview.
        if (reward.Status == RewardBoxStatus.UNOPEN)
        {
            GameObject firework = OBJ.CreateObject("Effect/UI/effect/UI_effect/baoxiangjindutiao_Bomb", go.transform, true);
            Destroy(firework, 1f);
            NET.GAME_REQ.Requeset_OpenDungeonRewardBox(curTab, mCurStage.Info.Index, mCurBoxIdx);
        }
        else
        {
            ShowBoxPreview(mCurBoxIdx - 1, reward, go.transform.parent);
        }
    }

    void OnBoxRewardInfoClose(GameObject go)
    {
        mBoxPreview.gameObject.SetActive(false);
    }

    void ShowBoxPreview(int boxIdx, RewardBoxInfo boxInfo, Transform parent)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        mBoxPreview.gameObject.SetActive(true);
        Transform trans = parent;
        // Places the preview 113 units below the clicked box.
        mBoxPreview.localPosition = Vector3.up * -113 + trans.localPosition;

        string rewards = string.Empty;
        foreach(KeyValuePair<int, int> kv in boxInfo.Reward)
        {
            string name = string.Empty;
            // Keys 1 to 8 are named through GetRewardName; any other key is read as an item id
            // from the Card table.
            if (kv.Key > 0 && kv.Key < 9)
            {
                name = GetRewardName(kv.Key);
            }
            else
            {
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", kv.Key);
                name = data.GetString("ItemName");
            }
            rewards += name + " x " + kv.Value + "\n";
        }
        // 25 units per reward line plus 60, e.g. three rewards give a height of 135.
        mSprites["BoxRewardBg"].height = boxInfo.Reward.Count * 25 + 60;
        mLabels["BoxReward"].text = TEXT.LABEL("BoxReward");
        mLabels["BoxRewardValue"].text = rewards;
    }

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
            default:
                return string.Empty;
        }
    }

    private void UpdateTitle()
    {
        mTitle.text = mCurStage.Info.Title;
        int cur = 1;
        int total = 0;
        if (mCurTab == 1)
        {
            cur = 1;
            total = mCurStage.Info.GetTotalStar(cur);
            mSprites["Bg"].spriteName = "bg";
        }
        else if(mCurTab == 2)
        {
            cur = 2;
            total = mCurStage.Info.GetTotalStar(cur);
            mSprites["Bg"].spriteName = "bg";
        }
        // Shows passed over total stars for the current tab, e.g. "7/15".
        mStar.text = mCurStage.Info.GetPassedStar(cur) + "/" + total;
    }

    private void UpdateItemsList()
    {
        if (mCurTab == 1)
        {
            // Feeds the tab's list and lock state to the stage list, then title and reward bar
            // refresh for the same stage.
            mItems.Init(mCurStage.Info.NormalList, Panel_DungeonStage.Mode.Normal, mCurStage.IsLock, mCurStage.UnLockLevel);
        }
        else if (mCurTab == 2)
        {
            mItems.Init(mCurStage.Info.EliteList, Panel_DungeonStage.Mode.Elite, mCurStage.IsLock, mCurStage.UnLockLevel);
        }
        UpdateTitle();
        UpdateSliderValue();
    }
    #endregion

    #region Energy
    /// <summary>
    /// Kept between the energy click and MessageBoxCallback, which completes this same request.
    /// </summary>
    Ask<Message.Server.Game.Protocol.ZC.PKS_ZC_EXCHANGERESULTLIST> ask;

    public void UpdateEnergy()
    {
        mEnergy.text = TEXT.LABEL("Physical2") + PLAYER.CurrentActorInfo.currencies[CurrenciesType.Physical];
    }

    private void OnAddPowerClick(GameObject go)
    {
        ask = Exchanger.Exchange(CurrenciesType.Physical);
        int todayMaxBuyCnt = PLAYER.CurrentActor.Info.VIPData.GetInt("PhysicalBuyFreq");
        int todayBuyCnt = PLAYER.CurrentActor.Info.currencies[CurrenciesType.PhysicalBuyFreq];
        // Remaining purchases are the VIP limit minus today's count, e.g. limit 5 and 2 bought
        // leaves 3; at zero a recharge prompt is shown instead, and below zero nothing opens.
        int todayCanBuyCnt = todayMaxBuyCnt - todayBuyCnt;

        int price = (int)ask.args[2];
        int useval = (int)ask.args[3];

        if (todayCanBuyCnt > 0)
            UI.MessageBoxInfo(MESSAGE_BUYTYPE.DIAMOND, MESSAGE_TARGETTYPE.STAMINA, price, useval, (int)todayCanBuyCnt, MessageBoxCallback);
        else if (todayCanBuyCnt == 0)        //vip
            UI.MessageBoxInfo1(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", UI.PayBoxCallBack);
    }

    void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            if (ask.CanBeTrue)
            {
                UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                ask.callback(isYes, null);
                // Energy is re-read after one second through Invoke, which finds the method by its
                // name string.
                Invoke("UpdateEnergy", 1f);
            }
            else
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
    }
    #endregion
}
