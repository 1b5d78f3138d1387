/*
 * Drives the in-battle HUD for two timed events: a camp battle read from CampBattleManager and an
 * honor battle read from HonorBattleManager. OnAwake caches the label and sprite dictionaries and
 * both manager singletons. Init(state) picks which widgets are visible by setting their alpha, and
 * for the two in-battle states it calls Begin, which runs OnInvalidate. OnUpdate rewrites the
 * countdown texts from the synced clock, while OnInvalidate, UpdateBattleInfo and UpdateArea
 * refresh the kill counts and the area markers. In each refresh the honor block runs after the
 * camp block, so when both are active, honor values overwrite shared labels such as Timer and
 * Kill1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Util;
using Message.Server.Game.Protocol.ZC;

public class Panel_CampBattle : IPanel
{
    /// <summary>
    /// Init state values for the honor battle; the camp battle states use the literals 1 to 4 in
    /// Init.
    /// </summary>
    public const int HonorCanIn = 5;
    public const int HonorInBattle = 6;

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private Transform top = null;

    /// <summary>
    /// Camp that won last, copied from CampBattleManager.LastWinner on every Init and read by state
    /// 4 to pick its colour and sprites.
    /// </summary>
    public int winner = 0;

    private CampBattleManager mManager = null;

    private HonorBattleManager mHonorManager = null;

    /// <summary>
    /// Shows the full in-battle HUD plus the end countdown and background, and hides the pre-battle
    /// timer and win banner; used by Init state 3 and when one camp holds all three areas.
    /// </summary>
    public void SetAllDone()
    {
        mSprites["Timer"].alpha = 1.0f;
        mSprites["Kill"].alpha = 1.0f;
        mSprites["Kuang"].alpha = 1.0f;

        mSprites["EndTimer"].alpha = 1.0f;
        mSprites["Bg"].alpha = 1.0f;

        mSprites["BeginTimer"].alpha = 0.0f;
        mLabels["Win"].alpha = 0.0f;
    }

    /// <summary>
    /// Same as SetAllDone, except that EndTimer is hidden and Bg is left as it was.
    /// </summary>
    public void StopAllDone()
    {
        mSprites["Timer"].alpha = 1.0f;
        mSprites["Kill"].alpha = 1.0f;
        mSprites["Kuang"].alpha = 1.0f;

        mSprites["EndTimer"].alpha = 0.0f;

        mSprites["BeginTimer"].alpha = 0.0f;
        mLabels["Win"].alpha = 0.0f;
       
    }

    /// <summary>
    /// Packs a second count into today's date so it can be printed with the mm:ss format; for
    /// example 125 gives minute 2 and second 5, and prints 02:05. Hour is fixed at zero, so only
    /// the minute and second parts carry meaning.
    /// </summary>
    private DateTime GetShowTime(int sec)
    {
        int hour = 0;
        int minute = sec / 60;
        int second = sec % 60;

        DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);

        return dt;
    }

    protected override void OnUpdate()
    {
        // All countdowns use the server-synced time rather than the local clock.
        DateTime now = RefreshTimer.inst.GetSyncTime();

        CampBattleManager.State state = mManager.CalcCurState(now);

        if (state == CampBattleManager.State.NotifyHall || state == CampBattleManager.State.NotifyNormal)
        {
            TimeSpan span = mManager.CurRefreshTime - now;

            // A deadline that has already passed is clamped to a zero span (now - now), so the
            // display stops at 00:00 instead of going negative.
            if (span.TotalSeconds <= 0)
            {
                span = now - now;               
            }

            DateTime showTime = GetShowTime((int)span.TotalSeconds);

            mLabels["BeginTimer"].text = string.Format(TEXT.LABEL("CampBattleOpenTime"), string.Format("{0:mm:ss}", showTime));
        }
        else if (state == CampBattleManager.State.Start)
        {            
            TimeSpan span1 = mManager.CurEndTime - now;

            if (span1.TotalSeconds <= 0)
            {
                span1 = now - now;
            }

            DateTime showTime1 = GetShowTime((int)span1.TotalSeconds);

            mLabels["Timer"].text = string.Format("{0:mm:ss}", showTime1);

            // MaxValue means no stop time is set; Init resets it to MaxValue for every state
            // except 3.
            if (mManager.StopTime != DateTime.MaxValue)
            {
                string final = string.Empty;
                // AllDone holds the camp that took every area; any value other than Red or Blue
                // leaves the camp name empty in the end-timer text.
                if (Singleton<CampBattleManager>.inst.AllDone == (int)CampType.Red)
                {
                    final = TEXT.LABEL("ZYLM");
                }
                else if (Singleton<CampBattleManager>.inst.AllDone == (int)CampType.Blue)
                {
                    final = TEXT.LABEL("HJWD");
                }
                TimeSpan span = mManager.StopTime - now;

                if (span.TotalSeconds <= 0)
                {
                    span = now - now;                    
                }

                DateTime showTime = GetShowTime((int)span.TotalSeconds);

                mLabels["EndTimer"].text = string.Format(TEXT.LABEL("CampBattleOverTime"), final, string.Format("{0:mm:ss}", showTime));
            }

        }

        // Runs after the camp branch, so in the CanIn state the honor opening countdown overwrites
        // any camp text already in BeginTimer.
        if (mHonorManager.CurState == HonorBattleManager.State.CanIn)
        {
            TimeSpan span = mHonorManager.StartTime - now;

            if (span.TotalSeconds <= 0)
            {
                span = now - now;                
            }

            DateTime showTime = GetShowTime((int)span.TotalSeconds);
            mLabels["BeginTimer"].text = string.Format(TEXT.LABEL("HonorBattleOpenTime"), string.Format("{0:mm:ss}", showTime));
        }

        // During the honor battle, Timer and the kill labels are rewritten on each update from the
        // honor manager, which overrides the camp values written above.
        if (mHonorManager.CurState == HonorBattleManager.State.Start)
        {
            mSprites["Kill"].transform.FindChild("CampBattle").gameObject.SetActive(false);

            mLabels["HonorKill"].text = string.Format(TEXT.LABEL("HonorKill"), mHonorManager.OwnKill, mHonorManager.OwnDead);
            mLabels["HonorOwnScore"].text = string.Format(TEXT.LABEL("OwnScore"), mHonorManager.OwnScore);


            TimeSpan span1 = mHonorManager.StopTime - now;

            if (span1.TotalSeconds <= 0)
            {
                span1 = now - now;
            }

            DateTime showTime1 = GetShowTime((int)span1.TotalSeconds);

            mLabels["Timer"].text = string.Format("{0:mm:ss}", showTime1);

            mLabels["Kill2"].text = TEXT.LABEL(5207);
            mLabels["Kill1"].text = TEXT.LABEL(5207);
            mLabels["Kill1Value"].text = mHonorManager.FreedomKill.ToString();
            mLabels["kill2Value"].text = mHonorManager.RoyalKill.ToString();
        }
    }

    /// <summary>
    /// Sets visibility for a battle phase: 1 is the pre-battle countdown, 2 the running camp
    /// battle, 3 all areas taken, 4 the winner banner, and HonorCanIn and HonorInBattle are the
    /// honor phases. Any other value applies only the common reset at the top.
    /// </summary>
    public void Init(int state)
    {
        winner = Singleton<CampBattleManager>.inst.LastWinner;
        mSprites["Timer"].alpha = 0.0f;
        mSprites["Kill"].alpha = 0.0f;
        mSprites["Kuang"].alpha = 0.0f;

        mSprites["EndTimer"].alpha = 0.0f;

        mSprites["Dot1"].alpha = 1.0f;
        mSprites["Dot2"].alpha = 1.0f;
        mSprites["Dot3"].alpha = 1.0f;

        // State 3 keeps the existing StopTime so the end countdown in OnUpdate keeps running;
        // every other state clears it to MaxValue.
        if (state != 3)
            mManager.StopTime = DateTime.MaxValue;
        if (state == 1)
        {
            mSprites["BeginTimer"].alpha = 1.0f;


            mSprites["Bg"].alpha = 0.0f;
            mLabels["Win"].alpha = 0.0f;
        }
		else if (state == 2)
		{
            mSprites["Timer"].alpha = 1.0f;
            mSprites["Kill"].alpha = 1.0f;
            mSprites["Kuang"].alpha = 1.0f;
            Begin();
		}
		else if (state == 3)
		{
            SetAllDone();
		}
		else if (state == 4)
		{
            mLabels["Win"].alpha = 1.0f;
			mSprites["Bg"].alpha = 0.0f;
            mSprites["EndTimer"].alpha = 0.0f;
            mSprites["BeginTimer"].alpha = 0.0f;
            // A Red winner gets the red colour and the zylm sprites; any other winner value falls
            // to the blue set.
            mLabels["Win1"].color = winner == (int)CampType.Red ? new Color(1.0f, 59.0f / 255.0f, 59.0f / 255.0f) : new Color(77.0f / 255.0f, 190.0f / 255.0f, 248.0f / 255.0f);           
            mSprites["Win"].spriteName = winner == (int)CampType.Red ? "zylm" : "hjwd";
            mSprites["qi"].spriteName = winner == (int)CampType.Red ? "qi_zylm" : "qi_hjwd";
		}
        else if(state == Panel_CampBattle.HonorInBattle)
        {
            // The honor battle does not use the three area markers, so they are hidden.
            mSprites["Dot1"].alpha = 0.0f;
            mSprites["Dot2"].alpha = 0.0f;
            mSprites["Dot3"].alpha = 0.0f;
            
            UI.GetPanel<Panel_PlayerInfoSimple>().HonorBattle.gameObject.SetActive(true);

            mSprites["Timer"].alpha = 1.0f;
            mSprites["Kill"].alpha = 1.0f;
            mSprites["Kuang"].alpha = 1.0f;            
            Begin();
        }
        else if (state == Panel_CampBattle.HonorCanIn)
        {
            mSprites["BeginTimer"].alpha = 1.0f;
			mSprites["Bg"].alpha = 0.0f;
			mLabels["Win"].alpha = 0.0f;
		}
    }

    /// <summary>
    /// Writes kill totals and area markers from CampBattleManager, reading Area keys 1 to 3. If all
    /// three hold the same camp, Red or Blue, the end HUD is shown.
    /// </summary>
    public void UpdateBattleInfo()
    {

        CampBattleManager manager = Singleton<CampBattleManager>.inst;

        mLabels["Kill1"].text = TEXT.LABEL(5207);
        mLabels["Kill1Value"].text = manager.FreedomKill.ToString();
        mLabels["Kill2"].text = TEXT.LABEL(5207);
        mLabels["kill2Value"].text = manager.RoyalKill.ToString();

        UpdateAreaColor(1, manager.Area[1]);
        UpdateAreaColor(2, manager.Area[2]);
        UpdateAreaColor(3, manager.Area[3]);

        if (manager.Area[1] == (int)CampType.Red && manager.Area[2] == (int)CampType.Red && manager.Area[3] == (int)CampType.Red)
        {
            SetAllDone();
        }
        else if (manager.Area[1] == (int)CampType.Blue && manager.Area[2] == (int)CampType.Blue && manager.Area[3] == (int)CampType.Blue)
        {
            SetAllDone();
        }
    }

    public void Refresh()
    {
        OnInvalidate();
    }

    /// <summary>
    /// Shows the battle background and hides the pre- and post-battle widgets, then fills the HUD
    /// at once through OnInvalidate.
    /// </summary>
    private void Begin()
    {
        mSprites["Bg"].alpha = 1.0f;
        mSprites["EndTimer"].alpha = 0.0f;


        mSprites["BeginTimer"].alpha = 0.0f;
        mLabels["Win"].alpha = 0.0f;
        OnInvalidate();
    }

    private void HideEndTimer()
    {
        mSprites["EndTimer"].alpha = 0.0f;
    }

    protected override void OnInvalidate()
    {
        CampBattleManager manager = Singleton<CampBattleManager>.inst;
        DateTime now = RefreshTimer.inst.GetSyncTime();

        CampBattleManager.State state = manager.CalcCurState(now);
        // Switches the Kill sprite's children between the CampBattle and Honor groups; the honor
        // block below runs second, so it wins if both battles report Start.
        if (state == CampBattleManager.State.Start)
        {
            mSprites["Kill"].transform.FindChild("Honor").gameObject.SetActive(false);
            mSprites["Kill"].transform.FindChild("CampBattle").gameObject.SetActive(true);

            mLabels["Kill"].text = manager.OwnKill.ToString();

            mLabels["Kill2"].text = TEXT.LABEL(5207);
            mLabels["Kill1"].text = TEXT.LABEL(5207);
            mLabels["Kill1Value"].text = manager.FreedomKill.ToString();
            mLabels["kill2Value"].text = manager.RoyalKill.ToString();

            UpdateArea();
        }

        HonorBattleManager honorManager = Singleton<HonorBattleManager>.inst;
        if (honorManager.CurState == HonorBattleManager.State.Start)
        {
            mLabels["Kill2"].text = TEXT.LABEL(5207);
            mLabels["Kill1"].text = TEXT.LABEL(5207);
            mLabels["Kill1Value"].text = honorManager.FreedomKill.ToString();
            mLabels["kill2Value"].text = honorManager.RoyalKill.ToString();

            mSprites["Kill"].transform.FindChild("Honor").gameObject.SetActive(true);
            mSprites["Kill"].transform.FindChild("CampBattle").gameObject.SetActive(false);


            mLabels["HonorKill"].text = string.Format(TEXT.LABEL("HonorKill"), honorManager.OwnKill, honorManager.OwnDead);
            mLabels["HonorOwnScore"].text = string.Format(TEXT.LABEL("OwnScore"), honorManager.OwnScore);

        }
    }

    /// <summary>
    /// Recolours one marker for each Area key; each key must match an existing sprite named Dot
    /// plus the key, such as Dot1.
    /// </summary>
    public void UpdateArea()
    {
        Dictionary<int, int> area = Singleton<CampBattleManager>.inst.Area;

        int index;
        foreach (var idx in area.Keys)
        {
            index = idx;
            UpdateAreaColor(index, area[index]);
        }
    }

    /// <summary>
    /// An owner other than NONE, Red or Blue leaves the marker's sprite unchanged.
    /// </summary>
    private void UpdateAreaColor(int index, int owner)
    {
        if (owner == (int)CampType.NONE)
        {
            mSprites["Dot" + index].spriteName = "star_null";
        }
        else if (owner == (int)CampType.Red)
        {
            mSprites["Dot" + index].spriteName = "star_red";
        }
        else if (owner == (int)CampType.Blue)
        {
            mSprites["Dot" + index].spriteName = "star_blue";
        }
    }

    protected override void OnAwake()
    {
        // Caches the widget dictionaries that every other method indexes by fixed keys, so each
        // key used must be present under this transform.
        UI.AddPanel<Panel_CampBattle>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        top = transform.Find("Top");
        mManager = Singleton<CampBattleManager>.inst;
        mHonorManager = Singleton<HonorBattleManager>.inst;
    }
}
