using System;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using Util;
using static NET;

/// <summary>
/// PLAYER state of the social features: camp, family, friends, team, chat, VIP and welfare.
/// </summary>
public static partial class PLAYER
{
    /// <summary>The camp of the player's character.</summary>
    public static CampType campType
    {
        get { return CurrentActorInfo == null ? CampType.NONE : CurrentActorInfo.Camp; }
    }

    /// <summary>The team boss dungeons by the lowest level they take.</summary>
    public static Dictionary<int, List<TeamBossDungeon>> teamBossDungeonDic = new Dictionary<int, List<TeamBossDungeon>>();

    /// <summary>The team boss dungeon chosen or entered.</summary>
    public static TeamBossDungeon curTBDInfo;

    // Waits for the answer to entering the team boss dungeon.
    private static Callback_Request<PKS_ZC_ENTER_TEAM_BOSS_DUNGEON> enterCallback;

    /// <summary>The character has joined a camp.</summary>
    public static bool IsAlreadyJoin
    {
        get { return CampManager.CurCamp != null; }
    }

    // The seven-day (and Christmas) gift: days allowed, collected and missed (to make up).
    public static int MaxDaySeven;
    public static int ReceiveDaySeven;
    public static int ReparationDaySeven;
    // Time left of the seven-day gift.
    public static TimeSpan restTime;
    public static List<Welfare7Days> reward7DaysList = new List<Welfare7Days>();
    public static List<WelfareChristmas> rewardChristmasList = new List<WelfareChristmas>();
    public static Welfare7Days curWelfare;
    public static WelfareChristmas curWelfareChristmas;

    // Monthly sign-in: the month, the days allowed, signed and missed.
    public static int MonthSign;
    public static int MaxDaySign;
    public static int ReceiveDaySign;
    public static int ReparationDaySign;
    public static List<WelfareSign> rewardSignList = new List<WelfareSign>();
    public static WelfareSign curSign;
    // A sign-in waits when entering the zone.
    public static bool EnterZone_WSignOpen;

    // Level gifts: the highest level collected.
    public static int ReceiveLevel;
    public static List<WelfareLevel> rewardLevelList = new List<WelfareLevel>();
    public static WelfareLevel curWelfareLevel;

    // Online gifts: the day of them, the gifts collected today and when the last was collected.
    public static int ReceiveDayOnline;
    public static int ReceiveTimeOnline;
    public static DateTime GetTimeOnline;
    public static int endWelfareOnlineDay;
    public static List<WelfareOnline> rewardOnlineList = new List<WelfareOnline>();
    public static WelfareOnline curWelfareOnline;

    // The server time of the last check for a new day.
    public static DateTime lastCheckTime;

    private static Dictionary<int, IShop> mShoplist;

    /// <summary>The shops by id, one for each row of the Shop table.</summary>
    public static Dictionary<int, IShop> Shoplist
    {
        get
        {
            if (mShoplist == null)
            {
                mShoplist = new Dictionary<int, IShop>();
                DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("Shop");
                for (int i = 0; i < list.Count; i++)
                {
                    int id = list.GetByIndex(i).ID;
                    mShoplist[id] = new Shop(id);
                }
            }
            return mShoplist;
        }
    }

    /// <summary>Lets the shops go at logout: the next character's are built with its own refreshes.</summary>
    public static void ClearShoplist()
    {
        mShoplist = null;
    }

    public static Shop itemsShop { get { return (Shop)Shoplist[(int)Share.Shop_Const.Injustice]; } }

    public static Shop fashionShop { get { return (Shop)Shoplist[(int)Share.Shop_Const.FashionMall]; } }

    public static Shop fashion2Shop { get { return (Shop)Shoplist[(int)Share.Shop_Const.FashionMall + 1]; } }

    public static Shop fashioncostumeShop { get { return (Shop)Shoplist[(int)Share.Shop_Const.FashionMall + 2]; } }

    public static Shop Lover1Shop { get { return (Shop)Shoplist[DEF_SHOP.LOVERSHOP1]; } }

    public static Shop Lover2Shop { get { return (Shop)Shoplist[DEF_SHOP.LOVERSHOP2]; } }

