/*
 * Shows the camp battle result. Init fills in the winner title, the area counts, the kill totals,
 * each side's top three and the gold reward from a server result message. OnOpen stops auto
 * hunting, plays delayed sounds, restores normal time scale after 0.41 seconds and starts a
 * 30-second countdown. When the countdown ends or Close is clicked, OnBackBtnClick hands over to
 * Panel_CampBattle in state 4 and calls BeginEnd on CampBattleManager.
 */
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class Panel_CampBattleRes : IPanel
{
    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private UITexture titleTexture;

    /// <summary>
    /// Counts down from the given seconds, updating the label at most once per second of Time.time,
    /// then calls the method named by finishCall. Only the seconds field is printed, so 30 shows
    /// (30) down to (00).
    /// </summary>
    private IEnumerator DoTimer(int seconds, UILabel label, string finishCall)
    {
        float lastTime = Time.time;

        int hour = 0;
        int minute = seconds / 60;
        int second = seconds % 60;

        DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);

        label.text = "(" + string.Format("{0:ss}", dt) + ")";

        // Yields one frame per pass; each tick borrows from minute and hour as a clock would, and
        // the loop stops once all three reach zero.
        while (hour > 0 || minute > 0 || second > 0)
        {
            if ((Time.time - lastTime) >= 1.0f)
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
                dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                label.text = "(" + string.Format("{0:ss}", dt) + ")";
            }

            yield return new WaitForEndOfFrame();
        }

        // Invoke runs the named method on this component; from OnOpen that method is Close.
        Invoke(finishCall, 0);
    }

    public void Init(PKS_ZC_CAMPBATTLE_AREA_RESULT msg)
    {
        // Stays 0 if the player is in neither camp, so the defeat title is shown unless msg.winner
        // is also 0.
        int campType = 0;
        if (PLAYER.CurrentActorInfo.Camp == CampType.Red)
        {
            campType = (int)CampType.Red;
        }
        else if (PLAYER.CurrentActorInfo.Camp == CampType.Blue)
        {
            campType = (int)CampType.Blue;
        }

        string actingName = string.Empty;
        if (msg.winner == campType)
        {
            SOUND.PlaySound("Sound/system/jjc_huanhu");
            actingName = "jjc_word_vicotry";
        }
        else
        {
            SOUND.PlaySound("Sound/system/jjc_xusheng");
            actingName = "jjc_word_failed";
        }

        titleTexture.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/" + actingName, typeof(Texture)) as Texture;
        // Each area owned by a camp sets its Dot sprite to that camp and adds one to the camp's
        // count; an unowned area leaves its sprite unchanged.
        int red = 0;
        int blue = 0;
        if (msg.area1 == (int)CampType.Red)
        {
            mSprites["Dot1"].spriteName = "red";
            red++;
        }
        else if (msg.area1 == (int)CampType.Blue)
        {
            mSprites["Dot1"].spriteName = "blue";
            blue++;
        }

        if (msg.area2 == (int)CampType.Red)
        {
            mSprites["Dot2"].spriteName = "red";
            red++;
        }
        else if (msg.area2 == (int)CampType.Blue)
        {
            blue++;
            mSprites["Dot2"].spriteName = "blue";
        }
        if (msg.area3 == (int)CampType.Red)
        {
            mSprites["Dot3"].spriteName = "red";
            red++;
        }
        else if (msg.area3 == (int)CampType.Blue)
        {
            blue++;
            mSprites["Dot3"].spriteName = "blue";
        }

        mLabels["zylmCnt"].text = "[fa5b4b]" + TEXT.LABEL(5201) + red + "[-]";
        mLabels["hjwdCnt"].text = "[6bc7f7]" + TEXT.LABEL(5202) + blue + "[-]";

        mLabels["Kill1"].text = TEXT.LABEL(5200) + "[fa5b4b]" + msg.freeKill + "[-]";
        mLabels["Kill2"].text = TEXT.LABEL(5200) + "[6bc7f7]" + msg.royalKill + "[-]";

        mLabels["Desc"].text = TEXT.LABEL(5203);


        for (int i = 0; i < 3; ++i)
        {
            // i > Count - 1 means the list has no entry i, so rows past the end of the list are
            // hidden; an empty list hides all three.
            if (i > msg.freeTop.Count - 1)
            {
                mSprites["Rank1" + (i + 1)].alpha = 0.0f;
                mLabels["Name1" + (i + 1)].text = string.Empty;
                mLabels["KillCnt1" + (i + 1)].text = string.Empty;
            }
            else
            {
                mSprites["Rank1" + (i + 1)].alpha = 1.0f;
                mLabels["Name1" + (i + 1)].text = msg.freeTop[i].name;
                mLabels["KillCnt1" + (i + 1)].text = string.Format(TEXT.LABEL("RedTopThreeKill"), msg.freeTop[i].kill.ToString());
            }
        }


        for (int i = 0; i < 3; ++i)
        {
            if (i > msg.royalTop.Count - 1)
            {
                mSprites["Rank2" + (i + 1)].alpha = 0.0f;
                mLabels["Name2" + (i + 1)].text = string.Empty;
                mLabels["KillCnt2" + (i + 1)].text = string.Empty;
            }
            else
            {
                mSprites["Rank2" + (i + 1)].alpha = 1.0f;
                mLabels["Name2" + (i + 1)].text = msg.royalTop[i].name;
                mLabels["KillCnt2" + (i + 1)].text = string.Format(TEXT.LABEL("BlueTopThreeKill"), msg.royalTop[i].kill.ToString());
            }
        }

        mLabels["MyKill"].text = string.Format(TEXT.LABEL(5204), msg.kill);


        Data data = DataListManager.inst.GetData("CampBattleConfig", 1);

        mLabels["GoldReward"].text = data.GetInt("GoldReward").ToString();
    }

    private void OnBackBtnClick(GameObject go)
    {
        Debug.Log("OnBackBtnClick");

        // State 4 shows the winner banner on the battle HUD before this panel is hidden.
        Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();
        panel.Init(4);
        panel.SetVisible(true);
        SetVisible(false);
        Singleton<CampBattleManager>.inst.BeginEnd();
    }

    protected override void OnOpen()
    {
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_complete2", 0.15f));
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_huanhu", 0.3f));
        StartCoroutine(DoTimer(30, mLabels["Timer"], "Close"));
        StartCoroutine(Open_delaytime(0.41f));
    }

    IEnumerator Open_delaytime(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);

        // Resets the time scale to normal and sets fixedDeltaTime to 0.03 seconds at that speed.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.03f * Time.timeScale;

        SOUND.PlaySound("Sound/system/sys_status_wiz_up");

    }


    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CampBattleRes>(this);

        EnableFade(0.3f, 0.15f);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        titleTexture = transform.FindChild("Texture").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnBackBtnClick;        
    }
    /// <summary>
    /// Called by name from DoTimer when the countdown runs out.
    /// </summary>
    void Close()
    {
        OnBackBtnClick(null);
    }
}
