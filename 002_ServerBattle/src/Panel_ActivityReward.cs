/*
 * Shows a popup for one activity quest and lets the player claim its reward or renew a card. Init
 * stores the quest, and OnOpen then sets the icon, title, button look, description and background
 * height by ActiveType (1 to 4), and centres the header row. The button handler sets
 * ActivityManager.curQuest and calls the quest's GetRes with GetResResult as the callback. For
 * card types 3 and 4 it also hides the popup, then either shows a purchase prompt or sends an
 * explicit reward request. When the result arrives, it refreshes a visible dungeon-entry panel,
 * passes the result to Panel_Activity and closes.
 */
using System;
using System.Collections.Generic;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using static NET;
using Share;
using UnityEngine;

public class Panel_ActivityReward : IPanel {

    /// <summary>
    /// Widgets are looked up by child name, so every key used below ("Btn", "lq", "Bg1" and so on)
    /// must exist in the prefab, or the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Set only through Init and read by OnOpen and OnBtnClick, so Init must run before the panel
    /// opens.
    /// </summary>
    IActivityQuest myInfo;

    /// <summary>
    /// Set in the Inspector. OnOpen applies color1 as the button label's effect colour only for a
    /// week card that is not finished.
    /// </summary>
    [SerializeField]
    public Color color1;
    [SerializeField]
    public Color color2;
    [SerializeField]
    public Color color3;
    private bool isPackFull = false;


    /// <summary>
    /// height1 and posY1 are the background height and button Y used when a description is shown
    /// (types 1, 3 and 4). height2 and posY2 are the tighter layout used for type 2, whose
    /// description is empty.
    /// </summary>
    private int height1 = 273;
    private int height2 = 246;
    private float posY1 = -75f;
    private float posY2 = -45f;

