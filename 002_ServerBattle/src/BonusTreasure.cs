/*
 * Tracks a timed bonus event made of a recharge window followed by a dividend window, judged
 * against the synced server clock from RefreshTimer. Update() scans the BonusTreasure table for
 * the row whose span, from recharge start to receive end, covers now. It copies that row's four
 * dates into the shared static fields. When the row's ID is higher than the last one loaded, it
 * refills dataList with the matching BonusTreasureExt tier rows. The tier properties read those
 * rows, and server messages set the counters and redraw Panel_BonusTreasure.
 */
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonusTreasure
{
    public static DateTime StartTime1;
    public static DateTime EndTime1;
    public static DateTime StartTime2;
    public static DateTime EndTime2;
    public static int currentTreasure;
    public static int currentTreasureReceive;
    /// <summary>
    /// ID of the event row whose tiers are in dataList; starting at 0 means the first matching row
    /// with a positive ID triggers a load.
    /// </summary>
    private static int lastTimeID = 0;

    public static List<Data> dataList = new List<Data>();

    public static bool IsRechargePeriod
    {
        get
        {
            DateTime worldTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            // Refreshes the window dates before comparing; IsDividendPeriod below does not, so it
            // relies on an earlier Update call.
            Update();
            return worldTime >= StartTime1 && worldTime <= EndTime1;
        }
    }

    public static bool IsDividendPeriod
    {
        get
        {
            DateTime worldTime = Singleton<RefreshTimer>.inst.GetSyncTime();
            return worldTime >= StartTime2 && worldTime <= EndTime2;
        }
    }


    public static string RechargeRestTime
    {
        get
        {
            TimeSpan ts = EndTime1 - Singleton<RefreshTimer>.inst.GetSyncTime();
            return ts.Days + "天" + ts.Hours + "小时" + ts.Minutes + "分";
        }
    }

    public static string Step
    {
        get
        {
            // Tests the highest threshold first so the best tier reached wins; with Money values
            // 100, 500 and 1000, a currentTreasure of 600 gives BonusStep2.
            if (currentTreasure >= dataList[2].GetInt("Money"))
                return TEXT.LABEL("BonusStep3");
            else if (currentTreasure >= dataList[1].GetInt("Money"))
                return TEXT.LABEL("BonusStep2");
            else if(currentTreasure >= dataList[0].GetInt("Money"))
                return TEXT.LABEL("BonusStep1");

            return TEXT.LABEL("nothing");
        }
    }

    public static int DailyDiamond
    {
        get
        {
            if (currentTreasure >= dataList[2].GetInt("Money"))
                return dataList[2].GetInt("Diamond");
            else if (currentTreasure >= dataList[1].GetInt("Money"))
                return dataList[1].GetInt("Diamond");
            else if (currentTreasure >= dataList[0].GetInt("Money"))
                return dataList[0].GetInt("Diamond");

            return 0;
        }
    }

    public static int CanGetCount
    {
        get
        {
            // Counts the current day: a StartTime2 of 00:00 on day 1 and a clock of 10:00 on day 3
            // give 2 whole days, plus 1, so 3.
            return (Singleton<RefreshTimer>.inst.GetSyncTime() - StartTime2).Days + 1;
        }
    }

    public static int TotalDays
    {
        get
        {
            return (EndTime2 - StartTime2).Days;
        }
    }

    public static void CheckVisible()
    {
        DateTime worldTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        Panel_PlayerInfoSimple playerInfoPanel = UI.GetPanel<Panel_PlayerInfoSimple>();
        Update();
        // The entry stays visible from recharge start through dividend end, spanning both windows.
        if (worldTime >= StartTime1 && worldTime <= EndTime2)
            playerInfoPanel.function.ShowBonusTreasure(true);
        else
            playerInfoPanel.function.ShowBonusTreasure(false);
    }

    /// <summary>
    /// Stores the server's counters, then recomputes the window so the panel redraw uses current
    /// dates and tiers.
    /// </summary>
    public static void Update(int current_treasure, int current_treasure_receive)
    {
        currentTreasure = current_treasure;
        currentTreasureReceive = current_treasure_receive;
        Update();
        if (UI.IsPanelVisible<Panel_BonusTreasure>())
        {
            Panel_BonusTreasure bonusTreasure = UI.GetPanel<Panel_BonusTreasure>();
            bonusTreasure.Invalidate();
        }
    }

    public static void Update()
    {
        DateTime worldTime = Singleton<RefreshTimer>.inst.GetSyncTime();
        DataList bonusDataList = DataListManager.inst.GetDataList("BonusTreasure");
        int curTimeID = -1;

        foreach (Data data in bonusDataList.AllData.Values)
        {
            DateTime ST1 = DateTime.Parse(data.GetString("RechargeStartDate"));
            DateTime ET1 = DateTime.Parse(data.GetString("RechargeEndDate"));
            DateTime ST2 = DateTime.Parse(data.GetString("ReceiveStartDate"));
            DateTime ET2 = DateTime.Parse(data.GetString("ReceiveEndDate"));

            // A later matching row overwrites the dates from an earlier one; when nothing matches,
            // the previous dates and dataList are kept.
            if (worldTime >= ST1 && worldTime <= ET2)
            {
                curTimeID = data.ID;
                StartTime1 = DateTime.Parse(data.GetString("RechargeStartDate"));
                EndTime1 = DateTime.Parse(data.GetString("RechargeEndDate"));
                StartTime2 = DateTime.Parse(data.GetString("ReceiveStartDate"));
                EndTime2 = DateTime.Parse(data.GetString("ReceiveEndDate"));
            }
        }

        if(curTimeID == -1)
            return;

        // Reloads tiers only when the matched ID rises, so repeated calls within the same event
        // skip the table scan.
        if(lastTimeID < curTimeID)
        {
            lastTimeID = curTimeID;
            dataList.Clear();

            DataList dataContentList = DataListManager.inst.GetDataList("BonusTreasureExt");
            foreach(Data data in dataContentList.AllData.Values)
            {
                if(data.GetInt("time") == curTimeID)
                {
                    dataList.Add(data);
                }
            }
        }
    }

    public static void OnGet(PKS_ZC_GET_BONUS_TREASURE msg)
    {
        if (msg.Result == PKS_ZC_GET_BONUS_TREASURE.RESULT.SUCCESS)
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("ResourceDiamond"), msg.Diamond), 100, new Color(), 400);
            // Adjusts the received count locally on success instead of waiting for a new server
            // update.
            currentTreasureReceive++;
            Panel_BonusTreasure bonusTreasure = UI.GetPanel<Panel_BonusTreasure>();
            bonusTreasure.Invalidate();
        }
    }

    public static void Refresh()
    {
        CheckVisible();
        if (UI.IsPanelVisible<Panel_BonusTreasure>())
        {
            Panel_BonusTreasure bonusTreasure = UI.GetPanel<Panel_BonusTreasure>();
            bonusTreasure.Invalidate();
        }
    }
}
