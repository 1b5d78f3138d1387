/*
 * Shows a scrollable row of dungeon entries for one mode, with buttons to buy extra entries and
 * stamina. OnAwake caches the named labels and sprites and wires the buttons. Init(mode) fills the
 * grid, records mMode and mItemCnt, then refreshes the remaining-entry text, the highlight effect
 * and the energy label. OnUpdate runs every frame and keeps the centered item between child 1 and
 * child mItemCnt - 2, showing or hiding the arrows to match. Each purchase is two steps:
 * OnAddClick or OnEnergyAddClick stores state in mIsDiamondEnough or ask, and the matching
 * callback reads that state after the player answers the message box.
 */
using DataProperty;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Message.Server.Game.Protocol.ZC;

public class Panel_BenefitDungeonItem : IPanel
{
    #region Private Member Variable
    /// <summary>
    /// Keyed by element name; lookups such as "Close" or "Rest" use the Dictionary indexer, so a
    /// name missing from the prefab throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIScrollView mScrollView;
    private UIGrid mGrid;
    private UICenterOnChild mCenter;

    /// <summary>
    /// Set at the end of Init and read only by OnUpdate to find the last child that may be
    /// centered.
    /// </summary>
    private int mItemCnt;
    /// <summary>
    /// The mode last passed to Init; OnAddClick and MessageBoxCallback use it to pick the counters
    /// and the purchase request.
    /// </summary>
    private int mMode;

    /// <summary>
    /// The highlight effect under the Add sprite; UpdateRestTime finds it again as Add's first
    /// child each time it runs.
    /// </summary>
    private GameObject effObj = null;
    /// <summary>
    /// Written by OnAddClick when the box opens and read by MessageBoxCallback after the player
    /// answers, so it reflects the balance at click time.
    /// </summary>
    private bool mIsDiamondEnough = false;
    /// <summary>
    /// Holds the exchange from OnEnergyAddClick until MessageBoxCallback_physical checks CanBeTrue
    /// and invokes its callback.
    /// </summary>
    private Ask<PKS_ZC_EXCHANGERESULTLIST> ask;
    #endregion
    #region MonoBehaviour Events
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_BenefitDungeonItem>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mScrollView = transform.Find( "ScrollView" ).GetComponent<UIScrollView>();
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        mCenter = mGrid.GetComponent<UICenterOnChild>();
        //-------------------------------------------------外发按钮


        UIEventListener.Get(mSprites["Close"].gameObject).onClick += OnCloseClick;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick += OnAddClick;
        UIEventListener.Get(mSprites["EnergyAdd"].gameObject).onClick += OnEnergyAddClick;
        UIEventListener.Get(mSprites["I"].gameObject).onClick += OnDescriptionClick;

        UIEventListener.Get(mSprites["Left"].gameObject).onClick += OnLeftClick;
        UIEventListener.Get(mSprites["Right"].gameObject).onClick += OnRightClick;

