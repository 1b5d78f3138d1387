/*
 * Tracks a timed family party for today's weekday. When the widget is enabled and the weekday has
 * an entry in familyPartyDic, one coroutine pays out party experience every updateEXPPeriod
 * seconds until the party ends. If time remains, a second coroutine counts that time down on a
 * label once per second. The running total is kept in curExp and copied to PLAYER.FamilyPartyExp
 * and the experience label after each payout. Awake caches the labels that both coroutines write
 * to, and OnDisable zeroes the total and stops both coroutines, so each enable starts a fresh
 * count.
 */
using MasterServerLib;
using System;
using System.Collections;
using UnityEngine;


public class Widget_PartyTimer : MonoBehaviour
{
    UILabel timerLabel;
    UILabel expLabel;
    int curExp;

    void Awake()
    {
        timerLabel = transform.Find("Label_RestTime").GetComponent<UILabel>();
        UILabel label1 = transform.Find("Label_RTName").GetComponent<UILabel>();
        label1.text = TEXT.LABEL("LimitSurvive");

        expLabel = transform.Find("Label_EXP").GetComponent<UILabel>();
        UILabel label2 = transform.Find("Label_EXPName").GetComponent<UILabel>();
        label2.text = TEXT.LABEL("EXPIncome");
    }

    void OnEnable()
    {
        DateTime nowTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        if (Singleton<GameManager>.inst.familyPartyDic.ContainsKey((int)nowTime.DayOfWeek))
        {
            StartCoroutine(RefreshFamilyPartyEXP());
            // The party ends partySeconds after today's start time; if that is already past, only
            // the experience loop starts, ending at once, and the label keeps its old text.
            DateTime endTime = Singleton<GameManager>.inst.familyPartyDic[(int)nowTime.DayOfWeek].AddSeconds(Singleton<GameManager>.inst.partySeconds);
            TimeSpan ts = endTime - nowTime;
            if (ts.TotalSeconds > 0)
            {
                StartCoroutine(DoTimer(ts, timerLabel));
            }
        }
    }

    void OnDisable()
    {
        // Clearing the total here means a later enable counts party experience from nothing rather
        // than adding to the earlier sum.
        curExp = 0;
        StopAllCoroutines();
    }

    IEnumerator RefreshFamilyPartyEXP()
    {
        // 1. 举行聚会时, 判断第一次结算时间;
        DateTime curTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        // Builds the end from today's date plus the stored entry's time of day, so only the clock
        // part of the stored value matters here, while OnEnable adds to the stored value itself.
        DateTime endTime = curTime.Date.Add(Singleton<GameManager>.inst.familyPartyDic[(int)curTime.DayOfWeek].TimeOfDay).AddSeconds(Singleton<GameManager>.inst.partySeconds);
        if (curTime >= endTime)
        {
            yield break;
        }
        // Gives the seconds until the next multiple of the period within the current minute: with
        // a period of 10 at second 23, this is 10 - 3 = 7. When the second is already a multiple,
        // the result equals the full period and the partial first payout below is skipped.
        float seconds = Singleton<GameManager>.inst.updateEXPPeriod - curTime.Second % Singleton<GameManager>.inst.updateEXPPeriod;
        float lastTime = Time.time;
        if (seconds < Singleton<GameManager>.inst.updateEXPPeriod)
        {
            // The wait runs on Time.time and is checked once per frame, so it follows game time
            // rather than the synced clock.
            while (Time.time - lastTime <= seconds)
            {
                yield return new WaitForEndOfFrame();
            }
            // The first payout uses the same full-period amount as the regular ones, even though
            // the wait before it was shorter.
            curExp += IntegrationManager.SCP_FAMILY_BAR_EXP(PLAYER.CurrentActorInfo.level, Singleton<GameManager>.inst.updateEXPPeriod, Singleton<GameManager>.inst.partySeconds);
            PLAYER.FamilyPartyExp = curExp;
            expLabel.text = curExp.ToString();
        }
        // 2. 时间判断完成后, 不管是否刚开始, 每隔期望时间, 进行经验结算, 一直循环直到聚会结束;
        lastTime = Time.time;
        // Checks the flag and the party end time; the loop also ends when OnDisable stops the coroutine.
        while (gameObject.activeSelf && Singleton<RefreshTimer>.inst.GetSyncTime() < endTime)
        {
            // The test is strictly greater than the period, so each payout lands on the first
            // frame after a whole period has passed.
            if (Time.time - lastTime > Singleton<GameManager>.inst.updateEXPPeriod)
            {
                int exp = IntegrationManager.SCP_FAMILY_BAR_EXP(PLAYER.CurrentActorInfo.level, Singleton<GameManager>.inst.updateEXPPeriod, Singleton<GameManager>.inst.partySeconds);
                curExp += exp;
                PLAYER.FamilyPartyExp = curExp;
                expLabel.text = curExp.ToString();
                lastTime = Time.time;
                UI.FloatingBox(string.Format(TEXT.MESSAGE("ResourceExp"), exp), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator DoTimer(TimeSpan ts, UILabel label)
    {
        float lastTime = Time.time;
        // Only the hour, minute and second parts of the span are used; any whole days in ts are
        // dropped.
        int hour = ts.Hours;
        int minute = ts.Minutes;
        int second = ts.Seconds;
        DateTime nowTime = DateTime.Now;
        DateTime dtClock = new DateTime(nowTime.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        // The format shows minutes and seconds only, so the hour count drives the loop but is not
        // displayed.
        string timeStr = string.Format("{0: mm : ss}", dtClock);
        label.text = PLAYER.PROPADD_Color + timeStr + "[-]";
        while (hour > 0 || minute > 0 || second > 0)
        {
            if ((Time.time - lastTime) >= 1)
            {
                // Each pass takes off exactly one second however long the frame gap was, borrowing
                // down through the fields: 1:00:00 becomes 0:59:59.
                second -= 1;
                if (second < 0)
                {
                    second = 59;
                    minute -= 1;
                }
                if (minute < 0)
                {
                    minute = 59;
                    hour -= 1;
                }
                if (hour < 0)
                {
                    hour = 0;
                }
                lastTime = Time.time;
                DateTime dtNowTime = DateTime.Now;
                dtClock = new DateTime(dtNowTime.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                timeStr = string.Format("{0: mm : ss}", dtClock);
                label.text = PLAYER.PROPADD_Color + timeStr + "[-]";
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
