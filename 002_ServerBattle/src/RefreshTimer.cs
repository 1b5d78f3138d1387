/*
 * Keeps an estimate of the server clock and uses it to decide when daily counters, shop refresh
 * counts, dungeon allowances and gift pack states should be reset. ServerTime, GameSyncTime and
 * LastSyncTime are public fields that this class never assigns itself. SetRefreshTime copies
 * LastSyncTime into one private tracker per refresh kind. RefreshRestTime is then called with a
 * RefreshType: it tries up to three configured times of day from the RefershTiming table, asks
 * CheckRefresh whether one of them has passed since that kind's tracker, and if so writes the
 * reset values into PLAYER or another manager and moves the tracker forward. AutoRecoverPhy uses
 * the same clock to add stamina on a timer, and the last helpers convert between DateTime values
 * and Unix-epoch seconds or milliseconds.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Logger;
using DataProperty;
/// <summary>
/// Holds every timestamp and cached config used by the refresh checks, so there is a single clock
/// and a single set of trackers for the current player.
/// </summary>
public class RefreshTimer : Singleton<RefreshTimer> {

    /// <summary>
    /// Chooses which reset RefreshRestTime runs. Each value has a case in that method's switch, but
    /// the MonthCard, WeekCard and PermanentCard cases are empty, so passing them changes nothing.
    /// </summary>
    public enum RefreshType {
        REFRESH_GOLD = 0,
        REFRESH_PHY = 1,
        REFRESH_WISDOM = 2,
        REFRESH_VIRTUE = 3,
        REFRESH_FASHION = 4,

        REFRESH_JJCBUY = 5,
        REFRESH_UNREALBUY = 6,
        REFRESH_ELITEBUY = 7,
        REFRESH_PETGET = 8,
        REFRESH_INTERSHOP = 9,

        REFRESH_ELITERESET = 10,
        REFRESH_WONDERLANDRESET = 11,

        REFRESH_CAMPSHOP = 12,
        REFRESH_WONDERLANDSHOP = 13,
        REFRESH_CHALLENGESHOP = 14,
        REFRESH_FASHIONSHOP = 15,

        REFRESH_BENIFIT_GOLD = 16,
        REFRESH_BENIFIT_EXP = 17,
        REFRESH_BENIFIT_TREASURE = 18,
        REFRESH_TEAM = 19,
        REFRESH_BOSSTEAM = 20,
        REFRESH_FAMILY_DUNGEON = 21,
        CoinDungeonBuyFreq = 22,
        ExpDungeonBuyFreq = 23,
        TreasureDungeonBuyFreq = 24,
        TeamNormalDungeonBuyFreq = 25,
        FamilyDungeonBuyFreq = 26,

        FamilyBlessGoldRest = 27,
        FamilyBlessDiamondRest = 28,
        TeamGuard = 29,
        Treasure = 30,

        SantoFund1 = 31,
        SantoFund3 = 32,
        SantoFund6 = 33,

        DailyRecharge8 = 34,
        DailyRecharge30 = 35,
        DailyRecharge128 = 36,

        DailyRecharge10Y = 37,
        DailyRecharge18Y = 38,
        DailyRecharge30Y = 39,

        MonthCard = 40,
        WeekCard = 41,
        PermanentCard = 42,

        CampCount = 43,

        TreasureTeamDungeon = 44,
        PromotionGoods = 45,

        DailyCostDiamond = 46,
        PrivilegeGiftCostDiamond = 47,

        BonusTreasure = 48,
        PVESeconds = 49,

        TowerCount = 50,

        RedPackWall = 51
    }

    /// <summary>
    /// Server time at which the player's refresh state was last known. SetRefreshTime copies it
    /// into the trackers, so it must be assigned before that call.
    /// </summary>
    public System.DateTime LastSyncTime;


    /// <summary>
    /// One tracker per refresh kind, holding the estimated server time of that kind's last reset,
    /// which CheckRefresh compares with a configured time of day. Until SetRefreshTime runs, each
    /// holds DateTime's default (year 1). CheckRefresh sees that as more than a day old, so the
    /// first check for a kind always resets it.
    /// </summary>
    private System.DateTime mGoldSyncTime;
    private System.DateTime mPhyBuySyncTime;
    /// <summary>
    /// Used only by AutoRecoverPhy, not by any RefreshType: it marks the time of the last stamina
    /// recovery step.
    /// </summary>
    private System.DateTime mPhySyncTime;
    private System.DateTime mWisdomSyncTime;
    private System.DateTime mVirtueSyncTime;
    private System.DateTime mFashionSyncTime;
    private System.DateTime mPowerSyncTime;
    private System.DateTime mJJCBuySyncTime;
    private System.DateTime mUnRealBuySyncTime;
    private System.DateTime mEliteBuySyncTime;
    private System.DateTime mGetPetPerDaySyncTime;
    private System.DateTime mCampShopSyncTime;
    private System.DateTime mWonderlandShopSyncTime;
    private System.DateTime mChallengeShopSyncTime;
    private System.DateTime mFashionShopSyncTime;
    private System.DateTime mEliteResetSyncTime;
    private System.DateTime mWLResetSyncTime;
    private System.DateTime mBenGoldSyncTime;
    private System.DateTime mBenExpSyncTime;
    private System.DateTime mBenTreasureSyncTime;
    private System.DateTime mTeamSyncTime;
    private System.DateTime mFamilyDungeonSyncTime;
    private System.DateTime mTeamBossSyncTime;
    private System.DateTime mBenGoldBuySyncTime;
    private System.DateTime mBenExpBuySyncTime;
    private System.DateTime mBenTreasureBuySyncTime;
    private System.DateTime mTeamBuySyncTime;
    private System.DateTime mFamilyDungeonBuySyncTime;
    private System.DateTime mTeamBossBuySyncTime;
    private System.DateTime mTowerCountSyncTime;
    
    private System.DateTime mFamilyBlessGoldRest;
	private System.DateTime mFamilyBlessDiamondRest;
    private System.DateTime mTeamGuardSyncTime;
    private System.DateTime mTreasureSyncTime;
    
    private System.DateTime mSantoFund1SyncTime;
    private System.DateTime mSantoFund3SyncTime;
    private System.DateTime mSantoFund6SyncTime;
    
    private System.DateTime mDailyRecharge8SyncTime;
    private System.DateTime mDailyRecharge30SyncTime;
    private System.DateTime mDailyRecharge128SyncTime;

    private System.DateTime mDaily10YuanSyncTime;
    private System.DateTime mDaily18YuanSyncTime;
    private System.DateTime mDaily30YuanSyncTime;

    
    private System.DateTime mManthCardSyncTime;
    private System.DateTime mWeekCardSyncTime;
    private System.DateTime mPermanentCardSyncTime;

    private System.DateTime mCampCountSyncTime;

    private System.DateTime mTreasureTeamDungeonSyncTime;
    private System.DateTime mPromotionGoodsSyncTime;

    private System.DateTime mDailyCostDiamondSyncTime;
    private System.DateTime mPrivilegeGiftCostDiamondSyncTime;
    private System.DateTime mBonusTreasureSyncTime;

    private System.DateTime mPVESyncTime;
    private System.DateTime mRedPackWallSyncTime;
    /// <summary>
    /// The Unix epoch expressed in the device's local clock. TimeZone.ToLocalTime treats the
    /// Unspecified 1970-01-01 as UTC, so on a UTC+8 device this is 1970-01-01 08:00 with Local
    /// kind. The timestamp helpers below subtract from it or add to it.
    /// </summary>
    public readonly System.DateTime UnixStartTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
    /// <summary>
    /// Stamina ceiling for auto-recovery (RecoveryConfig row Physical_Ceiling). Stamina at or above
    /// this value never grows through AutoRecoverPhy, though it can be higher from other sources.
    /// </summary>
    private int mMaxAutoPhyRecover;
    /// <summary>
    /// Amount of stamina added per recovery step (row Physical_Recover).
    /// </summary>
    private int mAutoPhyIncreasePerTime;
    /// <summary>
    /// Seconds that must be strictly exceeded between recovery steps (row Physical_RecoverTime).
    /// </summary>
    private int mAutoIncreaseDelta;

    /// <summary>
    /// Row 1 of ConstConfig, cached by InitAwake. Several refresh methods read their restored daily
    /// allowances from it, so they need InitAwake to have run first.
    /// </summary>
    private Data mConstConfig;

    /// <summary>
    /// Server clock value taken at the last sync. GetSyncTime is only right if GameSyncTime is the
    /// local DateTime.Now from that same moment.
    /// </summary>
    public System.DateTime ServerTime;
    /// <summary>
    /// Local DateTime.Now recorded when ServerTime was received. GetSyncTime measures local elapsed
    /// time from this point.
    /// </summary>
    public System.DateTime GameSyncTime;

    /// <summary>
    /// Loads the stamina recovery settings and the constant config once. Each RecoveryConfig row is
    /// looked up by name, and its number is read from the RecValue column.
    /// </summary>
    protected override void InitAwake() {
        DataList Config = DataListManager.inst.GetDataList("RecoveryConfig");
        mMaxAutoPhyRecover = Config.Get("Physical_Ceiling").GetInt("RecValue");
        mAutoIncreaseDelta = Config.Get("Physical_RecoverTime").GetInt("RecValue");
        mAutoPhyIncreasePerTime = Config.Get("Physical_Recover").GetInt("RecValue");

        // Kept as a Data row rather than read on each refresh; RefreshTreasureDungeonCount still
        // looks up the same row itself.
        mConstConfig = DataListManager.inst.GetData("ConstConfig", 1);
    }

    /// <summary>
    /// Sets all refresh trackers and the stamina timer to LastSyncTime, so the next checks measure
    /// from the last server-known state. Any reset time that fell between LastSyncTime and the
    /// current estimated time fires on the next RefreshRestTime call for that kind.
    /// </summary>
    public void SetRefreshTime() {
        mGoldSyncTime = LastSyncTime;
        mPhyBuySyncTime = LastSyncTime;
        mPhySyncTime = LastSyncTime;
        mWisdomSyncTime = LastSyncTime;
        mVirtueSyncTime = LastSyncTime;
        mPowerSyncTime = LastSyncTime;
        mJJCBuySyncTime = LastSyncTime;
        mUnRealBuySyncTime = LastSyncTime;
        mEliteBuySyncTime = LastSyncTime;
        mGetPetPerDaySyncTime = LastSyncTime;
        mFashionShopSyncTime = LastSyncTime;
        mEliteResetSyncTime = LastSyncTime;
        mWLResetSyncTime = LastSyncTime;
        mCampShopSyncTime = LastSyncTime;
        mWonderlandShopSyncTime = LastSyncTime;
        mChallengeShopSyncTime = LastSyncTime;
        mFashionSyncTime = LastSyncTime;
        mBenGoldSyncTime = LastSyncTime;
        mBenExpSyncTime = LastSyncTime;
        mBenTreasureSyncTime = LastSyncTime;
        mTeamSyncTime = LastSyncTime;
        mTeamBossSyncTime = LastSyncTime;
        mFamilyDungeonSyncTime = LastSyncTime;
        mFamilyDungeonBuySyncTime = LastSyncTime;
        mBenGoldBuySyncTime = LastSyncTime;
        mBenExpBuySyncTime = LastSyncTime;
        mBenTreasureBuySyncTime = LastSyncTime;
        mTeamBuySyncTime = LastSyncTime;
        mTeamBossBuySyncTime = LastSyncTime;
        mFamilyBlessGoldRest = LastSyncTime;
		mFamilyBlessDiamondRest = LastSyncTime;
        mTeamGuardSyncTime = LastSyncTime;
        mTreasureSyncTime = LastSyncTime;

        mSantoFund1SyncTime = LastSyncTime;
        mSantoFund3SyncTime = LastSyncTime;
        mSantoFund6SyncTime = LastSyncTime;
        
        mDailyRecharge8SyncTime = LastSyncTime;
        mDailyRecharge30SyncTime = LastSyncTime;
        mDailyRecharge128SyncTime = LastSyncTime;
        mDaily10YuanSyncTime = LastSyncTime;
        mDaily18YuanSyncTime = LastSyncTime;
        mDaily30YuanSyncTime = LastSyncTime;
        
        mManthCardSyncTime = LastSyncTime;
        mWeekCardSyncTime = LastSyncTime;
        mPermanentCardSyncTime = LastSyncTime;

        mCampCountSyncTime = LastSyncTime;

        mTreasureTeamDungeonSyncTime = LastSyncTime;
        mPromotionGoodsSyncTime = LastSyncTime;

        mDailyCostDiamondSyncTime = LastSyncTime;
        mPrivilegeGiftCostDiamondSyncTime = LastSyncTime;
        mBonusTreasureSyncTime = LastSyncTime;

        mPVESyncTime = LastSyncTime;
        mTowerCountSyncTime = LastSyncTime;

        mRedPackWallSyncTime = LastSyncTime;
    }

    /// <summary>
    /// Estimates the current server time from local elapsed time, so it drifts only if the device
    /// clock changes. Example: ServerTime 12:00:00 was stored when the local clock read 09:00:00.
    /// Thirty local minutes later, at 09:30:00, this returns 12:30:00.
    /// </summary>
    public System.DateTime GetSyncTime() {
        System.TimeSpan Span = DateTime.Now - GameSyncTime;
        System.DateTime syncTime = ServerTime + Span;
        return syncTime;
    }

    /// <summary>
    /// Adds at most one recovery step per call. Between the stamina ceiling and the timer, it
    /// decides whether stamina grows now.
    /// </summary>
    public void AutoRecoverPhy() {
        // No actor info means no player is loaded, so there is nothing to recover.
        if (PLAYER.CurrentActorInfo == null)
            return;
        // The Physical entry may be absent before currencies arrive. Indexing it without this
        // check would touch a missing key.
        if (!PLAYER.Currrencise.ContainKey(CurrenciesType.Physical))
            return;

        // Recovery only runs below the cap, so stamina raised above the cap by other means is left
        // alone.
        if (PLAYER.Currrencise[CurrenciesType.Physical] < mMaxAutoPhyRecover) {
            System.DateTime now = this.GetSyncTime();
            
            // Strictly greater than the delta: with a delta of 300, exactly 300 seconds does not
            // trigger, but 301 does.
            if ((now - mPhySyncTime).TotalSeconds > mAutoIncreaseDelta) {
                // Only one step is added even if many intervals have passed. Example: with delta
                // 300 and 900 seconds elapsed, stamina still rises by just
                // mAutoPhyIncreasePerTime.
                PLAYER.Currrencise[CurrenciesType.Physical] += mAutoPhyIncreasePerTime;
                // Clamps the result so a step never overshoots the ceiling. Example: cap 100, step
                // 5, stamina 98 gives 103, which becomes 100.
                if (PLAYER.Currrencise[CurrenciesType.Physical] > mMaxAutoPhyRecover) {
                    PLAYER.Currrencise[CurrenciesType.Physical] = mMaxAutoPhyRecover;

                }
                // Restarts the interval from the current time, so any time beyond the delta is
                // dropped. Example: delta 300 and 450 seconds elapsed: the 150 extra seconds do
                // not count toward the next step.
                mPhySyncTime = this.GetSyncTime();
            }
        }
    }

    /// <summary>
    /// Runs the reset for one refresh kind against each of its up to three configured daily times.
    /// </summary>
    public void RefreshRestTime(RefreshType type) {
        // Both the actor and its info must exist, because several resets read VIP data or a uid
        // from CurrentActorInfo.
        if (PLAYER.CurrentActor == null)
            return;
        if (PLAYER.CurrentActorInfo == null)
            return;
        // An empty currency collection means player data has not arrived yet. Resetting now would
        // write counters that a later load would overwrite.
        if (PLAYER.Currrencise.Count() <= 0)
            return;
        // Taken once, so all three slots are judged against the same instant, while each reset
        // stamps its tracker with a fresh GetSyncTime.
        System.DateTime now = this.GetSyncTime();
        
        // Slot i reads the column Timing(i+1). A refresh in an earlier slot moves the tracker to
        // now, so later slots normally do not fire again in the same call. Example: Timing1 05:00,
        // Timing2 17:00, tracker yesterday 20:00, now 18:00. Slot 0 fires and sets the tracker to
        // 18:00. Slot 1 then sees the same day with 18:00 not before 17:00, so it does nothing.
        for (int i = 0; i < 3; ++i) {
            switch (type) {
                case RefreshType.REFRESH_GOLD:
                    RefreshGoldBuyTime(now, i);
                    break;
                case RefreshType.REFRESH_PHY:
                    RefreshPhyBuyTime(now, i);
                    break;
                case RefreshType.REFRESH_WISDOM:
                    RefreshWisdomBuyTime(now, i);
                    break;
                case RefreshType.REFRESH_VIRTUE:
                    RefreshVirtueBuyTime(now, i);
                    break;
                case RefreshType.REFRESH_FASHION:
                    RefreshFashionBuyTime(now, i);
                    break;
                case RefreshType.REFRESH_JJCBUY:
                    RefreshJJCBuy(now, i);
                    break;
                case RefreshType.REFRESH_UNREALBUY:
                    RefreshUnRealBuy(now, i);
                    break;
                case RefreshType.REFRESH_ELITEBUY:
                    RefreshEliteDungeonBuy(now, i);
                    break;
                case RefreshType.REFRESH_PETGET:
                    RefreshPetGetPerDay(now, i);
                    break;
                case RefreshType.REFRESH_CAMPSHOP:
                    RefreshCampShopTime(now, i);
                    break;
                case RefreshType.REFRESH_WONDERLANDSHOP:
                    RefreshWonderlandShopTime(now, i);
                    break;
                case RefreshType.REFRESH_CHALLENGESHOP:
                    RefreshChallengeShopTime(now, i);
                    break;
                case RefreshType.REFRESH_FASHIONSHOP:
                    RefreshFashionShopTime(now, i);
                    break;
                case RefreshType.REFRESH_INTERSHOP:
                    RefreshInterShopTime(now, i);
                    break;
                case RefreshType.REFRESH_ELITERESET:
                    RefreshEliteReset(now, i);
                    break;
                case RefreshType.REFRESH_WONDERLANDRESET:
                    RefreshWonderLandReset(now, i);
                    break;
                case RefreshType.REFRESH_BENIFIT_GOLD:
                    RefreshBenGold(now, i);
                    break;
                case RefreshType.REFRESH_BENIFIT_EXP:
                    RefreshBenExp(now, i);
                    break;
                case RefreshType.REFRESH_BENIFIT_TREASURE:
                    RefreshBenTreasure(now, i);
                    break;
                case RefreshType.REFRESH_TEAM:
                    RefreshTeam(now, i);
                    break;
                case RefreshType.REFRESH_BOSSTEAM:
                    RefreshTeamBoss(now, i);
                    break;
                case RefreshType.REFRESH_FAMILY_DUNGEON:
                    RefreshFamilyDungeon(now, i);
                    break;
                case RefreshType.CoinDungeonBuyFreq:
                    RefreshCoinDungeonBuyReset(now, i);
                    break;
                case RefreshType.ExpDungeonBuyFreq:
                    RefreshExpDungeonBuyReset(now, i);
                    break;
                case RefreshType.TreasureDungeonBuyFreq:
                    RefreshTreasureDungeonBuyReset(now, i);
                    break;
                case RefreshType.TeamNormalDungeonBuyFreq:
                    RefreshTeamNormalBuyReset(now, i);
                    break;
                case RefreshType.FamilyDungeonBuyFreq:
                    RefreshFamilyDungeonBuy(now, i);
                    break;
                case RefreshType.FamilyBlessGoldRest:
                    RefreshFamilyBlessGoldRest(now, i);
                    break;
                case RefreshType.FamilyBlessDiamondRest:
                    RefreshFamilyBlessDiamondRest(now, i);
                    break;
                case RefreshType.TeamGuard:
                    RefreshTeamGuard(now, i);
                    break;
                case RefreshType.Treasure:
                    RefreshTreasure(now, i);
                    break;
                case RefreshType.SantoFund1:
                    RefreshSantoFund1(now, i);
                    break;
                case RefreshType.SantoFund3:
                    RefreshSantoFund3(now, i);
                    break;
                case RefreshType.SantoFund6:
                    RefreshSantoFund6(now, i);
                    break;
                case RefreshType.DailyRecharge8:
                    RefreshDailyRecharge8(now, i);
                    break;
                case RefreshType.DailyRecharge30:
                    RefreshDailyRecharge30(now, i);
                    break;
                case RefreshType.DailyRecharge128:
                    RefreshDailyRecharge128(now, i);
                    break;
                case RefreshType.DailyRecharge10Y:
                    RefreshDailyRecharge10Yuan(now, i);
                    break;
                case RefreshType.DailyRecharge18Y:
                    RefreshDailyRecharge18Yuan(now, i);
                    break;
                case RefreshType.DailyRecharge30Y:
                    RefreshDailyRecharge30Yuan(now, i);
                    break;
                case RefreshType.MonthCard:
                    break;
                case RefreshType.WeekCard:
                    break;
                case RefreshType.PermanentCard:
                    break;
                case RefreshType.CampCount:
                    RefreshCampCount(now, i);
                    break;
                case RefreshType.TreasureTeamDungeon:
                    RefreshTreasureDungeonCount(now, i);
                    break;
                case RefreshType.PromotionGoods:
                    RefreshPromotionGoods(now, i);
                    break;
                case RefreshType.DailyCostDiamond:
                    RefreshDailyCostDiamond(now,i );
                    break;
                case RefreshType.PrivilegeGiftCostDiamond:
                    RefreshPrivilegeGiftCostDiamond(now, i);
                    break;
                case RefreshType.BonusTreasure:
                    RefreshBonusTreasure(now, i);
                    break;
                case RefreshType.PVESeconds:
                    RefreshPVE(now, i);
                    break;
                case RefreshType.TowerCount:
                    RefreshTowerCount(now, i);
                    break;
                case RefreshType.RedPackWall:
                    RefreshRedPackWallCount(now, i);
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true when the daily time in refresh (parsed by TimeSpan.Parse, which throws on a
    /// malformed string) lies after lastRefresh and at or before cur. Both times are estimated
    /// server times, and only their Date and TimeOfDay parts are compared.
    /// </summary>
    private bool CheckRefresh(string refresh, System.DateTime cur, System.DateTime lastRefresh) {
        System.TimeSpan refreshTime = System.TimeSpan.Parse(refresh);
        // Case where the last refresh was on an earlier calendar day.
        if (lastRefresh.Date < cur.Date) {
            // A gap of a full day or more must contain at least one occurrence of any daily time.
            if ((cur - lastRefresh).TotalDays >= 1) {
                return true;
            } else if (lastRefresh.TimeOfDay < refreshTime ||
                refreshTime <= cur.TimeOfDay) {
                return true;
            } else {
                // Example with 05:00: last 06:00, now 04:00 the next day. Yesterday's 05:00 was
                // before the last refresh and today's has not come, so no reset.
                return false;
            }
        } else if (lastRefresh.TimeOfDay < refreshTime &&
                refreshTime <= cur.TimeOfDay) {
            return true;
        }

        // Also covers lastRefresh falling on a later date than cur, which never counts as a
        // refresh.
        return false;
    }

    /// <summary>
    /// Clears the camp activity counters once per configured time. The same pattern is used in the
    /// methods that follow: read the slot's time string, skip it if blank, check it against this
    /// kind's tracker, then reset and move the tracker.
    /// </summary>
    private void RefreshCampCount(System.DateTime now, int timeIndex) {

        // The row key is a literal and the column is Timing1, Timing2 or Timing3, depending on
        // timeIndex 0, 1 or 2.
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Activity_Value_Refresh").GetString("Timing" + (timeIndex + 1));
        // A blank or absent slot means the kind has fewer than three refresh times, so it is
        // skipped rather than passed to TimeSpan.Parse.
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mCampCountSyncTime)) {
            PLAYER.Currrencise[CurrenciesType.CampWorship] = 0;
            PLAYER.Currrencise[CurrenciesType.CampVoteCount] = 0;
            PLAYER.Currrencise[CurrenciesType.CampRunforCount] = 0;
            PLAYER.Currrencise[CurrenciesType.CampDiamondWorship] = 0;
            PLAYER.Currrencise[CurrenciesType.CampCelebrity] = 0;
            // Stamped with a fresh GetSyncTime rather than the passed-in now. The later slots of
            // the same RefreshRestTime call compare against this value.
            mCampCountSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores the treasure team dungeon allowance to the ConstConfig value instead of zeroing a
    /// usage count.
    /// </summary>
    private void RefreshTreasureDungeonCount(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TreasureTeamDungeonCount_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mTreasureTeamDungeonSyncTime)) {
            // Reads ConstConfig row 1 again rather than using mConstConfig. The value is the same
            // row, so both give the same number.
            int count = DataListManager.inst.GetData("ConstConfig",1).GetInt("TreasureTeamDungeonCount");
            PLAYER.Currrencise[CurrenciesType.TreasureTeamDungeonCount] = count;
            mTreasureTeamDungeonSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the number of red packets opened today, a static counter on RedPackManager rather
    /// than a PLAYER currency.
    /// </summary>
    private void RefreshRedPackWallCount(System.DateTime now, int timeIndex)
    {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "RedPackWallCount_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mRedPackWallSyncTime))
        {
            RedPackManager.openCntToday = 0;
            mRedPackWallSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the activity treasure usage counter at each configured time.
    /// </summary>
    private void RefreshTreasure(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TreasureCount_Times_Refresh").GetString("Timing" + (timeIndex+1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mTreasureSyncTime)) {
            PLAYER.Currrencise[CurrenciesType.ActivityTreasureCount] = 0;
            mTreasureSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the gift pack held at index 2 of GiftPackManager.giftPackList. The cast assumes that
    /// slot holds a GiftPack3.
    /// </summary>
    private void RefreshSantoFund1(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "SantoFund1Count_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        // The SantoFund1, SantoFund3 and SantoFund6 methods each have their own tracker and timing
        // row but reset the same index-2 pack. Whichever fires resets it, independent of the other
        // two.
        if (CheckRefresh(cur_1, now, mSantoFund1SyncTime)) {
            ((GiftPack3)GiftPackManager.giftPackList[2]).ResetState();
            mSantoFund1SyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Same reset as RefreshSantoFund1, driven by the SantoFund3 timing row and tracker.
    /// </summary>
    private void RefreshSantoFund3(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "SantoFund3Count_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mSantoFund3SyncTime)) {
            ((GiftPack3)GiftPackManager.giftPackList[2]).ResetState();
            mSantoFund3SyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Same reset as RefreshSantoFund1, driven by the SantoFund6 timing row and tracker.
    /// </summary>
    private void RefreshSantoFund6(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "SantoFund6Count_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mSantoFund6SyncTime)) {
            ((GiftPack3)GiftPackManager.giftPackList[2]).ResetState();
            mSantoFund6SyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the gift pack at index 4, cast to GiftPack5, at the times from its own row.
    /// </summary>
    private void RefreshDailyRecharge8(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyRecharge8Count_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDailyRecharge8SyncTime)) {
            ((GiftPack5)GiftPackManager.giftPackList[4]).ResetState();
            mDailyRecharge8SyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Shares the index-4 GiftPack5 reset with the other DailyRecharge methods, but has its own
    /// timing row and tracker.
    /// </summary>
    private void RefreshDailyRecharge30(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyRecharge30Count_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDailyRecharge30SyncTime)) {
            ((GiftPack5)GiftPackManager.giftPackList[4]).ResetState();
            mDailyRecharge30SyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Third trigger for the same index-4 GiftPack5 reset.
    /// </summary>
    private void RefreshDailyRecharge128(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyRecharge128Count_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDailyRecharge128SyncTime)) {
            ((GiftPack5)GiftPackManager.giftPackList[4]).ResetState();
            mDailyRecharge128SyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the gift pack at index 5, cast to GiftPack6.
    /// </summary>
    private void RefreshDailyRecharge10Yuan(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyRecharge10Yuan_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDaily10YuanSyncTime)) {
            ((GiftPack6)GiftPackManager.giftPackList[5]).ResetState();
            mDaily10YuanSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Another trigger for the same index-5 GiftPack6 reset, with its own row and tracker.
    /// </summary>
    private void RefreshDailyRecharge18Yuan(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyRecharge18Yuan_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDaily18YuanSyncTime)) {
            ((GiftPack6)GiftPackManager.giftPackList[5]).ResetState();
            mDaily18YuanSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Third trigger for the index-5 GiftPack6 reset.
    /// </summary>
    private void RefreshDailyRecharge30Yuan(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyRecharge30Yuan_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDaily30YuanSyncTime)) {
            ((GiftPack6)GiftPackManager.giftPackList[5]).ResetState();
            mDaily30YuanSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Clears the player's shop at position 15 of PLAYER.Shoplist through its Reset method.
    /// </summary>
    private void RefreshPromotionGoods(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "PromotionStore_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mPromotionGoodsSyncTime)) {
            PLAYER.Shoplist[15].Reset();
            mPromotionGoodsSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the gift pack at index 6 of the list, which is cast to GiftPack8.
    /// </summary>
    private void RefreshDailyCostDiamond(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DailyCostDiamond_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mDailyCostDiamondSyncTime)) {
            ((GiftPack8)GiftPackManager.giftPackList[6]).ResetState();
            mDailyCostDiamondSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the gift pack at index 9 of the list, cast to GiftPack10.
    /// </summary>
    private void RefreshPrivilegeGiftCostDiamond(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "PrivilegeGiftCostDiamond_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mPrivilegeGiftCostDiamondSyncTime)) {
            ((GiftPack10)GiftPackManager.giftPackList[9]).ResetState();
            mPrivilegeGiftCostDiamondSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Hands the reset to BonusTreasure.Refresh instead of writing player fields directly.
    /// </summary>
    private void RefreshBonusTreasure(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "BonusTreasure_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBonusTreasureSyncTime)) {
            BonusTreasure.Refresh();
            mBonusTreasureSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Resets the gift pack at index 8, cast to GiftPack7. RefreshRestTime's MonthCard case does
    /// not call this method.
    /// </summary>
    private void RefreshMonthCard(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "MonthCard_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mManthCardSyncTime)) {
            ((GiftPack7)GiftPackManager.giftPackList[8]).ResetState();
            mManthCardSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Clears the accumulated PVE seconds through PLAYER and, in the same step, zeroes the PVPExp
    /// currency.
    /// </summary>
    private void RefreshPVE(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "PVE_Seconds_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;
        if (CheckRefresh(cur_1, now, mPVESyncTime)) {
            PLAYER.ResetPVESeconds();
            PLAYER.Currrencise[CurrenciesType.PVPExp] = 0;
            mPVESyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Same index-8 GiftPack7 reset as RefreshMonthCard, driven by the WeekCard row.
    /// RefreshRestTime's WeekCard case does not call it.
    /// </summary>
    private void RefreshWeekCard(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "WeekCard_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mWeekCardSyncTime)) {
            ((GiftPack7)GiftPackManager.giftPackList[8]).ResetState();
            mWeekCardSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Same index-8 GiftPack7 reset, driven by the PermanentCard row. RefreshRestTime's
    /// PermanentCard case does not call it.
    /// </summary>
    private void RefreshPermanentCard(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "PermanentCard_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mPermanentCardSyncTime)) {
            ((GiftPack7)GiftPackManager.giftPackList[8]).ResetState();
            mPermanentCardSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the team guard dungeon usage counter.
    /// </summary>
    private void RefreshTeamGuard(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TeamGuardDungeonCount_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mTeamGuardSyncTime)) {
            PLAYER.Currrencise[CurrenciesType.TeamGuardDungeonCount] = 0;
            mTeamGuardSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores the gold blessing allowance to DailyBlessTotal from the cached constant config.
    /// </summary>
    private void RefreshFamilyBlessGoldRest(System.DateTime now, int timeIndex)
    {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "FamilyBlessGold_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mFamilyBlessGoldRest))
        {
            PLAYER.Currrencise[CurrenciesType.FamilyBlessGold] = mConstConfig.GetInt("DailyBlessTotal");
            mFamilyBlessGoldRest = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores the diamond blessing allowance to DiamondBlessTotal from the cached constant
    /// config.
    /// </summary>
    private void RefreshFamilyBlessDiamondRest(System.DateTime now, int timeIndex)
    {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "FamilyBlessDiamond_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mFamilyBlessDiamondRest))
        {
            PLAYER.Currrencise[CurrenciesType.FamilyBlessDiamond] = mConstConfig.GetInt("DiamondBlessTotal");
            mFamilyBlessDiamondRest = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores the coin dungeon entry allowance. This counter holds remaining entries, so the
    /// reset sets it to the config maximum rather than 0.
    /// </summary>
    private void RefreshBenGold(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "CoinDungeon_Count_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBenGoldSyncTime)) {
            PLAYER.Currrencise[CurrenciesType.CoinDungeonCount] = mConstConfig.GetInt("CoinDungeonCount");
            mBenGoldSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores the experience dungeon allowance to its ConstConfig value.
    /// </summary>
    private void RefreshBenExp(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "ExpDungeon_Count_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBenExpSyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.ExpDungeonCount] = mConstConfig.GetInt("ExpDungeonCount");
            mBenExpSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Sets the family dungeon purchase counter to the player's VIP allowance, so it counts
    /// remaining buys. The timing comes from the TeamNormalDungeonBuy_Times_Refresh row, as in
    /// RefreshTeamNormalBuyReset, but through a separate tracker.
    /// </summary>
    private void RefreshFamilyDungeonBuy(System.DateTime now, int timeIndex)
    {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TeamNormalDungeonBuy_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;
        if (CheckRefresh(cur_1, now, mFamilyDungeonBuySyncTime))
        {
            // Depends on CurrentActorInfo.VIPData, which RefreshRestTime's guards leave unchecked.
            int val = PLAYER.CurrentActorInfo.VIPData.GetInt("FamilyDungeonBuyFreq");
            PLAYER.Currrencise[CurrenciesType.FamilyDungeonBuyFreq] = val;
            mFamilyDungeonBuySyncTime = GetSyncTime();
        }

    }

    /// <summary>
    /// Restores the tower dungeon count to TeamManager.TotalRewardCnt, a value owned by that
    /// manager rather than by config read here.
    /// </summary>
    private void RefreshTowerCount(System.DateTime now, int timeIndex)
    {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TowerCount_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;
        if (CheckRefresh(cur_1, now, mTowerCountSyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.TowerDungeonCount] = TeamManager.TotalRewardCnt;
            mTowerCountSyncTime = GetSyncTime();
        }

    }
    /// <summary>
    /// Restores the treasure dungeon allowance from ConstConfig.
    /// </summary>
    private void RefreshBenTreasure(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TreasureDungeon_Count_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBenTreasureSyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.TreasureDungeonCount] = mConstConfig.GetInt("TreasureDungeonCount");
            mBenTreasureSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores the team boss dungeon allowance from ConstConfig.
    /// </summary>
    private void RefreshTeamBoss(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TeamBossDungeonCount_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mTeamBossSyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.TeamBossDungeonCount] = mConstConfig.GetInt("TeamBossDungeonCount");
            mTeamBossSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Restores all three tiers of normal team dungeon allowance together, each from its own
    /// ConstConfig column.
    /// </summary>
    private void RefreshTeam(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TeamNormalDungeonCount_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mTeamSyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1] = mConstConfig.GetInt("TeamNormalDungeonCount_1");
            PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2] = mConstConfig.GetInt("TeamNormalDungeonCount_2");
            PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3] = mConstConfig.GetInt("TeamNormalDungeonCount_3");
            mTeamSyncTime = GetSyncTime();
        }

    }

    /// <summary>
    /// Restores the family dungeon limit from FamilyDungeonConfig row 1. It reads the
    /// TeamNormalDungeonCount_Times_Refresh row as RefreshTeam does, but keeps its own tracker.
    /// </summary>
    private void RefreshFamilyDungeon(System.DateTime now, int timeIndex)
    {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TeamNormalDungeonCount_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mFamilyDungeonSyncTime))
        {
            Data Config = DataListManager.inst.GetData("FamilyDungeonConfig",1);
            int point = Config.GetInt("Limit");
            PLAYER.Currrencise[CurrenciesType.FamilyDungeon] = point;
            mFamilyDungeonSyncTime = GetSyncTime();
        }
    }


    /// <summary>
    /// Zeroes the coin dungeon purchase count. Unlike the entry allowances, purchase counters count
    /// up from 0.
    /// </summary>
    private void RefreshCoinDungeonBuyReset(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "CoinDungeon_BuyFreq_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBenGoldBuySyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.CoinDungeonBuyFreq] = 0;
            mBenGoldBuySyncTime = GetSyncTime();
        }

    }

    /// <summary>
    /// Zeroes the experience dungeon purchase count.
    /// </summary>
    private void RefreshExpDungeonBuyReset(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "ExpDungeon_BuyFreq_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBenExpBuySyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.ExpDungeonBuyFreq] = 0;
            mBenExpBuySyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the treasure dungeon purchase count.
    /// </summary>
    private void RefreshTreasureDungeonBuyReset(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TreasureDungeon_BuyFreq_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mBenTreasureBuySyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.TreasureDungeonBuyFreq] = 0;
            mBenTreasureBuySyncTime = GetSyncTime();
        }

    }

    /// <summary>
    /// Zeroes all three normal team dungeon purchase counters under one tracker.
    /// </summary>
    private void RefreshTeamNormalBuyReset(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "TeamNormalDungeonBuy_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mTeamBuySyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_1] = 0;
            PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_2] = 0;
            PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonBuyFreq_3] = 0;
            mTeamBuySyncTime = GetSyncTime();
        }

    }

    /// <summary>
    /// Restores the wonderland challenge count on PLAYER to UnrealChalFreq from WonderlandConfig
    /// row 1.
    /// </summary>
    private void RefreshWonderLandReset(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DreamStage_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mWLResetSyncTime))
        {
            PLAYER.WondLandRestTime = DataListManager.inst.GetData("WonderlandConfig", 1).GetInt("UnrealChalFreq");
            mWLResetSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Refills every elite dungeon's remaining entries to its own maximum. No single currency holds
    /// this count, so each DungeonInfo is updated.
    /// </summary>
    private void RefreshEliteReset(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Stage_Times_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;
        if (CheckRefresh(cur_1, now, mEliteResetSyncTime))
        {
            foreach (DungeonInfo info in PLAYER.TotalEliteDungeonInfo.Values)
            {
                info.RestEnterCnt = info.MaxEnterCnt;
            }
            mEliteResetSyncTime = GetSyncTime();
        }

    }

    /// <summary>
    /// Forgets the locally stored refresh count for this shop and zeroes the in-memory one.
    /// </summary>
    private void RefreshCampShopTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "CampStore_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mCampShopSyncTime)) {
            // The PlayerPrefs key is the prefix, then the uid, then the shop's enum value, joined
            // with no separator. The key must match exactly the one the shop code writes.
            PlayerPrefs.DeleteKey("ShopRefreshCount" + PLAYER.CurrentActorInfo.uid + (int)Shop.Injustice);
            // The same itemsShop counter is also zeroed by the wonderland and arena shop resets.
            PLAYER.itemsShop.refreshcount = 0;
            mCampShopSyncTime = GetSyncTime();
        }
    }
    /// <summary>
    /// Same reset as the camp shop, keyed by the UnrealStore enum value.
    /// </summary>
    private void RefreshWonderlandShopTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "WonderlandStore_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;
        if (CheckRefresh(cur_1, now, mWonderlandShopSyncTime)) {
            PlayerPrefs.DeleteKey("ShopRefreshCount" + PLAYER.CurrentActorInfo.uid + (int)Shop.UnrealStore);
            PLAYER.itemsShop.refreshcount = 0;
            mWonderlandShopSyncTime = GetSyncTime();
        }
    }
    /// <summary>
    /// Same reset as the camp shop, but the shop id in the key is the literal 9.
    /// </summary>
    private void RefreshChallengeShopTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "ArenaStore_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;
        if (CheckRefresh(cur_1, now, mChallengeShopSyncTime)) {
            // Shop 9 is the arena store, the one the arena's shop button opens.
            PlayerPrefs.DeleteKey("ShopRefreshCount" + PLAYER.CurrentActorInfo.uid + 9);
            PLAYER.itemsShop.refreshcount = 0;
            mChallengeShopSyncTime = GetSyncTime();
        }
    }
    /// <summary>
    /// Clears the fashion mall's stored refresh count, then zeroes the refresh counters of all
    /// three fashion shop objects.
    /// </summary>
    private void RefreshFashionShopTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "FashionStore_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mFashionShopSyncTime)) {
            PlayerPrefs.DeleteKey("ShopRefreshCount" + PLAYER.CurrentActorInfo.uid + (int)Shop.FashionMall);
            PLAYER.fashionShop.refreshcount = 0;
            PLAYER.fashion2Shop.refreshcount = 0;
            PLAYER.fashioncostumeShop.refreshcount = 0;
            mFashionShopSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Has no body, so REFRESH_INTERSHOP changes no state and moves no tracker.
    /// </summary>
    private void RefreshInterShopTime(System.DateTime now, int timeIndex) {
    }

    /// <summary>
    /// Deletes the per-day pet reward flag. Unlike the shop keys, this one is keyed by account_id,
    /// not by the actor uid.
    /// </summary>
    private void RefreshPetGetPerDay(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Pets_Reward_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mGetPetPerDaySyncTime)) {
            PlayerPrefs.DeleteKey("PetGetDay" + PLAYER.account_id);
            mGetPetPerDaySyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Sets every elite dungeon's remaining purchases to OutstandingBuyFreq from the VIP row for
    /// the current VIP level. The level is read when the reset fires, not when the player logged
    /// in.
    /// </summary>
    private void RefreshEliteDungeonBuy(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Stage_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mEliteBuySyncTime)) {
            Data data = DataListManager.inst.GetData("VIP", VIPManager.Inst.VIPLevel);
            foreach (DungeonInfo info in PLAYER.TotalEliteDungeonInfo.Values)
            {
                info.BuyRestTime = data.GetInt("OutstandingBuyFreq");
            }
            
            mEliteBuySyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the wonderland purchase count. Values of 0 or less are left as they are.
    /// </summary>
    private void RefreshUnRealBuy(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "DreamStage_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mUnRealBuySyncTime))
        {
            if (PLAYER.Currrencise[CurrenciesType.UnrealBuyFreq] > 0)
            {
                PLAYER.Currrencise[CurrenciesType.UnrealBuyFreq] = 0;
            }
            mUnRealBuySyncTime = GetSyncTime();
        }  
    }

    /// <summary>
    /// Zeroes the arena purchase count when positive. The VIP row it reads is not used in this
    /// reset.
    /// </summary>
    private void RefreshJJCBuy(System.DateTime now, int timeIndex) {

        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Arena_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mJJCBuySyncTime)) {
            Data data = DataListManager.inst.GetData("VIP", VIPManager.Inst.VIPLevel);
            
             if (PLAYER.Currrencise[CurrenciesType.JJCBuyFreq] > 0) {
                PLAYER.Currrencise[CurrenciesType.JJCBuyFreq] = 0;
            }
             
            mJJCBuySyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the fashion coin purchase count. Unlike the buy resets around it, it has no
    /// positivity check.
    /// </summary>
    private void RefreshFashionBuyTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "FashionCoin_UnitPrice_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mFashionSyncTime))
        {
            PLAYER.Currrencise[CurrenciesType.FashionCoinBuyFreq] = 0;
            mFashionSyncTime = GetSyncTime();
        }
    }


    /// <summary>
    /// Zeroes the virtue value purchase count when positive. The VIP allowance read here is not
    /// used in the reset.
    /// </summary>
    private void RefreshVirtueBuyTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "VirtueVal_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mVirtueSyncTime))
        {
            int totalBuyFreq = PLAYER.CurrentActorInfo.VIPData.GetInt("VirtueValueBuyFreq");

            if (PLAYER.Currrencise[CurrenciesType.VirtueValueBuyFreq] > 0)
            {
                PLAYER.Currrencise[CurrenciesType.VirtueValueBuyFreq] = 0;
            }
            
            mVirtueSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the gold purchase count when positive, following the same pattern as the virtue
    /// reset.
    /// </summary>
    private void RefreshGoldBuyTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Gold_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mGoldSyncTime))
        {
            int totalBuyFreq = PLAYER.CurrentActorInfo.VIPData.GetInt("CoinBuyFreq");

            if (PLAYER.Currrencise[CurrenciesType.CoinBuyFreq] > 0)
            {
                PLAYER.Currrencise[CurrenciesType.CoinBuyFreq] = 0;
            }
            
            mGoldSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the wisdom value purchase count when positive.
    /// </summary>
    private void RefreshWisdomBuyTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "Wisdom_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mWisdomSyncTime))
        {
            int totalBuyFreq = PLAYER.CurrentActorInfo.VIPData.GetInt("WisdomValueBuyFreq");

             if (PLAYER.Currrencise[CurrenciesType.WisdomValueBuyFreq] > 0)
            {
                PLAYER.Currrencise[CurrenciesType.WisdomValueBuyFreq] = 0;
            }
             
            mWisdomSyncTime = GetSyncTime();
        }
    }

    /// <summary>
    /// Zeroes the stamina purchase count when positive. Its tracker is separate from mPhySyncTime,
    /// so buying and auto-recovery run on independent clocks.
    /// </summary>
    private void RefreshPhyBuyTime(System.DateTime now, int timeIndex) {
        string cur_1 = DataListManager.inst.GetData("RefershTiming", "PhyPoint_Purchanse_Refresh").GetString("Timing" + (timeIndex + 1));
        if (cur_1 == null || cur_1 == string.Empty)
            return;

        if (CheckRefresh(cur_1, now, mPhyBuySyncTime))
        {
             if (PLAYER.Currrencise[CurrenciesType.PhysicalBuyFreq] > 0)
            {
                PLAYER.Currrencise[CurrenciesType.PhysicalBuyFreq] = 0;
            }
             
            mPhyBuySyncTime = GetSyncTime();
        }
    }

     

    /// <summary>
    /// Returns whole UTC seconds since the epoch, as a string. ToUniversalTime treats a Local or
    /// Unspecified input as local time. Convert.ToInt64 rounds to the nearest second, so 99.6
    /// seconds gives "100".
    /// </summary>
    public string GetCurTimestamp(System.DateTime time) {
        return System.Convert.ToInt64((time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }


    /// <summary>
    /// Converts epoch seconds to a UTC+8 wall-clock time, whatever the device's zone. UnixStartTime
    /// converts back to 1970-01-01 00:00 UTC, then 8 hours and sec are added. Example: sec 0 gives
    /// 1970-01-01 08:00, and sec 3600 gives 09:00.
    /// </summary>
    public System.DateTime GetBeijingTime(int sec) {
        System.DateTime dtime = System.TimeZoneInfo.ConvertTimeToUtc(UnixStartTime);
        dtime = dtime.AddHours(8);
        return dtime.AddSeconds(sec);
    }

    /// <summary>
    /// Adds the seconds to the epoch with no zone shift, so the result is the UTC wall time with
    /// Unspecified kind. Example: 86400 gives 1970-01-02 00:00.
    /// </summary>
    public System.DateTime GetDateTime(int seconds) {
        System.DateTime time;
        System.DateTime now = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        time = now.AddSeconds(seconds);
        return time;
    }

    /// <summary>
    /// Gives the local wall time for epoch seconds, because UnixStartTime is already the epoch in
    /// local time. Example: on a UTC+8 device, 0 gives 1970-01-01 08:00.
    /// </summary>
    public System.DateTime GetCurUnixTimeStamp(int sec) {
        return UnixStartTime.AddSeconds(sec);
    }

    /// <summary>
    /// Returns milliseconds since the epoch. DateTime subtraction ignores Kind, so time must be a
    /// local wall-clock value to match UnixStartTime. Example: a time one second after
    /// UnixStartTime gives 1000.
    /// </summary>
    public ulong GetUnixTimeStamp(System.DateTime time) {
        ulong timestamp = (ulong)(time - UnixStartTime).TotalMilliseconds;
        return timestamp;
    }

    /// <summary>
    /// Same local-time basis as GetUnixTimeStamp, but in whole seconds, truncated by the int cast
    /// and returned as text.
    /// </summary>
    public string GetUnixTimeStampSeconds(System.DateTime time) {
        return ((int)(time - UnixStartTime).TotalSeconds).ToString();
    }
}
