/*
 * Shows the offline-reward choice: a free reward and a diamond reward, both computed from the
 * player's level, Piece and VIP level, plus the total and remaining offline time. Piece, TotalMin
 * and CurMin are public and are read when the panel opens. OnOpen fills the reward icons, both
 * time labels and the diamond cost. The buttons send Request_GetOfflineExp, with true for the free
 * reward and false for the diamond one, and show the wait indicator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_OfflineExp : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UISlider mSlider;
    private int mNeedDiamond;

    public int Piece;
    public int TotalMin;
    public int CurMin;

    private GameObject mFree;
    private GameObject mDiamond;
    private Vector3 mFreeOrigin = new Vector3(-107, -23, 0);
    private Vector3 mFreeCenter = new Vector3(0, -23, 0);

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_OfflineExp>(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        mSlider = base.transform.Find("Title/Progress").GetComponent<UISlider>();
        UIEventListener.Get(mSprites["FreeBtn"].gameObject).onClick += OnFreeClick;
        UIEventListener.Get(mSprites["DiamondBtn"].gameObject).onClick += OnDiamondClick;
        mFree = base.transform.FindChild("Free").gameObject;
        mDiamond = base.transform.FindChild("Diamond").gameObject;
    }

    protected override void OnOpen()
    {
        UpdateInfo();
        UpdateTime(TotalMin,true);
        UpdateTime(CurMin,false);

        DataProperty.Data d = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
        int diamond = PLAYER.CurrentActorInfo.VIPData.GetInt("OfflineRewardDiamond");
        int total = diamond*(Piece);
        // Stored for OnDiamondClick. If the VIP data gives 10 diamonds per piece and Piece is 3,
        // the cost is 30.
        mNeedDiamond = total;
        mLabels["Diamond"].text = total.ToString();
    }

    void UpdateInfo()
    {
        int role_level = PLAYER.CurrentActorInfo.level;    
        bool isVip = false;
        int vipLevel = VIPManager.Inst.VIPLevel;
        //免费部分
        List<int> free = MasterServerLib.IntegrationManager.Offline(role_level, Piece, isVip, vipLevel);
        int exp = free[0];
        int gold = free[1];
        int fashion = free[2];
        UpdateFree(exp, gold, fashion);
        //钻石部分
        isVip = true;
        List<int> diamond = MasterServerLib.IntegrationManager.Offline(role_level, Piece, isVip, vipLevel);
        exp = diamond[0];
        gold = diamond[1];
        fashion = diamond[2];
        int camp = diamond[3];
        // A diamond tier with 0 exp hides the diamond option and moves the free option to the
        // center; otherwise both are shown side by side.
        if (exp == 0)
        {
            mDiamond.SetActive(false);
            mFree.transform.localPosition = mFreeCenter;
        }
        else
        {
            mDiamond.SetActive(true);
            mFree.transform.localPosition = mFreeOrigin;
            UpdateDiamond(exp, gold, fashion,camp);
        }
    }

    void OnFreeClick(GameObject go)
    {
        //免费的经验数
        NET.GAME_REQ.Request_GetOfflineExp(true);
        UI.Wait(true);
    }

    void OnDiamondClick(GameObject go)
    {
        int gemEnough = mNeedDiamond;
        bool result = UI.CheckDiamondEnough(gemEnough);
        // When UI.CheckDiamondEnough returns true the method returns here and no request is sent.
        if (result) return;
        NET.GAME_REQ.Request_GetOfflineExp(false);
        UI.Wait(true);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false, false);
    }

    void UpdateFree(int exp,int gold,int fashion)
    {
        UpdateItemNum(mSprites["FreeExp"].transform, exp);
        UpdateItemNum(mSprites["FreeGold"].transform, gold);
        UpdateItemNum(mSprites["FreeFashion"].transform, fashion);
    }

    void UpdateDiamond(int exp, int gold, int fashion,int camp)
    {
        UpdateItemNum(mSprites["DExp"].transform, exp);
        UpdateItemNum(mSprites["DGold"].transform, gold);
        UpdateItemNum(mSprites["DFashion"].transform, fashion);
        UpdateItemNum(mSprites["DCamp"].transform, camp);
    }

    /// <summary>
    /// Splits minutes into hours and minutes, so 135 gives 2 hours and 15 minutes. The hour part is
    /// left empty when under one hour, and the minute part is always shown, even at 0.
    /// </summary>
    void UpdateTime(int totalMin,bool total)
    {
        int hour = totalMin / 60;
        int min = totalMin % 60;
        string hourstr = string.Empty;
        string minstr = string.Empty;
        if (hour >= 1)
        {
            hourstr = hour + TEXT.LABEL("HOURS");
        }

        minstr = min + TEXT.LABEL("MINUTES");
        string strTime = string.Empty;
        if (total)
        {
            strTime = string.Format(TEXT.MESSAGE("Offline1"),hourstr, minstr);
            // The progress bar fills over 360 minutes: 180 gives 0.5, and any value outside 0 to
            // 360 is clamped to an empty or full bar.
            float value = ((float)totalMin / 360f);
            if (value > 1)
            {
                value = 1;
            }
            else if (value < 0)
            {
                value = 0;
            }
            mSlider.value = value;
            mLabels["Total"].text = strTime;
        }
        else
        {
            strTime = string.Format(TEXT.MESSAGE("Offline2"), hourstr, minstr);
            mLabels["Rest"].text = strTime;
        }
    }

    void UpdateItemNum(Transform parent,int num)
    {
        UILabel lbl_num = parent.FindChild("Label_Num").GetComponent<UILabel>();
        // Counts of 0 or 1 show no number, so a count only appears from "x2" upward.
        if (num <= 1)
        {
            lbl_num.text = string.Empty;
        }
        else
        {
            lbl_num.text = "x" + num;
        }
    }
}
