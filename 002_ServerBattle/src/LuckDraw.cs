/*
 * Client-side state for the lucky wheel activities: two accumulation draws (normal and advanced)
 * and two diamond draws. Static properties pick the current Turntable config row by checking the
 * synced server time against start and end windows, which are parsed once and cached in static
 * lists. CurActivityDataList then gathers the TurntableExt reward rows for those rows, and Init
 * sorts them into four reward lists and loads costs and spin timings. Server replies arrive
 * through the On* methods, which use SortReward to trim each type's message history to the newest
 * MaxShowNum entries and push it to the matching panel.
 */
using System;
using System.Collections.Generic;
using DataProperty;

/// <summary>
/// One line of draw history. Each construction takes the next value of the static TotalToken
/// counter, so Token orders messages by the order they were created on this client.
/// </summary>
public class LuckDrawMsg
{
    public string PlayerName;
    public string ItemName;
    public string Dec;
    public int ItemNum;
    public static int TotalToken = 0;
    public int Token = 0;
    public bool Show = false;
    public LuckDrawMsg(string player, int id, int num, string dec, bool show)
    {
        this.PlayerName = player;
        // The item name is resolved from the item id at construction; only the name is kept, not
        // the id.
        this.ItemName = PLAYER.GetTargetName(id);
        this.ItemNum = num;
        ++TotalToken;
        this.Token = TotalToken;
        this.Dec = dec;
        this.Show = show;
    }
}

public class LuckDraw
{
    #region//外部的变量和方法定义
    /// <summary>
    /// Draw type ids shared by requests, replies and the history dictionaries. Types 1 and 2 go to
    /// Panel_LuckyDraw, and 3 and 4 go to Panel_DiamondLuckyDraw.
    /// </summary>
    public const int Normal = 1;    //对应protocol中定义的顺序
    public const int Advanced = 2;
    public const int DiamondNor = 3;
    public const int DiamondAdv = 4;

    #region//可能需要修改的参数声明

    public int NormalAddCost = 100;           //消耗奖券数
    public int AdvancedAddCost = 1000;        //消耗奖券数
    public float StartSpeed;                //匀速转动的速度
    public float StartDuring;               //转动的时间
    public float StartTotalAngle;           //转动总角度
    public float SlowSpeed;                 //减速转动的速度
    public float SlowDownDetal;             //减速时间
    public float StopDuringAngle;
    public float StopDuring;                //停了转动的时间
    public float AutoDetal;                 //自动时间
    public float AutoTenDetal;
    public int MaxShowNum = 20;             //最多显示记录数
    #endregion

    public System.DateTime StartTime;
    public System.DateTime EndTime;
    public System.DateTime DiamondStartTime;
    public System.DateTime DiamondEndTime;

    /// <summary>
    /// Diamond prices. Init replaces them from the active diamond row and derives each ten-draw
    /// price as ten times the discounted single price, e.g. 98 * 10 = 980.
    /// </summary>
    public int DiamondNormalCost = 100;
    public int DiamondNormalDiscount = 98;
    public int DiamondTenNormalCost = 1000;
    public int DiamondAdvancedCost = 500;
    public int DiamondAdvancedDiscount = 490;
    public int DiamondTenAdvancedCost = 5000;

    /// <summary>
    /// Init fills these from strings of "key:value" pairs separated by '|', e.g. "1:100|2:90"
    /// becomes {1: 100, 2: 90}.
    /// </summary>
    public Dictionary<int, int> DiamondNormalSingle = new Dictionary<int, int>();
    public Dictionary<int, int> DiamondAdvancedSingle = new Dictionary<int, int>();

    /// <summary>
    /// Draw history per type, keyed by Token. SortReward trims each dictionary in place to the
    /// newest MaxShowNum messages.
    /// </summary>
    public Dictionary<int, LuckDrawMsg> MsgNormalList = new Dictionary<int, LuckDrawMsg>();
    public Dictionary<int, LuckDrawMsg> MsgAdvancedList = new Dictionary<int, LuckDrawMsg>();
    public Dictionary<int, LuckDrawMsg> MsgDiamondNormalList = new Dictionary<int, LuckDrawMsg>();
    public Dictionary<int, LuckDrawMsg> MsgDiamondAdvancedList = new Dictionary<int, LuckDrawMsg>();

