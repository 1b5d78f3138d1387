/*
 * Each entry in the "become stronger" list points the player to one activity and shows whether
 * that activity can be entered. When Init is called, InitCB looks at the entry's Name and picks
 * two delegates: a lock check and a goto action. The lock check runs on Refresh and on every
 * OnEnable. It sets the Tip label and shows or hides the Btn sprite, using player level rules,
 * currency counts or server time. Clicking Btn runs the goto action, which opens the target panel,
 * and then hides Panel_Stronger. Most goto actions register show as the target panel's close
 * callback, so Panel_Stronger comes back when that panel closes.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;
using Util;

public class ListItem_StrongerGoTo : MonoBehaviour
{
    /// <summary>
    /// Labels under this transform, looked up by name. The keys used here are "Dec" and "Tip".
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    /// <summary>
    /// Sprites under this transform, looked up by name. Only "Btn" is used: it receives the click
    /// and is hidden whenever the entry cannot be used.
    /// </summary>
    private Dictionary<string, UISprite> mSprites;
    public StrongerGoTo Info;
    /// <summary>
    /// Chosen in InitCB from Info.Name. It stays null for any name the switch does not list, and
    /// then Refresh and OnEnable do nothing.
    /// </summary>
    private CheckUnlock OnCheckUnlock;
    /// <summary>
    /// Chosen together with OnCheckUnlock. If it is null, a click only hides Panel_Stronger.
    /// </summary>
    private Goto OnGoto;

    /// <summary>
    /// Awake runs before any outside Init call, so the widget dictionaries already exist when Init
    /// writes to them.
    /// </summary>
    private void Awake()
    {
        InitWidget();
    }

    private void InitWidget()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        // Only the Btn sprite is clickable. Hiding it in a lock check therefore also blocks the
        // goto action.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnItemClick;
    }

    /// <summary>
    /// This does not run the lock check. The caller must call Refresh, or the object must become
    /// enabled again, before Tip and Btn show the real state.
    /// </summary>
    public void Init(StrongerGoTo info)
    {
        Info = info;
        mLabels["Dec"].text = info.Dec;
        // The Tip is cleared so that text left from an earlier Info is not shown before the next
        // lock check.
        mLabels["Tip"].text = string.Empty;
        InitCB();
    }

    public void Refresh()
    {
        if (OnCheckUnlock != null) OnCheckUnlock();
    }

    /// <summary>
    /// Info.Name is the key. The Gold variants reuse the handlers of their Exp or base entry, so
    /// "PVPGold" follows exactly the same rule and target as "PVPExp".
    /// </summary>
    private void InitCB()
    {
        switch (Info.Name)
        {
            case "DiamondWorship":
                OnCheckUnlock = DiamondWorshipLock;
                OnGoto = WorShipGoto;
                break;
            case "ExpDungeon":
                OnCheckUnlock = ExpDungeonLock;
                OnGoto = ExpDungeonGoto;
                break;
            case "CampBuild":
                OnCheckUnlock = CampBuildLock;
                OnGoto = CampBuildGoto;
                break;
            case "GoldDungeon":
                OnCheckUnlock = GoldDungeonLock;
                OnGoto = GoldDungeonGoto;
                break;
            case "GoldExchange":
                OnCheckUnlock = GoldExchangeLock;
                OnGoto = GoldExchangeGoto;
                break;
            case "RewardTask":
                OnCheckUnlock = RewardTaskLock;
                OnGoto = RewardTaskGoto;
                break;
            case "TeamDungeon":
                OnCheckUnlock = TeamDungeonLock;
                OnGoto = TeamDungeonGoto;
                break;
            case "MonsterDungeon":
                OnCheckUnlock = MonsterDungeonLock;
                OnGoto = MonsterDungeonGoto;
                break;
            case "CampVote":
                OnCheckUnlock = CampVoteLock;
                OnGoto = CampVoteGoto;
                break;
            case "CampPay":
                OnCheckUnlock = CampPayLock;
                OnGoto = CampPayGoto;
                break;
            case "MonsterDungeonGold":
                OnCheckUnlock = MonsterDungeonLock;
                OnGoto = MonsterDungeonGoto;
                break;
            case "PVPExp":
                OnCheckUnlock = PVPExpLock;
                OnGoto = PVPExpGoto;
                break;
            case "PVPGold":
                OnCheckUnlock = PVPExpLock;
                OnGoto = PVPExpGoto;
                break;
            case "PVEExp":
                OnCheckUnlock = PVEExpLock;
                OnGoto = PVEExpGoto;
                break;
            case "PVEGold":
                OnCheckUnlock = PVEExpLock;
                OnGoto = PVEExpGoto;
                break;
        }
    }
    

    /// <summary>
    /// The goto action runs first, so the destination panel is open before Panel_Stronger is
    /// hidden.
    /// </summary>
    private void OnItemClick(GameObject obj)
    {
        if (OnGoto != null) OnGoto();
        UI.GetPanel<Panel_Stronger>().SetVisible(false);
    }

    /// <summary>
    /// This also fires when the object is first created, before Init. At that point OnCheckUnlock
    /// is still null and nothing happens.
    /// </summary>
    private void OnEnable()
    {
        if (OnCheckUnlock != null) OnCheckUnlock();
    }

    /// <summary>
    /// The return value is true when the level condition is not yet met. In that case the Tip shows
    /// the required level followed by the "LevelOpen" text, for example "30" plus that label.
    /// </summary>
    private bool DiamondWorshipLock()
    {
        if (Verification.Verify((int)Util.Conditions.CampDiamondWorship, PLAYER.CurrentActor))
        {
            // The CampCount refresh timer is brought up to date before the worship count is read,
            // so that the count is compared against the current period.
            RefreshTimer.inst.RefreshRestTime(RefreshTimer.RefreshType.CampCount);
            // Reaching or passing CampManager.CampDiamondWorshipCount counts as done for the day.
            // For example, with a limit of 3 and a count of 3, the entry shows "DailyFinish" and
            // hides Btn.
            if (PLAYER.Currrencise[CurrenciesType.CampDiamondWorship] >= CampManager.CampDiamondWorshipCount)
            {
                mLabels["Tip"].text = TEXT.LABEL("DailyFinish");
                mSprites["Btn"].gameObject.SetActive(false);
            }
            else
            {
                mLabels["Tip"].text = string.Empty;
                mSprites["Btn"].gameObject.SetActive(true);
            }
            return false;
        }
        mLabels["Tip"].text = Verification.GetLimitLevel((int)Util.Conditions.CampDiamondWorship) + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// This check only tests the level condition. Once it is met, there is no daily limit.
    /// </summary>
    private bool ExpDungeonLock()
    {
        if (Verification.Verify((int)Util.Conditions.TeamBenefitExp, PLAYER.CurrentActor))
        {
            mLabels["Tip"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(true);
            return false;
        }
        mLabels["Tip"].text = Verification.GetLimitLevel((int)Util.Conditions.TeamBenefitExp) + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// There are two gates. The player level is checked against OpenLevel from Activity row 3. Then
    /// the server sync time is checked against AcquisitionOpenTime from CampConfig row 1.
    /// </summary>
    private bool CampBuildLock()
    {
        Data dataActivity = DataListManager.inst.GetData("Activity", 3);
        var campBuildOpenLevel = dataActivity.GetInt("OpenLevel");
        if (PLAYER.CurrentActorInfo.level >= campBuildOpenLevel)
        {
            var data = DataListManager.inst.GetData("CampConfig", 1);
            var campbuildOpenTime = data.GetString("AcquisitionOpenTime");
            // DateTime.Parse throws if the configured string cannot be parsed. A string that holds
            // only a time is parsed with today's date.
            DateTime campbuildTime = DateTime.Parse(campbuildOpenTime);
            DateTime syncTime = RefreshTimer.inst.GetSyncTime();
            // The time comparison is strict. At exactly the open time the entry still shows the
            // "DailyOpen" message built from the configured time string.
            if (syncTime > campbuildTime)
            {
                if (CampManager.CampBuildQuestDone)
                {
                    mLabels["Tip"].text = TEXT.LABEL("DailyFinish");
                    mSprites["Btn"].gameObject.SetActive(false);
                }
                else
                {
                    mLabels["Tip"].text = string.Empty;
                    mSprites["Btn"].gameObject.SetActive(true);
                }
            }
            else
            {
                mLabels["Tip"].text = string.Format(TEXT.LABEL("DailyOpen"), campbuildOpenTime);
                mSprites["Btn"].gameObject.SetActive(false);
            }
            // Once the level is reached, the result is false, whatever the time or quest state is.
            return false;
        }
        mLabels["Tip"].text = campBuildOpenLevel + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// Whether the feature is open comes from QuestManager.IsCampDailyQuestOpen. questOpenLevel is
    /// only used for the locked message.
    /// </summary>
    private bool RewardTaskLock()
    {
        var data = DataListManager.inst.GetData("CampConfig", 1);
        var questOpenLevel = data.GetInt("QuestOpenLevel");
        if (QuestManager.IsCampDailyQuestOpen)
        {
            // A null campDailyDic is shown as finished for the day. Any non-null dictionary, even
            // an empty one, shows Btn.
            if (QuestManager.campDailyDic != null)
            {
                mLabels["Tip"].text = string.Empty;
                mSprites["Btn"].gameObject.SetActive(true);
            }
            else
            {
                mLabels["Tip"].text = TEXT.LABEL("DailyFinish");
                mSprites["Btn"].gameObject.SetActive(false);
            }
            return false;
        }
        mLabels["Tip"].text = questOpenLevel + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    private bool TeamDungeonLock()
    {
        bool opened = Verification.Verify((int)Util.Conditions.TeamDungeon, PLAYER.CurrentActor);
        var level = Verification.GetLimitLevel((int)Util.Conditions.TeamDungeon);
        if (opened)
        {
            mLabels["Tip"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(true);
            return false;
        }
        mLabels["Tip"].text = level + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// The level comes from OpenLevel in Activity row 7. Past that level, the boss open time from
    /// GameManager decides the state.
    /// </summary>
    private bool MonsterDungeonLock()
    {
        Data data = DataListManager.inst.GetData("Activity", 7);
        int MonsterDungeonLevel = data.GetInt("OpenLevel");
        if (PLAYER.CurrentActorInfo.level >= MonsterDungeonLevel)
        {
            string time = GameManager.inst.GetWorldBossOpenTime();
            // A non-empty time string shows the "DailyOpen" message filled with the "OnTime" label
            // and hides Btn. An empty string shows Btn.
            if (time != string.Empty)
            {
                mLabels["Tip"].text = string.Format(TEXT.LABEL("DailyOpen"), TEXT.LABEL("OnTime"));
                mSprites["Btn"].gameObject.SetActive(false);
            }
            else
            {
                mLabels["Tip"].text = string.Empty;
                mSprites["Btn"].gameObject.SetActive(true);
            }
            return false;
        }
        mLabels["Tip"].text = MonsterDungeonLevel + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    private bool PVPExpLock()
    {
        bool opened = Verification.Verify((int)Util.Conditions.PVPExp, PLAYER.CurrentActor);
        var level = Verification.GetLimitLevel((int)Util.Conditions.PVPExp);
        if (opened)
        {
            mLabels["Tip"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(true);
            return false;
        }
        mLabels["Tip"].text = level + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    private bool PVEExpLock()
    {
        bool opened = Verification.Verify((int)Util.Conditions.PVEExp, PLAYER.CurrentActor);
        var level = Verification.GetLimitLevel((int)Util.Conditions.PVEExp);
        if (opened)
        {
            mLabels["Tip"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(true);
            return false;
        }
        mLabels["Tip"].text = level + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// This entry has no condition, so it always shows Btn and returns false.
    /// </summary>
    private bool GoldExchangeLock()
    {
        mLabels["Tip"].text = string.Empty;
        mSprites["Btn"].gameObject.SetActive(true);
        return false;
    }

    /// <summary>
    /// Both the condition and the level shown in the locked Tip come from
    /// Conditions.GoldDungeonTime.
    /// </summary>
    private bool GoldDungeonLock()
    {
        bool opened = Verification.Verify((int)Util.Conditions.GoldDungeonTime, PLAYER.CurrentActor);
        if (opened)
        {
            mLabels["Tip"].text = string.Empty;
            mSprites["Btn"].gameObject.SetActive(true);
            return false;
        }
        mLabels["Tip"].text = Verification.GetLimitLevel((int)Util.Conditions.GoldDungeonTime) + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    private bool CampVoteLock()
    {
        if (Verification.Verify((int)Util.Conditions.CampElection, PLAYER.CurrentActor))
        {
            // Btn is shown only while the CampVoteCount currency is zero or below. Any positive
            // value shows "AlreadyVote".
            if (PLAYER.Currrencise[CurrenciesType.CampVoteCount] <= 0)
            {
                mLabels["Tip"].text = string.Empty;
                mSprites["Btn"].gameObject.SetActive(true);
            }
            else
            {
                mLabels["Tip"].text = TEXT.LABEL("AlreadyVote");
                mSprites["Btn"].gameObject.SetActive(false);
            }
            return false;
        }
        mLabels["Tip"].text = Verification.GetLimitLevel((int)Util.Conditions.CampElection) + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    private bool CampPayLock()
    {
        if (Verification.Verify((int)Util.Conditions.CampWorship, PLAYER.CurrentActor))
        {
            // Btn stays visible while the CampCelebrity count is strictly below
            // CampManager.CampWorshipCount. Reaching the limit shows "AlreadyGot".
            if (PLAYER.Currrencise[CurrenciesType.CampCelebrity] < CampManager.CampWorshipCount)
            {
                mLabels["Tip"].text = string.Empty;
                mSprites["Btn"].gameObject.SetActive(true);
            }
            else
            {
                mLabels["Tip"].text = TEXT.LABEL("AlreadyGot");
                mSprites["Btn"].gameObject.SetActive(false);
            }
            return false;
        }
        mLabels["Tip"].text = Verification.GetLimitLevel((int)Util.Conditions.CampWorship) + TEXT.LABEL("LevelOpen");
        mSprites["Btn"].gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// CampManager handles the opening. No close callback is registered, so Panel_Stronger does not
    /// reopen by itself.
    /// </summary>
    private void WorShipGoto()
    {
        CampManager.OpenWorship();
    }

    #region GOTO

    /// <summary>
    /// This is used as OnCloseEvent on destination panels, to bring Panel_Stronger back after
    /// OnItemClick hid it.
    /// </summary>
    private void show()
    {
        UI.GetPanel<Panel_Stronger>().SetVisible(true);
    }

    private void ExpDungeonGoto()
    {
        Panel_BenefitDungeonItem panel = UI.GetPanel<Panel_BenefitDungeonItem>();
        panel.SetVisible(true);
        // Both benefit dungeon entries share Panel_BenefitDungeonItem and differ only in the
        // number passed to Init: 7 here, 6 for GoldDungeonGoto.
        panel.Init(7);
        panel.OnCloseEvent = show;
    }

    private void GoldDungeonGoto()
    {
        Panel_BenefitDungeonItem panel = UI.GetPanel<Panel_BenefitDungeonItem>();
        panel.SetVisible(true);
        panel.Init(6);
        panel.OnCloseEvent = show;
    }

    private void CampBuildGoto()
    {
        Panel_CampBuild panel = UI.GetPanel<Panel_CampBuild>();
        panel.SetVisible(true);
        panel.OnCloseEvent = show;
    }

    private void RewardTaskGoto()
    {
        Panel_QuestDetail panel = UI.GetPanel<Panel_QuestDetail>();
        // The tab index is set before the panel becomes visible, so it opens on that tab.
        panel.SetTabIndex(1);
        panel.SetVisible(true);
        panel.OnCloseEvent = show;
    }

    private void GoldExchangeGoto()
    {
        Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
        // Init runs before SetVisible, so the panel is filled before it is shown.
        panel.Init();
        panel.SetVisible(true);
        panel.OnCloseEvent = show;
    }

    /// <summary>
    /// No OnCloseEvent is set here, so closing the team dungeon panel does not bring back
    /// Panel_Stronger.
    /// </summary>
    private void TeamDungeonGoto()
    {
        Panel_TeamDungeon panel = UI.GetPanel<Panel_TeamDungeon>();
        panel.Init();
        panel.SetVisible(true);
    }

    private void MonsterDungeonGoto()
    {
        Panel_WorldBoss panel = UI.GetPanel<Panel_WorldBoss>();
        panel.SetVisible(true);
        panel.OnCloseEvent = show;
    }

    private void CampVoteGoto()
    {
        Panel_CampVote panel = UI.GetPanel<Panel_CampVote>();
        // The panel is fetched only to set its close callback. CampManager.OpenElection is what
        // actually opens it.
        CampManager.OpenElection(1);
        panel.OnCloseEvent = show;
    }

    private void CampPayGoto()
    {
        Panel_CampCelebrity panel = UI.GetPanel<Panel_CampCelebrity>();
        CampManager.OpenCelebrity();
        panel.OnCloseEvent = show;
    }

    /// <summary>
    /// PVP and PVE entries both open the same Panel_ActivityEntry without choosing any tab or item.
    /// </summary>
    private void PVPExpGoto()
    {
        Panel_ActivityEntry panel = UI.GetPanel<Panel_ActivityEntry>();
        panel.SetVisible(true);
        panel.OnCloseEvent = show;
    }

    private void PVEExpGoto()
    {
        Panel_ActivityEntry panel = UI.GetPanel<Panel_ActivityEntry>();
        panel.SetVisible(true);
        panel.OnCloseEvent = show;
    }

    #endregion

    /// <summary>
    /// The bool result is true when the feature is still level-locked.
    /// </summary>
    private delegate bool CheckUnlock();
    private delegate void Goto();
}
