/*
 * Holds the client state of a timed pool where the player first puts in a currency amount and
 * later collects a return. The server sends the state as one string,
 * "row|getCount|openTime|putTime". Init parses it, picks the GoddessPool table row and derives
 * state: 0 while nothing waits to be collected, 1 once the get count is positive. Get sends put or
 * collect requests, and OnGet applies the reply. CheckVisible runs a 24-hour window from OpenTime
 * on the player info panel and closes the pool when it ends.
 */
using System;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

public class GoddessPool {

    /// <summary>
    /// Amount waiting to be collected. A positive value makes Init set state to 1.
    /// </summary>
    private static int curGetNum;
    public static DateTime OpenTime;
    public static DateTime PutTime;
    public static int curIndex;
    /// <summary>
    /// 0 means the next action is a put and 1 means an amount waits to be collected. Init derives
    /// it from curGetNum, and OnGet forces it back to 0 after a collect.
    /// </summary>
    public static int state;
    public static bool isOpen;
    public static Data curData;
    /// <summary>
    /// Remaining part of the 24-hour window, stored whenever the info panel is updated.
    /// </summary>
    public static TimeSpan PoolLevaeTime;
    public static string CurCoin
    {
        get
        {
            return Coin.QueryCoinNameCN(curData.GetInt("CurrencyID"));
        }
    }
    public static int CurPutNum
    {
        get {return curData.GetInt("PutNum");}
    }
    public static int CurGetNum
    {
        get { return curGetNum; }
    }
    /// <summary>
    /// Picks the message by state, by whether the row uses currency 3 and by the IsNextDay column.
    /// A state other than 0 or 1 gives an empty string.
    /// </summary>
    public static string Text1
    {
        get
        {
            if (state == 1)
            {
                if (curData.GetInt("CurrencyID") == 3)
                {
                    return string.Format(TEXT.MESSAGE("GoddessGoldTxt2"), CurPutNum, CurGetNum);
                }
                else
                {
                    if (curData.GetInt("IsNextDay") == 1)
                    {
                        return string.Format(TEXT.MESSAGE("GoddessFinish1"), curData.ID);
                    }
                    return string.Format(TEXT.MESSAGE("GoddessDiamondTxt2"), CurPutNum, CurGetNum);
                }

            }
            else if (state == 0)
            {
                if (curData.GetInt("CurrencyID") == 3)
                {
                    return string.Format(TEXT.MESSAGE("GoddessGoldTxt1"), CurPutNum, CurGetNum);
                }
                else
                {
                    if (curData.GetInt("IsNextDay") == 1 || curData.ID == 7)
                    {
                        return TEXT.MESSAGE("GoddessDiamondTxt3");
                    }
                    return TEXT.MESSAGE("GoddessDiamondTxt1");
                }
            }
            return string.Empty;
        }
    }

    public static string Text2
    {
        get
        {
            // Only rows with IsNextDay set to 1 get this extra line.
            if (curData.GetInt("IsNextDay") == 1)
            {
                return TEXT.MESSAGE("GoddessFinish2");
            }
            return string.Empty;
        }
    }

    public static string Text3
    {
        get
        {

            return string.Format(TEXT.MESSAGE("GoddessDiamondTxt2"), CurPutNum, CurGetNum);
        }
    }

    /// <summary>
    /// State 0 shows the put amount. Otherwise the get amount is shown, wrapped in colour markup
    /// unless NeedStartTimer is true.
    /// </summary>
    public static string BtnText
    {
        get {
            if (state == 0)
            {
                return TEXT.LABEL("Put") + CurPutNum + CurCoin;
            }
            else
            {
                if (NeedStartTimer)
                {
                    return TEXT.LABEL("PetWay1Go") + CurGetNum + CurCoin;
                }
                return "[FFFF64]" + TEXT.LABEL("PetWay1Go") + CurGetNum + CurCoin + "[-]";
            }
        }
    }

