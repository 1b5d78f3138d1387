/*
 * Result screen after an honor battle. Init needs OnAwake to have cached the labels, sprites and
 * manager. It picks the victory or defeat title and sound by comparing the winner with the
 * player's camp, then fills kill counts, each camp's top three and both camps' total scores.
 * OnOpen stops auto hunting, restores the time scale after a short delay and starts a 30-second
 * countdown that closes the screen by itself.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_HonorBattleRes : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    UITexture titleTexture;

    HonorBattleManager mManager;

    public Panel_HonorBattleRes() { }

    public void Init()
    {
        // Camps are mapped to 1 and 2 for comparison with mManager.Winner. Any other camp stays 0
        // and counts as a defeat unless Winner is also 0.
        int camp = 0;
        if (PLAYER.CurrentActorInfo.Camp == Util.CampType.camp1)
        {
            camp = 1;
        }
        else if (PLAYER.CurrentActorInfo.Camp == Util.CampType.camp2)
        {
            camp = 2;
        }

        string title = string.Empty;
        int campGet = mManager.Winner;
        if (campGet == camp)
        {
            SOUND.PlaySound("Sound/system/jjc_huanhu");
            title = "jjc_word_vicotry";
        }
        else
        {
            SOUND.PlaySound("Sound/system/jjc_xusheng");
            title = "jjc_word_failed";
        }
        titleTexture.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/" + title, typeof(Texture)) as Texture;

        mLabels["Kill1"].text = TEXT.LABEL(5200);
        mLabels["Kill1Value"].text = mManager.FreedomKill.ToString();
        mLabels["Kill2"].text = TEXT.LABEL(5200);
        mLabels["Kill2Value"].text = mManager.RoyalKill.ToString();

        mLabels["Desc"].text = TEXT.LABEL(5203);

        // Fills three slots per side. Slots beyond the ranking's count are hidden and blanked, so
        // with one Freedom entry, slots 2 and 3 are empty.
        for (int i = 0; i < 3; i++)
        {
            if (i > mManager.RankFreedom.Count - 1)
            {
                mSprites["Rank1" + (i + 1)].alpha = 0;
                mLabels["Name1" + (i + 1)].text = string.Empty;
                mLabels["KillCnt1" + (i + 1)].text = string.Empty;
            }
            else
            {
                mSprites["Rank1" + (i + 1)].alpha = 1;
                mLabels["Name1" + (i + 1)].text = mManager.RankFreedom[i].Name;
                mLabels["KillCnt1" + (i + 1)].text = string.Format(TEXT.LABEL("HonorScore"), mManager.RankFreedom[i].Score);
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (i > mManager.RankRoyal.Count - 1)
            {
                mSprites["Rank2" + (i + 1)].alpha = 0;
                mLabels["Name2" + (i + 1)].text = string.Empty;
                mLabels["KillCnt2" + (i + 1)].text = string.Empty;
            }
            else
            {
                mSprites["Rank2" + (i + 1)].alpha = 1;
                mLabels["Name2" + (i + 1)].text = mManager.RankRoyal[i].Name;
                mLabels["KillCnt2" + (i + 1)].text = string.Format(TEXT.LABEL("HonorScore"), mManager.RankRoyal[i].Score);
            }
        }

        mLabels["MyKill"].text = string.Format(TEXT.LABEL(5204), mManager.OwnKill);

        mLabels["zylmCnt"].text = string.Format(TEXT.LABEL("FreedomTotolScore"), mManager.FreedomScore);
        mLabels["hjwdCnt"].text = string.Format(TEXT.LABEL("RoyalTotolScore"), mManager.RoyalScore);
    }


    /// <summary>
    /// Calls Panel_CampBattle.Init(4) and shows that panel, hides this screen and the honor battle
    /// marker, then calls CampBattleManager.BeginEnd.
    /// </summary>
    private void OnBackBtnClick(GameObject go)
    {
        UnityEngine.Debug.Log("OnBackBtnClick");
        Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();
        panel.Init(4);
        panel.SetVisible(true);

        SetVisible(false);
        Panel_PlayerInfoSimple infoPanel = UI.GetPanel<Panel_PlayerInfoSimple>();

        infoPanel.HonorBattle.gameObject.SetActive(false);//玩法中心移除灵力战标志
        Singleton<CampBattleManager>.inst.BeginEnd();
    }

    IEnumerator DoTimer(int seconds, UILabel label, string finishCall)
    {
        float lastTime = Time.time;

        int hour = 0;
        // The seconds are split into minutes and seconds, so 30 gives 0 and 30. The "ss" format
        // shows only the seconds part, and the label reads (30), (29) and so on.
        int minute = seconds / 60;
        int second = seconds % 60;
        DateTime td = DateTime.Now;
        DateTime dt = new DateTime(td.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        string msg = string.Format("{0:ss}", dt);

        label.text = "(" + msg + ")";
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
                msg = string.Format("{0:ss}", dt);
                label.text = "(" + msg + ")";
            }

            yield return new WaitForEndOfFrame();
        }

        // Invoke calls the method with this name on this component once the count hits zero;
        // OnOpen passes "Close".
        Invoke(finishCall, 0);

    }

    protected override void OnOpen()
    {
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto();
        }
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_complete2", 0.15f));
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_huanhu", 0.3f));

        StartCoroutine(DoTimer(30, mLabels["Timer"], "Close"));

       StartCoroutine(Open_delaytime(0.41f));

    }
    IEnumerator Open_delaytime(float delaytime) 
    {
        yield return new WaitForSeconds(delaytime);
        // After 0.41 seconds the time scale goes back to 1, and the physics step becomes 0.03
        // seconds scaled by it.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.03f * Time.timeScale;

        SOUND.PlaySound("Sound/system/sys_status_wiz_up");
    }
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_HonorBattleRes>(this);
        EnableFade(0.3f, 0.15f);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        titleTexture = transform.FindChild("Texture").GetComponent<UITexture>();
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnBackBtnClick;

        mManager = Singleton<HonorBattleManager>.inst;
    }

    /// <summary>
    /// Target of the countdown's Invoke. It passes null because OnBackBtnClick does not read its
    /// argument.
    /// </summary>
    private void Close()
    {
        OnBackBtnClick(null);
    }
}