    /// <summary>The shop whose discounts the main screen advertises (ConstConfig PromotionShop).</summary>
    public static Shop PromotionTipShop
    {
        get { return (Shop)Shoplist[DataProperty.DataListManager.inst.GetData("ConstConfig", 1).GetInt("PromotionShop")]; }
    }

    /// <summary>Asks for the promotion shop's discounts.</summary>
    public static void CheckShowPromotionShop()
    {
        NET.GAME_REQ.GetShop(PromotionTipShop.ID);
    }

    /// <summary>The best discount of the promotion shop shows on the main screen.</summary>
    public static void ShowPromotionShopTip()
    {
        float best = 1f;
        foreach (IGoods goods in PromotionTipShop.Goods)
        {
            if (goods.Price1 > 0)
                best = Math.Min(best, (float)goods.Price2 / goods.Price1);
        }
        if (best < 1f && UI.IsPanelVisible<Panel_PlayerInfoSimple>())
            UI.GetPanel<Panel_PlayerInfoSimple>().ShowShopTip(best);
    }

    // ---------------------------------------------------------------- chat

    /// <summary>
    /// The recent private chatters by game uid: their chat id and the friendship points each way.
    /// Kept across sessions of one character through CFG_SAVE.SaveChatter / InitChatterList.
    /// </summary>
    public static Dictionary<int, ChatInfo> ChatterList = new Dictionary<int, ChatInfo>();

    /// <summary>
    /// Channel log-in and log-out events waiting for the chat system (AllIn after the first map
    /// of a login, AllOut at logout, and team/family/camp changes).
    /// </summary>
    public static Queue<ChannelMsg> LogChannelQue = new Queue<ChannelMsg>();

    /// <summary>The chat channels the player is logged into.</summary>
    public static HashSet<DEF_CHAT.Type> LoggedChannels = new HashSet<DEF_CHAT.Type>();

    /// <summary>Uids whose chat messages are dropped this session.</summary>
    public static HashSet<int> BlackUIDList = new HashSet<int>();

    /// <summary>Reloads the saved chatters of the current character (saved by CFG_SAVE.SaveChatter).</summary>
    public static void InitChatterList()
    {
        ChatterList.Clear();
        string saved = UnityEngine.PlayerPrefs.GetString("cfg_chatter_" + current_character_uid, string.Empty);
        foreach (string str in saved.Split(','))
        {
            int uid;
            if (int.TryParse(str, out uid) && !ChatterList.ContainsKey(uid))
                ChatterList.Add(uid, new ChatInfo(uid, 0, 0));
        }
    }

    /// <summary>Adds a chatter, or updates the friendship points of a known one.</summary>
    public static void UpdateChatter(int uid, int points, int pointsForMe)
    {
        ChatInfo info;
        if (ChatterList.TryGetValue(uid, out info))
        {
            info.Points = points;
            info.PointsForMe = pointsForMe;
        }
        else
        {
            ChatterList.Add(uid, new ChatInfo(uid, points, pointsForMe));
        }
    }

    /// <summary>
    /// The voice-chat id of a player. A chatter keeps the id he was stored with; anyone else is
    /// known in voice chat by his game uid (and is added to the chatters, as the private chat
    /// with him begins).
    /// </summary>
    public static uint GetChatID(int uid)
    {
        ChatInfo info;
        if (!ChatterList.TryGetValue(uid, out info))
        {
            info = new ChatInfo(uid, 0, 0);
            ChatterList.Add(uid, info);
        }
        return (uint)info.Id;
    }

