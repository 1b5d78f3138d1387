/*
 * Shows the dungeons of one mode (9, 10, 11 or 23) in a centered scroll view, with the
 * remaining-entry count and a button to buy more entries. Init picks the mode's title sprite,
 * fills or creates one list item per dungeon key, and refreshes the count label. OnUpdate keeps
 * the centered item inside a valid range each frame, toggles the arrow sprites, and rebuilds the
 * items while isUpdate is set. A purchase goes through OnAddClick, which prices the next buy and
 * asks for confirmation, then MessageBoxCallback, which sends the request or offers diamonds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_TeamDungeonItem : IPanel
{
    /// <summary>
    /// Labels and sprites under this panel, looked up by name: "Rest", "Close", "Add", "I", "Left",
    /// "Right" and "TypeTitle1" to "TypeTitle4".
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIScrollView mScrollView;
    private UIGrid mGrid;
    private UICenterOnChild mCenter;
    private int mItemCnt;
    /// <summary>
    /// The mode passed to Init. It selects the dungeon list, the currency counters and the texts
    /// used by the other handlers.
    /// </summary>
    private int mMode;

    /// <summary>
    /// Set from outside to make OnUpdate call UpdateGrid. UpdateGrid clears it.
    /// </summary>
    public bool isUpdate;

    /// <summary>
    /// The ring effect under the Add sprite, if there is one. UpdateRestTime creates or destroys
    /// it.
    /// </summary>
    private GameObject effObj;

    /// <summary>
    /// Set in OnAddClick before the confirm box is answered, and read in MessageBoxCallback.
    /// </summary>
    private bool mIsDiamondEnough;
    
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_TeamDungeonItem>(this);
        mLabels = UI.GetUIElement <UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mScrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        mCenter = mGrid.GetComponent<UICenterOnChild>();

        UIEventListener.Get((mSprites["Close"] as UISprite).gameObject).onClick += OnCloseClick;
        UIEventListener.Get((mSprites["Add"] as UISprite).gameObject).onClick += OnAddClick;
        UIEventListener.Get((mSprites["I"] as UISprite).gameObject).onClick += OnDescriptionClick;
        UIEventListener.Get((mSprites["Left"] as UISprite).gameObject).onClick += OnLeftClick;
        UIEventListener.Get((mSprites["Right"] as UISprite).gameObject).onClick += OnRightClick;

        // Lets code outside this panel refresh the rest label and the Add button through PLAYER.
        PLAYER.ReflushTeamRest = UpdateRestTime;
    }

    protected override void OnOpen()
    {
        StartCoroutine(DelayCenterOn());
    }

    IEnumerator DelayCenterOn()
    {
        // Waits until the end of the frame so the grid has been laid out before centering. It
        // starts on index 1, the lowest center that OnUpdate allows.
        yield return new WaitForEndOfFrame();
        if (mItemCnt > 1)
        {
            mCenter.CenterOn(mGrid.transform.GetChild(1));
        }
    }

    protected override void OnSetDepth()
    {
        // Draws the scroll view's panel one depth above this panel, so the list is drawn on top of
        // it.
        mGrid.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
    }

    protected override void OnUpdate()
    {
        // With fewer than four shown items there is nothing to page through, so both arrows are
        // hidden.
        if(mItemCnt < 4)
        {
            (mSprites["Left"] as UISprite).gameObject.SetActive(false);
            (mSprites["Right"] as UISprite).gameObject.SetActive(false);
            return;
        }
        else
        {
            // Keeps the centered index between 1 and mItemCnt - 2. With 5 items, a drag onto index
            // 0 re-centers index 1 and hides Left, and index 4 re-centers index 3 and hides Right.
            if (mCenter.centeredObject != null)
            {
                int centerIndex = mCenter.centeredObject.GetComponent<ListItem_TeamDungeonItem>().Index;
                if (centerIndex <= 1)
                {
                    (mSprites["Left"] as UISprite).gameObject.SetActive(false);
                    mCenter.CenterOn(mGrid.transform.GetChild(1));
                }
                else
                {
                    (mSprites["Left"] as UISprite).gameObject.SetActive(true);
                }
                if (centerIndex >= mItemCnt - 2)
                {
                    mCenter.CenterOn(mGrid.transform.GetChild(mItemCnt-2));
                    (mSprites["Right"] as UISprite).gameObject.SetActive(false);
                }
                else
                {
                    (mSprites["Right"] as UISprite).gameObject.SetActive(true);
                }
            }
        }
        if(isUpdate)
        {
            UpdateGrid();
        }
    }

    /// <summary>
    /// The mode must be a key of both PLAYER.DungeonList and PLAYER.TotalDungeonInfo. Only modes 9,
    /// 10, 11 and 23 change the title sprites.
    /// </summary>
    public void Init(int mode)
    {
        mMode = mode;
        int cnt = mGrid.transform.childCount;
        int i = 0;
        switch(mode)
        {
            case 9:
                (mSprites["TypeTitle1"] as UISprite).enabled = true;
                (mSprites["TypeTitle2"] as UISprite).enabled = false;
                (mSprites["TypeTitle3"] as UISprite).enabled = false;
                (mSprites["TypeTitle4"] as UISprite).enabled = false;
                break;
            case 10:
                (mSprites["TypeTitle1"] as UISprite).enabled = false;
                (mSprites["TypeTitle2"] as UISprite).enabled = true;
                (mSprites["TypeTitle3"] as UISprite).enabled = false;
                (mSprites["TypeTitle4"] as UISprite).enabled = false;
                break;
            case 11:
                (mSprites["TypeTitle1"] as UISprite).enabled = false;
                (mSprites["TypeTitle2"] as UISprite).enabled = false;
                (mSprites["TypeTitle3"] as UISprite).enabled = true;
                (mSprites["TypeTitle4"] as UISprite).enabled = false;
                break;
            case 23:
                (mSprites["TypeTitle1"] as UISprite).enabled = false;
                (mSprites["TypeTitle2"] as UISprite).enabled = false;
                (mSprites["TypeTitle3"] as UISprite).enabled = false;
                (mSprites["TypeTitle4"] as UISprite).enabled = true;
                break;
        }
        // i is shared by both loops. This loop reuses existing grid children and creates new items
        // past them; the next loop hides the children left over. For example, with 6 children and
        // 4 dungeons, children 4 and 5 are hidden. The index i handed to OnInvalidate is the one
        // the arrow handlers later use as the sibling index.
        for (; i < PLAYER.DungeonList[mode].List.Count;i++ )
        {
            int key = PLAYER.DungeonList[mode].List[i];
            DungeonInfo item = PLAYER.TotalDungeonInfo[mode][key];
            if (i < cnt)
            {
                mGrid.transform.GetChild(i).gameObject.SetActive(true);
                ListItem_TeamDungeonItem com = mGrid.transform.GetChild(i).GetComponent<ListItem_TeamDungeonItem>();
                com.OnInvalidate(item,i);
            }
            else
            {
                ListItem_TeamDungeonItem com = UI.CreateListItem<ListItem_TeamDungeonItem>(mGrid.transform,new Vector3(0, 15, 0), null);
                com.OnInvalidate(item,i);
            }
        }

        for (; i < cnt;i++ )
        {
            mGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        mGrid.Reposition();
        // mItemCnt counts only the active dungeon items, not surplus children deactivated above.
        mItemCnt = PLAYER.DungeonList[mode].List.Count;
        UpdateRestTime(mode);
    }

    public void UpdateGrid()
    {
        // Updates only the items that already exist, with no new items and no hiding. It relies on
        // Init having built the grid for mMode.
        int cnt = mGrid.transform.childCount;

        for (int i = 0; i < PLAYER.DungeonList[mMode].List.Count; i++)
        {
            int key = PLAYER.DungeonList[mMode].List[i];
            DungeonInfo item = PLAYER.TotalDungeonInfo[mMode][key];
            if (i < cnt)
            {
                mGrid.transform.GetChild(i).gameObject.SetActive(true);
                ListItem_TeamDungeonItem com = mGrid.transform.GetChild(i).GetComponent<ListItem_TeamDungeonItem>();
                com.OnInvalidate(item, i);
            }
        }

        mGrid.Reposition();

        isUpdate = false;
    }

    private void UpdateRestTime(int mode)
    {
        // Refreshes both refresh timers before the label and the buy counts are read.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        if( mode == 9)
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"),PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1]);
        }
        else if( mode == 10)
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2]);
        }
        else if (mode == 11)
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3]);
        }
        else if (mode == 23)
        {
            // The tower count shown is kept between 0 and TeamManager.TotalRewardCnt. For example,
            // 7 with a total of 5 shows 5.
            int cnt = Mathf.Clamp(PLAYER.Currrencise[CurrenciesType.TowerDungeonCount],0,TeamManager.TotalRewardCnt);
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), cnt);
        }

        // Takes the ring left under Add by an earlier call, so it can be destroyed when it is no
        // longer needed.
        if ((mSprites["Add"] as UISprite).transform.childCount > 0)
        {
            effObj = (mSprites["Add"] as UISprite).transform.GetChild(0).gameObject;
        }
        else
        {
            effObj = null;
        }

        (mSprites["Add"] as UISprite).gameObject.SetActive(true);
        if (mode == 9)
        {
            // Buys left = the VIP allowance minus purchases made. The ring is shown only when no
            // entries remain and at least one buy is left: an allowance of 3 with 1 bought gives
            // 2, so it shows when the entry count is 0.
            int cnt = PLAYER.CurrentActorInfo.VIPData.GetInt("TeamNormalDungeonBuyFreq_1") - PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_1];
            if(PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1] == 0 && cnt > 0)
            {
                effObj = CreateEff("Effect/Guide/UI_effect_Circle_100", (mSprites["Add"] as UISprite).transform);
            }
            else
            {
                if (effObj) DestroyImmediate(effObj);
            }
        }
        else if (mode == 10)
        {
            int cnt = PLAYER.CurrentActorInfo.VIPData.GetInt("TeamNormalDungeonBuyFreq_2") - PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_2];
            if (PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2] == 0 && cnt > 0)
            {
                effObj = CreateEff("Effect/Guide/UI_effect_Circle_100", (mSprites["Add"] as UISprite).transform);
            }
            else
            {
                if (effObj) DestroyImmediate(effObj);
            }
        }
        else if (mode == 11)
        {
            int cnt = PLAYER.CurrentActorInfo.VIPData.GetInt("TeamNormalDungeonBuyFreq_3") - PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_3];
            if (PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3] == 0 && cnt > 0)
            {
                effObj = CreateEff("Effect/Guide/UI_effect_Circle_100", (mSprites["Add"] as UISprite).transform);
            }
            else
            {
                if (effObj) DestroyImmediate(effObj);
            }
        }
        else if (mode == 23)
        {
            (mSprites["Add"] as UISprite).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Moves the center one item to the left. OnUpdate hides this arrow at the lower bound.
    /// </summary>
    private void OnLeftClick(GameObject go)
    {
        int centerIndex = mCenter.centeredObject.GetComponent<ListItem_TeamDungeonItem>().Index;
        mCenter.CenterOn(mGrid.transform.GetChild(centerIndex-1));
    }

    /// <summary>
    /// Moves the center one item to the right. OnUpdate hides this arrow at the upper bound.
    /// </summary>
    private void OnRightClick(GameObject go)
    {
        int centerIndex = mCenter.centeredObject.GetComponent<ListItem_TeamDungeonItem>().Index;

        mCenter.CenterOn(mGrid.transform.GetChild(centerIndex +1 ));
    }


    void OnDescriptionClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_Instruction intructionPanel = UI.GetPanel<Panel_Instruction>();
        // Mode 23 uses the tower texts; every other mode uses the team dungeon texts.
        string title = mMode != 23 ? TEXT.LABEL("TeamDungeonInstruction") : TEXT.LABEL("TowerDungeonInstruction");
        string content = mMode != 23 ? TEXT.LABEL("TeamDungeonInstructionDetail") : TEXT.LABEL("TowerDungeonInstructionDetail");
        intructionPanel.SetVisible(true);
        intructionPanel.Init(title, content);
    }

    /// <summary>
    /// Only modes 9, 10 and 11 set a price and a buy count. The Add sprite is hidden for mode 23.
    /// </summary>
    void OnAddClick(GameObject go)
    {
        int buyVipCount = 0;
        int buyCount = 0;
        string message = string.Empty;

        if (mMode == 9)
        {
            buyVipCount = PLAYER.CurrentActorInfo.VIPData.GetInt("TeamNormalDungeonBuyFreq_1") - PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_1];

            // The price row is the next purchase: with 2 already bought it reads DungeonCost row
            // 3. If the row is missing, buyCount stays 0 and the message stays empty.
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_1] + 1);
            if (data != null)
            {
                buyCount = data.GetInt("TeamNormal_1");
                message = string.Format(TEXT.MESSAGE("TeamNormalDungeonBuy"), buyCount);
            }
        }
        else if (mMode == 10)
        {
            buyVipCount = PLAYER.CurrentActorInfo.VIPData.GetInt("TeamNormalDungeonBuyFreq_2") - PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_2];
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_2] + 1);
            if (data != null)
            {
                buyCount = data.GetInt("TeamNormal_2");
                message = string.Format(TEXT.MESSAGE("TeamNormalDungeonBuy"), buyCount);
            }
        }
        else if (mMode == 11)
        {
            buyVipCount = PLAYER.CurrentActorInfo.VIPData.GetInt("TeamNormalDungeonBuyFreq_3") - PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_3];
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_3] + 1);
            if (data != null)
            {
                buyCount = data.GetInt("TeamNormal_3");
                message = string.Format(TEXT.MESSAGE("TeamNormalDungeonBuy"), buyCount);
            }
        }

        // Buys left leads to a priced confirmation. Exactly zero left shows the pay prompt
        // instead. A negative count shows nothing.
        if (buyVipCount > 0)
        {
            UI.MessageBoxInfo1(message, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback);
        }
        else if (buyVipCount == 0)
        {
            UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"),
                "MESSAGE_YES",
                "MESSAGE_NO",
                UI.PayBoxCallBack, null);
        }

        // With buyCount 0, any diamond balance of zero or more counts as enough.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= buyCount)
        {
            mIsDiamondEnough = true;
        }
        else
        {
            mIsDiamondEnough = false;
        }
    }

    void OnCloseClick(GameObject go)
    {
        // With no close handler set, it goes back to Panel_TeamDungeon and refreshes its entries
        // first.
        if (OnCloseEvent == null)
        {
            Panel_TeamDungeon panelObj = UI.GetPanel<Panel_TeamDungeon>();
            panelObj.Init();

            panelObj.SetVisible(true);
        }

        SetVisible(false);
    }

    /// <summary>
    /// On yes, it sends the buy request for mMode if diamonds are enough, otherwise it shows the
    /// buy-diamond prompt with the failure sound. No does nothing.
    /// </summary>
    private void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            if (mIsDiamondEnough)
            {
                NET.GAME_REQ.Request_BuyTeamDungeonCnt(mMode);
            }
            else
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"),
                                "MESSAGE_PAY", 
                                "MESSAGE_NO",
                               UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }

}