        //注册刷新剩余时间的方法
        PLAYER.ReflushBenefitRest=new PLAYER.ReflushBenefitRestCB(UpdateRestTime);
    }
    protected override void OnOpen()
    {
        // Removing before adding means repeated opens leave one UpdateEnergy subscription instead
        // of stacking duplicates.
        PLAYER.RefreshCurrenciesTask -= UpdateEnergy;
        PLAYER.RefreshCurrenciesTask += UpdateEnergy;
        // The coroutine centers after the current frame ends, not during OnOpen.
        StartCoroutine(DelayCenterOn());
    }
    protected override void OnSetDepth()
    {
        // Keeps the scroll view's panel two depth steps above this panel so the list draws on top
        // of it.
        mScrollView.GetComponent<UIPanel>().depth=GetComponent<UIPanel>().depth+2;
    }
    #endregion
    #region private function
    private IEnumerator DelayCenterOn()
    {
        yield return new WaitForEndOfFrame();
        // Child 1 is the lowest index the row may center on, the same limit OnUpdate applies.
        mCenter.CenterOn(mGrid.transform.GetChild(1));
    }
    protected  override  void OnUpdate()
    {
        // centeredObject is null until something has been centered, so the clamping waits for
        // that.
        if (mCenter.centeredObject != null)
        {
            // Index is the list position Init passed to OnInvalidate, which matches the child slot
            // Init filled.
            int Index=mCenter.centeredObject.GetComponent<ListItem_BenefitDungeonItem>().Index;
            // For Index 0 or 1 the row snaps back to child 1 and the Left arrow is hidden, since
            // child 1 is the lowest allowed center.
            if (Index <= 1)
            {
                mSprites["Left"].gameObject.SetActive(false);
                mCenter.CenterOn(mGrid.transform.GetChild(1));
            }
            else
            {
                mSprites["Left"].gameObject.SetActive(true);
            }

            // mItemCnt counts only the items of the current list, so this limit stays on a shown
            // slot even when the grid holds hidden children.
            if (Index >= mItemCnt - 2)
            {
                // With mItemCnt 5, Index 3 or 4 recenters on child 3 and hides Right, so the
                // centered item always has a neighbour on each side.
                mCenter.CenterOn(mGrid.transform.GetChild(mItemCnt - 2));
                mSprites["Right"].gameObject.SetActive(false);
            }
            else
            {
                mSprites["Right"].gameObject.SetActive(true);
            }
        }
    }
    #endregion
    #region public function
    /// <summary>
    /// Reuses existing grid children and creates new ones only past childCount. Any mode other than
    /// 6, 7 or 8 leaves the title sprites as they were but still indexes DungeonList[mode].
    /// </summary>
    public void Init(int mode)
    {
        mMode = mode;

        // Read before the fill loop, so items created during the loop don't count as existing
        // children for either loop.
        int childCount = mGrid.transform.childCount;
        // Shared by both loops: after filling, i equals the list count, and the hide loop
        // continues from there.
        int i = 0;
        switch (mode)
        {
            case 6:
                {
                    mSprites["TypeTitle1"].enabled = true;
                    mSprites["TypeTitle2"].enabled = false;
                    mSprites["TypeTitle3"].enabled = false;
                }
                break;
            case 7:
                {
                    mSprites["TypeTitle1"].enabled = false;
                    mSprites["TypeTitle2"].enabled = true;
                    mSprites["TypeTitle3"].enabled = false;
                }
                break;
            case 8:
                {
                    mSprites["TypeTitle1"].enabled = false;
                    mSprites["TypeTitle2"].enabled = false;
                    mSprites["TypeTitle3"].enabled = true;
                }
                break;
        }


		for (; i < PLAYER.DungeonList[mode].List.Count; i++)
		{
			int DungeonId = PLAYER.DungeonList [mode].List [i];
            DungeonInfo dungeonInfo = PLAYER.TotalDungeonInfo[mode][DungeonId];
            if (i < childCount)
            {
                // A reused child may have been hidden by an earlier Init that had a shorter list,
                // so it is activated again.
                mGrid.transform.GetChild(i).gameObject.SetActive(true);
				ListItem_BenefitDungeonItem item = mGrid.transform.GetChild( i ).GetComponent<ListItem_BenefitDungeonItem>();                
				item.OnInvalidate ( dungeonInfo ,i);
            }
            else
            {
				// Once the existing children run out, a new item is created under the grid at a
				// fixed local offset.
				ListItem_BenefitDungeonItem item = UI.CreateListItem<ListItem_BenefitDungeonItem>( mGrid.transform, new Vector3( 0.0f, 15f, 0.0f ));
				item.OnInvalidate ( dungeonInfo ,i);
            }
        }
        // Example: with 8 existing children and a list of 5, children 5, 6 and 7 are deactivated.
        for (; i < childCount; i++)
        {
            mGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Lays the grid out again after children were shown, hidden or created.
        mGrid.Reposition();

        // Counts only the items shown for this mode, not hidden leftover children.
        mItemCnt = PLAYER.DungeonList[mode].List.Count;

        UpdateRestTime(mode);
        UpdateEnergy();
    }
    /// <summary>
    /// Refreshes all three benefit timers whatever the mode, then writes the remaining-entry count
    /// of the given mode into the Rest label.
    /// </summary>
    private void UpdateRestTime(int mode)
    {
        //--------------------------------------刷新时间----------------------------------
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_GOLD);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_EXP);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_TREASURE);
        //-----------------------------------------------------------------------------
        switch (mode)
        {
            case 6:
                {
                    mLabels["Rest"].text = String.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.CoinDungeonCount]);
                }
                break;
            case 7:
                {
                    mLabels["Rest"].text = String.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.ExpDungeonCount]);
                }
                break;
            case 8:
                {
                    mLabels["Rest"].text = String.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TreasureDungeonCount]);
                }
                break;
        }

        // The effect may survive from an earlier call, so it is looked up again before deciding to
        // create or destroy it.
        if (mSprites["Add"].transform.childCount > 0){
            effObj=mSprites["Add"].transform.GetChild(0).gameObject ;
        }
        else{
            effObj=null;
        }
        switch (mode)
        {
            case 6:
                {
                    int leftbuyCnt = PLAYER.CurrentActorInfo.VIPData.GetInt("CoinDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.CoinDungeonBuyFreq];
                    // The circle appears only when no entries remain and purchases are still left.
                    // Example: VIP limit 3 with 1 purchase made gives leftbuyCnt 2, so a count of
                    // 0 shows the effect.
                    if (PLAYER.Currrencise[CurrenciesType.CoinDungeonCount] == 0 && leftbuyCnt > 0)
                    {
                        effObj = CreateEff("Effect/Guide/UI_effect_Circle_100", mSprites["Add"].transform);
                    }
                    else if (effObj)
                    {
                        // Removes the effect in this frame when the condition no longer holds.
                        DestroyImmediate(effObj);
                    }
                }
                break;
            case 7:
                {
                    int leftbuyCnt = PLAYER.CurrentActorInfo.VIPData.GetInt("ExpDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.ExpDungeonBuyFreq];
                    if (PLAYER.Currrencise[CurrenciesType.ExpDungeonCount] == 0 && leftbuyCnt > 0)
                    {
                        effObj = CreateEff("Effect/Guide/UI_effect_Circle_100", mSprites["Add"].transform);
                    }
                    else if (effObj)
                    {
                        DestroyImmediate(effObj);
                    }
                }
                break;
            case 8:
                {
                    int leftbuyCnt = PLAYER.CurrentActorInfo.VIPData.GetInt("TreasureDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.TreasureDungeonBuyFreq];
                    if (PLAYER.Currrencise[CurrenciesType.TreasureDungeonCount] == 0 && leftbuyCnt > 0)
                    {
                        effObj = CreateEff("Effect/Guide/UI_effect_Circle_100", mSprites["Add"].transform);
                    }
                    else if (effObj)
                    {
                        DestroyImmediate(effObj);
                    }
                }
                break;
        }
    }
    private void UpdateEnergy()
    {
        // Called from Init, from the RefreshCurrenciesTask subscription, and one second after a
        // stamina purchase by name through Invoke.
        mLabels["Energy"].text=TEXT.LABEL("Physical")+":"+PLAYER.CurrentActorInfo.currencies[CurrenciesType.Physical];
    }
    private void OnLeftClick(GameObject go)
    {
        int Index = mCenter.centeredObject.GetComponent<ListItem_BenefitDungeonItem>().Index;
        // OnUpdate deactivates Left when Index is 1 or less, so clicks normally arrive with Index
        // of 2 or more.
        mCenter.CenterOn((mGrid.transform.GetChild(Index - 1)));
    }
    private void OnRightClick(GameObject go)
    {
        int Index = mCenter.centeredObject.GetComponent<ListItem_BenefitDungeonItem>().Index;
        // OnUpdate deactivates Right when Index is at least mItemCnt - 2, so this step normally
        // stays inside the shown items.
        mCenter.CenterOn(mGrid.transform.GetChild(Index + 1));
    }
    private void OnDescriptionClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_Instruction panel = UI.GetPanel<Panel_Instruction>();
        string content = TEXT.LABEL("CoinDungeonInstruction");
        string details = TEXT.LABEL("CoinDungeonInstructionDetail");
        panel.SetVisible(true, false, false);
        panel.Init(content, details);
    }
    public void OnAddClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        int leftbuyCnt = 0;
        int DiamondCost = 0;
        int leftEnterCnt = 0;
        string costInfo = string.Empty;

        // Refreshes all three buy-frequency timers before the counters below are read.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.CoinDungeonBuyFreq);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.ExpDungeonBuyFreq);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TreasureDungeonBuyFreq);

        if (mMode == 6)
        {
            // leftEnterCnt here means purchases left: the VIP limit minus purchases made.
            leftEnterCnt = PLAYER.CurrentActorInfo.VIPData.GetInt("CoinDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.CoinDungeonBuyFreq];
            // The cost row is the next purchase number, so after 2 purchases row 3 is read.
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.CoinDungeonBuyFreq] + 1);
            // With no cost row, DiamondCost stays 0 and costInfo stays empty, so the box shows
            // empty text and mIsDiamondEnough becomes true.
            if (data != null)
            {
                DiamondCost=data.GetInt("Coin_stage");
                costInfo = string.Format(TEXT.MESSAGE("CoinDungeonBuy"), DiamondCost);
            }
        }
        else if (mMode == 7)
        {
            leftEnterCnt = PLAYER.CurrentActorInfo.VIPData.GetInt("ExpDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.ExpDungeonBuyFreq];
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.ExpDungeonBuyFreq] + 1);
            if (data != null)
            {
                DiamondCost=data.GetInt("Exp_stage");
                costInfo = string.Format(TEXT.MESSAGE("ExpDungeonBuy"), DiamondCost);
            }
        }
        else if (mMode == 8)
        {
            leftEnterCnt = PLAYER.CurrentActorInfo.VIPData.GetInt("TreasureDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.TreasureDungeonBuyFreq];
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.TreasureDungeonBuyFreq] + 1);
            if (data!=null)
            {
                DiamondCost=data.GetInt("Gem_stage");
                costInfo = string.Format(TEXT.MESSAGE("TreasureDungeonBuy"), DiamondCost);
            }
        }

        // A negative leftEnterCnt opens neither box.
        if (leftEnterCnt > 0)
        {
            UI.MessageBoxInfo1(costInfo, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory",MessageBoxCallback);
        }
        else if (leftEnterCnt == 0)
        {
            //弹出付费窗口
            UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack);
        }

        // Computed right after the box opens; MessageBoxCallback reads it only once the player
        // answers.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= DiamondCost)
        { 
            mIsDiamondEnough=true;
        }
        else
        {
            mIsDiamondEnough = false;
        }
    }

    void OnEnergyAddClick(GameObject go)
    {
        // ask.args[2] and args[3] are read below as the diamond price and the stamina gained.
        ask = Exchanger.Exchange(CurrenciesType.Physical);
        // Purchases left: the VIP limit minus purchases made; a negative value opens no box.
        int canBuyCnt = PLAYER.CurrentActor.Info.VIPData.GetInt("PhysicalBuyFreq") - PLAYER.CurrentActor.Info.currencies[CurrenciesType.PhysicalBuyFreq];
        int Diamond = (int)ask.args[2];
        int outPutPhysical = (int)ask.args[3];
        if (canBuyCnt>0)
        {                              
            UI.MessageBoxInfo(MESSAGE_BUYTYPE.DIAMOND, MESSAGE_TARGETTYPE.STAMINA , Diamond, outPutPhysical, canBuyCnt, MessageBoxCallback_physical);
        }
        else if (canBuyCnt==0)
        {
            //弹出付费窗口
            UI.MessageBoxInfo1(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_YES", "MESSAGE_NO",false, "UI_Overstory", UI.PayBoxCallBack);
        }

    }

    void OnCloseClick(GameObject go)
    {
        // With no OnCloseEvent set, the parent Panel_BenefitDungeon is initialised and shown again
        // before this panel hides.
        if (OnCloseEvent == null)
        {
            Panel_BenefitDungeon shopUI = UI.GetPanel<Panel_BenefitDungeon>();
            shopUI.Init();
            shopUI.SetVisible(true);
        }
        SetVisible(false);
    }


    /// <summary>
    /// A No answer does nothing. A Yes answer sends the purchase for mMode if the diamond check in
    /// OnAddClick passed, and otherwise offers the pay box.
    /// </summary>
    private void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            if (mIsDiamondEnough)
            {
                //--------------------向服务器发送购买请求
                NET.GAME_REQ.Request_BenefitDungeonBuy(mMode);
            }
            else 
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }

    private void MessageBoxCallback_physical(bool isYes)
    {
        if (isYes)
        {
            // CanBeTrue is checked at confirm time. On success the result box is shown, the
            // exchange callback runs, and the energy label refreshes one second later.
            if(ask.CanBeTrue)
            {
                UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                ask.callback(isYes, null);
                Invoke("UpdateEnergy", 1);
            }
            else
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }

    #endregion
}
