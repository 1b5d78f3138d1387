/*
 * Manages a wall of 28 red packets that the player opens one at a time. OnRedPackWallInfo rebuilds
 * packDic from the server's "index:star" list and fills every unlisted index from 1 to 28 with a
 * closed pack. RedPack.Open sets curPack before it sends a request. The reply in OnRedPackOpen
 * marks that pack open, copies the server counters back into the shared static fields and redraws
 * Panel_ChristmasActivity. Costs, limits, rewards and reset rules come from the WelfareConfig,
 * RedPacketWallConfig and RedPacketWallCost tables, which are read fresh on each property access.
 */
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RedPackManager
{
    public static Dictionary<int, RedPack> packDic = new Dictionary<int, RedPack>();

    public static int openCntHistory;
    public static int openCntToday;
    public static int resetCnt;

    private static List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();

    public static DateTime StartTime
    {
        get
        {
            Data data = DataListManager.inst.GetData("WelfareConfig", 1);
            DateTime worldTime = DateTime.Parse(data.GetString("ChristmasStart"));
            return worldTime;
        }
    }

    public static DateTime EndTime
    {
        get
        {
            Data data = DataListManager.inst.GetData("WelfareConfig", 1);
            DateTime worldTime = DateTime.Parse(data.GetString("ChristmasEnd"));
            return worldTime;
        }
    }

    public static bool ResetOpenCondi
    {
        get
        {
            Data data = DataListManager.inst.GetData("RedPacketWallConfig", 1);
            // Reset is offered only when all three checks pass. The VIP ID must be strictly above
            // resetMinVipLV. The remaining packs must be below resetMinRemainingNums: with 25
            // opened, 28 - 25 = 3, which passes a minimum of 5. Resets used must also be under
            // resetMaxCount.
            if (data.GetInt("resetMinVipLV") < PLAYER.CurrentActorInfo.VIPData.ID
                && OpenCntHistoryTotal - openCntHistory < data.GetInt("resetMinRemainingNums")
                && ResetCntTotal > resetCnt)
            {
                return true;
            }
            return false;
        }
    }

    public static int CanOpenCnt
    {
        get
        {
            return PLAYER.CurrentActorInfo.VIPData.GetInt("RedPacketWallOpenNum");
        }
    }

    public static bool CanOpen
    {
        get
        {
            return openCntToday < CanOpenCnt;
        }
    }

    public static int OpenNextPackCost
    {
        get
        {
            // Cost rows are keyed by which open of the day comes next: after 2 opens today, row 3
            // is read; a missing row gives a cost of 0.
            Data data = DataListManager.inst.GetData("RedPacketWallCost", openCntToday + 1);
            if (data == null)
                return 0;

            return data.GetInt("cost");
        }
    }

    public static int OpenCntHistoryTotal { get { return 28; } }

    public static int ResetCost
    {
        get
        {
            Data data = DataListManager.inst.GetData("RedPacketWallConfig", 1);
            return data.GetInt("resetCostDiamond");
        }
    }

    public static int ResetCntTotal
    {
        get
        {
            Data data = DataListManager.inst.GetData("RedPacketWallConfig", 1);
            return data.GetInt("resetMaxCount");
        }
    }

    public static void OnRedPackWallInfo(PKS_ZC_REDPACKET_WALL msg)
    {
        openCntHistory = msg.HistoryCount;
        openCntToday = msg.DaylyCount;
        resetCnt = msg.ResetCount;
        packDic.Clear();
        if (!string.IsNullOrEmpty(msg.OpenInfo))
        {
            // OpenInfo lists opened packs as "index:star" pairs separated by '|', and each pair
            // becomes an open pack carrying its star.
            string[] packs = msg.OpenInfo.Split(new char[] { '|' });
            foreach (string packStr in packs)
            {
                string[] pack = packStr.Split(new char[] { ':' });
                int idx = ZALVEROUtil.ToInt(pack[0]);
                RedPack r = new RedPack(idx, true, ZALVEROUtil.ToInt(pack[1]));
                packDic.Add(idx, r);
            }
        }

        // Fills every index from 1 to 28 not named in OpenInfo with a closed pack, so the wall
        // always holds 28 keys after this runs.
        for (int i = 1; i < 28 + 1; i++)
        {
            if (packDic.ContainsKey(i))
                continue;

            RedPack r = new RedPack(i);
            packDic.Add(i, r);
        }
    }

    public static void ResetRequest()
    {
        NET.GAME_REQ.Request_ResetRedPackWall();
    }

    public static void OnReset(PKS_ZC_RESET_REDPACKET_WALL msg)
    {
        if (msg.Result == PKS_ZC_RESET_REDPACKET_WALL.RESULT.SUCCESS)
        {
            Reset();
            UI.GetPanel<Panel_ChristmasActivity>().Invalidate();
            UI.FloatingBox(TEXT.MESSAGE("RedPackResetSuccess"), 100, new Color(), 400);
        }
        else
            UI.FloatingBox(TEXT.MESSAGE("RedPackResetFail"), 100, new Color(), 400);
    }

    /// <summary>
    /// Clears only local state: today's and lifetime open counts go to zero and every pack closes,
    /// while resetCnt is left unchanged.
    /// </summary>
    public static void Reset()
    {
        openCntToday = 0;
        openCntHistory = 0;
        curPack = null;
        foreach (var item in packDic)
        {
            item.Value.Reset();
        }
    }

    public static List<PLAYER.RewardInfo> RewardList
    {
        get
        {
            // The same list instance is cleared and refilled on every read, so a list returned
            // earlier changes when this property is read again.
            rewardList.Clear();
            Data data = DataListManager.inst.GetData("RedPacketWallConfig", 1);
            string rewardStr = data.GetString("Reward");
            string[] itemStrs = rewardStr.Split(new char[] { '|' });
            foreach (string itemStr in itemStrs)
            {
                PLAYER.RewardInfo info = PLAYER.ParseReward(itemStr);
                rewardList.Add(info);
            }
            return rewardList;
        }
    }

    public static RedPack curPack;
}