    /// <summary>
    /// Reward slots for the current activities, split by the Group column (1 to 4). Rows with any
    /// other group are dropped.
    /// </summary>
    public List<LuckyDrawRewardInfo> NormalList = new List<LuckyDrawRewardInfo>();
    public List<LuckyDrawRewardInfo> AdvancedList = new List<LuckyDrawRewardInfo>();
    public List<LuckyDrawRewardInfo> DiamondNormalList = new List<LuckyDrawRewardInfo>();
    public List<LuckyDrawRewardInfo> DiamondAdvancedList = new List<LuckyDrawRewardInfo>();
    #endregion

    #region//private变量
    private static LuckDraw mInst = null;
    /// <summary>
    /// Flattened start/end pairs, one pair per Turntable row. Entry 2k is the start and 2k+1 the
    /// end of the row with ID k+1. The lists are filled on first use and never refreshed.
    /// </summary>
    private static List<System.DateTime> turntableList = new List<System.DateTime>();
    private static List<System.DateTime> diamondTurntableList = new List<System.DateTime>();
    #endregion

    #region//属性
    /// <summary>
    /// Created on first access and shared afterwards.
    /// </summary>
    public static LuckDraw Inst
    {
        get
        {
            if (mInst == null)
            {
                mInst = new LuckDraw();
            }
            return mInst;
        }
    }

    /// <summary>
    /// Gives the number of whole draws the accumulated amount pays for, e.g. 250 / 100 = 2.
    /// NormalAddCost must be non-zero or the division throws.
    /// </summary>
    public int NormalRestTime
    {
        get
        {
            return VIPManager.Inst.NormalAccumulate / NormalAddCost;
        }
    }

    public int AdvancedRestTime
    {
        get
        {
            return VIPManager.Inst.AdvancedAccumulate / AdvancedAddCost;
        }
    }

    public int DiamondNorSingleTime
    {
        get { return VIPManager.Inst.NormalFreeCnt + 1; }
    }

    public int DiamondAdvSingleTime
    {
        get { return VIPManager.Inst.AdvancedFreeCnt + 1; }
    }

