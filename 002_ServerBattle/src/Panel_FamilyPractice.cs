/*
 * Lists family practice entries in a scroll grid and shows the selected entry's level, experience
 * bar, property bonus and costs on the right side. OnAwake builds one list item per grid child,
 * pairing child i with the manager's PracticeList entry i + 1. Practice buttons send a request to
 * FamilyManager paying with material or with gold plus family contribution. The manager reports
 * results through the OnRefreshExp and OnRefreshMat callbacks, which OnOpen installs and OnClose
 * clears, and gold changes arrive through a coin task. The camp panel is hidden while this panel
 * is open and is reinitialized and shown again on close.
 */
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_FamilyPractice : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    private FamilyManager mManager;
    private PracticeInfo mCurInfo;
    private GameObject mNormal;
    private GameObject mLock;
    private GameObject mMax;
    private GameObject mPropChange;
    private UISlider mSlider;

    private UIGrid mGrid;
    /// <summary>
    /// Filled in grid-child order, so mList[k] holds practice index k + 1; OnRefreshExp and
    /// SetSelect depend on this offset.
    /// </summary>
    private List<ListItem_FamilyPractice> mList = new List<ListItem_FamilyPractice>();
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyPractice>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mManager = FamilyManager.Inst;
        mNormal = transform.Find("Right/Below").gameObject;
        mLock = transform.Find("Right/Lock").gameObject;
        mMax = transform.Find("Right/Max").gameObject;
        mPropChange = transform.Find("Right/PropChange").gameObject;
        mSlider = transform.GetComponentInChildren<UISlider>();
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        // PracticeList is read from key 1 upward, so it needs an entry for every grid child.
        for (int i = 0; i < mGrid.transform.childCount; ++i)
        {
            var item = mGrid.transform.GetChild(i).gameObject.AddComponent<ListItem_FamilyPractice>();
            // Each entry refreshes its data before its list item is initialized with it.
            mManager.PracticeList[i + 1].GetInfo();
            item.Init(mManager.PracticeList[i + 1]);
            mList.Add(item);
        }
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Practice10"].gameObject).onClick = OnTenClick;
        UIEventListener.Get(mSprites["Practice"].gameObject).onClick = OnOneClick;
        UIEventListener.Get(mSprites["I"].gameObject).onClick = OnIClick;
    }
    protected override void OnOpen()
    {
        // Every open starts on the first list entry, whatever was selected before.
        SetSelect(mList[0].Info);
        // Gold changes are routed to OnGoldRefresh, keyed by this object's instance id.
        PLAYER.RegisterCoinTask(CurrenciesType.GOLD, OnGoldRefresh, gameObject.GetInstanceID());
        mManager.OnRefreshExp = OnRefreshExp;
        mManager.OnRefreshMat = OnMatRefresh;
        var camp = UI.GetPanel<Panel_Camp>();
        if (camp.IsVisible()) camp.SetVisible(false, false, false);
    }
    protected override void OnClose()
    {
        mManager.OnRefreshExp = null;
        mManager.OnRefreshMat = null;
        var camp = UI.GetPanel<Panel_Camp>();
        camp.Init(1);
        camp.SetVisible(true, false, false);
    }

    private void OnGoldRefresh(int before, int after)
    {
        // Unity's overloaded equality reports a destroyed component as null, so a late callback
        // returns here; an inactive panel is skipped as well.
        if (this == null) return;
        if (gameObject == null || !gameObject.activeSelf) return;

        // Stores the new gold amount before the selected entry is redrawn.
        PLAYER.Currrencise[CurrenciesType.GOLD] = after;
        UpdateInfo(mCurInfo);
    }

    private void OnMatRefresh()
    {
        UpdateInfo(mCurInfo);
    }

    /// <summary>
    /// Takes the gain from the stored experience, derives the level for the new total from the
    /// "familyPractice" table, and stores the new total. A higher level than the stored one gives
    /// the level-up message; otherwise a gain message.
    /// </summary>
    public void OnRefreshExp(int exp, int multiple)
    {
        var delta = exp - mCurInfo.Exp;
        int curExpInRange;
        int curExpRange;
        int final;
        var level = Calc.GetLevelByExp("familyPractice", exp, out curExpInRange, out curExpRange, out final);
        mCurInfo.Exp = exp;
        if (mCurInfo.Level < level)
        {
            SOUND.PlaySound("Sound/system/sys_levelup");
            UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyPracticeUP"), mCurInfo.Name, level));
        }
        else
        {
            SOUND.PlaySound("Sound/system/reward_get");
            // With a multiplier, a gain up to 10 shows FamilyPracticeMul with the multiplier and
            // the gain; above 10 shows FamilyPractice10Mul with 10 and the excess, e.g. a gain of
            // 25 shows 10 and 15.
            if (multiple > 0)
            {
                if (delta <= 10)
                {
                    UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyPracticeMul"), multiple, delta));
                }
                else
                {
                    UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyPractice10Mul"), 10, delta - 10));
                }
            }
            else
            {
                UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyPracticeOK"), delta));
            }
        }
        UpdateInfo(mCurInfo);
        // Index is one-based, so its list item sits one position lower.
        mList[mCurInfo.Index - 1].Init(mCurInfo);
    }

    private void OnIClick(GameObject obj)
    {
        var info = UI.GetPanel<Panel_Instruction>();
        var txt1 = TEXT.LABEL("FamilyPracticeTitle");
        var txt2 = TEXT.LABEL("FamilyPracticeDetail");
        info.SetVisible(true, false, false);
        info.Init(txt1, txt2);
    }

    private void OnCloseClick(GameObject obj)
    {
        SetVisible(false, false, false);
    }

    private void OnTenClick(GameObject go)
    {
        // When material exists, the ten-practice needs ten of it. Otherwise gold must cover ten
        // practices and family contribution must be at least 50; lacking gold offers the coin
        // purchase panel.
        if (mCurInfo.OneMatEnough)
        {
            if (mCurInfo.TenMatEnough)
                mManager.SendPractice(mCurInfo.Index, true, false);
            else
                UI.FloatingBox(TEXT.MESSAGE("FamilyMatTenNotEnough"));
        }
        else
        {
            if (mCurInfo.TenGoldEnough)
            {
                if (PLAYER.Currrencise[CurrenciesType.FamilyContribution] < 50)
                {
                    UI.FloatingBox(TEXT.MESSAGE("FamilyContributionNotEnough"));
                    return;
                }
                mManager.SendPractice(mCurInfo.Index, false, false);
            }
            else
            {
                SOUND.PlaySound(SOUND_PATH.BtnClick6);
                UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
            }
        }
    }

    /// <summary>
    /// Yes opens the coin purchase panel at local z -400 with x and y at zero.
    /// </summary>
    private void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);

            var buy = UI.GetPanel<Panel_BuyCoin>();
            buy.Init();
            buy.SetVisible(true, false, false);
            buy.transform.localPosition = Vector3.forward * -400f;
        }
    }

    /// <summary>
    /// Same checks as the ten-practice for one practice, with a contribution floor of 5; the last
    /// SendPractice argument is true here and false for ten.
    /// </summary>
    private void OnOneClick(GameObject go)
    {
        if (mCurInfo.OneMatEnough)
            mManager.SendPractice(mCurInfo.Index, true, true);
        else
        {
            if (mCurInfo.OneGoldEnough)
            {
                if (PLAYER.Currrencise[CurrenciesType.FamilyContribution] < 5)
                {
                    UI.FloatingBox(TEXT.MESSAGE("FamilyContributionNotEnough"));
                    return;
                }
                mManager.SendPractice(mCurInfo.Index, false, true);
            }
            else
            {
                SOUND.PlaySound(SOUND_PATH.BtnClick6);
                UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
            }
        }
    }

    /// <summary>
    /// Marks only the item whose Index matches as selected, redraws the right side for that entry,
    /// and re-initializes every item from the manager's list.
    /// </summary>
    public void SetSelect(PracticeInfo info)
    {
        mCurInfo = info;
        for (int i = 0; i < mList.Count; ++i)
        {
            if (mList[i].Info.Index == mCurInfo.Index)
            {
                UpdateInfo(mCurInfo);
                mList[i].SetSelect(true);
            }
            else
                mList[i].SetSelect(false);
            mList[i].Init(mManager.PracticeList[i + 1]);
        }
    }

    public void UpdateInfo(PracticeInfo info)
    {
        // Refreshes the entry's data before any field is read. The entry then falls into one
        // state: locked, final maximum, maximum for the current family level, or normal.
        info.GetInfo();
        mSprites["Icon"].spriteName = "prop" + info.Index;
        mLabels["Name"].text = info.Name;
        mLabels["PropTip"].text = string.Format(TEXT.LABEL("FamilyPracticeTip") + info.Index);
        mLabels["Level"].text = "/" + info.MaxLevel;
        mLabels["Lv"].text = "Lv." + info.Level;
        mLabels["PropTip"].text = TEXT.LABEL("FamilyPracticeTip" + info.Index);
        mLabels["PropAddTip"].text = string.Format(TEXT.LABEL("FamilyPracticeAddProp" + info.Index), info.NextAddPropLevel, info.NextAddProp);

        // Resets the parts the final-maximum branch changes, so a previously drawn entry does not
        // leave them hidden or shown.
        mPropChange.SetActive(true);
        mLabels["Final"].enabled = false;

        if (info.IsLock)
        {
            mNormal.SetActive(false);
            mMax.SetActive(false);
            mLock.SetActive(true);
            mLabels["LevelLockTip"].text = string.Format(TEXT.LABEL("FamilyPracticeUnlockTip"), info.UnlockLevel);
            mLabels["PropBase"].text = info.BaseProp + "%";
            mLabels["PropAfter"].text = info.NextProp + "%";
        }
        else if (info.IsFinalLastLevel)
        {
            mNormal.SetActive(false);
            mLock.SetActive(false);
            mMax.SetActive(true);
            mPropChange.SetActive(false);
            mLabels["Final"].enabled = true;
            mLabels["Final"].text = info.BaseProp.ToString();
            mLabels["FamilyLockTip"].text = String.Empty;
            mLabels["PropAddTip"].text = String.Empty;
        }
        else if (info.IsLastLevel)
        {
            mNormal.SetActive(false);
            mLock.SetActive(false);
            mMax.SetActive(true);
            // At the maximum for the current family level, the tip names the family level needed
            // to go further.
            mLabels["FamilyLockTip"].text = string.Format(TEXT.MESSAGE("FamilyPracticeFamilyTip"), info.NextFamilyLevel);
        }
        else
        {
            mNormal.SetActive(true);
            mLock.SetActive(false);
            mMax.SetActive(false);

            mLabels["PropBase"].text = info.BaseProp + "%";
            mLabels["PropAfter"].text = info.NextProp + "%";
            mLabels["Exp"].text = info.CurExpInRange + "/" + info.CurExpRange;

            // E.g. 40 of a 200-point range puts the bar at 0.2.
            mSlider.value = (float)info.CurExpInRange / info.CurExpRange;
            // When material exists, both buttons show book costs of 1 and 10, each tinted red when
            // too few are held.
            if (info.OneMatEnough)
            {
                mSprites["Mat10"].spriteName = "mat_book";
                mSprites["Mat1"].spriteName = "mat_book";
                if (info.TenMatEnough)
                {
                    mLabels["Mat10"].color = Color.white;
                }
                else
                {
                    mLabels["Mat10"].color = COLOR.PaleRedColor;
                }

                if (info.OneMatEnough)
                {
                    mLabels["Mat1"].color = Color.white;
                }
                else
                {
                    mLabels["Mat1"].color = COLOR.PaleRedColor;
                }

                mLabels["MatNeed"].text = TEXT.LABEL("FamilyPracticeMat1");
                mLabels["CurMatNum"].text = info.CurMatNum.ToString();
                mSprites["NeedMat"].spriteName = "mat_book";
                mLabels["Mat1"].text = "1";
                mLabels["Mat10"].text = "10";
            }
            else
            {
                mSprites["Mat10"].spriteName = "coin";
                mSprites["Mat1"].spriteName = "coin";
                if (info.TenGoldEnough)
                {
                    mLabels["Mat10"].color = Color.white;
                }
                else
                {
                    mLabels["Mat10"].color = COLOR.PaleRedColor;
                }

                if (info.OneGoldEnough)
                {
                    mLabels["Mat1"].color = Color.white;
                }
                else
                {
                    mLabels["Mat1"].color = COLOR.PaleRedColor;
                }

                mLabels["MatNeed"].text = TEXT.LABEL("FamilyPracticeMat2");
                mLabels["CurMatNum"].text = info.CurContributionNum.ToString();
                mSprites["NeedMat"].spriteName = "contribution";
                // Gold costs of 10000 or more are shown in units of ten thousand: 25000 shows 2.5
                // and 25 for ten. Smaller costs stay raw: 5000 shows 5000 and 50000. The
                // FamilyPracticeMat suffix follows in both cases.
                float goldCost = info.GoldCost * 0.0001f;
                if (goldCost < 1)
                {
                    goldCost = info.GoldCost;
                }
                mLabels["Mat1"].text = goldCost + TEXT.LABEL("FamilyPracticeMat");
                mLabels["Mat10"].text = goldCost * 10f + TEXT.LABEL("FamilyPracticeMat");
            }
        }
    }
}