public class RedPack
{
    public int idx;
    public bool isOpen;
    public int star;
    Action openCallback;

    public RedPack(int idx, bool isOpen = false, int star = 0)
    {
        this.idx = idx;
        this.isOpen = isOpen;
        this.star = star;
    }

    public void Open(Action callback = null)
    {
        // Stores this pack as curPack before the request, and the callback is held for
        // OnRedPackOpen.
        RedPackManager.curPack = this;
        NET.GAME_REQ.Request_RedPackWallInfo(idx);
        openCallback = callback;
    }

    public void OnRedPackOpen(PKS_ZC_GET_REDPACKET_WALL msg)
    {
        if(msg.Result == PKS_ZC_GET_REDPACKET_WALL.RESULT.SUCCESS)
        {
            isOpen = true;
            star = Parse(msg.Info.OpenInfo);
            RedPackManager.openCntHistory = msg.Info.HistoryCount;
            RedPackManager.openCntToday = msg.Info.DaylyCount;
            RedPackManager.resetCnt = msg.Info.ResetCount;
            UI.GetPanel<Panel_ChristmasActivity>().Invalidate();
        }
        else
            UI.FloatingBox(TEXT.MESSAGE("RedPackOpenFail"), 100, new Color(), 400);

        // The callback runs whether the open succeeded or failed.
        if (openCallback != null)
            openCallback();
    }

    public void Reset()
    {
        isOpen = false;
        star = 0;
    }

    public int Parse(string str)
    {
        // Looks up this pack's own index in an "index:star" list; pieces without a colon are
        // skipped, and -1 is returned when the index is absent.
        string[] packs = str.Split(new char[] { '|' });
        foreach (string packStr in packs)
        {
            string[] pack = packStr.Split(new char[] { ':' });
            if (pack.Length > 1)
            {
                int idx =  ZALVEROUtil.ToInt(pack[0]);
                if (idx == this.idx)
                    return ZALVEROUtil.ToInt(pack[1]);
                
            }
        }

        return -1;
    }
}
