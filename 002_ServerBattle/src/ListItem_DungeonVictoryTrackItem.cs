/*
 * Shows one victory-condition row during a dungeon run as a title and a content label, refreshed
 * on each OnUpdate call. VictoryCon selects the row's condition type. OnUpdate finds the live
 * condition of that type in the current WonderLand or Dungeon info and computes elapsed time as
 * synced time minus PLAYER.DungeonStartTime. Depending on the type and LimitTime, it then shows
 * either a countdown or the elapsed battle time. Awake must run first, because it fills the
 * name-keyed label lookups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ListItem_DungeonVictoryTrackItem : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Only its Type is read. The Param, Time and LimitTime values used come from the matching
    /// entry in the current dungeon info, not from this object.
    /// </summary>
    public PLAYER.VictoryCondition VictoryCon;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void OnUpdate()
    {
        List<PLAYER.VictoryCondition> conditions = null;
        // The condition list depends on the dungeon mode. In None mode nothing is updated, and the
        // labels keep their last text.
        if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.WonderLand)
            conditions = PLAYER.CurWLDungeonInfo.VictoryCondition;
        else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon)
            conditions = PLAYER.CurDungeonInfo.VictoryCondition;
        else if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.None)
            return;

        PLAYER.VictoryCondition victoryCondition = null;
        // Takes the first condition whose Type matches VictoryCon.Type, so when types repeat,
        // later entries are ignored.
        foreach (var temp in conditions)
        {
            if (VictoryCon.Type == temp.Type)
            {
                victoryCondition = temp;
                break;
            }
        }

        float param = victoryCondition.Param;

        // Elapsed time since the dungeon started, read from the refresh timer's synced clock. It
        // is recomputed on every call, so the labels change only as often as OnUpdate is called.
        TimeSpan runtime = Singleton<RefreshTimer>.inst.GetSyncTime() - PLAYER.DungeonStartTime;
        float fRuntimeSeconds = (float)runtime.TotalSeconds;
        switch (VictoryCon.Type)
        {
            case PLAYER.VictoryConditionType.Survival:
                {
                    // A Survival row without a time limit leaves both labels unchanged.
                    if (victoryCondition.LimitTime)
                    {

                        // Called before the WipeTest branch below reads PLAYER.PVERestSeconds.
                        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.PVESeconds);
                        if(PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon && PLAYER.CurDungeonInfo.DungeonType == (int)PLAYER.DungeonType.WipeTest)
                            mLabels["Title"].text = TEXT.LABEL("LimitSurviveToday");
                        else
                            mLabels["Title"].text = TEXT.LABEL("LimitSurvive");
                        // WipeTest counts down from the player's remaining PVE seconds, other
                        // types from the condition's Time. CurDungeonInfo is only read in
                        // Dungeon mode. Example: 30 s left with 12.5 s run shows "17.50" plus
                        // the seconds label.
                        float fLastTime = (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon && PLAYER.CurDungeonInfo.DungeonType == (int)PLAYER.DungeonType.WipeTest ? PLAYER.PVERestSeconds : victoryCondition.Time);
                        // Once time runs out, the content is a bare "0" without the seconds label,
                        // so a negative remainder is never shown.
                        if (fLastTime - fRuntimeSeconds <= 0)
                            mLabels["Content"].text = "0";
                        else
                            mLabels["Content"].text = (fLastTime - fRuntimeSeconds).ToString("f2") + TEXT.LABEL("Second");
                    }
                }
                break;
            case PLAYER.VictoryConditionType.Killl:
                if (victoryCondition.LimitTime)
                {
                    mLabels["Title"].text = TEXT.LABEL("LimitKill");
                    // Counts down from the condition's Time. With Time 60, it shows "40.00" plus
                    // the seconds label at 20 s elapsed, and "0" at 75 s.
                    if (victoryCondition.Time - fRuntimeSeconds <= 0)
                        mLabels["Content"].text = "0";
                    else
                        mLabels["Content"].text = (victoryCondition.Time - fRuntimeSeconds).ToString("f2") + TEXT.LABEL("Second");
                }
                else
                {
                    // Without a limit the row shows elapsed time instead, for example "12.50" plus
                    // the seconds label after 12.5 s.
                    mLabels["Title"].text = TEXT.LABEL("BattleTime");
                    mLabels["Content"].text = fRuntimeSeconds.ToString("f2") + TEXT.LABEL("Second");
                }
                break;
            case PLAYER.VictoryConditionType.Damage:
                if (victoryCondition.LimitTime)
                {
                    // Timed damage rows reuse the survival titles. Unlike the Survival case, the
                    // countdown always starts from the condition's Time, even for WipeTest.
                    if (PLAYER.DungeonModeInfo == PLAYER.DungeonMode.Dungeon && PLAYER.CurDungeonInfo.DungeonType == (int)PLAYER.DungeonType.WipeTest)
                        mLabels["Title"].text = TEXT.LABEL("LimitSurviveToday");
                    else
                        mLabels["Title"].text = TEXT.LABEL("LimitSurvive");
                    if (victoryCondition.Time - fRuntimeSeconds <= 0)
                        mLabels["Content"].text = "0";
                    else
                        mLabels["Content"].text = (victoryCondition.Time - fRuntimeSeconds).ToString("f2") + TEXT.LABEL("Second");
                }
                else
                {
                    mLabels["Title"].text = TEXT.LABEL("BattleTime");
                    mLabels["Content"].text = fRuntimeSeconds.ToString("f2") + TEXT.LABEL("Second");
                }
                break;
        }
    }

}
