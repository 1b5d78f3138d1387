/*
 * Shows the bonus treasure event: three payment tiers, a progress slider and one button whose role
 * depends on the event period. OnOpen fills the fixed texts from BonusTreasure data, refreshes the
 * BonusTreasure timer, then calls OnInvalidate. OnInvalidate picks the texts and rebinds the Btn
 * click handler to pay or claim, then calls InvalidateSlider. OnUpdate repeats the refresh when
 * the synced time reads exactly 00:00:00.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Panel_BonusTreasure : IPanel {
    
    // UI资源
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UISlider mySlider;
    /// <summary>
    /// Slider positions where tier 1 and tier 2 sit; tier 3 sits at 1.0.
    /// </summary>
    private float[] sliderValueAry = new float[] { 0.313f, 0.644f };
    
    // 生命周期函数
    protected override void OnAwake() {

        UI.AddPanel<Panel_BonusTreasure>(this);

        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mySlider = transform.GetComponentInChildren<UISlider>();

        // 设置按钮监听
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }

    protected override void OnOpen() {

        mLabels["Title1"].text = TEXT.LABEL("BonusStep1");
        mLabels["Title2"].text = TEXT.LABEL("BonusStep2");
        mLabels["Title3"].text = TEXT.LABEL("BonusStep3");
        mLabels["Diamond"].text = TEXT.LABEL("BonusDiamond");
        mLabels["PayTime"].text = TEXT.LABEL("PayTimeLimit");
        mLabels["DailyRate"].text = TEXT.LABEL("DailyRate");
        mLabels["BonusCycle"].text = TEXT.LABEL("BonusCycle");
        mLabels["Desc2"].text = TEXT.LABEL("BonusDescription");

        // dataList[0..2] are the three tiers; the shown return is the per-day Diamond times
        // TotalDays, so 10 a day over 30 days shows 300.
        mLabels["Money1"].text = string.Format(TEXT.LABEL("PayMoney1"), BonusTreasure.dataList[0].GetInt("Money"));
        mLabels["Diamond1"].text = string.Format(TEXT.LABEL("ReturnDiamond"), BonusTreasure.dataList[0].GetInt("Diamond") * BonusTreasure.TotalDays);
        
        mLabels["Money2"].text = string.Format(TEXT.LABEL("PayMoney1"), BonusTreasure.dataList[1].GetInt("Money"));
        mLabels["Diamond2"].text = string.Format(TEXT.LABEL("ReturnDiamond"), BonusTreasure.dataList[1].GetInt("Diamond") * BonusTreasure.TotalDays);

        mLabels["Money3"].text = string.Format(TEXT.LABEL("PayMoney1"), BonusTreasure.dataList[2].GetInt("Money"));
        mLabels["Diamond3"].text = string.Format(TEXT.LABEL("ReturnDiamond"), BonusTreasure.dataList[2].GetInt("Diamond") * BonusTreasure.TotalDays);
        
        mLabels["Time1"].text = string.Format(TEXT.LABEL("TimeRange"), BonusTreasure.StartTime1.ToString("yyyy-MM-dd"), BonusTreasure.EndTime1.ToString("yyyy-MM-dd"));
        mLabels["Time2"].text = string.Format(TEXT.LABEL("TimeRange"), BonusTreasure.StartTime2.ToString("yyyy-MM-dd"), BonusTreasure.EndTime2.ToString("yyyy-MM-dd"));

        // The refresh runs before OnInvalidate reads BonusTreasure.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.BonusTreasure);
        OnInvalidate();
    }

    protected override void OnUpdate() {
        DateTime syncTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        // Matches any frame inside that one second, so the refresh can run on several frames in a
        // row.
        if (syncTime.Hour == 0 && syncTime.Minute == 0 && syncTime.Second == 0) {
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.BonusTreasure);
            OnInvalidate();
        }
    }

    protected override void OnInvalidate() {

        // The recharge period is checked first; if neither period holds, the texts stay as they
        // were and only the slider updates.
        if (BonusTreasure.IsRechargePeriod) {
            
            mLabels["Text1"].text = string.Format(TEXT.LABEL("BonusDesc1"), BonusTreasure.RechargeRestTime, BonusTreasure.currentTreasure, BonusTreasure.Step);
            mLabels["Text2"].text = TEXT.LABEL("BonusDesc4");
            
            mLabels["Btn"].text = TEXT.LABEL("BonusPay");
            mLabels["AlreadyGet"].text = string.Empty;

            // The single Btn is rebound with =, so only the handler for the current period
            // responds.
            UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnClickPay;

        } else if (BonusTreasure.IsDividendPeriod) {

            // Below tier 1's Money the player qualifies for nothing, so the button is hidden.
            if (BonusTreasure.currentTreasure < BonusTreasure.dataList[0].GetInt("Money")) {
                mSprites["Btn"].gameObject.SetActive(false);
                mLabels["Text1"].text = string.Format(TEXT.LABEL("BonusDesc3"), BonusTreasure.currentTreasure);
                mLabels["Text2"].text = TEXT.LABEL("BonusDesc6");
            } else {
                mSprites["Btn"].gameObject.SetActive(true);
                mLabels["Text1"].text = string.Format(TEXT.LABEL("BonusDesc2"), BonusTreasure.currentTreasure, BonusTreasure.Step, BonusTreasure.EndTime2.ToString("yyyy-MM-dd HH:mm:ss"), BonusTreasure.DailyDiamond);
                mLabels["Text2"].text = TEXT.LABEL("BonusDesc5");
            }
            
            // Once the claimed count reaches CanGetCount, the button is hidden whatever the
            // amount.
            if (BonusTreasure.currentTreasureReceive >= BonusTreasure.CanGetCount) {
                mSprites["Btn"].gameObject.SetActive(false);
                mLabels["AlreadyGet"].text = TEXT.LABEL("BonusAlreadyGet");
            } else {
                // Re-shows the button only for a qualifying amount, so the hide done for amounts
                // below tier 1 still holds.
                if (BonusTreasure.currentTreasure >= BonusTreasure.dataList[0].GetInt("Money")) {
                    mSprites["Btn"].gameObject.SetActive(true);
                }
                mLabels["AlreadyGet"].text = string.Empty;
            }

            mLabels["Btn"].text = TEXT.LABEL("BonusGet");
            UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnGetClick;
        }

        InvalidateSlider();
    }

    /// <summary>
    /// Maps currentTreasure onto the slider piecewise. Example with tiers 100, 500 and 1000 and a
    /// treasure of 300: 0.313 + (200 / 400) × (0.644 - 0.313) = 0.4785.
    /// </summary>
    private void InvalidateSlider() {

        float value = 0f;
        int realValue = 0;

        if (BonusTreasure.currentTreasure >= BonusTreasure.dataList[2].GetInt("Money")) {
            value = 1f;
        } else if (BonusTreasure.currentTreasure >= BonusTreasure.dataList[1].GetInt("Money")) {
            value = sliderValueAry[1];
            realValue = BonusTreasure.currentTreasure - BonusTreasure.dataList[1].GetInt("Money");
            // Between tier 2 and tier 3 the value fills from 0.644 up to 1.0.
            float curValue = (float)realValue / (float)(BonusTreasure.dataList[2].GetInt("Money") - BonusTreasure.dataList[1].GetInt("Money"));
            curValue = curValue * (1 - sliderValueAry[1]);
            value += curValue;
        } else if (BonusTreasure.currentTreasure >= BonusTreasure.dataList[0].GetInt("Money")) {
            value = sliderValueAry[0];
            realValue = BonusTreasure.currentTreasure - BonusTreasure.dataList[0].GetInt("Money");
            float curValue = (float)realValue / (float)(BonusTreasure.dataList[1].GetInt("Money") - BonusTreasure.dataList[0].GetInt("Money"));
            curValue = curValue * (sliderValueAry[1] - sliderValueAry[0]);
            value += curValue;
        } else {
            // Below tier 1 the fraction is scaled onto 0 to 0.313, so 50 of 100 gives 0.1565.
            float curValue = (float)BonusTreasure.currentTreasure / (float)BonusTreasure.dataList[0].GetInt("Money");
            value = curValue * sliderValueAry[0];
        }

        mySlider.value = value;
    }

    // -------------- OnClick

    private void OnClickClose(GameObject go) {
        SetVisible(false);
    }

    private void OnClickPay(GameObject go) {
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true);
    }

    private void OnGetClick(GameObject go) {
        // Only sends the claim request; this method changes no local state.
        NET.GAME_REQ.Request_GetBonusReward();
    }
}
