/*
 * Turns player actions into client-to-server request packets. Every method builds a new packet
 * object, copies its arguments into the packet's fields without checking them, and passes it to
 * the shared m_protocol through the generic Send, typed to that packet class. No method returns a
 * value or keeps state of its own. The two card-trade methods that take a Callback_Request hand it
 * to Send along with the packet. The engagement request also reads one outside value,
 * PLAYER.CurrentActorInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

public static partial class NET
{
    internal static partial class GAME_REQ
    {
        //请求战神信息
        public static void Request_CampOpenWorship()
        {
            // No fields are set, so the packet's type alone tells this request apart from the
            // others here; the same holds for each method below that only creates and sends.
            PKS_CZ_OPEN_CAMP_WORSHIP req = new PKS_CZ_OPEN_CAMP_WORSHIP();
            m_protocol.Send<PKS_CZ_OPEN_CAMP_WORSHIP>(req);
        }
        //请求天神信息
        public static void Request_CampOpenCelebrity()
        {
            PKS_CZ_OPEN_CAMP_CELEBRITY req = new PKS_CZ_OPEN_CAMP_CELEBRITY();
            m_protocol.Send<PKS_CZ_OPEN_CAMP_CELEBRITY>(req);
        }
        //获取活动任务
        public static void Request_GetActivityTreasureTask()
        {
            PKS_CZ_GET_ACTIVITY_TREASURE_TASK req = new PKS_CZ_GET_ACTIVITY_TREASURE_TASK();
            m_protocol.Send<PKS_CZ_GET_ACTIVITY_TREASURE_TASK>(req);
        }
        //杀死守卫
        public static void Request_TreasureKillMonster(int eventID)
        {
            PKS_CZ_TREASURE_KILL_MONSTER req = new PKS_CZ_TREASURE_KILL_MONSTER();
            // The event ID is forwarded unchanged, with no range or existence check on the client,
            // so an invalid ID is still sent.
            req.EventId = eventID;// 事件ID
            m_protocol.Send<PKS_CZ_TREASURE_KILL_MONSTER>(req);
        }
        //求助
        public static void Request_NeedTeamHelp(int step)
        {
            PKS_CZ_NEED_TEAM_HELP req = new PKS_CZ_NEED_TEAM_HELP();
            // step is copied as given; calling again with the same step sends a second identical
            // packet, since nothing here tracks a pending request.
            req.step = step;
            m_protocol.Send<PKS_CZ_NEED_TEAM_HELP>(req);
        }
        //忽略组队请求
        public static void Request_IgnoreTeamHelp()
        {
            PKS_CZ_IGNORE_TEAM_HELP req = new PKS_CZ_IGNORE_TEAM_HELP();
            m_protocol.Send<PKS_CZ_IGNORE_TEAM_HELP>(req);
        }
        //阵营战信息
        public static void Request_CampBattleInfo()
        {
            PKS_CZ_CAMPBATTLE_INFO req = new PKS_CZ_CAMPBATTLE_INFO();
            m_protocol.Send<PKS_CZ_CAMPBATTLE_INFO>(req);
        }

        //随机事件
        public static void Request_TreasureRandomEvent(int itemID)
        {
            PKS_CZ_TREASURE_RANDOM_EVENT req = new PKS_CZ_TREASURE_RANDOM_EVENT();
            // Only the item ID travels with this request, in the packet's ItemId field.
            req.ItemId = itemID;
            m_protocol.Send<PKS_CZ_TREASURE_RANDOM_EVENT>(req);
        }
        //兑换码（激活码）请求
        public static void Request_ActivationCode(string code)
        {
            PKS_CZ_ACTIVATION_CODE req = new PKS_CZ_ACTIVATION_CODE();
            // The code is copied verbatim, so any trimming or case folding has to happen in the
            // caller; a null string also goes straight into the packet.
            req.CodeString = code;
            m_protocol.Send<PKS_CZ_ACTIVATION_CODE>(req);
        }

        //领取离线经验
        public static void Request_GetOfflineExp(bool free)
        {
            PKS_CZ_GET_OFFLINE_REWARD req = new PKS_CZ_GET_OFFLINE_REWARD();
            // The same packet type is sent for both values of free; the flag alone tells the two
            // claim variants apart.
            req.free = free;
            m_protocol.Send<PKS_CZ_GET_OFFLINE_REWARD>(req);
        }

        //角色改名
        public static void Request_ChangeName(string name)
        {
            PKS_CZ_CHANGE_NAME req = new PKS_CZ_CHANGE_NAME();
            // The new name is not checked for length, characters or null here; rejection, if any,
            // can only come back through a server reply.
            req.name = name;
            m_protocol.Send<PKS_CZ_CHANGE_NAME>(req);
        }

        // 获取首充奖励
        public static void Request_FirstReward()
        {
            PKS_CZ_GET_FIRST_REWARD req = new PKS_CZ_GET_FIRST_REWARD();
            m_protocol.Send<PKS_CZ_GET_FIRST_REWARD>(req);
        }

        // 领取福利基金
        public static void Request_GrowthFund(int level)
        {
            PKS_CZ_GET_GROWTH_FUND req = new PKS_CZ_GET_GROWTH_FUND();
            // level is written to Level unchanged, so one call claims the entry for exactly that
            // level.
            req.Level = level;
            m_protocol.Send<PKS_CZ_GET_GROWTH_FUND>(req);

        }

        // 领取陀福卡基金
        public static void Request_SantoFund(int rechargeType)
        {
            PKS_CZ_GET_SANTO_FUND req = new PKS_CZ_GET_SANTO_FUND();
            // Request_SantoFund and Request_DailyReward both take an int rechargeType but send
            // different packet types, so the method chosen, not the argument, decides which reward
            // is claimed.
            req.RechargeType = rechargeType;
            m_protocol.Send<PKS_CZ_GET_SANTO_FUND>(req);
        }

        // 领取累计奖励
        public static void Request_AccumulateReward(int money)
        {
            PKS_CZ_ACCUMULATE_REWARD req = new PKS_CZ_ACCUMULATE_REWARD();
            // money is an int amount copied to Money; Request_AccumulateDiamond follows the same
            // pattern with Diamond on a separate packet type.
            req.Money = money;
            m_protocol.Send<PKS_CZ_ACCUMULATE_REWARD>(req);
        }

        // 领取每日累充活动奖励
        public static void Request_DailyReward(int rechargeType)
        {
            PKS_CZ_DAILY_REWARD req = new PKS_CZ_DAILY_REWARD();
            req.RechargeType = rechargeType;
            m_protocol.Send<PKS_CZ_DAILY_REWARD>(req);
        }

        // 充值信息保存
        public static void Request_SaveOrder(string order, int type=0)
        {
            // type defaults to 0, so Request_SaveOrder("A1") sends OrderId "A1" with RechargeType
            // 0.
            PKS_CZ_SAVE_ORDER req = new PKS_CZ_SAVE_ORDER();
            req.OrderId = order;
            req.RechargeType = type;
            m_protocol.Send<PKS_CZ_SAVE_ORDER>(req);
        }

        /// <summary>
        ///获取VIP奖励
        /// </summary>
        public static void Request_GetVIPReward(int vipLevel)
        {
            PKS_CZ_GET_VIP_REWARD req = new PKS_CZ_GET_VIP_REWARD();
            // The level goes into VipLevel; Request_GetPrivilegeGiftReward fills a field with the
            // same name on a different packet type.
            req.VipLevel = vipLevel;
            m_protocol.Send<PKS_CZ_GET_VIP_REWARD>(req);
        }

        /// <summary>
        /// 获取充值历史信息
        /// </summary>
        public static void Request_GetRechargeHistory(int page)
        {
            PKS_CZ_GET_RECHARGE_HISTORY req=new PKS_CZ_GET_RECHARGE_HISTORY();
            // One page per call; the page number is not clamped, so a negative value is sent as
            // is.
            req.Page=page;
            m_protocol.Send<PKS_CZ_GET_RECHARGE_HISTORY>(req);
        }

        /// <summary>
        /// 删除充值历史信息
        /// </summary>
        public static void Request_GetDeleteRechargeHistory(string id)
        {
            PKS_CZ_DELETE_RECHARGE_HISTORY req = new PKS_CZ_DELETE_RECHARGE_HISTORY();
            // Despite the Get in its name, this sends the delete packet; id fills OrderId, the
            // same field Request_SaveOrder fills with the order string.
            req.OrderId = id;
            m_protocol.Send<PKS_CZ_DELETE_RECHARGE_HISTORY>(req);
        }

        /// <summary>
        /// 请求每日消费活动信息
        /// </summary>
        public static void Request_DailyCost(int money)
        {
            PKS_CZ_DAILY_COST req = new PKS_CZ_DAILY_COST();
            // This and Request_DailyCostDiamond are parallel: this one sends the amount in Money,
            // the other in Diamond on its own packet type, so the caller picks the method by
            // currency.
            req.Money = money;
            m_protocol.Send<PKS_CZ_DAILY_COST>(req);
        }

        /// <summary>
        /// 请求每日消费活动信息(钻石)
        /// </summary>
        public static void Request_DailyCostDiamond(int diamond)
        {
            PKS_CZ_DAILY_COST_DIAMOND req = new PKS_CZ_DAILY_COST_DIAMOND();
            req.Diamond = diamond;
            m_protocol.Send<PKS_CZ_DAILY_COST_DIAMOND>(req);
        }

        /// <summary>
        /// 请求累计消费活动信息(钻石)
        /// </summary>
        public static void Request_AccumulateDiamond(int diamond)
        {
            // The amount is forwarded as an int.
            PKS_CZ_ACCUMULATE_DIAMOND_REWARD req = new PKS_CZ_ACCUMULATE_DIAMOND_REWARD();
            req.Diamond = diamond;
            m_protocol.Send<PKS_CZ_ACCUMULATE_DIAMOND_REWARD>(req);
        }

        /// <summary>
        /// 请求女神池信息
        /// </summary>
        public static void Request_GetGoddessPool()
        {
            // Request_CloseGoddessPool sends the matching close packet; nothing in this class
            // requires the two calls to be paired or ordered.
            PKS_CZ_GET_GODDESS_POOL req = new PKS_CZ_GET_GODDESS_POOL();
            m_protocol.Send<PKS_CZ_GET_GODDESS_POOL>(req);
        }

        /// <summary>
        /// 请求关闭女神池信息
        /// </summary>
        public static void Request_CloseGoddessPool()
        {
            PKS_CZ_CLOSE_GODDESS_POOL req = new PKS_CZ_CLOSE_GODDESS_POOL();
            m_protocol.Send<PKS_CZ_CLOSE_GODDESS_POOL>(req);
        }

        /// <summary>
        /// 激活座驾
        /// </summary>
        /// <param name="type_id">座驾的TypeId</param>
        public static void Request_ActivateMounts(int type_id)
        {
            PKS_CZ_ACTIVATE_MOUNTS req = new PKS_CZ_ACTIVATE_MOUNTS();
            // type_id is copied to TypeId as is; whether the mount is already owned is not checked
            // on the client.
            req.TypeId = type_id;
            m_protocol.Send<PKS_CZ_ACTIVATE_MOUNTS>(req);
        }

        /// <summary>
        /// 装备头衔
        /// </summary>
        /// <param name="title_id">头衔的TitleId</param>
        public static void Request_EquipTitle(int title_id)
        {
            PKS_CZ_EQUIP_TITLE req = new PKS_CZ_EQUIP_TITLE();
            // title_id is copied to TitleId as is; no check is made here that the title is owned.
            req.TitleId = title_id;
            m_protocol.Send<PKS_CZ_EQUIP_TITLE>(req);
        }

        /// <summary>
        /// 请求荣誉战勇士榜/刺杀榜
        /// </summary>
        /// <param name="camp">请求阵营</param>
        /// <param name="page">请求页</param>
        public static void Requset_HonorBattleRank(int camp, int page = 0)
        {
            PKS_CZ_CAMP_HONOR_BATTLE_RANK req = new PKS_CZ_CAMP_HONOR_BATTLE_RANK();
            // These two methods are spelled Requset_, and callers must use that spelling; with
            // page defaulting to 0, Requset_HonorBattleRank(2) sends camp 2 and page 0.
            req.camp = camp;
            req.page = page;
            m_protocol.Send<PKS_CZ_CAMP_HONOR_BATTLE_RANK>(req);
        }

        /// <summary>
        /// 领取荣誉战奖励
        /// </summary>
        public static void Requset_HonorBattleReward()
        {
            PKS_CZ_CAMP_HONOR_BATTLE_REWARD req = new PKS_CZ_CAMP_HONOR_BATTLE_REWARD();
            m_protocol.Send<PKS_CZ_CAMP_HONOR_BATTLE_REWARD>(req);
        }

        /// <summary>
        /// 购买礼包
        /// </summary>
        /// <param name="id">礼包id</param>
        public static void Request_BuyGiftShop(int id)
        {
            PKS_CZ_BUY_GIFT_SHOP req = new PKS_CZ_BUY_GIFT_SHOP();
            // Only the gift package id is sent; no quantity or price accompanies the purchase.
            req.Id = id;
            m_protocol.Send<PKS_CZ_BUY_GIFT_SHOP>(req);
        }

        /// <summary>
        /// 领取道具
        /// </summary>
        public static void Request_GetBonusReward()
        {
            PKS_CZ_GET_BONUS_TREASURE req = new PKS_CZ_GET_BONUS_TREASURE();
            m_protocol.Send<PKS_CZ_GET_BONUS_TREASURE>(req);
        }

        /// <summary>
        /// 激活BOSS
        /// </summary>
        public static void Request_ActivationBoss()
        {
            PKS_CZ_ACTIVATION_BOSS req = new PKS_CZ_ACTIVATION_BOSS();
            m_protocol.Send<PKS_CZ_ACTIVATION_BOSS>(req);
        }

        /// <summary>
        /// 刷新每日可完成每日任务的数量一次
        /// </summary>
        public static void Request_RefreshDailyQuestStars(int taskId)
        {
            PKS_CZ_QUICK_REFRESH_DAILY_QUEST_STARS req = new PKS_CZ_QUICK_REFRESH_DAILY_QUEST_STARS();
            // taskId goes into TaskId.
            req.TaskId = taskId;
            m_protocol.Send<PKS_CZ_QUICK_REFRESH_DAILY_QUEST_STARS>(req);
        }

        /// <summary>
        /// 座驾强化升级
        /// </summary>
        public static void Request_MountStrengthenLevel()
        {
            // The level and star upgrades both send empty packets, so neither request names which
            // mount to upgrade.
            PKS_CZ_MOUNTS_STRENGTHEN_LEVEL req = new PKS_CZ_MOUNTS_STRENGTHEN_LEVEL();
            m_protocol.Send<PKS_CZ_MOUNTS_STRENGTHEN_LEVEL>(req);
        }
        /// <summary>
        /// 座驾强化星级
        /// </summary>
        public static void Request_MountStrengthenStar()
        {
            PKS_CZ_MOUNTS_STRENGTHEN_STAR req = new PKS_CZ_MOUNTS_STRENGTHEN_STAR();
            m_protocol.Send<PKS_CZ_MOUNTS_STRENGTHEN_STAR>(req);
        }
        /// <summary>
        /// 绑定微信账号
        /// </summary>
        public static void Request_BindLanretixWeChat()
        {
            // No account data is attached.
            PKS_CZ_BIND_LANRETIX_WECHAT req = new PKS_CZ_BIND_LANRETIX_WECHAT();
            m_protocol.Send<PKS_CZ_BIND_LANRETIX_WECHAT>(req);
        }
        /// <summary>
        /// 请求进入家族祈福
        /// </summary>
        public static void Request_EnterFamilyBar()
        {
            PKS_CZ_ENTER_FAMILY_BAR req = new PKS_CZ_ENTER_FAMILY_BAR();
            m_protocol.Send<PKS_CZ_ENTER_FAMILY_BAR>(req);
        }

        /// <summary>
        /// 领取特权奖励
        /// </summary>
        /// <param name="vipLevel">VIP等级</param>
        public static void Request_GetPrivilegeGiftReward(int vipLevel)
        {
            PKS_CZ_GET_PRIVILEGE_GIFT_REWARD req = new PKS_CZ_GET_PRIVILEGE_GIFT_REWARD();
            req.VipLevel = vipLevel;
            m_protocol.Send<PKS_CZ_GET_PRIVILEGE_GIFT_REWARD>(req);
        }
		//家族战系统

        public static void Request_GetFamilyWarInfo()
		{
			// The family war requests that follow carry no summary comments; each still builds one
			// packet and sends it.
			PKS_CZ_GET_FAMILY_WAR_INFO req = new PKS_CZ_GET_FAMILY_WAR_INFO();
			m_protocol.Send<PKS_CZ_GET_FAMILY_WAR_INFO>(req);
		}
		
		/// <summary>
		/// Filter and page travel together, so changing the filter means sending the page again as
		/// well.
		/// </summary>
		public static void Request_OpenFamilyWarMember(int filter,int page)
		{
			PKS_CZ_OPEN_FAMILY_WAR_MEMBER req = new PKS_CZ_OPEN_FAMILY_WAR_MEMBER();
			req.Filter = filter;
			req.Page = page;
			m_protocol.Send<PKS_CZ_OPEN_FAMILY_WAR_MEMBER>(req);
		}
		
		
		/// <summary>
		/// Copies uidList into the packet's Uids one at a time, in list order; duplicates are kept,
		/// an empty list adds nothing, and a null list makes the foreach throw before anything is
		/// sent.
		/// </summary>
		public static void Request_SaveFamilyWarMember(List<int> uidList)
		{
			PKS_CZ_SAVE_FAMILY_WAR_MEMBER req = new PKS_CZ_SAVE_FAMILY_WAR_MEMBER();
			foreach(int uid in uidList)
			{
				req.Uids.Add(uid);
			}
			m_protocol.Send<PKS_CZ_SAVE_FAMILY_WAR_MEMBER>(req);
		}
		
		public static void Request_GetFamilyWarReward()
		{
			PKS_CZ_GET_FAMILY_WAR_REWARD req = new PKS_CZ_GET_FAMILY_WAR_REWARD();
			m_protocol.Send<PKS_CZ_GET_FAMILY_WAR_REWARD>(req);
		}
		
		public static void Request_EnterFamilyWar(int dungeonId)
		{
			PKS_CZ_ENTER_FAMILY_WAR req = new PKS_CZ_ENTER_FAMILY_WAR();
			// dungeonId is forwarded as is.
			req.DungeonId = dungeonId;
			m_protocol.Send<PKS_CZ_ENTER_FAMILY_WAR>(req);
		}
        /// <summary>
        /// 采集采集物接口
        /// </summary>
        public static void Request_CollectItem(int type, int instanceId = 0)
        {
            PKS_CZ_COLLECT_ITEM req = new PKS_CZ_COLLECT_ITEM();

            // instanceId defaults to 0 when the caller passes only a type, so
            // Request_CollectItem(5) sends type 5 and instanceId 0.
            req.type = type;
            req.instanceId = instanceId;
            m_protocol.Send<PKS_CZ_COLLECT_ITEM>(req);
        }

        /// <summary>
        /// 领取家族战观战奖励
        /// </summary>
        public static void Request_FamilyBattleObserver()
        {
            PKS_CZ_GET_FAMILY_WAR_OBSERVER_REWARD req = new PKS_CZ_GET_FAMILY_WAR_OBSERVER_REWARD();
            m_protocol.Send<PKS_CZ_GET_FAMILY_WAR_OBSERVER_REWARD>(req);
        }

        public static void Request_RedPackWallInfo(int index)
        {
            PKS_CZ_GET_REDPACKET_WALL req = new PKS_CZ_GET_REDPACKET_WALL();
            // index is forwarded unchecked, so out-of-range values still reach the packet.
            req.index = index;
            m_protocol.Send<PKS_CZ_GET_REDPACKET_WALL>(req);
        }

        public static void Request_ResetRedPackWall()
        {
            PKS_CZ_RESET_REDPACKET_WALL req = new PKS_CZ_RESET_REDPACKET_WALL();
            m_protocol.Send<PKS_CZ_RESET_REDPACKET_WALL>(req);
        }
		
		/// <summary>
		/// The state argument is written to the packet's type field, so one packet type carries
		/// both submissions and the caller's value tells them apart.
		/// </summary>
		public static void Request_WeddingGoRegistry(int state)	//订婚结婚提交
		{
			PKS_CZ_LOVER_GET_ENGAGEMENT req = new PKS_CZ_LOVER_GET_ENGAGEMENT();
			req.type = state;
			m_protocol.Send<PKS_CZ_LOVER_GET_ENGAGEMENT>(req);
		}

		public static void Request_GetWeddingTimes()	//请求可预约婚礼的时间
		{
			PKS_CZ_LOVER_GET_WEDDINGTIMES req = new PKS_CZ_LOVER_GET_WEDDINGTIMES();
			m_protocol.Send<PKS_CZ_LOVER_GET_WEDDINGTIMES>(req);
		}

		/// <summary>
		/// The chosen time is a string sent without parsing or format checks.
		/// </summary>
		public static void Request_ChooseWeddingTimes(string time)	//选择婚礼时间
		{
			PKS_CZ_LOVER_CHOOSE_WEDDINGTIME req = new PKS_CZ_LOVER_CHOOSE_WEDDINGTIME();
			req.weddingTime = time;
			m_protocol.Send<PKS_CZ_LOVER_CHOOSE_WEDDINGTIME>(req);
		}

		/// <summary>
		/// Unlike the reply in Request_GetMarriedAnswer, this packet also carries the sender's uid,
		/// read from PLAYER.CurrentActorInfo at call time, so the current actor must be set before
		/// this is called.
		/// </summary>
		public static void Request_GetMarriedRequest(int loverUid, string time)	//请求订婚
		{
			PKS_CZ_LOVER_GET_MARRIED_REQUSET req = new PKS_CZ_LOVER_GET_MARRIED_REQUSET();
			req.uid = PLAYER.CurrentActorInfo.uid;
			req.loverUid = loverUid;
			req.weddingTime = time;
			m_protocol.Send<PKS_CZ_LOVER_GET_MARRIED_REQUSET>(req);
		}

		/// <summary>
		/// The answer type is an enum nested in the packet class itself, and date is written to
		/// weddingTime, the same field name the request packet uses.
		/// </summary>
		public static void Request_GetMarriedAnswer(
			PKS_CZ_LOVER_GET_MARRIED_ANSWER.ANSWER answer, string date)
		{
			PKS_CZ_LOVER_GET_MARRIED_ANSWER req = new PKS_CZ_LOVER_GET_MARRIED_ANSWER();
			req.Answer = answer;
			req.weddingTime = date;
			m_protocol.Send<PKS_CZ_LOVER_GET_MARRIED_ANSWER>(req);
		}

		public static void Request_EnterMarriageDungeon()//进入婚宴副本
		{
			// Entering the banquet dungeon sends no dungeon id, unlike Request_EnterFamilyWar.
			PKS_CZ_ENTER_MARRIAGE_DUNGEON req = new PKS_CZ_ENTER_MARRIAGE_DUNGEON();
			m_protocol.Send<PKS_CZ_ENTER_MARRIAGE_DUNGEON>(req);
		}

		public static void Request_GetWeddingInfo()					//请求婚礼信息
		{
			PKS_CZ_LOVER_GET_LOVER_CARDINFO req = new PKS_CZ_LOVER_GET_LOVER_CARDINFO();
			m_protocol.Send<PKS_CZ_LOVER_GET_LOVER_CARDINFO>(req);
		}

		public static void Request_GetMarriageGift()				//领取结婚礼包
		{
			// Claiming the gift bag sends no identifier of which bag is claimed.
			PKS_CZ_LOVER_GET_GIFTBAG req = new PKS_CZ_LOVER_GET_GIFTBAG();
			m_protocol.Send<PKS_CZ_LOVER_GET_GIFTBAG>(req);
		}

		public static void Request_GetDivorce()//请求离婚
		{
			// Divorce is a single empty packet; the client asks for no confirmation here.
			PKS_CZ_LOVER_DIVORCE req = new PKS_CZ_LOVER_DIVORCE();
			m_protocol.Send<PKS_CZ_LOVER_DIVORCE>(req);
		}

		public static void Request_SendWeddingTrumpet()//请求使用结婚大喇叭
		{
			PKS_CZ_LOVER_USE_WEDDINGSPEAKER req = new PKS_CZ_LOVER_USE_WEDDINGSPEAKER();
			// The speaker request carries no message text.
			m_protocol.Send<PKS_CZ_LOVER_USE_WEDDINGSPEAKER>(req);
		}

		public static void Request_SendWeddingInvitation()//请求发送婚礼邀请
		{
			PKS_CZ_LOVER_SEND_WEDDINGINVITATION req = new PKS_CZ_LOVER_SEND_WEDDINGINVITATION();
			m_protocol.Send<PKS_CZ_LOVER_SEND_WEDDINGINVITATION>(req);
		}

		public static void Request_GetLoverRanking()//请求当前婚礼排行榜
		{
			PKS_CZ_LOVER_SHOW_RANK req = new PKS_CZ_LOVER_SHOW_RANK();
			m_protocol.Send<PKS_CZ_LOVER_SHOW_RANK>(req);
		}

		public static void Request_SelectWeddingDefaultItem()//请求婚礼酒席默认物品
		{
			PKS_CZ_LOVER_DEFAULT_SELECT req = new PKS_CZ_LOVER_DEFAULT_SELECT();
			m_protocol.Send<PKS_CZ_LOVER_DEFAULT_SELECT>(req);
		}

		public static void Request_SelectWeddingItem(int index)
		{
			PKS_CZ_LOVER_SELECT req = new PKS_CZ_LOVER_SELECT();
			// index goes into SelectIndex; Request_SendFirework uses a field of the same name on a
			// different packet type.
			req.SelectIndex = index;
			m_protocol.Send<PKS_CZ_LOVER_SELECT>(req);
		}

		public static void Request_GetWeddingCurrentIdentity()//请求当前婚礼身份
		{
			PKS_CZ_LOVER_GET_CURRENT_IDENTITY req = new PKS_CZ_LOVER_GET_CURRENT_IDENTITY();
			m_protocol.Send<PKS_CZ_LOVER_GET_CURRENT_IDENTITY>(req);
		}

		public static void Request_SendBarrage(string barrage)//请求婚礼发送弹幕
		{
			PKS_CZ_LOVER_SEND_BULLET_SCREEN req = new PKS_CZ_LOVER_SEND_BULLET_SCREEN();
			// The bullet-screen text is copied unfiltered and uncapped in length.
			req.BulletScreen = barrage;
			m_protocol.Send<PKS_CZ_LOVER_SEND_BULLET_SCREEN>(req);
		}

		public static void Request_SendFirework(int index)//请求婚礼发送烟花
		{
			PKS_CZ_LOVER_SEND_FIREWORKS req = new PKS_CZ_LOVER_SEND_FIREWORKS();
			req.SelectIndex = index;
			m_protocol.Send<PKS_CZ_LOVER_SEND_FIREWORKS>(req);
		}
        /// <summary>
        /// 单个洗练属性
        /// </summary>
        public static void Request_BaptizeOne(int grade, ulong uid, bool lock1, bool lock2, bool lock3)
        {
            // The three flags map in order to lockindex1, lockindex2 and lockindex3, while grade
            // and ItemUid name the equipment and the refining grade.
            PKS_CZ_EQUIP_BATPIZE req = new PKS_CZ_EQUIP_BATPIZE();
            req.grade = grade;
            req.ItemUid = uid;
            req.lockindex1 = lock1;
            req.lockindex2 = lock2;
            req.lockindex3 = lock3;
            m_protocol.Send<PKS_CZ_EQUIP_BATPIZE>(req);
        }
        /// <summary>
        /// 批量进行洗练
        /// </summary>
        public static void Request_BaptizeTen(int grade, ulong uid, bool lock1, bool lock2, bool lock3)
        {
            // The fields are the same as in Request_BaptizeOne; only the packet type differs, so
            // the batch size is set by the packet type and not by any count argument.
            PKS_CZ_EQUIP_BATPIZE_BATCH req = new PKS_CZ_EQUIP_BATPIZE_BATCH();
            req.grade = grade;
            req.ItemUid = uid;
            req.lockindex1 = lock1;
            req.lockindex2 = lock2;
            req.lockindex3 = lock3;
            m_protocol.Send<PKS_CZ_EQUIP_BATPIZE_BATCH>(req);
        }
        /// <summary>
        /// 洗练选择
        /// </summary>
        public static void Request_ChooseBaptize(int grade, ulong uid, int index)
        {
            // The chosen result index is sent in the field named num, alongside the same grade and
            // ItemUid used for the refining request.
            PKS_CZ_EQUIP_BATPIZE_CHOOSE req = new PKS_CZ_EQUIP_BATPIZE_CHOOSE();
            req.grade = grade;
            req.ItemUid = uid;
            req.num = index;
            m_protocol.Send<PKS_CZ_EQUIP_BATPIZE_CHOOSE>(req);
        }

        /// <summary>
        /// 购买卡牌
        /// </summary>
        public static void BuyCard(int card_type_id, int buynum, int shopid, Callback_Request callback)
        {
            // This overload hands callback to Send together with the packet.
            PKS_CC_CARD_BUY req = new PKS_CC_CARD_BUY();
            req.card_type_id = card_type_id;
            req.num = buynum;
            req.shopid = shopid;
            m_protocol.Send<PKS_CC_CARD_BUY>(req, callback);
        }
        /// <summary>
        /// 购买卡牌
        /// </summary>
        public static void BuyCard(int card_type_id, int buynum, int shopid)
        {
            // It fills exactly the same fields as the callback overload, so any change to the buy
            // fields has to be made in both overloads.
            PKS_CC_CARD_BUY req = new PKS_CC_CARD_BUY();
            req.card_type_id = card_type_id;
            req.num = buynum;
            req.shopid = shopid;
            m_protocol.Send<PKS_CC_CARD_BUY>(req);
        }
        /// <summary>
        /// 出售卡牌
        /// </summary>
        public static void SellCard(int card_uid, int sellnum, Callback_Request callback)
        {
            // card_uid is an int here, while the equipment refining methods take ulong item uids;
            // sellnum is not checked against the number of cards held.
            PKS_CC_CARD_SELL req = new PKS_CC_CARD_SELL();
            req.card_uid = card_uid;
            req.sellnum = sellnum;
            m_protocol.Send<PKS_CC_CARD_SELL>(req, callback);
        }
    }
}
