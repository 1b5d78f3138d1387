/*
 * Shows the pool state held in the static GoddessPool class and runs two name-started countdowns
 * over it. OnInvalidate copies the texts and adds or removes a button glow according to
 * GoddessPool.state. When NeedStartTimer is set, it greys the button and counts down GetTime;
 * otherwise it counts down the pool's leave time. DoTimer re-enables the button at zero, while
 * DoTimerLeave only swaps its label for a prompt. The button click is handed to GoddessPool.Get.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_GoddessPool : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Transform grid;
    GameObject btnEff = null;


    protected override void OnAwake()
    {
        UI.AddPanel<Panel_GoddessPool>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid");
        UIEventListener.Get(mSprites["Exit"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnClickBtn;
        GameObject eff = UI.AddEffect(mSprites["Btn"].transform, "Eff_UI_XuYuanChi");
        eff.transform.localScale = new Vector3(62.66f, 66.05f, 1);
        // The localized title stores line breaks as a backslash followed by n. They are turned
        // into real newlines here.
        mLabels["title"].text = TEXT.LABEL("GoddessPoll").Replace(@"\n","\n");
    }
    protected override void OnOpen()
    {
        // Content is refreshed on every open, so state that changed while the panel was hidden
        // shows up.
        OnInvalidate();
        UI.GetPanel<Panel_Resources>().SetVisible(true);
        transform.localPosition = new Vector3(0, -23, 0);
    }

    public void PlayGeteff()
    {
        GameObject eff = OBJ.CreateObject("Effect/New_Effect/effect/xitong/eff_ui/eff_ui_tianshiguang/eff_ui_tianshiguang", transform, true);
        // The effect is destroyed after 1.2 seconds, so repeated calls do not pile up instances.
        GameObject.Destroy(eff, 1.2f);
    }

    protected override void OnInvalidate()
    {
        mLabels["Text"].text = GoddessPool.Text1;
        mLabels["Timer"].text = GoddessPool.Text2;
        mLabels["Btn"].text = GoddessPool.BtnText;
        // The timer label stays hidden unless the get-timer branch below turns it on.
        mLabels["Timer"].gameObject.SetActive(false);
        if (GoddessPool.state != 0)
        {
            // The glow is created only once. After Destroy, Unity's overloaded null check treats
            // the field as null, so the glow can be created again later.
            if (btnEff == null)
            {
                btnEff = OBJ.CreateObject("Effect/New_Effect/effect/xitong/eff_ui/eff_ui_tourukuang/eff_ui_tourukuang", mSprites["Btn"].transform, true);
            }
        }
        else 
        {
            if(btnEff != null)
            {
                GameObject.Destroy(btnEff);
            }
        }
        if (GoddessPool.NeedStartTimer)
        {
            mLabels["LeaveTile"].text = TEXT.MESSAGE("GoddessGetTile");
            mLabels["Timer"].gameObject.SetActive(true);
            // Both countdowns are started by name so that StopCoroutine(string) can cancel them.
            // In this branch the leave countdown is fed the same GetTime span as DoTimer.
            StartCoroutine("DoTimer", GoddessPool.GetTime);
            StopCoroutine("DoTimerLeave");
            StartCoroutine("DoTimerLeave", GoddessPool.GetTime);
            // The button stays disabled until DoTimer reaches zero and calls EnableBtn.
            DisableBtn();
        }
        else
        {
            mLabels["LeaveTile"].text = TEXT.MESSAGE("GoddessLeaveTile");
            StopCoroutine("DoTimerLeave");
            StartCoroutine("DoTimerLeave", GoddessPool.PoolLevaeTime);
        }
    }
    IEnumerator DoTimer(TimeSpan ts)
    {
        float lastTime = Time.time;

        // Only the Hours, Minutes and Seconds parts are used. The span is placed on today's date
        // just to format it as HH:mm:ss, so 1 h 5 min 9 s shows as 01:05:09.
        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 00;

        DateTime td = DateTime.Now;
        DateTime dt= new DateTime(td.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        string msg = string.Format("{0:HH:mm:ss}",dt);
        mLabels["Timer"].text = string.Format(TEXT.MESSAGE("GoddessFinish2"),msg);
        // The countdown ticks at most once per second of Time.time while yielding every frame.
        // Borrows cascade from seconds to minutes to hours.
        while (hour > 0 || minute > 0 || second > 0)
        {
            if (Time.time - lastTime >= 1)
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
                if (hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;
                 td = DateTime.Now;
                  dt = new DateTime(td.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                msg = string.Format("{0:HH:mm:ss}",dt);
                mLabels["Timer"].text = string.Format(TEXT.MESSAGE("GoddessFinish2"), msg);
            }

            yield return new WaitForEndOfFrame();
        }
        
        yield return new WaitForEndOfFrame();

        mLabels["Timer"].text = string.Empty;
        EnableBtn();
    }

    /// <summary>
    /// Same countdown as DoTimer, but written into the LeaveTime label. At zero it shows a fixed
    /// prompt and does not unlock anything.
    /// </summary>
    IEnumerator DoTimerLeave(TimeSpan ts)
    {
        float lastTime = Time.time;

        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 00;

        DateTime td = DateTime.Now;
        DateTime dt = new DateTime(td.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        string msg = string.Format("{0:HH:mm:ss}", dt);
        mLabels["LeaveTime"].text = msg;
        while (hour > 0 || minute > 0 || second > 0)
        {
            if (Time.time - lastTime >= 1)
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
                if (hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;
                td = DateTime.Now;
                dt = new DateTime(td.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                msg = string.Format("{0:HH:mm:ss}", dt);
                mLabels["LeaveTime"].text = msg;
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();

        mLabels["LeaveTime"].text = "点击下方按钮领取";
    }


    /// <summary>
    /// Restores the red look and swaps the body text to Text3. Re-enabling the collider is what
    /// lets clicks reach OnClickBtn again.
    /// </summary>
    void EnableBtn()
    {
        mLabels["Text"].text = GoddessPool.Text3;
        mSprites["Btn"].spriteName = "btn_new_red";
        mLabels["Btn"].effectColor = COLOR.EffColor_Red;
        mSprites["Btn"].collider.enabled = true;
    }

    /// <summary>
    /// Turning off the collider is what blocks clicks; the gray sprite and outline colour only
    /// signal it.
    /// </summary>
    void DisableBtn()
    {
        mSprites["Btn"].spriteName = "btn_new_gray";
        mLabels["Btn"].effectColor = COLOR.EffColor_Gray;
        mSprites["Btn"].collider.enabled = false;
    }

    public void OnClickClose(GameObject go)
    {
        UI.GetPanel<Panel_Resources>().SetVisible(false);
        SetVisible(false);
    }

    public void OnClickBtn(GameObject go)
    {
        GoddessPool.Get();
    }
}
