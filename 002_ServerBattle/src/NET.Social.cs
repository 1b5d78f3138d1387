/*
 * Turns server messages from a MemoryStream into client state and UI feedback for family dungeons,
 * friends and PVP challenges, chat presence, the honor battlefield, the hunter tavern and player
 * interactions. Each handler parses one message type with m_protocol.OnMessageParse and then
 * writes into a singleton manager (FamilyDungeonManager, HonorBattleManager, HunterManager,
 * ChatManager, CharacterManager, JJCManager) or the static Friends and INTERACTION classes, or
 * shows a panel or floating box. Those managers are the shared state: several handlers clear and
 * rebuild manager collections, while others merge into dictionaries that persist between messages.
 * The handlers return true, except OnInteraction, which returns false when the sending actor
 * cannot be found. UpdateRankInfo and OnHonorRewards are helpers shared by the honor battle
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Util;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using LitJson;
using Share;

public static partial class NET
{
    internal static partial class GAME_RES
    {
        /// <summary>
        /// Builds three separate RewardInfo lists from the first, damage and pass groups of the
        /// message and hands them, with the rank, to OnRecGetReward. The lists are new on each
        /// call, so an empty group in the message arrives as an empty list rather than as leftover
        /// data.
        /// </summary>
        public static bool OnFamilyDungeonReward(MemoryStream stream)
        {
            PKS_ZC_FAMILY_DUNGEON_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_REWARD>(stream);

            FamilyDungeonManager fam_dungeon = FamilyDungeonManager.Inst;

            List<PLAYER.RewardInfo> first = new List<PLAYER.RewardInfo>();
            List<PLAYER.RewardInfo> damage = new List<PLAYER.RewardInfo>();
            List<PLAYER.RewardInfo> pass = new List<PLAYER.RewardInfo>();

            for (int i = 0; i < msg.First.Count; i++)
            {
                PKS_ZC_REWARD_ITEM item = msg.First[i];
                // ParseReward takes the reward id as its decimal text plus the count, e.g.
                // RewardId 1001 with Number 5 becomes ParseReward("1001", 5).
                PLAYER.RewardInfo info = PLAYER.ParseReward(((int)item.RewardId).ToString(), item.Number);
                first.Add(info);
            }
            for (int i = 0; i < msg.Damage.Count; i++)
            {
                PKS_ZC_REWARD_ITEM item = msg.Damage[i];
                PLAYER.RewardInfo info = PLAYER.ParseReward(((int)item.RewardId).ToString(), item.Number);
                damage.Add(info);
            }
            for (int i = 0; i < msg.Pass.Count; i++)
            {
                PKS_ZC_REWARD_ITEM item = msg.Pass[i];
                PLAYER.RewardInfo info = PLAYER.ParseReward(((int)item.RewardId).ToString(), item.Number);
                pass.Add(info);
            }

            // The argument order first, damage, pass must match OnRecGetReward's parameters,
            // because all three are lists of the same type and a swap would still compile.
            fam_dungeon.OnRecGetReward(first, damage, pass, msg.rank);
            return true;
        }

        /// <summary>
        /// Splits the boss kill rewards: gold and exp entries are summed into two totals and every
        /// other reward is kept as an item entry. For example, GOLD 100, EXP 50, GOLD 20 and one
        /// item give KillBossGold 120, KillBossExp 50 and one entry in KillBossReward.
        /// </summary>
        public static bool OnFamilyDungeonKillReward(MemoryStream stream)
        {
            PKS_ZC_FAMILY_DUNGEON_KILL_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_KILL_REWARD>(stream);

            FamilyDungeonManager fam_dungeon = FamilyDungeonManager.Inst;

            int tmp_gold = 0;
            int tmp_exp = 0;

            // KillBossReward is cleared before the loop so items from a previous kill do not show
            // up with this one.
            fam_dungeon.KillBossReward.Clear();

            for (int i = 0; i < msg.Rewards.Count; i++)
            {
                PKS_ZC_REWARD_ITEM item = msg.Rewards[i];
                PLAYER.RewardInfo info = PLAYER.ParseReward(((int)item.RewardId).ToString(), item.Number);
                if (info.Type == PLAYER.RewardInfo.RewardType.GOLD)
                {
                    // info.Num is text and int.Parse throws a FormatException unless it holds an
                    // integer.
                    tmp_gold += int.Parse(info.Num);
                }
                else if (info.Type == PLAYER.RewardInfo.RewardType.EXP)
                {
                    tmp_exp += int.Parse(info.Num);
                }
                else
                {
                    fam_dungeon.KillBossReward.Add(info);
                }
            }
            // The totals replace the previous values rather than adding to them, matching the
            // cleared item list.
            fam_dungeon.KillBossGold = tmp_gold;
            fam_dungeon.KillBossExp = tmp_exp;

            // ShowKillBoss reads the gold, exp and item fields set above, so it must run after
            // them. UpdateNextDungeon comes afterwards.
            fam_dungeon.ShowKillBoss();
            fam_dungeon.UpdateNextDungeon();

            return true;
        }

        /// <summary>
        /// Shows the result panel when the player leaves the dungeon, together with a character
        /// preview built from a 10-slot Parts array indexed by PC.PartPos. Without msg.Info, the
        /// preview uses the current actor's appearance and all damage figures are passed as zero.
        /// With msg.Info, both the preview and the figures come from the message.
        /// </summary>
        public static bool OnFamilyDungeonLeaveReward(MemoryStream stream)
        {
            PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD>(stream);

            FamilyDungeonManager fam_dungeon = FamilyDungeonManager.Inst;
            // The wait indicator is released before either branch, so it clears whether or not
            // Info is present.
            UI.ReleaseWait();

            //因为是玩家退出副本,如果玩家有道具信息,则用道具信息最上面的Panel
            if (msg.Info == null)
            {
                // Slots not assigned below stay 0; the top weapon and wing slots are also set to 0
                // explicitly.
                int[] Parts = new int[10];
                //伤害奖励没有预览武器
                Parts[(int)PC.PartPos.BottomLevelWeapen] = PLAYER.CurrentActorInfo.weaponBL;
                Parts[(int)PC.PartPos.TopLevelWeapen] = 0;
                Parts[(int)PC.PartPos.HeadTop] = PLAYER.CurrentActorInfo.headTopId;
                Parts[(int)PC.PartPos.Middle] = PLAYER.CurrentActorInfo.headMiddleId;
                Parts[(int)PC.PartPos.Wing] = 0;
                Parts[(int)PC.PartPos.Mount] = PLAYER.CurrentActorInfo.lastMount;
                Parts[(int)PC.PartPos.Root] = PLAYER.CurrentActorInfo.rootId;

                // The arguments are positional: dead count, damage 0, accumulated damage 0, not
                // broken, rank 0, level, camp level name, damage 0, name, camp and parts.
                fam_dungeon.ShowLeaveReward(msg.DeadCount, 0, 0, false, 0, PLAYER.CurrentActorInfo.level,
                    CampManager.CampLvName, 0, PLAYER.CurrentActorInfo.name, PLAYER.CurrentActorInfo.Camp, Parts);
            }
            else
            {
                int[] Parts = new int[10];
                Parts[(int)PC.PartPos.BottomLevelWeapen] = (int)msg.Info.dummyBLWeapon;
                Parts[(int)PC.PartPos.TopLevelWeapen] = 0;
                Parts[(int)PC.PartPos.HeadTop] = (int)msg.Info.dummyHeadTop;
                Parts[(int)PC.PartPos.Middle] = (int)msg.Info.dummyHeadMiddle;
                Parts[(int)PC.PartPos.Wing] = 0;
                Parts[(int)PC.PartPos.Mount] = (int)msg.Info.lastMount;
                Parts[(int)PC.PartPos.Root] = (int)msg.Info.dummyRoot;

                // The damage is widened to ulong, the title text is derived from Info.prestige
                // through CampManager.GetPeerage, and the integer camp is cast to CampType.
                fam_dungeon.ShowLeaveReward(msg.DeadCount,
                    (ulong)msg.Damage, 
                    msg.AccumulateDamage, 
                    msg.IsBreak,
                    msg.DamageRank, 
                    msg.Info.level, 
                    CampManager.GetPeerage(msg.Info.prestige), 
                    msg.Info.Damage, 
                    msg.Info.name, 
                    (CampType)msg.Info.camp, 
                    Parts);
            }

            return true;
        }

        /// <summary>
        /// Refreshes two damage views. BattleMemHis is rebuilt from the Single list, with each rank
        /// taken from the entry's position. BattleMem is a dictionary keyed by uid that is merged
        /// with the Current list and never cleared here, so members from earlier messages stay in
        /// it.
        /// </summary>
        public static bool OnFamilyDungeonBattleInfo(MemoryStream stream)
        {
            PKS_ZC_FAMILY_DUNGEON_VIEW msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_VIEW>(stream);

            FamilyDungeonManager fam_dungeon = FamilyDungeonManager.Inst;

            // Only the history is cleared; BattleMem keeps its entries between messages.
            fam_dungeon.BattleMemHis.Clear();

            for (int i = 0; i < msg.Single.Count; i++ )
            {
                PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM item = msg.Single[i];
                FamilyDungeonManager.DamageInfo info=new FamilyDungeonManager.DamageInfo();
                // Rank follows the server's list order: the first entry gets rank 1, the third
                // gets rank 3.
                info.Rank = i + 1;
                info.Camp = item.camp;
                info.Name = item.name;
                info.Damage = (ulong)item.damage;

                fam_dungeon.BattleMemHis.Add(info);
            }

            for (int i = 0; i < msg.Current.Count; i++ )
            {
                PKS_ZC_FAMILY_DUNGEON_VIEW_ITEM item = msg.Current[i];
                // 策划确认无效消息
                if (item.damage == 0)
                {
                    continue;
                }

                // For a known uid only Damage is overwritten; the camp and name stay as they were
                // when the member was first added.
                if (fam_dungeon.BattleMem.ContainsKey(item.uid))
                {
                    fam_dungeon.BattleMem[item.uid].Damage = (ulong)item.damage;
                }
                else
                {
                    FamilyDungeonManager.DamageInfo info = new FamilyDungeonManager.DamageInfo();
                    info.Damage = (ulong)item.damage;
                    info.Camp = item.camp;
                    info.Name = item.name;
                    info.Uid = item.uid;
                    fam_dungeon.BattleMem.Add(item.uid,info);
                }
            }

            // The member count is written to the entry for CurId, so Infos must hold that key;
            // this happens whether or not the player is inside the dungeon.
            fam_dungeon.Infos[fam_dungeon.CurId].BattleMemCnt = msg.pcNum;

            // The data above is always updated, but the battle UI is only refreshed while the
            // player is in the family dungeon.
            if (fam_dungeon.IsInFamilyDungeon())
            {
                fam_dungeon.UpdateBattleInfo(fam_dungeon.CurId);
            }
            return true;
        }

        /// <summary>
        /// Gives feedback on buying extra dungeon entries: success shows the trade complete box,
        /// and the DIAMOND and COUNT results show floating text. Any other result shows nothing.
        /// </summary>
        public static bool OnRecFamilyDungeonBuy(MemoryStream stream)
        {
            PKS_ZC_BUY_FAMILY_DUNGEON_COUNT msg = m_protocol.OnMessageParse<PKS_ZC_BUY_FAMILY_DUNGEON_COUNT>(stream);

            if (msg.result == PKS_ZC_BUY_FAMILY_DUNGEON_COUNT.RESULT.SUCCESS)
            {
                UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor
                   , "img_01", SOUND_PATH.BuySuccess);
            }
            else if (msg.result == PKS_ZC_BUY_FAMILY_DUNGEON_COUNT.RESULT.DIAMOND)
            {
                UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"), 100, new Color(), 400,
                           "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == PKS_ZC_BUY_FAMILY_DUNGEON_COUNT.RESULT.COUNT)
            {
                UI.FloatingBox(TEXT.LABEL("WonderLandTimeNotEnough"), 100, new Color(), 400,
                           "UI", "Sound/system/button_click_2");
            }
            return true;
        }
        
        /// <summary>
        /// This and the friend handlers below only parse their message and pass it to the matching
        /// Friends method; they keep no state here.
        /// </summary>
        public static bool OnFriendListResult(MemoryStream stream)
        {
            PKS_ZC_FRIEND_LIST msg = m_protocol.OnMessageParse<PKS_ZC_FRIEND_LIST>(stream);
            Friends.FriendListResult(msg);
            return true;
        }
        public static bool OnNearByResult(MemoryStream stream)
        {
            PKS_ZC_PLAYER_NEARBY msg = m_protocol.OnMessageParse<PKS_ZC_PLAYER_NEARBY>(stream);
            Friends.NearByResult(msg);
            return true;
        }
        public static bool OnHeartListResult(MemoryStream stream)
        {
            PKS_ZC_HEART_LIST msg = m_protocol.OnMessageParse<PKS_ZC_HEART_LIST>(stream);
            Friends.HeartListResult(msg);
            return true;
        }
        public static bool OnFindFriendResult(MemoryStream stream)
        {
            PKS_ZC_SEARCH_FRIEND_INFO msg = m_protocol.OnMessageParse<PKS_ZC_SEARCH_FRIEND_INFO>(stream);
            Friends.FindResult(msg);
            return true;
        }
        public static bool OnFriendDetail(MemoryStream stream)
        {
            PKS_ZC_PLAYER_DETAIL_INFO msg = m_protocol.OnMessageParse<PKS_ZC_PLAYER_DETAIL_INFO>(stream);
            Friends.DetailResult(msg);
            return true;
        }
        public static bool OnAddFriend(MemoryStream stream)
        {
            PKS_ZC_ADD_FRIEND msg = m_protocol.OnMessageParse<PKS_ZC_ADD_FRIEND>(stream);
            Friends.OnAddFriend(msg);
            return true;
        }
        public static bool OnRemoveFriend(MemoryStream stream)
        {
            PKS_ZC_REMOVE_FRIEND msg = m_protocol.OnMessageParse<PKS_ZC_REMOVE_FRIEND>(stream);
            Friends.OnRemoveFriend(msg);
            return true;
        }
        public static bool OnSendHeart(MemoryStream stream)
        {
            PKS_ZC_SEND_HEART msg = m_protocol.OnMessageParse<PKS_ZC_SEND_HEART>(stream);
            Friends.OnSendHeart(msg);
            return true;
        }
        public static bool OnReceiveHeart(MemoryStream stream)
        {
            PKS_ZC_RECEIVE_HEART msg = m_protocol.OnMessageParse<PKS_ZC_RECEIVE_HEART>(stream);
            Friends.OnReceiveHeart(msg);
            return true;
        }
        public static bool OnNotiFyHeart(MemoryStream stream)
        {
            PKS_ZC_NOTIFY_HEART msg = m_protocol.OnMessageParse<PKS_ZC_NOTIFY_HEART>(stream);
            Friends.OnNotifyHeart(msg);
            return true;
        }
        public static bool OnNewHeart(MemoryStream stream)
        {
            PKS_ZC_HAS_NEW_HEART msg = m_protocol.OnMessageParse<PKS_ZC_HAS_NEW_HEART>(stream);
            Friends.OnNewHeart(msg);
            return true;
        }

        /// <summary>
        /// Starts a friend duel. It closes both friend panels, stores the local character id for
        /// Panel_Arena, parses both combatants and binds them at fixed positions. It then passes
        /// JJCManager the ids and scripts in p1, p2 order together with the AI flag.
        /// </summary>
        public static bool OnFriendChallenge(MemoryStream stream)
        {
            PKS_ZC_FRIEND_CHALLENGE msg = m_protocol.OnMessageParse<PKS_ZC_FRIEND_CHALLENGE>(stream);
            //发包之前已经选好了，所以不用再处理了
            //关闭好友面板
            Panel_Friends fp = UI.GetPanel<Panel_Friends>();
            fp.SetVisible(false, false, false);
            Panel_FriendsInfo i = UI.GetPanel<Panel_FriendsInfo>();
            i.SetVisible(false, false, false);

            //设置当前角色的Id，在创建角色的时候要用
            Panel_Arena.myId = PLAYER.current_character_Id;

            bool p1_is_me = false;
            bool p2_is_me = false;
            bool need_ai = false;
            // The second argument is true for info1 and false for info2. The out flag tells
            // whether the parsed character is the local player.
            Actor_Info p1 = ParseReplyCharacterInfo(msg.info1, true, out p1_is_me);
            Actor_Info p2 = ParseReplyCharacterInfo(msg.info2, false, out p2_is_me);
            List<int> ids = new List<int>();
            //只能现给他们搞一个初始位置定义在这儿，如果后面的副本数据支持的话，可以自行维护位置
            Singleton<CharacterManager>.inst.BindPVPPC(p1, new Vec2(998.5f, 1003.3f));
            Singleton<CharacterManager>.inst.BindPVPPC(p2, new Vec2(993.8f, 998.63f));

            // The ids and the scripts are parallel lists: index 0 is p1 with script1 and index 1
            // is p2 with script2, so both must be added in the same order.
            ids.Add(p1.id);
            ids.Add(p2.id);

            List<string> src = new List<string>();
            src.Add(msg.script1);
            src.Add(msg.script2);

            // need_ai comes from whichever side carries the current actor's name. For example, if
            // p1's name equals the local actor's name, need_ai is p1_is_me; otherwise it is
            // p2_is_me.
            if (p1.name == PLAYER.CurrentActorInfo.name)
            {
                need_ai = p1_is_me;
            }
            else
            {
                need_ai = p2_is_me;
            }

            //roll点从id上去取
            Singleton<JJCManager>.inst.Init(need_ai, ids, src, false, false);

            return true;
        }

        /// <summary>
        /// Forwards the challenge request to Friends without touching any panel here.
        /// </summary>
        public static bool OnAskPVPChallenge(System.IO.MemoryStream stream)
        {
            PKS_ZC_ASK_PVP_CHALLENGE msg = m_protocol.OnMessageParse<PKS_ZC_ASK_PVP_CHALLENGE>(stream);
            Friends.OnAskPVPChallenge(msg);
            return true;

        }

        /// <summary>
        /// Forwards the challenge message to Friends, like the other friend handlers.
        /// </summary>
        public static bool OnPVPChallenge(System.IO.MemoryStream stream)
        {
            PKS_ZC_PVP_CHALLENGE msg = m_protocol.OnMessageParse<PKS_ZC_PVP_CHALLENGE>(stream);
            Friends.OnPVPChallenge(msg);
            return true;
        }


        /// <summary>
        /// 在线系统下线推送
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool OnReflushOnLine(MemoryStream stream)
        {
            // Updates each listed stranger's level and online state in ChatManager, one entry at a
            // time, in message order.
            PKS_ZC_STREANGER_LIST msg = m_protocol.OnMessageParse<PKS_ZC_STREANGER_LIST>(stream);

            for (int i = 0; i < msg.strangerList.Count; i++)
            {
                var info = msg.strangerList[i];
                ChatManager.Inst.UpdateChatter(info.uid, info.level, info.online);
            }
            return true;
        }

        /// <summary>
        /// 角色被扒提示
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static bool OnNotifyPeeded(MemoryStream stream)
        {
            // The message template is filled with the name from the message before it is shown.
            PKS_ZC_NOTIFY_PEEPED msg = m_protocol.OnMessageParse<PKS_ZC_NOTIFY_PEEPED>(stream);

            UI.FloatingBox(string.Format(TEXT.MESSAGE("Peeded"), msg.name), 100, new Color(), 400,
              "UI", "Sound/system/button_click_2");
            return true;
        }

        /// <summary>
        /// 荣誉战场
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool HonorBattleInfo(MemoryStream stream)
        {
            // Rank data is written before the rank widget and panel are refreshed, so both
            // refreshes read the new values.
            PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY msg = m_protocol.OnMessageParse<PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY>(stream);

            UpdateRankInfo(msg);
            HonorBattleManager hb = Singleton<HonorBattleManager>.inst;
            hb.UpdateWidgetRank();
            hb.UpdatePanelInfo();
            return true;
        }

        /// <summary>
        /// Sets the two camps' kill counts and always fills exactly three rank slots. Missing slots
        /// are blanked with an empty name, score 0, camp 0 and rank i+1. For example, a list with
        /// one entry fills slot 1 from the message and blanks slots 2 and 3 with ranks 2 and 3.
        /// Entries beyond the third are ignored.
        /// </summary>
        private static void UpdateRankInfo(PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY msg)
        {
            HonorBattleManager hb = Singleton<HonorBattleManager>.inst;
            hb.FreedomKill = msg.freedomKillCnt;
            hb.RoyalKill = msg.royalKillCnt;
            for (int i = 0; i < 3; i++)
            {
                if (i < msg.rankList.Count)
                {
                    var info = msg.rankList[i];
                    hb.UpdateRankInfo(info.name, info.score, info.camp, info.rank);
                }
                else
                {
                    hb.UpdateRankInfo(string.Empty, 0, 0, i + 1);
                }
            }
        }

        /// <summary>
        /// Stores the player's own score, kills and deaths, then reuses UpdateRankInfo on the
        /// embedded battle info. Unlike HonorBattleInfo, it does not refresh the widget or panel.
        /// </summary>
        private static bool HonorBattleAllInfo(MemoryStream stream)
        {
            PKS_ZC_CAMP_HONOR_BATTLE_ALL_INFO msg = m_protocol.OnMessageParse<PKS_ZC_CAMP_HONOR_BATTLE_ALL_INFO>(stream);

            HonorBattleManager hb = Singleton<HonorBattleManager>.inst;
            hb.OwnScore = msg.score;
            hb.OwnKill = msg.killCnt;
            hb.OwnDead = msg.killedCnt;

            UpdateRankInfo(msg.battleInfo);
            return true;
        }

        /// <summary>
        /// Stores the final camp scores and three result slots per camp, using camp number 1 for
        /// the freedom list and 2 for the royal list. Missing slots are blanked with rank i+1, as
        /// in UpdateRankInfo. The winner and all slots are set before panel.Init runs, and the
        /// panel is made visible only after that.
        /// </summary>
        private static bool HonorBattleEnd(MemoryStream stream)
        {
            PKS_ZC_CAMP_HONOR_BATTLE_END msg = m_protocol.OnMessageParse<PKS_ZC_CAMP_HONOR_BATTLE_END>(stream);

            HonorBattleManager hb = Singleton<HonorBattleManager>.inst;
            hb.FreedomScore = msg.freedomScore;
            hb.RoyalScore = msg.royalScore;

            for (int i = 0; i < 3; i++)
            {
                if (i < msg.freedomRankList.Count)
                {
                    var info = msg.freedomRankList[i];
                    hb.UpdateEndRankInfo(info.name, info.score, 1, info.rank);
                }
                else
                {
                    hb.UpdateEndRankInfo(string.Empty, 0, 1, i + 1);
                }
                if (i < msg.royalRankList.Count)
                {
                    var info = msg.royalRankList[i];
                    hb.UpdateEndRankInfo(info.name, info.score, 2, info.rank);
                }
                else
                {
                    hb.UpdateEndRankInfo(string.Empty, 0, 2, i + 1);
                }
            }
            hb.Winner = msg.winnerCamp;

            Panel_HonorBattleRes panel = UI.GetPanel<Panel_HonorBattleRes>();
            panel.Init();
            panel.SetVisible(true, false, false);
            return true;
        }

        /// <summary>
        /// Shows one reward toast per item. GetItemInfo first turns the raw ids and counts into
        /// realIds, realNum and the bag volume needed. If the bag lacks that volume a warning is
        /// shown, but the toasts are still shown. Ids from 1000 to 40000000 are looked up in the
        /// Card table, ids above 40000000 in the Pet table, and lower ids only get a name lookup.
        /// </summary>
        private static void OnHonorRewards(List<int> ids, List<int> nums)
        {
            List<int> realIds;
            List<int> realNum;
            int volume;
            GetItemInfo(ids, nums, out realIds, out realNum, out volume);
            float time = 1f;
            if (!PLAYER.CheckPackageVolume(volume))
            {
                time = 1f;
                UI.FloatingBox(TEXT.MESSAGE("PackFullBuy"), 99, new Color(), 400,
                    "UI", "Sound/system/button_click_2");
            }

            string s = string.Empty;
            // cnt indexes realNum in step with realIds, so realNum needs at least as many entries
            // as realIds. It is also the toast's zero-based position.
            int cnt = 0;
            foreach (int id in realIds)
            {
                int quality = 0;
                string message;
                if (id >= 1000 && id <= 40000000)
                {
                    DataProperty.Data data = DataListManager.inst.GetData("Card", id);
                    quality = data.GetInt("Quality");
                    // Maps quality to a color tag. Qualities 8 and 9 share a tag, and any value
                    // outside 1 to 9 falls back to the same tag as quality 1.
                    switch (quality)
                    {
                        case 1:
                            s = "[ffffff]";
                            break;
                        case 2:
                            s = COLOR.NGreen;
                            break;
                        case 3:
                            s = "[74ADE8]";
                            break;
                        case 4:
                            s = "[A892F7]";
                            break;
                        case 5:
                            s = COLOR.Box_OrangeColor;
                            break;
                        case 6:
                            s = COLOR.NCostYellow;
                            break;
                        case 7:
                            s = "[FC606A]";
                            break;
                        case 8:
                        case 9:
                            s = "[FA4122]";
                            break;
                        default:
                            s = "[ffffff]";
                            break;
                    }
                    message = TEXT.LABEL("sortGain") + s + realNum[cnt].ToString() + COLOR.NEnd
                        + TEXT.LABEL("Num1") + s + DataListManager.inst.QueryName(ItemType.item, id) + COLOR.NEnd;
                }
                else if (id > 40000000)
                {
                    DataProperty.Data data = DataListManager.inst.GetData("Pet", id);
                    quality = data.GetInt("Quality");
                    // Same quality-to-color mapping as for cards, read from the Pet table row.
                    switch (quality)
                    {
                        case 1:
                            s = "[ffffff]";
                            break;
                        case 2:
                            s = COLOR.NGreen;
                            break;
                        case 3:
                            s = "[74ADE8]";
                            break;
                        case 4:
                            s = "[A892F7]";
                            break;
                        case 5:
                            s = COLOR.Box_OrangeColor;
                            break;
                        case 6:
                            s = COLOR.NCostYellow;
                            break;
                        case 7:
                            s = "[FC606A]";
                            break;
                        case 8:
                        case 9:
                            s = "[FA4122]";
                            break;
                        default:
                            s = "[ffffff]";
                            break;
                    }
                    message = TEXT.LABEL("sortGain") + s + realNum[cnt].ToString() + s
                        + TEXT.LABEL("Num1") + s + DataListManager.inst.QueryName(ItemType.pet, id) + COLOR.NEnd;
                }
                else
                {
                    // Ids below 1000 skip the table lookup: the count always uses NCostYellow and
                    // the name is appended without a color tag.
                    message = TEXT.LABEL("sortGain") + COLOR.NCostYellow + realNum[cnt].ToString() + COLOR.NEnd
                        + DataListManager.inst.QueryName(ItemType.pet00, id);
                }
                // Each toast gets its own cnt, so a three-item reward produces toasts at positions
                // 0, 1 and 2.
                UI.RewardToast(message, 200, cnt, SOUND_PATH.GetReward, time, 400);
                cnt++;
            }
        }

        /// <summary>
        /// Handles the answer to claiming the honor reward. Result 1 shows success and then the
        /// reward toasts, 66 and 65 show their own messages, and any other value only releases the
        /// wait indicator.
        /// </summary>
        private static bool HonorBattleReward(MemoryStream stream)
        {
            PKS_ZC_CAMP_HONOR_BATTLE_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_CAMP_HONOR_BATTLE_REWARD>(stream);

            UI.ReleaseWait();
            if (msg.result == 1)
            {
                UI.FloatingBox(TEXT.MESSAGE("HonorRewardSuc"), 100, new Color(), 400,
                               "UI", "Sound/system/button_click_2");
                // The reward pairs are split into parallel id and count lists because
                // OnHonorRewards and GetItemInfo take them in that form.
                List<int> ids = new List<int>();
                List<int> nums = new List<int>();
                for (int i = 0; i < msg.rewards.Count; ++i)
                {
                    var reward = msg.rewards[i];
                    ids.Add(reward.id);
                    nums.Add(reward.num);
                }
                OnHonorRewards(ids, nums);
            }
            else if (msg.result == 66)
            {
                UI.FloatingBox(TEXT.MESSAGE("HonorRewardAlready"), 100, new Color(), 400,
                              "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == 65)
            {
                UI.FloatingBox(TEXT.MESSAGE("HonorRewardNorank"), 100, new Color(), 400,
                              "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// Stores the total rank count. When it is above zero, the player's own entry is updated if
        /// the message has one, and the list is merged into RankList by name before OnRecRank is
        /// called. When it is zero, an empty-ranking message is shown and Panel_Ranks is hidden.
        /// RankList is not cleared here, so entries from earlier messages remain.
        /// </summary>
        private static bool HonorBattleRank(MemoryStream stream)
        {
            PKS_ZC_CAMP_HONOR_BATTLE_RANK msg = m_protocol.OnMessageParse<PKS_ZC_CAMP_HONOR_BATTLE_RANK>(stream);
            UI.ReleaseWait();
            HonorBattleManager hb = Singleton<HonorBattleManager>.inst;
            PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo myRank = msg.myRank;
            hb.TotalRankCnt = msg.rankCount;
            if (msg.rankCount > 0)
            {
                if (myRank != null)
                {
                    hb.UpdateRankResInfo(myRank.name, myRank.score, myRank.killCnt, myRank.killedCnt, myRank.rank, myRank.job, myRank.faceUrl, hb.RankOwnInfo);
                }

                foreach (var info in msg.rankList)
                {
                    // A name already in RankList is updated in place; otherwise a new RankResInfo
                    // is filled and then added.
                    if (hb.RankList.ContainsKey(info.name))
                    {
                        hb.UpdateRankResInfo(info.name, info.score, info.killCnt, info.killedCnt, info.rank, info.job, info.faceUrl, hb.RankList[info.name]);
                    }
                    else
                    {
                        HonorBattleManager.RankResInfo r = new HonorBattleManager.RankResInfo();
                        hb.UpdateRankResInfo(info.name, info.score, info.killCnt, info.killedCnt, info.rank, info.job, info.faceUrl, r);
                        hb.RankList.Add(r.Name, r);
                    }
                }
                // OnRecRank runs only after the own entry and the whole list are merged.
                hb.OnRecRank();
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("HonorRankIsEmpty"), 100, new Color(), 400,
                    "UI", "Sound/system/button_click_2");
                UI.GetPanel<Panel_Ranks>().SetVisible(false, false, false);
            }
            return true;
        }

        /// <summary>
        /// 猎人面板
        /// </summary>
        private static bool OnHunterTradeCnt(MemoryStream stream)
        {
            // The tavern handlers below each parse one message and pass it to the matching
            // HunterManager method, which keeps the state.
            PKS_ZC_TAVERN_INFO msg = m_protocol.OnMessageParse<PKS_ZC_TAVERN_INFO>(stream);
            Singleton<HunterManager>.inst.SetInfo(msg);
            return true;
        }

        /// <summary>
        /// 购买交易次数
        /// </summary>
        private static bool OnHunterBuyCnt(MemoryStream stream)
        {
            // Passes the bought trade count result to HunterManager.
            PKS_ZC_ADD_DEALNUM msg = m_protocol.OnMessageParse<PKS_ZC_ADD_DEALNUM>(stream);
            Singleton<HunterManager>.inst.OnBuyTradeCnt(msg);
            return true;
        }

        /// <summary>
        /// 购买怪物卡
        /// </summary>
        private static bool OnHunterBuyMonsterCard(MemoryStream stream)
        {
            // Passes the monster card purchase result to HunterManager.
            PKS_ZC_CARD_DEAL msg = m_protocol.OnMessageParse<PKS_ZC_CARD_DEAL>(stream);
            Singleton<HunterManager>.inst.OnBuyMonsterCard(msg);
            return true;
        }

        /// <summary>
        /// 邀请佣兵
        /// </summary>
        private static bool OnHunterInvite(MemoryStream stream)
        {
            // Passes the hunter invitation result to HunterManager.
            PKS_ZC_INVITE_HUNTER msg = m_protocol.OnMessageParse<PKS_ZC_INVITE_HUNTER>(stream);
            Singleton<HunterManager>.inst.OnInvitateHunter(msg);
            return true;
        }

        /// <summary>
        /// 答应购买宝
        /// </summary>
        private static bool OnHunterBox(MemoryStream stream)
        {
            // Passes the tavern box info to HunterManager.
            PKS_ZC_TAVERN_BOX_INFO msg = m_protocol.OnMessageParse<PKS_ZC_TAVERN_BOX_INFO>(stream);
            Singleton<HunterManager>.inst.OnBox(msg);
            return true;
        }

        /// <summary>
        /// 知道骰子结果
        /// </summary>
        private static bool OnHunterBoxCard(MemoryStream stream)
        {
            // Passes the box card result to HunterManager.
            PKS_ZC_GET_TAVERN_BOX msg = m_protocol.OnMessageParse<PKS_ZC_GET_TAVERN_BOX>(stream);
            Singleton<HunterManager>.inst.OnBuyBoxCard(msg);
            return true;
        }

        /// <summary>
        /// 玩家交互
        /// </summary>
        private static bool OnInteraction(MemoryStream stream)
        {
            // Finds the sending actor by instance id. If none exists it returns false and does
            // nothing else. Actors that are not gates get NPCFlag set before the interaction is
            // dispatched.
            PKS_ZC_INTERACTION msg = m_protocol.OnMessageParse<PKS_ZC_INTERACTION>(stream);
            Actor resource = Singleton<CharacterManager>.inst.GetActor(msg.sender_instance_id);
            if (resource == null)
                return false;
            if (!resource.IsGate)
            {
              resource.NPCFlag = true;
            }
            INTERACTION.OnInteraction(resource, msg.message, msg.argString, msg.argInt, msg.argFloat);
            return true;
        }

        /// <summary>
        /// 玩家交互广播
        /// </summary>
        private static bool OnInteractionBroadCast(MemoryStream stream)
        {
            PKS_ZC_INTERACTION_BROADCAST msg = m_protocol.OnMessageParse<PKS_ZC_INTERACTION_BROADCAST>(stream);
            // The actor found here, null or not, is passed straight to INTERACTION with the
            // broadcast's arguments; NPCFlag is not changed.
            Actor resource = Singleton<CharacterManager>.inst.GetActor(msg.interaction.sender_instance_id);
            INTERACTION.OnInteractionBroadCast(resource, msg.interaction.message, msg.interaction.argString, msg.interaction.argInt, msg.interaction.argFloat);
            return true;
        }

        /// <summary>
        /// Only data rows with Tag 2 are handled. If a quest with the same id is in
        /// PLAYER.fashionQuestList, it is removed, the package panel is rebuilt on its current tab
        /// if visible, and the simple player info panel rechecks its character event.
        /// </summary>
        private static void ReleaseFashionQuest(DataProperty.Data data)
        {
            if (data.GetInt("Tag") != 2)
                return;

            // The search stops at the first matching quest; RemoveQuest is then called once with
            // data.ID.
            bool find = false;
            foreach (PKS_ZC_QUEST quest in PLAYER.fashionQuestList)
            {
                if (quest.quest_id == data.ID)
                {
                    find = true;
                    break;
                }
            }

            if (find)
            {
                PLAYER.RemoveQuest(data.ID);
                Panel_Package package = UI.GetPanel<Panel_Package>();
                if (package.IsVisible())//在服装界面刷新列表
                {
                    package.Init(package.mNowTab);
                }
                // The info panel is only touched if it already exists, and CheckCharEvent only
                // runs when a current actor is set.
                if (UI.GetPanelExist<Panel_PlayerInfoSimple>())
                {
                    if (PLAYER.CurrentActor != null)
                    {
                        UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
                    }
                }
            }
        }
    }
}
