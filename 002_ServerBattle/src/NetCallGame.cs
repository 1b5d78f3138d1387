/*
 * Builds and sends client-to-server request packets for friends, mail, the tavern, equipment,
 * pets, camps, teams, the speaker and welfare rewards. Each sending method creates a fresh PKS_CZ_
 * message, copies its arguments (or a character id read from PLAYER) into that message's fields,
 * and passes it to the shared m_protocol.Send<T>, with T set to the message's own type. None of
 * these methods validates its input or waits for a reply. RequestConnectToLogin is the one method
 * that does more than send: it clears saved game info through GameManager, then asks m_protocol to
 * connect to the barrack and switches to the Login scene from a callback kept in vv.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using Message.Server.Game.Protocol.CZ;
using UnityEngine;
using Debug = UnityEngine.Debug;

public static partial class NET
{
    internal static partial class GAME_REQ
    {
        #region 使用PKS
        #region 好友

        /// <summary>
        /// 赠送心意
        /// </summary>
        /// <param name="uid">对方的UID</param>
        public static void Request_SendHeart(int uid)
        {
            // A new packet object is built on every call, so no field values come from an earlier
            // request; the friend's uid is the only field set before sending.
            var kks = new PKS_CZ_SEND_HEART();
            kks.friend_uid = uid;
            // The generic argument matches the packet's own type, as in every sender here; all of
            // them go through the one shared m_protocol object.
            m_protocol.Send<PKS_CZ_SEND_HEART>(kks);

        }

        /// <summary>
        /// 领取心意
        /// </summary>
        /// <param name="uid"></param>
        public static void Request_ReciveHeart(int uid)
        {
            // Same shape as the send-heart request but with the receive packet; the uid passes
            // through unchanged, so the caller alone decides which friend's heart is claimed.
            var kks = new PKS_CZ_RECEIVE_HEART();
            kks.friend_uid = uid;
            m_protocol.Send<PKS_CZ_RECEIVE_HEART>(kks);
        }
        /// <summary>
        /// 查找好友
        /// </summary>
        /// <param name="name"></param>
        public static void Request_SearchFriend(string name)
        {
            // The name is copied as given, with no trimming and no empty or null check here, so
            // whatever string the caller holds is what the packet carries.
            var kks = new PKS_CZ_SEARCH_FRIEND();
            kks.Name = name;
            m_protocol.Send<PKS_CZ_SEARCH_FRIEND>(kks);
        }
        /// <summary>
        /// 发送是否要查看好友心意协议
        /// </summary>
        public static void Request_RedDot()
        {
            // The packet has no fields set, so sending it is the whole request.
            var kks = new PKS_CZ_HAS_NEW_HEART();
            m_protocol.Send<PKS_CZ_HAS_NEW_HEART>(kks);
        }

        /// <summary>
        /// 好友挑衅
        /// </summary>
        /// <param name="id"></param>
        public static void Request_FigthWithFriend(Int32 id)
        {
            // The field here is friendUid in camel case, unlike friend_uid in the heart packets,
            // so code copied between these methods needs the field name changed.
            var vv = new PKS_CZ_FRIEND_CHALLENGE();
            vv.friendUid = id;
            m_protocol.Send<PKS_CZ_FRIEND_CHALLENGE>(vv);
        }
        #endregion

        #region 邮件

        /// <summary>
        /// 邮件打开
        /// </summary>
        public static void Request_EmailOpen()
        {
            // Nothing is filled in before sending; the packet type alone tells the server what is
            // asked.
            var vv = new PKS_CZ_EMAIL_OPENE_BOX();
            m_protocol.Send<PKS_CZ_EMAIL_OPENE_BOX>(vv);
        }

        /// <summary>
        /// 邮件详情
        /// </summary>
        /// <param name="email_id"></param>
        public static void Request_EmailDetail(Int32 email_id)
        {
            // The mail id goes into the packet's Uid field as an Int32, while Request_EmailGet
            // takes a UInt64, so ids cannot move between the two without a conversion.
            var vv = new PKS_CZ_EMAIL_READ();
            vv.Uid = email_id;
            m_protocol.Send<PKS_CZ_EMAIL_READ>(vv);
        }

        /// <summary>
        /// 领取邮件附件
        /// </summary>
        /// <param name="email_id"></param>
        public static void Request_EmailAttachment(Int32 email_id)
        {
            // Same Int32 id and Uid field as the mail-detail request, wrapped in the attachment
            // pickup packet instead.
            var vv = new PKS_CZ_PICKUP_ATTACHMENT();
            vv.Uid = email_id;
            m_protocol.Send<PKS_CZ_PICKUP_ATTACHMENT>(vv);
        }

        /// <summary>
        /// 领取物品
        /// </summary>
        /// <param name="email_id"></param>
        /// <param name="isAll"></param>
        public static void Request_EmailGet(UInt64 email_id, bool isAll)
        {
            // The UInt64 email_id parameter is written to the packet's ItemUid field.
            var vv = new PKS_CZ_GET_EMAILITEMS();
            vv.ItemUid = email_id;
            // The packet stores this flag as a UInt32, not a bool, so the conditional encodes it:
            // isAll = true sends IsGetAll = 1, false sends 0.
            vv.IsGetAll = isAll ? (UInt32)1 : (UInt32)0;
            m_protocol.Send<PKS_CZ_GET_EMAILITEMS>(vv);
        }
        #endregion

        #region 猎人小酒馆
        /// <summary>
        /// 宝箱领取
        /// </summary>
        /// <param name="type"></param>
        public static void Request_ActivityGetReward(PKS_CZ_GET_ACTIVITY_REWARD.ActivityType type)
        {
            // The type is the packet's own nested ActivityType enum, so callers pass one of its
            // values; no range check happens here.
            var vv = new PKS_CZ_GET_ACTIVITY_REWARD();
            vv.Type = type;
            m_protocol.Send<PKS_CZ_GET_ACTIVITY_REWARD>(vv);
        }
        /// <summary>
        /// 猎人商店资源点购买
        /// </summary>
        public static void Request_HunterBuyCnt()
        {
            // The tavern requests take no arguments and read PLAYER.current_character_Id at call
            // time, so they act on whichever character is current when the method runs.
            var vv = new PKS_CZ_ADD_DEALNUM();
            vv.InstanceId = PLAYER.current_character_Id;
            m_protocol.Send<PKS_CZ_ADD_DEALNUM>(vv);
        }
        /// <summary>
        /// 猎人买牌
        /// </summary>
        public static void Request_HunterBuyCard()
        {
            // InstanceId comes from the same global character id as the other tavern requests.
            var vv = new PKS_CZ_CARD_DEAL();
            vv.InstanceId = PLAYER.current_character_Id;
            m_protocol.Send<PKS_CZ_CARD_DEAL>(vv);
        }
        /// <summary>
        /// 猎人邀请
        /// </summary>
        public static void Request_HunterInvite()
        {
            // Invite request; like its neighbours it sends only the current character id.
            var vv = new PKS_CZ_INVITE_HUNTER();
            vv.InstanceId = PLAYER.current_character_Id;
            m_protocol.Send<PKS_CZ_INVITE_HUNTER>(vv);
        }
        /// <summary>
        /// 打开金百合宝箱
        /// </summary>
        public static void Request_HunterOpenBox()
        {
            // Opening the box sends nothing but the current character id.
            var vv = new PKS_CZ_OPEN_TAVERN_BOX();
            vv.InstanceId = PLAYER.current_character_Id;
            m_protocol.Send<PKS_CZ_OPEN_TAVERN_BOX>(vv);
        }
        /// <summary>
        /// 刷新金百合宝箱
        /// </summary>
        public static void Request_HunterRefreshBox()
        {
            // Refreshing the box uses its own packet type but the same single InstanceId field.
            var vv = new PKS_CZ_REFRESH_TAVERN_BOX();
            vv.InstanceId = PLAYER.current_character_Id;
            m_protocol.Send<PKS_CZ_REFRESH_TAVERN_BOX>(vv);
        }
        /// <summary>
        /// 猎人买宝箱牌
        /// </summary>
        public static void Request_HunterBuyBoxCard()
        {
            // Same InstanceId source as the other tavern requests.
            var vv = new PKS_CZ_GET_TAVERN_BOX();
            vv.InstanceId = PLAYER.current_character_Id;
            m_protocol.Send<PKS_CZ_GET_TAVERN_BOX>(vv);
        }
        #endregion

        #region 打包箱子
        /// <summary>
        /// 背包购买
        /// </summary>
        public static void Request_PackBuy()
        {
            // The pack purchase is the one request here that takes the id from
            // PLAYER.CurrentActor.Info.id rather than PLAYER.current_character_Id.
            var vv = new PKS_CZ_ADD_INVENTORY_COUNT();
            // The chain is dereferenced when the method runs, so a null CurrentActor or Info
            // throws NullReferenceException before any packet is sent.
            vv.InstanceId = PLAYER.CurrentActor.Info.id;
            m_protocol.Send<PKS_CZ_ADD_INVENTORY_COUNT>(vv);
        }
        #endregion

        #region 装备
        /// <summary>
        /// 装备强化
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="all">是否一键强化</param>
        public static void Request_EquipRefine(UInt64 uid, bool all = false)
        {
            // all defaults to false, so a plain call sends IsCostAll = false and only an explicit
            // true requests the one-key mode described in the summary.
            var pkc = new PKS_CZ_EQUIP_STRENGTHEN();
            pkc.IsCostAll = all;
            pkc.ItemUid = uid;
            m_protocol.Send<PKS_CZ_EQUIP_STRENGTHEN>(pkc);
        }
        /// <summary>
        /// 装备升星
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="all"></param>
        public static void Request_EquipRaiseStar(UInt64 uid, bool all = false)
        {
            // Star raising carries the same two fields as strengthening; only the packet type
            // tells them apart.
            var pkc = new PKS_CZ_EQUIP_STAR();
            pkc.IsCostAll = all;
            pkc.ItemUid = uid;
            m_protocol.Send<PKS_CZ_EQUIP_STAR>(pkc);
        }
        /// <summary>
        /// 宝石镶嵌
        /// </summary>
        /// <param name="equipUId"></param>
        /// <param name="jewelId"></param>
        /// <param name="isVip"></param>
        /// <param name="slotId"></param>
        public static void Request_JewelAssembly(UInt64 equipUId, int jewelId, bool isVip, int slotId)
        {
            // jewelId is written to GemId and equipUId to ItemUid; each field is set on its own
            // before Send, so the order of these assignments has no effect.
            var cks = new PKS_CZ_EQUIP_MOSAIC();
            cks.GemId = jewelId;
            cks.ItemUid = equipUId;
            cks.IsVip = isVip;
            cks.SlotId = slotId;
            m_protocol.Send<PKS_CZ_EQUIP_MOSAIC>(cks);
        }
        /// <summary>
        /// 宝石拆卸
        /// </summary>
        /// <param name="equipUId"></param>
        /// <param name="isVip"></param>
        /// <param name="slotId"></param>
        public static void Request_JewelDisassembly(UInt64 equipUId, bool isVip, int slotId)
        {
            // No gem id is sent for removal; only the equipment uid, the vip flag and the slot go
            // out.
            var cks = new PKS_CZ_EQUIP_EXCISE();
            cks.ItemUid = equipUId;
            cks.IsVip = isVip;
            cks.SlotId = slotId;
            m_protocol.Send<PKS_CZ_EQUIP_EXCISE>(cks);
        }
        /// <summary>
        /// 开孔
        /// </summary>
        /// <param name="equipUId"></param>
        /// <param name="slotId"></param>
        public static void Request_JewelHole(UInt64 equipUId, int slotId)
        {
            // Opening a slot sends only the equipment uid and the slot id, with no vip flag.
            var cks = new PKS_CZ_EQUIP_PUNCH();
            cks.ItemUid = equipUId;
            cks.SlotId = slotId;
            m_protocol.Send<PKS_CZ_EQUIP_PUNCH>(cks);
        }
        #endregion

        #region 副本抽奖
        /// <summary>
        /// 抽奖抽牌
        /// </summary>
        public static void Request_DungeonLettery(int step)
        {
            // step is copied into the lottery packet without a range check.
            var vv = new PKS_CZ_DUNGEON_LOTTERY();
            vv.step = step;
            m_protocol.Send<PKS_CZ_DUNGEON_LOTTERY>(vv);
        }
        #endregion

        #region 每日任务
        /// <summary>
        /// 每日任务
        /// </summary>
        public static void Request_QuestDailyRefreshStar(int taskId)
        {
            // taskId is passed through unchecked to the refresh packet.
            var cks = new PKS_CZ_REFRESH_DAILY_QUEST_STARS();
            cks.TaskId = taskId;
            m_protocol.Send<PKS_CZ_REFRESH_DAILY_QUEST_STARS>(cks);
        }
        #endregion

        #region 宠物
        /// <summary>
        /// 版本宠物激活
        /// </summary>
        /// <param name="petUid"></param>
        public static void Request_PetActive(UInt64 petUid)
        {
            // The pet uid goes into Uid, the same field name the other pet packets in this region
            // use.
            var cks = new PKS_CZ_PET_ACTIVATION();
            cks.Uid = petUid;
            m_protocol.Send<PKS_CZ_PET_ACTIVATION>(cks);
        }

        /// <summary>
        /// 宠物出战
        /// </summary>
        /// <param name="petUid"></param>
        /// <param name="isFighting"></param>
        public static void Request_PetFighting(UInt64 petUid, bool isFighting)
        {
            // isFighting is sent as given, so this one request can both put a pet into battle and
            // take it out.
            var cks = new PKS_CZ_PET_FIGHTING();
            cks.Uid = petUid;
            cks.IsFighting = isFighting;
            m_protocol.Send<PKS_CZ_PET_FIGHTING>(cks);
        }
        /// <summary>
        /// 升级宠物经验
        /// </summary>
        /// <param name="petUid"></param>
        /// <param name="itemUid"></param>
        /// <param name="itemNum"></param>
        public static void Request_PetLevelEXP(UInt64 petUid, UInt64 itemUid, int itemNum = 1)
        {
            // itemNum defaults to 1, so leaving it out feeds a single item; as an unchecked int,
            // zero or negative values are sent unchanged.
            var cks = new PKS_CZ_PET_GAIN_EXP();
            cks.Uid = petUid;
            cks.ItemUid = itemUid;
            cks.ItemNum = itemNum;
            m_protocol.Send<PKS_CZ_PET_GAIN_EXP>(cks);
        }

        /// <summary>
        /// 宠物复活
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="isDiamond"></param>
        public static void Requset_PetRevive(UInt64 uid, bool isDiamond)
        {
            // isDiamond is set before Uid here; the order has no effect since both are plain field
            // writes before Send.
            var cks = new PKS_CZ_PET_REVIVE();
            cks.IsDiamond = isDiamond;
            cks.Uid = uid;
            m_protocol.Send<PKS_CZ_PET_REVIVE>(cks);
        }

        /// <summary>
        /// 宠物品阶升级经验
        /// </summary>
        /// <param name="uidList"></param>
        /// <param name="uid"></param>
        public static void Request_PetQualityEXP1(List<UInt64> uidList, UInt64 uid)
        {
            // The listed uids are copied into the packet's PetUids collection one at a time, in
            // list order.
            var vv = new PKS_CZ_PET_GAIN_REINFORCE_EXP();
            // Duplicates in uidList are kept, an empty list sends an empty collection, and a null
            // uidList throws NullReferenceException here before anything is sent.
            foreach (var item in uidList)
            {
                vv.PetUids.Add(item);   
            }
            // The separate uid argument goes to Uid, apart from the uids copied into PetUids.
            vv.Uid = uid;   
            m_protocol.Send<PKS_CZ_PET_GAIN_REINFORCE_EXP>(vv);
        }
        /// <summary>
        /// 宠物品阶升级宠物
        /// </summary>
        /// <param name="uid"></param>
        public static void Request_PetRaiseStar(UInt64 uid)
        {
            // Only the pet uid is sent for star raising.
            var vv = new PKS_CZ_PET_RAISE_STAR();
            vv.Uid = uid;
            m_protocol.Send<PKS_CZ_PET_RAISE_STAR>(vv);
        }
        /// <summary>
        /// 宠物孵化
        /// </summary>
        public static void Request_PetHatch(UInt64 uid)
        {
            // The hatch request uses the reincarnation packet with just the pet uid.
            var vv = new PKS_CZ_PET_REINCARNATION();
            vv.Uid = uid;
            m_protocol.Send<PKS_CZ_PET_REINCARNATION>(vv);
        }
        /// <summary>
        /// 宠物寻宝
        /// </summary>
        /// <param name="count"></param>
        /// <param name="isDiamond"></param>
        /// <param name="isFree"></param>
        public static void Request_PetTreasure(int count, bool isDiamond, bool isFree)
        {
            // count is written to BuyNum; the two flags are independent, so a caller can set both
            // isDiamond and isFree and the packet carries that combination as given.
            var vv = new PKS_CZ_PET_TREASURE();
            vv.BuyNum = count;
            vv.IsDiamond = isDiamond;
            vv.IsFree = isFree;
            m_protocol.Send<PKS_CZ_PET_TREASURE>(vv);
        }

        #endregion

        #region 阵营

        /// <summary>
        /// 加入阵营
        /// </summary>
        /// <param name="campId"></param>
        public static void Request_CampJoin(int campId)
        {
            // Joining sends only the camp id, with no check that it names a valid camp.
            var pkejc = new PKS_CZ_JOININ_CAMP();
            pkejc.CampId = campId;
            m_protocol.Send<PKS_CZ_JOININ_CAMP>(pkejc);
        }

        /// <summary>
        /// 修改阵营
        /// </summary>
        /// <param name="campId"></param>
        public static void Request_CampChange(int campId)
        {
            // Changing camp uses its own packet type, though it carries the same single CampId
            // field as joining.
            var vv = new PKS_CZ_REPLACE_CAMP();
            vv.CampId = campId;
            m_protocol.Send<PKS_CZ_REPLACE_CAMP>(vv);
        }

        /// <summary>
        /// 阵营图腾
        /// </summary>
        /// <param name="totemId"></param>
        public static void Request_CampTotemCharged(int totemId)
        {
            // totemId is the only field set on the totem packet.
            var vv = new PKS_CZ_TOTEM_CHARGED();
            vv.TotemId = totemId;
            m_protocol.Send<PKS_CZ_TOTEM_CHARGED>(vv);
        }
        #endregion

        #region 组队

        /// <summary>
        /// 邀请加入队伍
        /// </summary>
        /// <param name="inviteUid"></param>
        public static void Request_InviteJoinTeam(int inviteUid)
        {
            // Team packets use lower camel case field names such as inviteUid, captainUid and
            // teamType.
            var cks = new PKS_CZ_INVITE_JOIN_TEAM();
            cks.inviteUid = inviteUid;
            m_protocol.Send<PKS_CZ_INVITE_JOIN_TEAM>(cks);
        }

        /// <summary>
        /// 应答邀请加入组队
        /// </summary>
        /// <param name="agree"></param>
        /// <param name="captainUid"></param>
        public static void Request_AnswerInviteJoinTeam(bool agree, int captainUid)
        {
            // The yes or no answer goes together with captainUid, the captain whose invite is
            // being answered.
            var cks = new PKS_CZ_ANSWER_INVITE_JOIN_TEAM();
            cks.agree = agree;
            cks.captainUid = captainUid;
            m_protocol.Send<PKS_CZ_ANSWER_INVITE_JOIN_TEAM>(cks);
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        /// <param name="teamType"></param>
        public static void Request_CreateTeam(int teamType)
        {
            // teamType is passed through as a plain int without a check.
            var cks = new PKS_CZ_CREATE_TEAM();
            cks.teamType = teamType;
            m_protocol.Send<PKS_CZ_CREATE_TEAM>(cks);
        }

        /// <summary>
        /// 申请加入组队
        /// </summary>
        /// <param name="teamID"></param>
        /// <param name="memberUid"></param>
        /// <param name="isHelp"></param>
        /// <param name="teamType"></param>
        public static void Request_AskJoinTeam(int teamID, int memberUid, bool isHelp,int teamType)
        {
            // Four fields are set; isHelp is stored under the field name help.
            var cks = new PKS_CZ_JOIN_TEAM();
            cks.teamID = teamID;
            cks.memberUid = memberUid;
            cks.help = isHelp;
            cks.teamType = teamType;
            m_protocol.Send<PKS_CZ_JOIN_TEAM>(cks);
        }

        /// <summary>
        /// 应答加入组队
        /// </summary>
        /// <param name="agree"></param>
        /// <param name="applyUid"></param>
        public static void Request_AnswerJoinTeam(bool agree, int applyUid)
        {
            // The answer is paired with applyUid, the player who asked to join.
            var cks = new PKS_CZ_ANSWER_JOIN_TEAM();
            cks.agree = agree;
            cks.applyUid = applyUid;
            m_protocol.Send<PKS_CZ_ANSWER_JOIN_TEAM>(cks);
        }

        /// <summary>
        /// 退出队伍
        /// </summary>
        public static void Request_QuitTeam()
        {
            // Leaving a team needs no fields; the packet type alone carries the request.
            var cks = new PKS_CZ_QUIT_TEAM();
            m_protocol.Send<PKS_CZ_QUIT_TEAM>(cks);
        }

        /// <summary>
        /// 队长踢队员
        /// </summary>
        /// <param name="kickUid"></param>
        public static void Request_QuitTeamMember(int kickUid)
        {
            // The method is named for quitting, but the packet is the kick packet and kickUid
            // picks the member.
            var cks = new PKS_CZ_KICK_TEAM_MEMBER();
            cks.kickUid = kickUid;
            m_protocol.Send<PKS_CZ_KICK_TEAM_MEMBER>(cks);
        }

        /// <summary>
        /// 发布招募
        /// </summary>
        /// <param name="teamType"></param>
        public static void Request_PublishTeam(int teamType)
        {
            // Publishing a recruitment sends only the team type.
            var cks = new PKS_CZ_PUBLISH_TEAM();
            cks.teamType = teamType;
            m_protocol.Send<PKS_CZ_PUBLISH_TEAM>(cks);
        }

        /// <summary>
        /// 获取招募列表
        /// </summary>
        public static void Request_TeamTypeList(int teamType)
        {
            // The list request is filtered by the given teamType.
            var cks = new PKS_CZ_TEAM_TYPE_LIST();
            cks.teamType = teamType;
            m_protocol.Send<PKS_CZ_TEAM_TYPE_LIST>(cks);
        }

        /// <summary>
        /// 取消发布招募
        /// </summary>
        public static void Request_UnpublishTeam()
        {
            // Cancelling a recruitment sends an empty packet.
            var cks = new PKS_CZ_UNPUBLISH_TEAM();
            m_protocol.Send<PKS_CZ_UNPUBLISH_TEAM>(cks);
        }

        /// <summary>
        /// 转让队长
        /// </summary>
        /// <param name="memberUid"></param>
        public static void Request_TransferCaptain(int memberUid)
        {
            // memberUid picks the member who is to become captain.
            var cks = new PKS_CZ_TRANSFER_CAPTAIN();
            cks.memberUid = memberUid;
            m_protocol.Send<PKS_CZ_TRANSFER_CAPTAIN>(cks);
        }

        /// <summary>
        /// 应答转让队长
        /// </summary>
        /// <param name="agree"></param>
        /// <param name="captainUid"></param>
        public static void Request_AnswerTransferCaptain(bool agree, int captainUid)
        {
            // The answer is paired with captainUid, the captain who offered the transfer.
            var cks = new PKS_CZ_ANSWER_TRANSFER_CAPTAIN();
            cks.agree = agree;
            cks.captainUid = captainUid;
            m_protocol.Send<PKS_CZ_ANSWER_TRANSFER_CAPTAIN>(cks);
        }

        /// <summary>
        /// 跟随队长移动
        /// </summary>
        /// <param name="captainUid"></param>
        public static void Request_FollowCaptain(int captainUid)
        {
            // captainUid is the only field sent with the follow request.
            var cks = new PKS_CZ_FOLLOW_CAPTAIN();
            cks.captainUid = captainUid;
            m_protocol.Send<PKS_CZ_FOLLOW_CAPTAIN>(cks);
        }
        #endregion

        #region 组队挑战
        /// <summary>
        /// 发起PVP
        /// </summary>
        /// <param name="targetUid"></param>
        public static void Request_PVPChallenge(int targetUid)
        {
            // targetUid is stored under the field name destUid.
            var cks = new PKS_CZ_PVP_CHALLENGE();
            cks.destUid = targetUid;
            m_protocol.Send<PKS_CZ_PVP_CHALLENGE>(cks);
        }
        /// <summary>
        /// 应答PVP
        /// </summary>
        /// <param name="agree"></param>
        /// <param name="sourceUid"></param>
        public static void Request_AnswerPVPChallenge(bool agree, int sourceUid)
        {
            // sourceUid is paired with the answer and names the challenger being answered.
            var cks = new PKS_CZ_ANSWER_PVP_CHALLENGE();
            cks.agree = agree;
            cks.sourceUid = sourceUid;
            m_protocol.Send<PKS_CZ_ANSWER_PVP_CHALLENGE>(cks);
        }

        /// <summary>
        /// 购买组队副本次数
        /// </summary>
        /// <param name="dungeonType"></param>
        public static void Request_BuyTeamDungeonCnt(int dungeonType)
        {
            // dungeonType is sent unchecked when buying more team dungeon entries.
            var cks = new PKS_CZ_BUY_TEAM_DUNGEON_COUNT();
            cks.dungeonType = dungeonType;
            m_protocol.Send<PKS_CZ_BUY_TEAM_DUNGEON_COUNT>(cks);
        }

        /// <summary>
        /// 进入组队BOSS副本
        /// </summary>
        /// <param name="dungeonId"></param>
        public static void Request_EnterTeamBossDungeon(int dungeonId)
        {
            // dungeonId is the only field set for entering the team boss dungeon.
            var cks = new PKS_CZ_ENTER_TEAM_BOSS_DUNGEON();
            cks.dungeonId = dungeonId;
            m_protocol.Send<PKS_CZ_ENTER_TEAM_BOSS_DUNGEON>(cks);
        }
        #endregion

        #region 领取阵营建设任务列表
        /// <summary>
        /// 领取阵营建设任务列表
        /// </summary>
        public static void Request_ReceiveCampBuildQuest()
        {
            // Explicit types are used here instead of var; the packet sent is built the same way.
            PKS_CZ_GET_ACQUISITION_TASK vo = new PKS_CZ_GET_ACQUISITION_TASK();
            m_protocol.Send<PKS_CZ_GET_ACQUISITION_TASK>(vo);
        }
        /// <summary>
        /// 提交阵营建设任务
        /// </summary>
        public static void Request_CommitCampBuildQuest()
        {
            // Submitting the task sends an empty packet.
            PKS_CZ_FINISH_ACQUISITION_TASK vo = new PKS_CZ_FINISH_ACQUISITION_TASK();
            m_protocol.Send<PKS_CZ_FINISH_ACQUISITION_TASK>(vo);
        }
        /// <summary>
        /// 开始工作
        /// </summary>
        /// <param name="instanceId"></param>
        public static void Request_CampBuildStart(int instanceId)
        {
           
        }
        /// <summary>
        /// 结束阵营工作
        /// </summary>
        public static void Request_CampBuildEnd(int instanceId)
        {
           
        }
        /// <summary>
        /// 开始祈祷
        /// </summary>
        /// <param name="instanceId"></param>
        public static void Request_BlessingStart(int instanceId)
        {
          
        }
        /// <summary>
        /// 结束祈祷
        /// </summary>
        /// <param name="instanceId"></param>
        public static void Request_BlessingEnd(int instanceId)
        {
           
        }
        #endregion

        #region 喇叭

        /// <summary>
        /// 发送喇叭请求
        /// </summary>
        /// <param name="content"></param>
        public static void Requeset_Speaker(string content, UInt64 itemUid, string hud)
        {
            // The speaker packet takes three fields from the arguments.
            var pkg = new PKS_CZ_USE_SPEAKER();
            pkg.itemUid = itemUid;
            pkg.content = content;
            // The hud argument is written to the packet's hardFace field; content and itemUid go
            // out unchanged.
            pkg.hardFace = hud;
            m_protocol.Send<PKS_CZ_USE_SPEAKER>(pkg);
        }


        #endregion
        #endregion


        /// <summary>
        /// Leaves the current session and returns the client to the login flow through the barrack
        /// connection.
        /// </summary>
        public static void RequestConnectToLogin()
        {
            // Saved info is cleared before the connection is started, so it is already gone when
            // the callback switches scenes.
            Singleton<GameManager>.inst.ClearSaveInfo();
            // The ?? builds the lambda only on the first call and stores it in vv; later calls
            // pass that same delegate instead of making a new one.
            m_protocol.ConnectToBarrack(vv ?? (vv = () =>
            {
                // This scene switch runs only when m_protocol invokes the callback;
                // RequestConnectToLogin itself never changes scenes directly.
                Singleton<GameManager>.inst.ChangeScene("Login");
            }));
        }


        #region 福利领取
        /// <summary>
        /// Claims the first-seven-days daily reward.
        /// </summary>
        public static void Request_ReceiveWelfare()
        {
            // Like the other welfare requests, the packet has no fields set.
            var pkg = new PKS_CZ_GET_FIRST_SEVEN_DAILY();
            m_protocol.Send<PKS_CZ_GET_FIRST_SEVEN_DAILY>(pkg);
        }
        /// <summary>
        /// 圣诞节领取福利
        /// </summary>
        public static void Request_ReceiveWelfareChristmas()
        {
            // The Christmas reward uses its own packet type but no fields.
            var pkg = new PKS_CZ_GET_CHRISMAS_DAILY();
            m_protocol.Send<PKS_CZ_GET_CHRISMAS_DAILY>(pkg);
        }

        /// <summary>
        /// Sends the make-up request for the first-seven-days reward.
        /// </summary>
        public static void Request_ReparationWelfare()
        {
            // The packet is sent empty, so the server decides which missed day it covers.
            var pkg = new PKS_CZ_REPARATION_FIRST_SEVEN_DAILY();
            m_protocol.Send<PKS_CZ_REPARATION_FIRST_SEVEN_DAILY>(pkg);
        }

        /// <summary>
        /// Sends the general welfare request.
        /// </summary>
        public static void Request_GetWelfare()
        {
            // No fields are filled in before sending.
            var pkg = new PKS_CZ_GET_WELFARE();
            m_protocol.Send<PKS_CZ_GET_WELFARE>(pkg);
        }

        /// <summary>
        /// 签到
        /// </summary>
        public static void Request_Sign()
        {
            // The daily sign-in packet carries no data.
            PKS_CZ_GET_SIGNING_DAILY vo = new PKS_CZ_GET_SIGNING_DAILY();
            m_protocol.Send<PKS_CZ_GET_SIGNING_DAILY>(vo);
        }
        /// <summary>
        /// 补签
        /// </summary>
        public static void Request_SignReparation()
        {
            // The make-up sign-in packet is also sent without fields.
            PKS_CZ_REPARATION_SIGNING_DAILY vo = new PKS_CZ_REPARATION_SIGNING_DAILY();
            m_protocol.Send<PKS_CZ_REPARATION_SIGNING_DAILY>(vo);
        }

        /// <summary>
        /// 请求领取等级礼包
        /// </summary>
        public static void Request_LevelWelfare()
        {
            // The level reward request names no level; the packet is empty.
            PKS_CZ_GET_LEVEL_REWARD vo = new PKS_CZ_GET_LEVEL_REWARD();
            m_protocol.Send<PKS_CZ_GET_LEVEL_REWARD>(vo);
        }
        /// <summary>
        /// 请求领取在线时长奖励
        /// </summary>
        public static void Request_OnlineWelfare()
        {
            // The online-time reward request sends no time value; the packet is empty.
            PKS_CZ_GET_ONLINE_REWARD vo = new PKS_CZ_GET_ONLINE_REWARD();
            m_protocol.Send<PKS_CZ_GET_ONLINE_REWARD>(vo);
        }
        /// <summary>
        /// 请求领取传奇坐骑
        /// </summary>
        public static void Request_GetMount()
        {
            // The mount request sends an empty packet.
            PKS_CZ_GET_LEGEND_MOUNTS vo = new PKS_CZ_GET_LEGEND_MOUNTS();
            m_protocol.Send<PKS_CZ_GET_LEGEND_MOUNTS>(vo);
        }
        #endregion
        #region 阵营

        /// <summary>
        /// 开启阵营竞选
        /// </summary>
        /// <param name="page"></param>
        public static void Request_OpenElection(int page = 1)
        {
            // page defaults to 1, so a call without arguments asks for the first page; it is not
            // checked, so 0 or negative values are sent too.
            PKS_CZ_OPEN_ELECTION vo = new PKS_CZ_OPEN_ELECTION();
            vo.page = page;
            m_protocol.Send<PKS_CZ_OPEN_ELECTION>(vo);
        }

        /// <summary>
        /// 阵营投票
        /// </summary>
        /// <param name="uid"></param>
        public static void Request_CampVote(Int32 uid)
        {
            // The voted-for uid is stored under the field name PcUid.
            PKS_CZ_CAMP_VOTE vo = new PKS_CZ_CAMP_VOTE();
            vo.PcUid = uid;
            m_protocol.Send<PKS_CZ_CAMP_VOTE>(vo);
        }

        /// <summary>
        /// 阵营竞选
        /// </summary>
        public static void Request_CampRunfor()
        {
            // Running in the election needs no fields; the packet type is the request.
            PKS_CZ_CAMP_RUNFOR vo = new PKS_CZ_CAMP_RUNFOR();
            m_protocol.Send<PKS_CZ_CAMP_RUNFOR>(vo);
        }

        /// <summary>
        /// 阵营膜拜
        /// </summary>
        /// <param name="isDiamond"></param>
        public static void Request_CampWorship(bool isDiamond)
        {
            // isDiamond is the only field set on the worship packet.
            PKS_CZ_CAMP_WORSHIP vo = new PKS_CZ_CAMP_WORSHIP(); 
            vo.IsDiamond = isDiamond;
            m_protocol.Send<PKS_CZ_CAMP_WORSHIP>(vo);
        }

        /// <summary>
        /// 我的阵营心情
        /// </summary>
        public static void Request_CampCelebrity()
        {
            // The camp celebrity request sends an empty packet.
            PKS_CZ_CAMP_CELEBRITY vo = new PKS_CZ_CAMP_CELEBRITY();
            m_protocol.Send<PKS_CZ_CAMP_CELEBRITY>(vo);
        }
        /// <summary>
        /// 请求阵营排行榜
        /// </summary>
        /// <param name="campId"></param>
        public static void Request_CampLeaderBoard(int campId)
        {
            // campId picks which camp's leaderboard is asked for and is not checked here.
            PKS_CZ_CAMP_LEADERBOARD vo = new PKS_CZ_CAMP_LEADERBOARD();
            vo.CampId = campId;
            m_protocol.Send<PKS_CZ_CAMP_LEADERBOARD>(vo);
        }
        #endregion
    }
}