    /// <summary>
    /// Time from synced now until midnight at the start of the day after PutTime. Example: PutTime
    /// 15:00 on day D and now 20:00 on day D give 4 hours. The value goes negative once that
    /// midnight has passed.
    /// </summary>
    public static TimeSpan GetTime
    {
        get
        {
            DateTime dt = RefreshTimer.inst.GetSyncTime();
            dt = PutTime.AddDays(1);
            dt = new DateTime(dt.Year,dt.Month,dt.Day,0,0,0);
            return dt - RefreshTimer.inst.GetSyncTime();
        }
    }



    /// <summary>
    /// 是否能关闭UI
    /// </summary>
    public static bool CanClose
    {
        get {
            // Rows without IsNextDay = 1 can always close. Next-day rows can close only in state
            // 0.
            if (curData.GetInt("IsNextDay") != 1)
                return true;
            else
                return curData.GetInt("IsNextDay") == 1 && state == 0;
        }
    }

    public static bool NeedStartTimer
    {
        get {
            // True while a next-day row holds an uncollected amount.
            return curData.GetInt("IsNextDay") == 1 && state == 1;
        }
    }

    /// <summary>
    /// Acts only while open and while the info panel is visible. An elapsed time of zero or less is
    /// raised to one second. Example: OpenTime 20:00 and now 02:00 next day give 6 hours elapsed
    /// and 18 hours shown.
    /// </summary>
    public static void CheckVisible()
    {
        if (isOpen)
        {
            var dt = RefreshTimer.inst.GetSyncTime();
            var curtime = dt - OpenTime;
            if (curtime.TotalSeconds <= 0)
                curtime = new TimeSpan(0, 0, 1);
            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
            {
                var p = UI.GetPanel<Panel_PlayerInfoSimple>();
                var time = new TimeSpan(24, 0, 0);
                // A next-day row in state 1 stays shown past 24 hours, with a negative remaining
                // time. Otherwise the pool is hidden and Close informs the server.
                if ((curtime.TotalSeconds > 0 && curtime < time) || (curData.GetInt("IsNextDay") == 1 && state == 1))
                {
                    p.function.ShowGoddessPool(time - curtime);
                    PoolLevaeTime = time - curtime;
                    p.function.CheckRedDot();
                }
                else
                {
                    p.function.HideGoddessPool();
                    Close();
                }
            }
            
        }
    }

    public static void Init(PKS_ZC_GODDESS_POOL msg)
    {
        // An empty state string leaves every field unchanged.
        if (!string.IsNullOrEmpty(msg.State))
        {
            var strAry = msg.State.Split('|');
            Init(strAry);
        }
    }

    public static void OnOpen(PKS_ZC_OPEN_GODDESS_POOL msg)
    {
        var strAry = msg.State.Split('|');
        Init(strAry);
    }

