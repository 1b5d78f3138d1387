/*
 * Death screen with two ways to revive. OnOpen sets the recall label from the revive type and the
 * boss dungeon flag, and shows the diamond cost. It may also start a countdown coroutine. When the
 * countdown ends, DoTimer invokes UpdateReviveBtn by name, which swaps the revive button's child 0
 * for child 1. OnButton_Revive reads child 1's active state to give a revive with no diamond
 * check, and otherwise compares the cost with the player's diamonds. Recall goes through
 * FamilyDungeonManager while inside a family dungeon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;
using static NET;
using Util;
using Message.Server.Game.Protocol.CZ;
using Share;
using System.Collections;

public class Panel_Dead : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Dead>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        EnableFade(1f, 0f);
        UIEventListener.Get(mSprites["Recall"].gameObject).onClick = OnButton_Recall;
        UIEventListener.Get(mSprites["Revive"].gameObject).onClick = OnButton_Revive;
        openTime = Time.time;
    }

    protected override void OnOpen()
    {
        if (PLAYER.ReviveType == ReviveType.NORMAL)
        {
            mLabels["Recall"].text = TEXT.LABEL("HomeRevive");
            mLabels["Text1"].enabled = false;
        }
        else if (PLAYER.ReviveType == ReviveType.ENTRANCE)
        {
            mLabels["Recall"].text = TEXT.LABEL("EntranceRevive");
            mLabels["Text1"].enabled = false;
        }

        // This check follows the revive-type branch, so in a boss dungeon its label and Text1
        // setting override the earlier ones.
        if (PLAYER.IsBossDungeon)
        {
            mLabels["Recall"].text = TEXT.LABEL("CancelFight");
            mLabels["Text1"].enabled = true;
        }

        mLabels["Diamond"].text = TEXT.LABEL("ReviveImmed") + "        " + PLAYER.ReviveCost.ToString();
        mLabels["Immed"].text = TEXT.LABEL("ReviveImmed1");

        isTimePass = false;
        int seconds = PLAYER.ReviveSeconds;
        // 999999 hides the countdown and starts no timer. Zero or negative seconds show the label
        // but start no timer either, so child 1 stays hidden for this open.
        if (seconds == 999999)
        { mLabels["Text2"].gameObject.SetActive(false); }
        else
        {
            mLabels["Text2"].gameObject.SetActive(true);

            if (seconds > 0)
                StartCoroutine(DoTimer(seconds, mLabels["Text2"], "UpdateReviveBtn"));
        }

        // Starting the coroutine first is harmless: with seconds > 0 DoTimer yields before it can
        // call UpdateReviveBtn.
        InitReviveBtn();
    }

    public void OnButton_Recall(GameObject go)
    {
        FamilyDungeonManager cray = FamilyDungeonManager.Inst;
        // In a family dungeon, recall is a plain revive when the result panel is open. Otherwise
        // LeaveFromRevive is flagged and leaving the dungeon is requested. Every path shows the
        // wait indicator and hides this panel.
        if (cray.IsInFamilyDungeon())
        {
            if (UI.IsPanelVisible<Panel_FamilyDungeonRes>())
            {
                UI.Wait(true);
                NET.GAME_REQ.Revive(PLAYER.ReviveType);
                this.SetVisible(false, false, false);
            }
            else
            {
                UI.Wait(true);
                FamilyDungeonManager.Inst.LeaveFromRevive = true;
                FamilyDungeonManager.Inst.RequestLeaveDungeon();
                this.SetVisible(false, false, false);
            }
        }
        else
        {
            UI.Wait(true);
            NET.GAME_REQ.Revive(PLAYER.ReviveType);
            this.SetVisible(false, false, false);
        }
    }
       

    public void OnButton_Revive(GameObject go)
    {
        // The limit is checked before both the free and the paid route.
        if(PLAYER.ExceededLimit)
        {
            // 复活次数超过上限,弹出提示
            UI.FloatingBox(TEXT.MESSAGE("ReviveTimeExceeded"));
            return;
        }
        // Child 1 is active only after UpdateReviveBtn ran at the end of the countdown, so RAISE
        // is sent with no diamond check.
        if (mSprites["Revive"].transform.GetChild(1).gameObject.activeSelf)
        {
            UI.Wait(true);
            NET.GAME_REQ.Revive(ReviveType.RAISE);
            this.SetVisible(false, false, false);
        }
        else if (PLAYER.ReviveCost <= PLAYER.Currrencise[CurrenciesType.Diamond, null])
        {
            UI.Wait(true);
            NET.GAME_REQ.Revive(ReviveType.RAISE);
            this.SetVisible(false, false, false);
        }
        else
        {
            UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), UI.PayBoxCallBack);
        }
    }

    private IEnumerator DoTimer(int seconds, UILabel label, string finishCall)
    {
        // The count is split into hours, minutes and seconds so each stays in range for DateTime.
        float lastTime = Time.time;
        // For example, 3725 seconds gives hour 1, minute 2, second 5.
        int hour = seconds / 3600;
        int minute = seconds % 3600 / 60;
        int second = seconds % 60;

        // The date parts only make a valid DateTime for formatting. The minutes-seconds format
        // drops the hour, so 1:02:05 shows as "02 : 05".
        DateTime dt = new DateTime(System.DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        string str = string.Format("{0:mm : ss}", dt);
        label.text = PLAYER.PROPADD_Color + str + "[-]" + TEXT.LABEL("ReviveFree");
        label.enabled = true;

        while (hour > 0 || minute > 0 || second > 0)
        {
            // Polled once per frame end; a tick happens when a full second of Time.time has passed
            // since the last tick.
            if (Time.time - lastTime >= 1)
            {
                second--;

                // Borrowing: 1:00 becomes 0:59 when seconds fall below zero.
                if (second < 0)
                {
                    second = 59;
                    minute--;
                }

                if (minute < 0)
                {
                    minute = 59;
                    hour--;
                }

                if (hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;

                dt = new DateTime(System.DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                str = string.Format("{0:mm:ss}", dt);
                label.text = PLAYER.PROPADD_Color + str + "[-]" + TEXT.LABEL("ReviveFree");
            }

            yield return new WaitForEndOfFrame();
        }

        isTimePass = true;
        label.enabled = false;
        // Invoke calls a method by name on this component after 0 seconds, so finishCall must name
        // a method here, such as "UpdateReviveBtn".
        Invoke(finishCall, 0);
    }
    void InitReviveBtn()
    {
        mSprites["Revive"].transform.GetChild(0).gameObject.SetActive(true);
        mSprites["Revive"].transform.GetChild(1).gameObject.SetActive(false);
    }

    void UpdateReviveBtn()
    {
        mSprites["Revive"].transform.GetChild(0).gameObject.SetActive(false);
        mSprites["Revive"].transform.GetChild(1).gameObject.SetActive(true);
    }

    private float openTime;
    private bool isTimePass;
}