    protected override void OnAwake() {
        UI.AddPanel(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        // The Mask click is bound once. The Btn handler bound here is rebound on every open,
        // because a finished card redirects it.
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
    }

    protected override void OnOpen() {
        gameObject.SetActive(true);
        mLabels["Text"].text = TEXT.LABEL("Reward");
        mLabels["Num"].text = this.myInfo.ResCnt;
        // Re-shows the button and restores OnBtnClick, because an earlier open of a finished card
        // may have hidden it or pointed it at OnContinueRecharge.
        mSprites["Btn"].gameObject.SetActive(true);
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;

        if (myInfo.ActiveType == 1) {
            // 体力
            mSprites["Icon"].spriteName = "m004";
            mSprites["Icon"].SetDimensions(50, 50);
            mSprites["Bg"].spriteName = "bg03";
            mLabels["Title"].text = TEXT.LABEL("ActivityDPWC");
            // Starts with the current collection window. When stamina cannot be collected now, the
            // next window is shown instead, with a gray button and the collected text.
            DateTime[] timeAry = myInfo.GetCurTimeAry();

            if (myInfo.CanGetPhysical) {
                mSprites["Btn"].spriteName = "Btn_Green";
                mSprites["lq"].spriteName = "text_lq2";
            }
            else {
                timeAry = myInfo.GetNextTimeAry();
                mSprites["Btn"].spriteName = "Btn_Gray";
                mSprites["lq"].spriteName = "text_ylq";
            }

            string color = "[844200]";
            // The format puts spaces around the colon, so 12:30 renders as "12 : 30".
            string s1 = string.Format("{0:HH : mm}", timeAry[0]);
            string s2 = string.Format("{0:HH : mm}", timeAry[1]);
            // The localized pattern receives the NGUI colour tag, the window start and end times,
            // and the reward count, in that order.
            string des = string.Format(TEXT.LABEL("ActivityPhyDes"), color, s1, s2, myInfo.ResCnt);
            mLabels["Description"].text = des;

            mSprites["Bg"].height = height1;
            Vector3 pos = mSprites["Btn"].transform.localPosition;
            pos.y = posY1;
            mSprites["Btn"].transform.localPosition = pos;
        }
        else if (myInfo.ActiveType == 2) {
            mSprites["Bg"].spriteName = "bg03";
            mSprites["Icon"].spriteName = "wipe";
            mSprites["Icon"].SetDimensions(60, 60);
            mLabels["Title"].text = TEXT.LABEL("ReceiveReward");
            // Re-enables the collider, because it may have been disabled by other code that shares
            // this button.
            mSprites["Btn"].collider.enabled = true;
            mSprites["Btn"].spriteName = "Btn_Green";
            mSprites["lq"].spriteName = "text_lq2";

            mLabels["Description"].text = string.Empty;

            mSprites["Bg"].height = height2;
            Vector3 pos = mSprites["Btn"].transform.localPosition;
            pos.y = posY2;
            mSprites["Btn"].transform.localPosition = pos;
        }
        else if (myInfo.ActiveType == 3) {
            // 钻石月卡
            UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
            mSprites["Btn"].collider.enabled = true;
            mSprites["Bg"].spriteName = "bg03";
            mSprites["Icon"].spriteName = "diamond1";
            mSprites["Icon"].SetDimensions(50, 50);
            mLabels["Title"].text = TEXT.LABEL("Card");

            // A finished card hides the button until the remaining days reach the notify
            // threshold. At that point the button becomes a renew button that opens VIP. For
            // example, with a threshold of 3, RestDay 5 hides the button and RestDay 2 shows it.
            if (myInfo.MyState == ActivityState.Finish) {
                if (myInfo.RestDay > VIPManager.Inst.MonthCardNotifyDays) {
                    mSprites["Btn"].gameObject.SetActive(false);
                }
                else {
                    mSprites["Btn"].gameObject.SetActive(true);
                    mSprites["Btn"].spriteName = "Btn_Green";
                    mSprites["lq"].spriteName = "text_lq2";
                    UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnContinueRecharge;
                }
            }
            else {
                mSprites["Btn"].gameObject.SetActive(true);
                mSprites["Btn"].spriteName = "Btn_Green";
                mSprites["lq"].spriteName = "text_lq2";
            }

            string color = "[844200]";
            // Remaining days at or below the threshold are drawn red, so the player sees that
            // renewal is due.
            if (myInfo.RestDay <= VIPManager.Inst.MonthCardNotifyDays) {
                color = "[ff0000]";
            }

            // "[-]" closes the NGUI colour tag, so only the day count is coloured.
            string des = string.Format(TEXT.LABEL("ActivityCardDes"), color + myInfo.RestDay + "[-]", ActivityManager.CardDays);
            mLabels["Description"].text = des;

            mSprites["Bg"].height = height1;
            Vector3 pos = mSprites["Btn"].transform.localPosition;
            pos.y = posY1;
            mSprites["Btn"].transform.localPosition = pos;
        }
        else if (myInfo.ActiveType == 4) {
            // 周卡
            UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
            mSprites["Btn"].collider.enabled = true;
            mSprites["Bg"].spriteName = "bg03";
            mSprites["Icon"].spriteName = "diamond2";
            mLabels["Title"].text = TEXT.LABEL("WeekCard");

            if (myInfo.MyState == ActivityState.Finish) {
                if (myInfo.WeekRestDay > VIPManager.Inst.WeekCardNotifyDays) {
                    mSprites["Btn"].gameObject.SetActive(false);
                }
                else {
                    mSprites["Btn"].gameObject.SetActive(true);
                    mSprites["Btn"].spriteName = "Btn_Green";
                    mSprites["lq"].spriteName = "text_lq2";
                    UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnContinueRecharge;
                }
            }
            else {
                mSprites["Btn"].gameObject.SetActive(true);
                mSprites["Btn"].spriteName = "Btn_Green";
                mSprites["lq"].spriteName = "text_lq2";
                mLabels["Btn"].effectColor = color1;
            }

            string color = "[844200]";
            if (myInfo.WeekRestDay <= VIPManager.Inst.WeekCardNotifyDays) {
                color = "[FF3838]";
            }

            // The week card length is passed as the literal 7, whereas the month card reads
            // ActivityManager.CardDays.
            string des = string.Format(TEXT.LABEL("WeekCardDes"), color + myInfo.WeekRestDay + "[-]", 7);
            mLabels["Description"].text = des;

            mSprites["Bg"].height = height1;
            Vector3 pos = mSprites["Btn"].transform.localPosition;
            pos.y = posY1;
            mSprites["Btn"].transform.localPosition = pos;
        }

        // 动态排布背景
        int width = 0;
        // GetComponentsInChildren also returns Bg1's own widget, and it skips inactive children.
        UIWidget[] widgets = mSprites["Bg1"].transform.GetComponentsInChildren<UIWidget>();
        foreach (var item in widgets) {
            width += item.width;
        }

        // Subtracting Bg1's own width leaves only the summed widths of its active child widgets.
        // For example, Text 100 + Icon 50 + Num 40 gives 190.
        width -= mSprites["Bg1"].width;

        Vector3 vec = mLabels["Text"].transform.localPosition;
        // Places Text's left edge at -width/2, so the row sits around the centre. For example, -95
        // + 50 gives a Text centre of -45.
        vec.x = -width * 0.5f + mLabels["Text"].width * 0.5f;
        mLabels["Text"].transform.localPosition = vec;

        vec = mSprites["Icon"].transform.localPosition;
        // The icon goes right of Text with a 5-unit gap. For example, -45 + 50 + 25 + 5 gives 35,
        // and Num then lands at 35 + 25 + 20 + 5 = 85.
        vec.x = mLabels["Text"].transform.localPosition.x + mLabels["Text"].width * 0.5f + mSprites["Icon"].width * 0.5f + 5;
        mSprites["Icon"].transform.localPosition = vec;

        vec = mLabels["Num"].transform.localPosition;
        vec.x = mSprites["Icon"].transform.localPosition.x + mSprites["Icon"].width * 0.5f + mLabels["Num"].width * 0.5f + 5;
        mLabels["Num"].transform.localPosition = vec;
    }

    /// <summary>
    /// Bound only for finished cards near expiry. It opens the VIP panel and closes this popup.
    /// </summary>
    private void OnContinueRecharge(GameObject obj) {
        this.OpenVIP();
        SetVisible(false);
    }

    private void OnBtnClick(GameObject go) {
        ActivityManager.curQuest = this.myInfo;
        // GetRes runs for every type. For types 3 and 4, the steps below run as well, right after
        // the call.
        myInfo.GetRes(GetResResult);

        if (myInfo.ActiveType == 3) {
            SetVisible(false);
            // A non-positive day count means the player has no card. The Yes answer opens VIP, and
            // the return skips the reward request.
            if (myInfo.RestDay <= 0) {
                UI.MessageBoxInfo1(TEXT.MESSAGE("BuyMonthCard"), "MESSAGE_YES", "MESSAGE_NO", false, "UI", MessageBoxBuyMonthCard);
                return;
            }

            // Only an Active card sends the explicit DiamondMonth reward request.
            if (myInfo.MyState == ActivityState.Active) {
                GAME_REQ.Request_ActivityGetReward(PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.DiamondMonth);
            }
        }

        if (myInfo.ActiveType == 4) {
            SetVisible(false);
            if (myInfo.WeekRestDay <= 0) {
                // The week card prompt also routes its answer through MessageBoxBuyMonthCard,
                // which opens VIP on Yes.
                UI.MessageBoxInfo1(TEXT.MESSAGE("BuyWeekCard"), "MESSAGE_YES", "MESSAGE_NO", false, "UI", MessageBoxBuyMonthCard);
                return;
            }

            if (myInfo.MyState == ActivityState.Active) {
                GAME_REQ.Request_ActivityGetReward(PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.DiamondWeek);
            }
        }
    }

    /// <summary>
    /// Dialog callback. Answering No does nothing.
    /// </summary>
    private void MessageBoxBuyMonthCard(bool isYes) {
        if (isYes) {
            OpenVIP();
        }
    }

    private void OpenVIP() {
        Panel_VIP panel = UI.GetPanel<Panel_VIP>();
        // The VIP panel is set to its Normal state before it is shown.
        panel.Init(Panel_VIP.State.Normal);
        panel.SetVisible(true);
    }

    private void GetResResult(PKS_ZC_GET_ACTIVITY_REWARD msg) {
        Panel_DungeonEntry dungeonEntryPanel = UI.GetPanelExist<Panel_DungeonEntry>();
        // Both checks are needed so that only a dungeon-entry panel that exists and is visible
        // gets invalidated.
        if (dungeonEntryPanel != null && dungeonEntryPanel.IsVisible()) {
            dungeonEntryPanel.Invalidate();
        }
        DoReward(msg);
    }

    /// <summary>
    /// Passes the quest and the server message to Panel_Activity.GetResResult, then hides this
    /// popup.
    /// </summary>
    private void DoReward(PKS_ZC_GET_ACTIVITY_REWARD msg) {
        Panel_Activity p = UI.GetPanel<Panel_Activity>();
        p.GetResResult(this.myInfo, msg);
        SetVisible(false);
    }

    private void OnCloseClick(GameObject go) {
        SetVisible(false);
    }

    public void Init(IActivityQuest myInfo) {
        this.myInfo = myInfo;
    }

    protected override void OnSetDepth() {
        // Assigns (0, 0, -400), which also resets X and Y to zero, so repeated calls leave the
        // panel in the same place.
        this.transform.localPosition = Vector3.forward * -400;
    }
}