    /// <summary>
    /// Looks up the current row's window again by ID. This assumes Turntable IDs run 1, 2, 3… in
    /// the same order the rows were added to turntableList. A null row, meaning no window contains
    /// now, counts as closed.
    /// </summary>
    public bool IsOpen
    {
        get
        {
            System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            DataProperty.Data mainData = LuckDraw.LuckDrawData;
            if (mainData != null)
            {
                if (now < turntableList[(mainData.ID - 1) * 2] || now > turntableList[((mainData.ID - 1) * 2) + 1])
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    public bool IsDiamondOpen
    {
        get
        {
            System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            DataProperty.Data mainData = LuckDraw.DiamondLuckDrawData;
            if (mainData != null)
            {
                if (now < diamondTurntableList[(mainData.ID - 1) * 2] || now > diamondTurntableList[((mainData.ID - 1) * 2) + 1])
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Gives the amount still needed for the next draw. With an accumulation of 250 and a cost of
    /// 100, the remainder is 50 and the result is 50. An exact multiple such as 300 gives the full
    /// 100, never 0.
    /// </summary>
    public int NormalDiffToNext
    {
        get
        {
            int mod = VIPManager.Inst.NormalAccumulate % NormalAddCost;
            return NormalAddCost - mod;
        }
    }

    public int AdvancedDiffToNext
    {
        get
        {
            int mod = VIPManager.Inst.AdvancedAccumulate % AdvancedAddCost;
            return AdvancedAddCost - mod;
        }
    }
    #endregion

    /// <summary>
    /// When an activity has closed, asks the player info panel to refresh its entry for that
    /// activity. Open activities are left alone.
    /// </summary>
    public void CheckEnable()
    {
        if (!IsOpen)
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateLuckyDraw();
        }
        if (!IsDiamondOpen)
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateDiamondLuckyDraw();
        }
    }

    /// <summary>
    /// Clearing the two cost dictionaries matters because Init adds to them with Dictionary.Add,
    /// which throws on a repeated key.
    /// </summary>
    private void Reset()
    {
        this.NormalList.Clear();
        this.AdvancedList.Clear();
        this.DiamondNormalList.Clear();
        this.DiamondAdvancedList.Clear();
        this.DiamondNormalSingle.Clear();
        this.DiamondAdvancedSingle.Clear();
    }

    /// <summary>
    /// Rebuilds everything from config for the activities active now. When both rows are active,
    /// the diamond row's spin timings overwrite the normal row's, because they share the same
    /// fields. Dates here use DateTime.Parse, while the windows use DateTimeParse.
    /// </summary>
    public void Init()
    {
        Reset();
        Dictionary<int, DataProperty.Data> dates = LuckDraw.CurActivityDataList;
        foreach (DataProperty.Data item in dates.Values)
        {
            string mType = item.GetString("Type");
            int mNum = item.GetInt("Num");
            int mItemsID = item.GetInt("ItemsID");
            int mGroup = item.GetInt("Group");
            LuckyDrawRewardInfo info = new LuckyDrawRewardInfo(mType, mItemsID, mNum, item.ID);
            if (mGroup == 1)
            {
                this.NormalList.Add(info);
            }
            else if (mGroup == 2)
            {
                this.AdvancedList.Add(info);
            }
            else if (mGroup == 3)
            {
                this.DiamondNormalList.Add(info);
            }
            else if (mGroup == 4)
            {
                this.DiamondAdvancedList.Add(info);
            }
        }

        DataProperty.Data mainData = LuckDraw.LuckDrawData;
        DataProperty.Data diamondData = LuckDraw.DiamondLuckDrawData;
        if (mainData != null)
        {
            StartTime = System.DateTime.Parse(mainData.GetString("StartDate"));
            EndTime = System.DateTime.Parse(mainData.GetString("EndDate"));

            NormalAddCost = mainData.GetInt("NormalCost");
            AdvancedAddCost = mainData.GetInt("AdvancedCost");

            StartSpeed = mainData.GetFloat("FastSpeed");
            StartDuring = mainData.GetFloat("StartDuring");
            StartTotalAngle = mainData.GetFloat("StartTotal");
            SlowDownDetal = mainData.GetFloat("SlowDownDetal");
            StopDuringAngle = mainData.GetFloat("StopDuringAngle");
            StopDuring = mainData.GetFloat("StopDuring");
            AutoDetal = mainData.GetFloat("AutoDetal");
            AutoTenDetal = mainData.GetFloat("AutoTenDetal");
        }

        if (diamondData != null)
        {
            DiamondStartTime = System.DateTime.Parse(diamondData.GetString("DiamondStartDate"));
            DiamondEndTime = System.DateTime.Parse(diamondData.GetString("DiamondEndDate"));

            DiamondNormalDiscount = diamondData.GetInt("NormalDiamondDiscount");
            DiamondAdvancedDiscount = diamondData.GetInt("AdvancedDiamondDiscount");
            DiamondNormalCost = diamondData.GetInt("NormalDiamondCost");
            // The ten-draw price is computed from the discounted single price, not read from
            // config.
            DiamondTenNormalCost = DiamondNormalDiscount * 10;
            DiamondAdvancedCost = diamondData.GetInt("AdvancedDiamondCost");
            DiamondTenAdvancedCost = DiamondAdvancedDiscount * 10;
            string temp = diamondData.GetString("NormalDiamondCostSingle");
            // Each '|'-separated entry must be "key:value" with integer parts. A malformed entry
            // throws from int.Parse or from the index, and a repeated key throws from Add.
            string[] tempMsgList = temp.Split('|');
            for (int i = 0; i < tempMsgList.Length; i++)
            {
                string[] tempItem = tempMsgList[i].Split(':');
                DiamondNormalSingle.Add(int.Parse(tempItem[0]), int.Parse(tempItem[1]));
            }

            temp = diamondData.GetString("AdvancedDiamondCostSingle");
            tempMsgList = temp.Split('|');
            for (int i = 0; i < tempMsgList.Length; i++)
            {
                string[] tempItem = tempMsgList[i].Split(':');
                DiamondAdvancedSingle.Add(int.Parse(tempItem[0]), int.Parse(tempItem[1]));
            }

            StartSpeed = diamondData.GetFloat("FastSpeed");
            StartDuring = diamondData.GetFloat("StartDuring");
            StartTotalAngle = diamondData.GetFloat("StartTotal");
            SlowDownDetal = diamondData.GetFloat("SlowDownDetal");
            StopDuringAngle = diamondData.GetFloat("StopDuringAngle");
            StopDuring = diamondData.GetFloat("StopDuring");
            AutoDetal = diamondData.GetFloat("AutoDetal");
            AutoTenDetal = diamondData.GetFloat("AutoTenDetal");
        }
    }

    public void RequestRewardsList(int type)
    {
        UI.Wait(true);
        NET.GAME_REQ.Request_LuckyRewardHistory(type);
    }

    /// <summary>
    /// Accumulation draws ignore isTen, and a type outside 1 to 4 sends nothing.
    /// </summary>
    public void RequestStartReward(int type, bool isTen = false)
    {
        if (type == LuckDraw.Normal || type == LuckDraw.Advanced)
        {
            NET.GAME_REQ.Request_LuckyReward(type);
        }
        else if (type == LuckDraw.DiamondNor || type == LuckDraw.DiamondAdv)
        {
            NET.GAME_REQ.Request_DiamondLuckyReward(type, isTen);
        }
    }

    /// <summary>
    /// Re-runs Init before opening the panel, so costs and reward lists match the activity active
    /// at this moment. Any type other than 1 to 4 makes SortReward throw.
    /// </summary>
    public void OnRecRewardsList(int type)
    {
        Init();
        Dictionary<int, LuckDrawMsg> msgList = SortReward(type);
        if (type == LuckDraw.Normal || type == LuckDraw.Advanced)
        {
            Panel_LuckyDraw.State curType = Panel_LuckyDraw.State.Normal;
            if (type == LuckDraw.Normal)
            {
                curType = Panel_LuckyDraw.State.Normal;
            }
            else if (type == LuckDraw.Advanced)
            {
                curType = Panel_LuckyDraw.State.Advanced;
            }

            Panel_LuckyDraw panel = UI.GetPanel<Panel_LuckyDraw>();
            panel.SetVisible(true, false, false);
            panel.Init(curType);
            panel.OnRefreshMsg(msgList);
        }
        else if (type == LuckDraw.DiamondNor || type == LuckDraw.DiamondAdv)
        {
            Panel_DiamondLuckyDraw.State curType = Panel_DiamondLuckyDraw.State.Normal;
            if (type == LuckDraw.DiamondNor)
            {
                curType = Panel_DiamondLuckyDraw.State.Normal;
            }
            else if (type == LuckDraw.DiamondAdv)
            {
                curType = Panel_DiamondLuckyDraw.State.Advanced;
            }

            Panel_DiamondLuckyDraw panel = UI.GetPanel<Panel_DiamondLuckyDraw>();
            panel.SetVisible(true, false, false);
            panel.Init(curType);
            panel.OnRefreshMsg(msgList);
        }
    }

    /// <summary>
    /// Refreshes the history text without running Init. Any type other than 1 or 2 goes to the
    /// diamond panel.
    /// </summary>
    public void OnUpdateRewardList(int type)
    {
        Dictionary<int, LuckDrawMsg> msgList = SortReward(type);
        if (type == LuckDraw.Normal || type == LuckDraw.Advanced)
        {
            //播放文字动画
            Panel_LuckyDraw panel = UI.GetPanel<Panel_LuckyDraw>();
            panel.OnRefreshMsg(msgList);
        }
        else
        {
            //播放文字动画
            Panel_DiamondLuckyDraw panel = UI.GetPanel<Panel_DiamondLuckyDraw>();
            panel.OnRefreshMsg(msgList);
        }
    }

    //通知客户端开始转动动画且奖品已成功给予玩家
    public void OnRecReward(int group, int id)
    {
        // rewardData is the TurntableExt row of the won slot, and its Area column is passed to
        // StopRouting. Panels are updated only while visible. Group 1 or 2 also flags the recharge
        // red dot even when the panel is hidden, and any other group is treated as diamond.
        DataProperty.Data rewardData = DataListManager.inst.GetData("TurntableExt", id);
        if (group == LuckDraw.Normal || group == LuckDraw.Advanced)
        {
            if (UI.IsPanelVisible <Panel_LuckyDraw>())
            {
                Panel_LuckyDraw panel = UI.GetPanel<Panel_LuckyDraw>();
                panel.StopRouting(rewardData.GetInt("Area"));
                panel.UpdateInfo();

                string name = GetRewardName(id);
                panel.StartCoroutine(panel.ShowRewardDelay(name));
            }

            //更新充值图标
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Recharge].Changed = true;
        }
        else
        {
            if (UI.IsPanelVisible<Panel_DiamondLuckyDraw>())
            {
                Panel_DiamondLuckyDraw panel = UI.GetPanel<Panel_DiamondLuckyDraw>();
                panel.StopRouting(rewardData.GetInt("Area"));
                panel.UpdateInfo();

                string name = GetRewardName(id);
                panel.StartCoroutine(panel.ShowRewardDelay(name));
            }
        }
    }

    /// <summary>
    /// Any non-zero value in the ShowInPanel column counts as true.
    /// </summary>
    public bool ShowInPanel(int id)
    {
        DataProperty.Data itemData = DataProperty.DataListManager.inst.GetData("TurntableExt", id);
        int mReward = itemData.GetInt("ShowInPanel");
        if (mReward == 0)
        {
            return false;
        }
        return true;
    }

    public bool Show(int id)
    {
        DataProperty.Data itemData = DataProperty.DataListManager.inst.GetData("TurntableExt", id);
        int mReward = itemData.GetInt("ShowAnnounce");
        if (mReward == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Converts a TurntableExt row id to the display name of the item it awards.
    /// </summary>
    public string GetRewardName(int id)
    {
        DataProperty.Data itemData = DataProperty.DataListManager.inst.GetData("TurntableExt", id);
        int mItemsID = itemData.GetInt("ItemsID");
        return PLAYER.GetTargetName(mItemsID);
    }

    public int GetRewardNum(int id)
    {
        DataProperty.Data itemData = DataProperty.DataListManager.inst.GetData("TurntableExt", id);
        int mNum = itemData.GetInt("Num");
        return mNum;
    }

    public string GetRewardDec(int id)
    {
        DataProperty.Data itemData = DataProperty.DataListManager.inst.GetData("TurntableExt", id);
        string dec = itemData.GetString("Dec");
        return dec;
    }

    public int GetRewardId(int id)
    {
        DataProperty.Data itemData = DataProperty.DataListManager.inst.GetData("TurntableExt", id);
        int mItemsID = itemData.GetInt("ItemsID");
        return mItemsID;
    }

    #region//内部方法

    //排序，获取整理后的消息列表
    private Dictionary<int, LuckDrawMsg> SortReward(int type)
    {
        // Copies the messages out, sorts them by ascending Token and refills the same dictionary
        // with the last MaxShowNum, so the stored history is trimmed as well. With 25 messages and
        // MaxShowNum 20, start is 5 and indexes 5 to 24, the newest 20, are kept. With 8 messages,
        // start is clamped from -12 to 0.
        List<LuckDrawMsg> msgList = new List<LuckDrawMsg>();
        Dictionary<int, LuckDrawMsg> result = null;
        switch(type)
        {
            case LuckDraw.Normal:
                result = MsgNormalList;
                break;
            case LuckDraw.Advanced:
                result = MsgAdvancedList;
                break;
            case LuckDraw.DiamondNor:
                result = MsgDiamondNormalList;
                break;
            case LuckDraw.DiamondAdv:
                result = MsgDiamondAdvancedList;
                break;
        }
        foreach (var item in result.Values)
        {
            msgList.Add(item);
        }
        msgList.Sort(OrderByToken);
        int start = result.Count - MaxShowNum;
        int end = result.Count;
        // result refers to the member dictionary, so this clear empties it, and the loop below
        // refills it.
        result.Clear();
        start = start >= 0 ? start : 0;
        for (int i = start; i < end; i++)
        {
            result.Add(msgList[i].Token, msgList[i]);
        }
        return result;
    }

    /// <summary>
    /// Ascending comparison on Token for List.Sort, oldest first.
    /// </summary>
    private int OrderByToken(LuckDrawMsg msg1, LuckDrawMsg msg2)
    {
        if (msg1.Token > msg2.Token)
        {
            return 1;
        }
        else if (msg1.Token == msg2.Token)
        {
            return 0;
        }
        return -1;
    }
    
    /// <summary>
    /// Expects numeric "year-month-day hour:minute:second" with a single space between date and
    /// time. Any other shape throws from indexing or from int.Parse.
    /// </summary>
    public static System.DateTime DateTimeParse(string message)
    {
        string[] dateMsg = message.Split(' ');
        string[] wholeDate = dateMsg[0].Split('-');
        string[] wholeTime = dateMsg[1].Split(':');
        return new System.DateTime(int.Parse(wholeDate[0]), int.Parse(wholeDate[1]), int.Parse(wholeDate[2]), int.Parse(wholeTime[0]), int.Parse(wholeTime[1]), int.Parse(wholeTime[2]));
    }
    #endregion

    /// <summary>
    /// Returns the first Turntable row whose inclusive window contains the synced time, or null.
    /// The row ID is derived from the pair's position: pair k (entries 2k and 2k+1) maps to ID k+1.
    /// </summary>
    public static DataProperty.Data LuckDrawData
    {
        get
        {
            System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            // Windows are read only once, so later config changes are not picked up.
            if (turntableList.Count == 0)
            {
                DataProperty.DataList datalist = DataListManager.inst.GetDataList("Turntable");
                foreach (DataProperty.Data item in datalist.AllData.Values)
                {
                    System.DateTime timeStart = LuckDraw.DateTimeParse(item.GetString("StartDate"));
                    System.DateTime timeEnd = LuckDraw.DateTimeParse(item.GetString("EndDate"));
                    turntableList.Add(timeStart);
                    turntableList.Add(timeEnd);
                }
            }

            for (int i = 0; i < turntableList.Count; i += 2)
            {
                if (now >= turntableList[i] && now <= turntableList[i + 1])
                {
                    return DataListManager.inst.GetData("Turntable", (i / 2) + 1);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Same lookup over the diamond windows, read from the diamond date columns of the same
    /// Turntable rows.
    /// </summary>
    public static DataProperty.Data DiamondLuckDrawData
    {
        get
        {
            System.DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
            if (diamondTurntableList.Count == 0)
            {
                DataProperty.DataList datalist = DataListManager.inst.GetDataList("Turntable");
                foreach (DataProperty.Data item in datalist.AllData.Values)
                {
                    System.DateTime timeStart = LuckDraw.DateTimeParse(item.GetString("DiamondStartDate"));
                    System.DateTime timeEnd = LuckDraw.DateTimeParse(item.GetString("DiamondEndDate"));
                    diamondTurntableList.Add(timeStart);
                    diamondTurntableList.Add(timeEnd);
                }
            }
            for (int i = 0; i < diamondTurntableList.Count; i += 2)
            {
                if (now >= diamondTurntableList[i] && now <= diamondTurntableList[i + 1])
                {
                    return DataListManager.inst.GetData("Turntable", (i / 2) + 1);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Builds a new dictionary on every call, keyed by TurntableExt row ID. It holds the rows whose
    /// time column equals the ID of the current normal or diamond row. Each access re-runs both
    /// window lookups.
    /// </summary>
    public static Dictionary<int, DataProperty.Data> CurActivityDataList
    {
        get
        {
            DataProperty.Data mainData = LuckDraw.LuckDrawData;
            DataProperty.Data diamondData = LuckDraw.DiamondLuckDrawData;
            Dictionary<int, DataProperty.Data> result = new Dictionary<int, DataProperty.Data>();
            DataProperty.DataList datalist = DataProperty.DataListManager.inst.GetDataList("TurntableExt");
            foreach (DataProperty.Data item in datalist.AllData.Values)
            {
                if ((mainData != null && mainData.ID == item.GetInt("time")) || (diamondData != null && diamondData.ID == item.GetInt("time")))
                {
                    if (!result.ContainsKey(item.ID))
                    {
                        result.Add(item.ID, item);
                    }
                }
            }
            return result;
        }
    }
}
