/*
 * Shows the world-boss corner widget with a countdown. Show(true) resets the widget to its saved
 * layout, starts the countdown and, after two seconds, runs a three-step tween chain (Tween1,
 * Tween2, TweenFinish) that collapses the entry art and slides the widget to toPos. Show(false)
 * jumps straight to that end state. The countdown updates the Timer label once a second and raises
 * OnRefreshTimer. When it reaches zero it calls TimerStop, which schedules Over after the
 * manager's hide time. Over hides the group and clears the manager's boss show time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class Widget_WorldBoss : MonoBehaviour {    

    private Transform group;
    /// <summary>
    /// Authored positions and widths saved in OnInit and restored by Reset. Dictionary.Add throws
    /// on a duplicate key, so OnInit and SaveLocPos each work only once per key.
    /// </summary>
    private Dictionary<string, Vector3> posDic = new Dictionary<string, Vector3>();
    private Dictionary<string, int> dimDic = new Dictionary<string, int>();
    private Dictionary<string, UILabel> labelDic;
    private Dictionary<string, UISprite> spriteDic;
    private Vector3 toPos = new Vector3(434.3f, 104f, 0);
    public static RefreshTimer OnRefreshTimer;
    public bool IsEnable
    {
        get
        {
            // True only after TweenFinish or a non-tween Show, because Reset disables the Boss
            // collider.
            return spriteDic["Boss"].collider.enabled;
        }
    }

    public void OnInit()
    {
        group = this.transform.Find("1");
        labelDic = UI.GetUIElement<UILabel>(this.transform);
        spriteDic = UI.GetUIElement<UISprite>(this.transform);
        posDic.Add("Entry", spriteDic["Entry"].transform.localPosition);
        posDic.Add("Boss", spriteDic["Boss"].transform.localPosition);
        dimDic.Add("Name", spriteDic["Name"].width);
        dimDic.Add("Bg", spriteDic["Bg"].width);

        UIEventListener.Get(spriteDic["Boss"].gameObject).onClick = OpenWorldBossPanel;
        UIEventListener.Get(spriteDic["Entry"].gameObject).onClick = OpenWorldBossPanel;

        // The widget starts hidden until Show is called.
        group.gameObject.SetActive(false);
    }

    public bool IsVisible()
    {
        return group != null && group.gameObject.activeSelf;
    }

    private void OpenWorldBossPanel(GameObject go)
    {
        var panel = UI.GetPanel<Panel_WorldBoss>();
        panel.SetVisible(true);
    }

    private void Update()
    {
    }

    public void Show(bool needTween, bool timeUp, TimeSpan ts)
    {
        if (needTween)
        {
            Reset();
            group.gameObject.SetActive(true);
            StartTimer(ts);
            // The countdown and the two-second intro delay run as separate coroutines at the same
            // time.
            StartCoroutine(DoTimer());
        }
        else
        {
            group.gameObject.SetActive(true);
            transform.localPosition = toPos;
            spriteDic["Boss"].collider.enabled = true;
            spriteDic["Boss"].transform.localPosition = Vector3.zero;
            spriteDic["Entry"].transform.localPosition = Vector3.zero;
            spriteDic["Entry"].alpha = 0f;
            spriteDic["Bg"].width = 0;
            spriteDic["Bg"].alpha = 0f;
            spriteDic["Name"].width = 0;
            labelDic["Timer"].enabled = true;
            spriteDic["Timer"].enabled = true;
            spriteDic["Boss"].spriteName = "boss2";

            if (timeUp)
            {
                labelDic["Timer"].enabled = false;
                spriteDic["Timer"].enabled = false;
                spriteDic["Boss"].spriteName = "boss";
                // When time is already up, the timer is hidden and the widget closes itself after
                // ts.
                StartCoroutine(DoTimer(ts));
            }
            else
            {
                StartCoroutine(DoTimer(ts, labelDic["Timer"], "TimerStop"));
            }
        }
    }

    void TimerStop()
    {
        // Invoke by method name: the widget hides after GameManager's teamBossHideTime following
        // the end of the countdown.
        Invoke("Over", (float)Singleton<GameManager>.inst.teamBossHideTime.TotalSeconds);
    }

    IEnumerator DoTimer(TimeSpan ts)
    {
        double allSec = ts.TotalSeconds;
        yield return new WaitForSeconds((float)allSec);
        Over();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

	public void Hide()
	{
		Over ();
	}

    public void OnInvalidate()
    {
    }

    public void SaveLocPos()
    {
        posDic.Add(gameObject.name, transform.localPosition);
    }

    void Tween1()
    {
        spriteDic["Entry"].collider.enabled = false;
        TweenPosition pos3 = TweenPosition.Begin(spriteDic["Entry"].gameObject, 0.3f, Vector3.zero);
        TweenPosition pos2 = TweenPosition.Begin(spriteDic["Boss"].gameObject, 0.3f, Vector3.zero);
        TweenWidth w1 = TweenWidth.Begin(spriteDic["Bg"], 0.3f, 0);
        TweenWidth w = TweenWidth.Begin(spriteDic["Name"], 0.3f, 0);
        w.eventReceiver = gameObject;
        // TweenWidth calls Tween2 by name on this object when the Name width reaches 0 after 0.3
        // s; Tween2 in turn chains TweenFinish.
        w.callWhenFinished = "Tween2";
    }

    void Tween2()
    {
        spriteDic["Entry"].alpha = 0f;
        spriteDic["Bg"].alpha = 0f;
        TweenPosition pos = TweenPosition.Begin(gameObject, 0.3f, toPos);
        pos.eventReceiver = gameObject;
        pos.callWhenFinished = "TweenFinish";
    }

    void TweenFinish()
    {
        spriteDic["Boss"].collider.enabled = true;
        labelDic["Timer"].enabled = true;
        spriteDic["Boss"].spriteName = "boss2";
        spriteDic["Boss"].SetDimensions(100, 100);
        spriteDic["Timer"].enabled = true;
    }

    void StartTimer(TimeSpan ts)
    {
        StartCoroutine(DoTimer(ts, labelDic["Timer"], "TimerStop"));
    }

    IEnumerator DoTimer()
    {
        float time = UnityEngine.Time.time;

        while (UnityEngine.Time.time - time < 2)
        {
            yield return new WaitForEndOfFrame();
        }

        Tween1();
    }

    IEnumerator DoTimer(TimeSpan ts, UILabel label, string finishCall)
    {
        float lastTime = Time.time;

        // A non-positive span starts at 00:00:00, so the loop is skipped and the finish actions
        // run at once. Only the Hours, Minutes and Seconds components are used, so whole days are
        // dropped.
        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 0;

        DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        // Formatting through a DateTime on today's date renders the time as "HH : mm : ss", for
        // example "00 : 00 : 59".
        label.text = string.Format("{0:HH : mm : ss}", dt);

        while (hour > 0 || minute > 0 || second > 0)
        {
            // Checked every frame, but a second is subtracted only once at least one second of
            // Time.time has passed. For example, 0:01:00 becomes 0:00:59: second drops to -1,
            // wraps to 59, and minute drops from 1 to 0.
            if (Time.time - lastTime >= 1f)
            {
                second--;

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

                if(hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;
                dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                label.text = string.Format("{0:HH : mm : ss}", dt);

                if(OnRefreshTimer != null)
                {
                    OnRefreshTimer(label.text);
                }
            }
            yield return new WaitForEndOfFrame();
        }

        label.enabled = false;
        spriteDic["Timer"].enabled = false;
        spriteDic["Boss"].spriteName = "boss";
        spriteDic["Boss"].SetDimensions(100, 100);
        // finishCall is a method name run through Invoke; for the countdowns started here it is
        // "TimerStop".
        Invoke(finishCall, 0f);
    }

    void Over()
    {
        group.gameObject.SetActive(false);
        labelDic["Timer"].enabled = false;
        spriteDic["Timer"].enabled = false;
        Singleton<GameManager>.inst.showTeamBossTime = default(DateTime);
        // Besides hiding the widget, Over clears showTeamBossTime to its default and tells the
        // simple player-info panel to switch to its welfare position.
        UI.GetPanel<Panel_PlayerInfoSimple>().SetForWelfarePos(true);
    }

    void Reset()
    {
        spriteDic["Name"].alpha = 1f;
        spriteDic["Entry"].alpha = 1f;
        spriteDic["Bg"].alpha = 1f;
        spriteDic["Boss"].transform.localPosition = posDic["Boss"];
        spriteDic["Entry"].transform.localPosition = posDic["Entry"];
        spriteDic["Bg"].width = dimDic["Bg"];
        spriteDic["Name"].width = dimDic["Name"];
        spriteDic["Boss"].collider.enabled = false;
        spriteDic["Entry"].collider.enabled = true;

        // The widget's own position is restored only if SaveLocPos stored one under this object's
        // name.
        if(posDic.ContainsKey(gameObject.name))
        {
            transform.localPosition = posDic[gameObject.name];
        }
    }

    public delegate void RefreshTimer(string text);
}