    /// <summary>
    /// Needs at least four fields, and empty date fields keep the previous OpenTime and PutTime.
    /// </summary>
    public static void Init(string[] strAry)
    {
        isOpen = true;
        curData = DataListManager.inst.GetData("GoddessPool", ZALVEROUtil.ToInt(strAry[0]));
        curGetNum = ZALVEROUtil.ToInt(strAry[1]);
        if (!string.IsNullOrEmpty(strAry[2]))
        {
            OpenTime = DateTime.Parse(strAry[2]);
        }
        if (!string.IsNullOrEmpty(strAry[3]))
        {
            PutTime = DateTime.Parse(strAry[3]);
        }
        if (curGetNum > 0)
        {
            state = 1;
        }
        else
        {
            state = 0;
        }


        // Same panel update as CheckVisible, but without checking whether the 24 hours have
        // passed.
        if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            var p = UI.GetPanel<Panel_PlayerInfoSimple>();
            var curtime = RefreshTimer.inst.GetSyncTime() - OpenTime;
            if (curtime.TotalSeconds < 0)
                curtime = new TimeSpan(0, 0, 1);
            var time = new TimeSpan(24, 0, 0);
            p.function.ShowGoddessPool(time - curtime);
            PoolLevaeTime = time - curtime;
            p.function.CheckRedDot();
        }
    }

    public static void Close()
    {
        // Cleared before the request, so CheckVisible stops acting at once.
        isOpen = false;
        //上传
        NET.GAME_REQ.Request_CloseGoddessPool();
    }

    public static void OnPut(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            state = 1;
            var strAry = str.Split('|');
            // Init recomputes state from the parsed get count, so the 1 set above survives only if
            // that count is positive.
            Init(strAry);
            RefreshUI();
        }
    }

    public static void Get()
    {
        // In state 0, a balance below PutNum opens a purchase panel instead of sending a request:
        // the coin panel for currency 3, the VIP panel for any other. State 1 always sends.
        if (state == 0 && PLAYER.Currrencise[curData.GetInt("CurrencyID")] < curData.GetInt("PutNum"))
        {
            if (curData.GetInt("CurrencyID") == 3)
            {
                var panel = UI.GetPanel<Panel_BuyCoin>();

                panel.Init();

                panel.SetVisible(true , false , false);

                panel.transform.localPosition = Vector3.forward * -400;
                panel.SetDepth(52);
            }
            else 
            {
                var np = UI.GetPanel<Panel_VIP>();
                np.Init(Panel_VIP.State.Normal);
                np.SetVisible(true, false,false);
            }
            return;
        }

        NET.GAME_REQ.Request_GetGoddessPool();
    }

    /// <summary>
    /// The local state at reply time decides the meaning: in state 0 the reply is a put, in state 1
    /// a collect. A non-empty string after a collect starts the next round. An empty one closes
    /// non-next-day rows and leaves a next-day row in state 1 open.
    /// </summary>
    public static void OnGet(PKS_ZC_GET_GODDESS_POOL msg)
    {
        if (msg.Result == 0)
        {
            if (state == 0)
            {
                SOUND.PlaySound("Sound/system/item_buy");
                OnPut(msg.Info.State);
            }
            else
            {
                SOUND.PlaySound("Sound/system/forge_loop");
                UI.GetPanel<Panel_GoddessPool>().PlayGeteff();
                if (!string.IsNullOrEmpty(msg.Info.State))
                {
                    var strAry = msg.Info.State.Split('|');
                    Init(strAry);
                    // Overrides what Init derived, so a positive get count in the new string still
                    // leaves state 0.
                    state = 0;
                    RefreshUI();
                    GameManager.inst.StartCoroutine(GameManager.inst.DoTradeComplete(0.8f));
                }
                else
                {
                    if (curData.GetInt("IsNextDay") == 1 && state == 1)
                    {
                        GameManager.inst.StartCoroutine(GameManager.inst.GetGoddessSuccess());
                    }
                    else if (curData.GetInt("IsNextDay") == 0)
                    {
                        GameManager.inst.StartCoroutine(GameManager.inst.GetGoddessSuccess());
                        Close();
                    }
                }
                
            }
        }
        else
        {
            UI.FloatingBox(TEXT.LABEL("GetRewardFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    private static void RefreshUI()
    {
        var p = UI.GetPanel<Panel_GoddessPool>();
        p.Invalidate();
    }

    public static bool ShowRedDot
    {
        get {
            // && binds tighter than ||. IsNextDay 0 rows show the dot whenever something waits.
            // Next-day rows show it for a waiting amount only after 24 hours from OpenTime, and
            // either kind shows it in state 0 when the balance covers PutNum. No row loaded gives
            // false.
            if (curData != null)
            {
                if (curData.GetInt("IsNextDay") == 0)
                {
                    return state == 0 && PLAYER.Currrencise[curData.GetInt("CurrencyID")] >= curData.GetInt("PutNum")
                        || state == 1;
                }
                else
                {
                    var curtime = RefreshTimer.inst.GetSyncTime() - OpenTime;
                    return state == 0 && PLAYER.Currrencise[curData.GetInt("CurrencyID")] >= curData.GetInt("PutNum")
                        || state == 1 && curtime > new TimeSpan(24 , 0 , 0);
                }
            }
            return false;
        }
    }

    public static void Reset()
    {
        // Returns every field to its default, so ShowRedDot is false until the next Init.
        isOpen = false;
        curData = null;
        state = 0;
        curGetNum = 0;
        curIndex = 0;
        PutTime = new DateTime();
        OpenTime = new DateTime();
        PoolLevaeTime = new TimeSpan();
    }
}