    /// <summary>
    /// Queues a channel event and works off the queue: AllIn logs into every channel the player
    /// belongs to, AllOut logs out of all, the team/family/camp events log into or out of one.
    /// </summary>
    public static void UpdateLogChannelQue(ChannelMsg msg)
    {
        if (msg != null)
            LogChannelQue.Enqueue(msg);

        while (LogChannelQue.Count > 0)
        {
            ChannelMsg cur = LogChannelQue.Dequeue();
            switch (cur.Type)
            {
                case ChannelType.AccountIn:
                case ChannelType.AllIn:
                    LoggedChannels.Add(DEF_CHAT.Type.All);
                    LoggedChannels.Add(DEF_CHAT.Type.Map);
                    if (TeamManager.myTeam != null)
                        LogChatSystem(DEF_CHAT.Type.Team);
                    if (FamilyManager.Inst.RealTimeFamilyId > 0)
                        LogChatSystem(DEF_CHAT.Type.Family);
                    if (IsAlreadyJoin)
                        LogChatSystem(DEF_CHAT.Type.Camp);
                    break;
                case ChannelType.AllOut:
                    LoggedChannels.Clear();
                    break;
                case ChannelType.TeamIn:
                    LogChatSystem(DEF_CHAT.Type.Team);
                    break;
                case ChannelType.TeamOut:
                    LogOutChatSystem(DEF_CHAT.Type.Team);
                    break;
                case ChannelType.FamilyIn:
                    LogChatSystem(DEF_CHAT.Type.Family);
                    break;
                case ChannelType.FamilyOut:
                    LogOutChatSystem(DEF_CHAT.Type.Family);
                    break;
                case ChannelType.CampIn:
                    LogChatSystem(DEF_CHAT.Type.Camp);
                    break;
                case ChannelType.CampOut:
                    LogOutChatSystem(DEF_CHAT.Type.Camp);
                    break;
                case ChannelType.MapIn:
                    LoggedChannels.Add(DEF_CHAT.Type.Map);
                    break;
                case ChannelType.MapOut:
                    LogOutChatSystem(DEF_CHAT.Type.Map);
                    break;
            }
        }
    }

    /// <summary>Logs the player into one chat channel.</summary>
    public static void LogChatSystem(DEF_CHAT.Type type)
    {
        LoggedChannels.Add(type);
    }

    /// <summary>Logs the player out of one chat channel; its messages are dropped.</summary>
    public static void LogOutChatSystem(DEF_CHAT.Type type)
    {
        LoggedChannels.Remove(type);
        ChannelInfo info;
        if (ChatManager.Inst.Dic.TryGetValue(type, out info))
            info.Clear();
    }

    public static void ClearBlackUIDList()
    {
        BlackUIDList.Clear();
    }

    // ---------------------------------------------------------------- titles, team, wedding

    /// <summary>The player's titles by title id.</summary>
    public static Dictionary<int, Title> titleDic = new Dictionary<int, Title>();

    /// <summary>A team help request came during loading; GameManager shows it after the map is in.</summary>
    public static bool isNeedTeamHelp;

    /// <summary>Wedding popups that came during loading and wait for the map (see GameManager).</summary>
    public static bool isWeddingInvitationReceived;
    public static bool isWeddingConfirmReceived;
    public static bool isWeddingRefuseReceived;

    // ---------------------------------------------------------------- recharge, family party

    /// <summary>
    /// The player has made his first recharge (set from the first-recharge gift, GiftPack1); the
    /// loading screen stops advertising it.
    /// </summary>
    public static bool FinishFirRecharge;

    /// <summary>
    /// The first-recharge gift has been collected as well; the loading screen then shows the zone
    /// pictures instead of the "second" advertisement.
    /// </summary>
    public static bool FinishSecRecharge;

    /// <summary>Experience gained in the current family party (Widget_PartyTimer adds it up).</summary>
    public static int FamilyPartyExp;

    /// <summary>Items picked up in the current family party.</summary>
    public static List<RewardInfo> FamilyPartyRewards = new List<RewardInfo>();

    // ---------------------------------------------------------------- options

    /// <summary>
    /// The "show team members" option changed: every player in sight is masked again, so team
    /// members follow the new setting.
    /// </summary>
    public static void CheckDisplayTeam(bool display)
    {
        Neighbors.RemoveAll(a => a == null);
        foreach (Actor actor in Neighbors.ToArray())
        {
            if (actor != null && actor.Info != null && actor.Info.isPc)
                actor.CheckVisible();
        }
    }

    /// <summary>
    /// The "hide effects" option changed: weapon, shield and pet effects of the other players in
    /// sight are hidden or shown.
    /// </summary>
    public static void CheckMaskEff(bool mask)
    {
        Neighbors.RemoveAll(a => a == null);
        foreach (Actor actor in Neighbors)
        {
            if (actor == null || actor.IsMyActor || actor.Info == null)
                continue;
            if (actor.Info.isPc)
                actor.SetWeaponEffVisible(!mask);
            else if (actor.Info.isPet)
                actor.SetPetEffVisible(!mask);
        }
    }
}
