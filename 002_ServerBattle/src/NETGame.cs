/*
 * Holds the handlers for game messages that the server sends to the client, covering equipment
 * refining, jewels and baptize, chat, emoticons and poses, notices, dungeon purchases, dungeon
 * entry and the family bar. Each On handler parses its packet from the MemoryStream with
 * m_protocol.OnMessageParse<T>. It then writes the result into PLAYER or a manager singleton, or
 * shows it through a UI panel or floating box, and returns true. OnEnterDungeon carries most of
 * the logic: it resets rewards, picks the current dungeon info and map from the message type, sets
 * the dungeon mode, and then binds the player's character data from the packet. Rewards that
 * OnFamilyBarItem collects stay in PLAYER until a later successful dungeon entry resets them.
 */
using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using ServerBattle;
using System;
using System.IO;

/// <summary>
/// 确认Dungeon状态,Dungeon的加载,服务器反映的数据,UI尝试创建对应场景.
/// </summary>
public static partial class NET
{ 
    internal static partial class GAME_RES
    {
        /// <summary>
        /// Handles the refine (star raise) reply: on success the equipment panel plays the refine
        /// effect for the returned item uid, and on any other result a localized failure text is
        /// floated.
        /// </summary>
        private static bool OnItemRaiseStar(MemoryStream stream)
        {
            // The wait state is released before parsing, so player input is unblocked on every
            // result, failures included.
            UI.ReleaseWait();
            PKS_ZC_EQUIP_STAR msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_STAR>(stream);
            if (PKS_ZC_EQUIP_STAR.RESULT.SUCCESS == msg.Result)
            {
                Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
                panel.PlayRefineEff(msg.ItemUid);
            }
            else
            {
                // The floating boxes in this file pass the same arguments after the text: 100 and
                // 400 as the two numeric arguments, the "UI" string and the button click sound
                // path. Only the text changes from one to the next.
                UI.FloatingBox(TEXT.MESSAGE("RefineFailed"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        private static bool OnJewelAss(MemoryStream stream)
        {
            // Jewel inlay, removal and punch replies are passed straight to PLAYER, which reads
            // the result fields of the packet.
            PKS_ZC_EQUIP_MOSAIC msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_MOSAIC>(stream);
            PLAYER.OnAssembly(msg);
            return true;
        }

        private static bool OnJewelDisass(MemoryStream stream)
        {
            PKS_ZC_EQUIP_EXCISE msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_EXCISE>(stream);
            PLAYER.OnDisassembly(msg);
            return true;
        }

        private static bool OnJewelPun(MemoryStream stream)
        {
            PKS_ZC_EQUIP_PUNCH msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_PUNCH>(stream);
            PLAYER.OnPunch(msg);
            return true;
        }

        private static bool OnBaptizeOne(MemoryStream stream)
        {
            PKS_ZC_EQUIP_BATPIZE msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_BATPIZE>(stream);
            // A Result of exactly 1 counts as success, and any other value shows the generic
            // baptize error text.
            if (msg.Result == 1)
            {
                Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
                // A single baptize only refreshes the values already shown on the open equipment
                // panel, with no separate result panel.
                panel.UpdateBaptizeValues();
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("BaptizeError1"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        private static bool OnBaptizeTen(MemoryStream stream)
        {
            PKS_ZC_EQUIP_BATPIZE_BATCH msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_BATPIZE_BATCH>(stream);
            // The ten-time baptize uses the same success check of 1, but its results go to the
            // batch result panel as the item uid plus the list of rolled natures.
            if (msg.Result == 1)
            {
                Panel_BaptizeTenResult panel = UI.GetPanel<Panel_BaptizeTenResult>();
                // Init fills the panel before SetVisible shows it, so the panel never appears with
                // stale data.
                panel.Init(msg.ItemUid, msg.BaptizeNatureLst);
                panel.SetVisible(true, false, false);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("BaptizeError1"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        private static bool OnBaptizeChoose(MemoryStream stream)
        {
            PKS_ZC_EQUIP_BATPIZE_CHOOSE msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_BATPIZE_CHOOSE>(stream);
            // Choosing a batch result reuses the same result panel through the Init overload that
            // takes a grade instead of a nature list.
            if (msg.Result == 1)
            {
                Panel_BaptizeTenResult panel = UI.GetPanel<Panel_BaptizeTenResult>();
                panel.Init(msg.ItemUid, msg.grade);
                panel.SetVisible(true, false, false);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("BaptizeError1"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }
        
        private static bool OnGetTempBaptizeTen(MemoryStream stream)
        {
            // Temporary batch baptize results are only stored on PLAYER, with no UI change at this
            // point.
            PKS_ZC_EQUIP_BATPIZE_TEMP msg = m_protocol.OnMessageParse<PKS_ZC_EQUIP_BATPIZE_TEMP>(stream);
            PLAYER.SaveTempBaptizeResult(msg);
            return true;
        }

        private static bool OnChat(MemoryStream stream)
        {
            PKS_ZC_CHAT msg = m_protocol.OnMessageParse<PKS_ZC_CHAT>(stream);
            return true;
        }

        private static bool OnEmoticon(MemoryStream stream)
        {
            PKS_ZC_EMOTICON msg = m_protocol.OnMessageParse<PKS_ZC_EMOTICON>(stream);
            // The actor is looked up by its instance id. When no such actor is loaded on this
            // client, the emoticon is dropped without an error.
            Actor act = CharacterManager.inst.GetActor(msg.character_instance_id);
            if (act != null)
                act.PlayEmoticon(msg.emot_id);
            return true;
        }

        private static bool OnEmoticonList(MemoryStream stream)
        {
            PKS_ZC_EMOTICONLIST msg = m_protocol.OnMessageParse<PKS_ZC_EMOTICONLIST>(stream);
            // Entries play in list order, and each entry whose actor is missing is skipped without
            // stopping the loop.
            foreach (PKS_ZC_EMOTICON item in msg.emoticonList)
            {
                Actor act = CharacterManager.inst.GetActor(item.character_instance_id);
                if (act != null)
                    act.PlayEmoticon(item.emot_id);
            }

            return true;
        }

        private static bool OnPose(MemoryStream stream)
        {
            PKS_ZC_POSE msg = m_protocol.OnMessageParse<PKS_ZC_POSE>(stream);
            // Same lookup-and-skip rule as the emoticon handler, but the pose id goes to PlayPose.
            Actor act = CharacterManager.inst.GetActor(msg.character_instance_id);
            if (act != null)
                act.PlayPose(msg.pose_id);
            return true;
        }

        private static bool OnNotice(MemoryStream stream)
        {
            PKS_ZC_ANNOUNCEMENT msg = m_protocol.OnMessageParse<PKS_ZC_ANNOUNCEMENT>(stream);
            // Announcements are queued in NoticeManager rather than shown at once.
            NoticeManager.Inst.AddMsg(msg);
            return true;
        }

        private static bool OnSpeaker(MemoryStream stream)
        {
            // Each failure cause maps to a fixed English text. NONE shows nothing, and any result
            // value not listed also falls through with no message.
            PKS_ZC_USE_SPEAKER msg = m_protocol.OnMessageParse<PKS_ZC_USE_SPEAKER>(stream);

            if (msg.result == (int)PKS_ZC_USE_SPEAKER.FAIL_CAUSE.CANT_USE)
            {
                UI.FloatingBox("Don't use speaker", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == (int)PKS_ZC_USE_SPEAKER.FAIL_CAUSE.NOT_ENOUGH_DIAMOND)
            {
                UI.FloatingBox("Diamond not enough", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == (int)PKS_ZC_USE_SPEAKER.FAIL_CAUSE.NO_ITEM)
            {
                UI.FloatingBox("No item", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == (int)PKS_ZC_USE_SPEAKER.FAIL_CAUSE.CONTENT_TOO_LONG)
            {
                UI.FloatingBox("Speaker content too long", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == (int)PKS_ZC_USE_SPEAKER.FAIL_CAUSE.NONE)
            {

            }
            return true;
        }
        private static bool OnForbitTalk(MemoryStream stream)
        {
            PKS_ZC_SILENCE msg = m_protocol.OnMessageParse<PKS_ZC_SILENCE>(stream);
            // The localized ForbitTalk text is formatted with the reason as argument {0} and the
            // time as {1}.
            UI.FloatingBox(string.Format(TEXT.MESSAGE("ForbitTalk"), msg.reason, msg.time), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return true;
        }

        /// <summary>
        /// Converts every entry of a server chat list into a chat message and queues it on one of
        /// two chat managers.
        /// </summary>
        private static bool OnTextChatMsg(MemoryStream stream)
        {
            PKS_ZC_CHAT_LIST msg = m_protocol.OnMessageParse<PKS_ZC_CHAT_LIST>(stream);
            // Entries are handled in list order, so notifications are queued in the order the
            // server sent them.
            for (int i = 0; i < msg.list.Count; i++)
            {
                YunvaIM.TextMsgData sendMsg = ParseChatMsg(msg.list[i]);
                // When a PlayerPrefs key equals the sender's game uid, that entry is skipped and
                // never queued.
                if (PlayerPrefs.HasKey(sendMsg.playerInfo.GameUID.ToString()))
                    continue;
                // Personal messages go to the P2P data manager marked P2P_Online, and every other
                // channel goes to the channel data manager marked Channel_Online.
                if (sendMsg.ChatType == DEF_CHAT.Type.Personal)
                {
                    sendMsg.Source = YunvaIM.MsgSouce.P2P_Online;
                    YunvaIM.ChatSingleton<tabP2PDataManager>.instance.QueueNotify(sendMsg, true);
                }
                else
                {
                    sendMsg.Source = YunvaIM.MsgSouce.Channel_Online;
                    ChatManager.Inst.ChannelDataManager.QueueNotify(sendMsg, true);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a chat message from one server chat entry. The sender is always marked as another
        /// player shown on the left side, because IsMySelf is false and isLeft is true.
        /// </summary>
        static YunvaIM.TextMsgData ParseChatMsg(PKS_ZC_CHAT_INFO msg)
        {
            YunvaIM.TextMsgData chatMsg = new YunvaIM.TextMsgData();
            // The ChatPlayer is built with 0, and each profile field is then overwritten from the
            // packet, with numeric level and uid turned into strings.
            chatMsg.playerInfo = new YunvaIM.ChatPlayer(0);
            chatMsg.playerInfo.NickName = msg.name;
            chatMsg.playerInfo.IsMySelf = false;
            // Camp 0 becomes an empty string and 1 or 2 become "camp1" or "camp2". Any other camp
            // value leaves Camp as the ChatPlayer constructor set it.
            if (msg.camp == 0)
                chatMsg.playerInfo.Camp = string.Empty;
            else if (msg.camp == 1)
                chatMsg.playerInfo.Camp = "camp1";
            else if (msg.camp == 2)
                chatMsg.playerInfo.Camp = "camp2";
            chatMsg.playerInfo.HeadIcon = msg.hardFace;
            chatMsg.playerInfo.Level = msg.level.ToString();
            chatMsg.playerInfo.GameUID = msg.uid.ToString();
            chatMsg.playerInfo.FaceUrl = msg.faceUrl;
            chatMsg.isLeft = true;
            // Both send time and receive time use the local clock when parsing, and no time is
            // read from the packet.
            chatMsg.SendTime= DateTime.Now;
            // The channel number is cast directly to DEF_CHAT.Type, so the two numbering schemes
            // must stay the same.
            chatMsg.ChatType = (DEF_CHAT.Type)msg.chatChannel;
            chatMsg.RecTime = DateTime.Now;
            chatMsg.text = msg.content;
            return chatMsg;
        }

        /// <summary>
        /// 福利副本购买次数
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnBenefitDungeonBuy(MemoryStream stream)
        {
            PKS_ZC_BUY_BENEFIT_DUGEON_COUNT msg = m_protocol.OnMessageParse<PKS_ZC_BUY_BENEFIT_DUGEON_COUNT>(stream);

            // Only SUCCESS is handled: it refreshes the remaining count for that benefit dungeon
            // type and shows the trade complete box. Every other result is ignored without a
            // message.
            if (msg.result == PKS_ZC_BUY_BENEFIT_DUGEON_COUNT.RESULT.SUCCESS)
            {
                PLAYER.ReflushBenefitRest(msg.dungeonType);
                UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            }


            return true;
        }

        /// <summary>
        /// 地牢购买挑战次数
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static bool OnDungeonRestNumber(MemoryStream stream)
        {
            PKS_ZC_RESET_DUNGEON_NUMBER msg = m_protocol.OnMessageParse<PKS_ZC_RESET_DUNGEON_NUMBER>(stream);

            // The panel is fetched before the result check because its depth is used for the float
            // box and it is invalidated at the end on every result.
            Panel_DungeonEntry panel = UI.GetPanel<Panel_DungeonEntry>();
            if (PKS_ZC_RESET_DUNGEON_NUMBER.RESULT.SUCCESS == msg.Result)
            {
                // The float box depth is the entry panel's UIPanel depth plus 5, so a panel depth
                // of 30 gives 35.
                UI.FloatingBox(TEXT.MESSAGE("BUY_RESETTIME"), panel.GetComponent<UIPanel>().depth + 5, default(Color), 400, "UI",
                    "Sound/system/button_click_2");

                // On success the remaining entries go back to the maximum, and the buy count takes
                // the server's ResetNum.
                PLAYER.CurDungeonInfo.RestEnterCnt = PLAYER.CurDungeonInfo.MaxEnterCnt;
                PLAYER.CurDungeonInfo.BuyRestTime = msg.ResetNum;
            }
            else if (msg.Result == PKS_ZC_RESET_DUNGEON_NUMBER.RESULT.FAIL_NO_DIAMOND)
            {
                // A diamond shortage opens a yes/no box whose pay choice is handled by
                // UI.PayBoxCallBack.
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO",
                    UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
            else if (msg.Result == PKS_ZC_RESET_DUNGEON_NUMBER.RESULT.FAIL_REST_COUNT_MAX)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"), 
                    "MESSAGE_PAY", "MESSAGE_NO",
                    UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
            else if (msg.Result == PKS_ZC_RESET_DUNGEON_NUMBER.RESULT.FAIL_NUMBER_MAX)
            {
                // At the purchase limit the remaining entries are still set to the maximum, and
                // the buy count is set to the VIP data's OutstandingBuyFreq value instead of a
                // number from the packet.
                PLAYER.CurDungeonInfo.RestEnterCnt = PLAYER.CurDungeonInfo.MaxEnterCnt;
                PLAYER.CurDungeonInfo.BuyRestTime = PLAYER.CurrentActorInfo.VIPData.GetInt("OutstandingBuyFreq");
            }

            // Runs after every branch, including results that match none of them, so the entry
            // panel redraws from the updated PLAYER.CurDungeonInfo.
            panel.Invalidate();
            return true;
        }

        private static bool OnDungeonBuyStamina(MemoryStream stream)
        {
            //购买体力返回消息
            PKS_ZC_RESET_DUNGEON_STAMINA msg = m_protocol.OnMessageParse<PKS_ZC_RESET_DUNGEON_STAMINA>(stream);

            //注意：因为是购买体力，故不需要更新体力消耗，等体力更新时更新即可。
            Panel_DungeonEntry panel = UI.GetPanel<Panel_DungeonEntry>();
            // Success only floats a message because stamina itself is refreshed elsewhere. Results
            // other than the three checked show nothing.
            if (PKS_ZC_RESET_DUNGEON_STAMINA.RESULT.SUCCESS == msg.Result)
            {
                UI.FloatingBox(TEXT.MESSAGE("BUY_STAMINA"), panel.GetComponent<UIPanel>().depth + 5, default(Color), 400, "UI",
                    "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_RESET_DUNGEON_STAMINA.RESULT.FAIL_NO_DIAMOND)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO",
                UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
            else if (msg.Result == PKS_ZC_RESET_DUNGEON_STAMINA.RESULT.FAIL_REST_COUNT_MAX)
            {
                // The purchase limit text here is a fixed English string placed above the entry
                // panel with the same depth plus 5 rule.
                UI.FloatingBox("You can't buy any more", panel.GetComponent<UIPanel>().depth+5, default(Color), 400, "UI",
                "Sound/system/button_click_2");
            }

            return true;

        }

        /// <summary>
        /// Replaces the whole reward queue with the monster rewards from the packet and then raises
        /// RecReward.
        /// </summary>
        private static bool OnDungeonRewards(MemoryStream stream)
        {
            PKS_ZC_DUNGEON_MONSTER_REWARDS msg = m_protocol.OnMessageParse<PKS_ZC_DUNGEON_MONSTER_REWARDS>(stream);

            //重设奖励队列
            ServerEntry.inst.RewardQueue.Clear();
            // Each monster entry becomes one Rewards object keyed by monster type id. Its Ids and
            // Nums lists are parallel, so index 2 of Nums is the count for index 2 of Ids.
            for (int i = 0; i < msg.monsterRewardList.Count; i++)
            {
                PKS_ZC_DUNGEON_MONSTER_REWARD msgreward = msg.monsterRewardList[i];

                ServerEntry.Reward reward = new ServerEntry.Reward();
                for (int j = 0; j < msgreward.itemList.Count; j++)
                {
                    reward.Ids.Add(msgreward.itemList[j].RewardId);
                    reward.Nums.Add(msgreward.itemList[j].Number);
                }

                ServerEntry.Rewards res = new ServerEntry.Rewards(msgreward.monsterTypeId, reward);
                ServerEntry.inst.RewardQueue.Add(res);
            }

            // The flag is raised only after the queue is fully rebuilt, so code that waits on it
            // reads the complete list.
            ServerEntry.inst.RecReward = true;
            return true;
        }

        /// <summary>
        /// Handles the dungeon entry reply. On success it sets up dungeon info, team state, map
        /// loading, mode and character data. On failure it floats the text for the result code.
        /// </summary>
        private static bool OnEnterDungeon(MemoryStream stream)
        {
            //释放玩家操作.
            UI.ReleaseWait();

            PKS_ZC_ENTER_DUNGEON msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_DUNGEON>(stream);
            if (PKS_ZC_ENTER_DUNGEON.RESULT.SUCCESS == msg.Result)
            {
                // Both reward collections are emptied before any setup, so PVE rewards and family
                // bar items from OnFamilyBarItem count only for the new run.
                PLAYER.ResetPVEReward();
                PLAYER.ResetFamilyPartyReward();

                // Arena and Runfor look up the dungeon info by id and then overwrite its
                // DungeonType with 3 and 16. The other types keep the DungeonType from the data
                // table.
                if (msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.Arena)
                {
                    JJCManager.inst.isJJC = true;
                    PLAYER.CurDungeonInfo = PLAYER.GetDungeonInfo(msg.DungeonId);
                    PLAYER.CurDungeonInfo.DungeonType = 3;
                    // Dungeon points are loaded for the scene before MapManager loads the map, and
                    // the camera moves after the load call.
                    PLAYER.LoadDungeonPoints(PLAYER.CurDungeonInfo.SceneID);
                    PLAYER.SetDungeonInClient(false);
                    MapManager.inst.LoadMap(PLAYER.CurDungeonInfo.SceneID);       //加载进入的地牢地图.
                    ZooGameCamera.inst.MoveMainCamera();
                }
                else if (msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.Runfor)
                {
                    PLAYER.CurDungeonInfo = PLAYER.GetDungeonInfo(msg.DungeonId);
                    PLAYER.CurDungeonInfo.DungeonType = 16;     //Runfor 副本.
                    PLAYER.LoadDungeonPoints(PLAYER.CurDungeonInfo.SceneID);
                    PLAYER.SetDungeonInClient(false);
                    MapManager.inst.LoadMap(PLAYER.CurDungeonInfo.SceneID);       //加载进入的地牢地图.
                    ZooGameCamera.inst.MoveMainCamera();
                }
                else if (msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon ||
                    msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.Treasure ||
                    msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.ForFun)
                {
                    // IsFromForFun is set to true here but not cleared on the other branches of
                    // this method.
                    if (msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.ForFun)
                    {
                        PLAYER.IsFromForFun = true;
                    }
                    PLAYER.CurDungeonInfo = PLAYER.GetDungeonInfo(msg.DungeonId);
                    PLAYER.LoadDungeonPoints(PLAYER.CurDungeonInfo.SceneID);
                    PLAYER.SetDungeonInClient(false);
                    // For types 9, 10, 11, 12, 14, 18 and 23 the team is turned into type 0 and
                    // unpublished on entry. For example, type 14 gets this step but no TeamBoss or
                    // treasure handling below.
                    if (PLAYER.CurDungeonInfo.DungeonType == 9 || PLAYER.CurDungeonInfo.DungeonType == 10 || PLAYER.CurDungeonInfo.DungeonType == 11
                        || PLAYER.CurDungeonInfo.DungeonType == 14 || PLAYER.CurDungeonInfo.DungeonType == 12 || PLAYER.CurDungeonInfo.DungeonType == 18
                        || PLAYER.CurDungeonInfo.DungeonType == 23)
                    {
                        TeamManager.NewTeamType = TeamManager.TeamType = 0;

                        if (TeamManager.myTeam != null)
                        {
                            TeamManager.myTeam.teamType = 0;
                        }

                        TeamManager.IsPublished = false;
                        // 上面代码说明，队伍模式为PVE副本时，进入副本后，队伍的类型变为“无队伍”

                        if (PLAYER.CurDungeonInfo.DungeonType == 12)
                        {
                            PLAYER.DungeonResMode = PLAYER.DungeonMode.TeamBoss;
                            // An existing curTBDInfo is kept, and a TeamBossDungeon is built from
                            // the dungeon info only when none exists yet.
                            if (PLAYER.curTBDInfo == null)
                            {
                                DungeonInfo info = PLAYER.GetDungeonInfo(msg.DungeonId);
                                PLAYER.curTBDInfo = new TeamBossDungeon(msg.DungeonId, info);
                            }
                        }

                        if (PLAYER.CurDungeonInfo.DungeonType == 18)
                        {
                            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TreasureTeamDungeon);
                            // The total count comes from row 1 of the ConstConfig table, and the
                            // player's TreasureTeamDungeonCount currency is taken as the entries
                            // still left.
                            int totalcount = DataListManager.inst.GetData("ConstConfig", 1).GetInt("TreasureTeamDungeonCount");
                            if (PLAYER.Currrencise[CurrenciesType.TreasureTeamDungeonCount] < 1)
                            {
                                NoticeManager.Inst.AddSystemMsg(string.Format(TEXT.MESSAGE("TreasureEnterFull"), totalcount));
                            }
                            else
                            {
                                // The entry number shown is total minus left plus 1. With a total
                                // of 5 and 3 left the text gets (3, 5). With fewer than 1 left the
                                // full message is shown instead.
                                NoticeManager.Inst.AddSystemMsg(string.Format(TEXT.MESSAGE("TreasureEnterRest"), (totalcount - PLAYER.Currrencise[CurrenciesType.TreasureTeamDungeonCount] + 1), totalcount));
                            }


                        }
                    }

                    if (PLAYER.CurDungeonInfo.DungeonType == 21)
                    {
                        FamilyDungeonManager.Inst.CurId = PLAYER.CurDungeonInfo.ID;
                    }

                    if (PLAYER.CurDungeonInfo.DungeonType == 22)
                    {
                        // Observer mode for type 22 comes from the packet's IsObserver flag of the
                        // player's own info.
                        FamilyBattleManager.inst.IsAudience = msg.myself.info.IsObserver;
                    }

                    // Only types 6 to 11 map to a display map id: 6→17, 7→18, 8→19, 9→36, 10→37,
                    // 11→38. Any other type sets 0, which clears an id left from a previous
                    // dungeon.
                    switch (PLAYER.CurDungeonInfo.DungeonType)
                    {
                        case 6:
                            PLAYER.ShowDungeonMapID = 17;
                            break;
                        case 7:
                            PLAYER.ShowDungeonMapID = 18;
                            break;
                        case 8:
                            PLAYER.ShowDungeonMapID = 19;
                            break;
                        case 9:
                            PLAYER.ShowDungeonMapID = 36;
                            break;
                        case 10:
                            PLAYER.ShowDungeonMapID = 37;
                            break;
                        case 11:
                            PLAYER.ShowDungeonMapID = 38;
                            break;
                        default:
                            PLAYER.ShowDungeonMapID = 0;
                            break;

                    }

                    if (PLAYER.CurDungeonInfo.DungeonType == 19)
                    {
                        DataProperty.Data constConfigInfo = DataListManager.inst.GetData("ConstConfig", 1);
                        // The remaining PVE seconds are the configured PveExpTime minus the
                        // PveExpTime currency already used, so 3600 configured with 600 used gives
                        // 3000.
                        PLAYER.PVERestSeconds = constConfigInfo.GetInt("PveExpTime") - PLAYER.Currrencise[CurrenciesType.PveExpTime];
                        PLAYER.InPVEDungeon = true;
                    }

                    MapManager.inst.LoadMap(PLAYER.CurDungeonInfo.SceneID);       //加载进入的地牢地图.
                    ZooGameCamera.inst.MoveMainCamera();
                }
                else if (msg.Type == PKS_ZC_ENTER_DUNGEON.DungeonType.Wonderland)
                {
                    // Wonderland does not look up info from msg.DungeonId. It loads the scene of
                    // the already-set PLAYER.CurWLDungeonInfo, marks the dungeon as client-side
                    // with true, and skips the camera move used by the other branches.
                    PLAYER.IsFromWonder = false;
                    PLAYER.SetDungeonInClient(true);
                    PLAYER.LoadDungeonPoints(PLAYER.CurWLDungeonInfo.SceneID);
                    MapManager.inst.LoadMap(PLAYER.CurWLDungeonInfo.SceneID);
                }

                // The character queue is cleared on every successful entry, after whichever map
                // load ran above.
                CharacterManager.inst.ClearQueue();     //清空显示的信息.

                PLAYER.Channel = msg.Channel;
                PLAYER.DungeonUid = msg.DungeonUid;
                PLAYER.IsInDungeon = true;
                // Treasure shares the Dungeon case. The team boss mode set earlier is overwritten
                // below, so the team boss result is shown as a dungeon's.
                switch (msg.Type)
                {
                    case PKS_ZC_ENTER_DUNGEON.DungeonType.Arena:
                        {
                            PLAYER.DungeonModeInfo = PLAYER.DungeonMode.Arena;
                            break;
                        }
                    case PKS_ZC_ENTER_DUNGEON.DungeonType.Runfor:
                        {
                            PLAYER.DungeonModeInfo = PLAYER.DungeonMode.Runfor;
                            break;
                        }
                    case PKS_ZC_ENTER_DUNGEON.DungeonType.Treasure:
                    case PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon:
                        {
                            PLAYER.DungeonModeInfo = PLAYER.DungeonMode.Dungeon;
                            break;
                        }
                    case PKS_ZC_ENTER_DUNGEON.DungeonType.ForFun:
                        {
                            PLAYER.DungeonModeInfo = PLAYER.DungeonMode.Dungeon;
                            break;
                        }
                    case PKS_ZC_ENTER_DUNGEON.DungeonType.Wonderland:
                        {
                            PLAYER.DungeonModeInfo = PLAYER.DungeonMode.WonderLand;
                            break;
                        }
                    // An unlisted type leaves DungeonModeInfo as it was from an earlier entry, and
                    // that old value is then copied into DungeonResMode.
                    default:
                        break;
                }
                PLAYER.DungeonResMode = PLAYER.DungeonModeInfo;
                PLAYER.TotalChannel = 1;
                PLAYER.isAutoPathfinding = 0;
                // A non-empty start time is parsed with DateTime.Parse, and an empty one falls
                // back to the RefreshTimer's synced time.
                if (msg.startTime != string.Empty)                 //进程副本的时间.
                    PLAYER.DungeonStartTime = DateTime.Parse(msg.startTime);
                else
                    PLAYER.DungeonStartTime = RefreshTimer.inst.GetSyncTime();
                // The victory conditions are set up after the dungeon info and mode are fixed for
                // this entry.
                PLAYER.InitVictoryCondition();

                // The player's info, stats, nature and currencies are bound from the packet's
                // myself block, starting with the basic info.
                BindCharacterInfo(msg.myself.info, true);								//获取基本信息.
                BindCharacterStat(msg.myself.stat);										//获取战斗相关数据.
                BindNature(msg.myself.nature);											//获取战斗相关属性数据.
                Coin.SetCoinInfo(msg.myself.currencies);                                //货币数据.
                
                // The entry panel is hidden only on success, so it stays open for any failure
                // result.
                Panel_DungeonEntry dungeonEntry = UI.GetPanel<Panel_DungeonEntry>();	//关闭界面窗口.
                dungeonEntry.SetVisible(false);

                // The start position comes from the packet's posX and posY and is set before the
                // revive info is refreshed.
                PLAYER.SetDungeonInitPos(msg.myself.info.posX, msg.myself.info.posY);
                PLAYER.UpdateReviveInfo();
                //副本中清除复活次数
                PLAYER.curReviveTimes = msg.reviveCount;
                // The server's canQuickFinish flag decides whether the quick finish option is
                // shown for this run.
                PLAYER.ShowQuickFinish = msg.canQuickFinish;
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_STAMINA)
            {
                // Every failure result maps to one floating text, and a result that matches no
                // branch shows nothing.
                UI.FloatingBox(TEXT.MESSAGE("DUNGEONFAILED_STAMINA"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_NUMBER)
            {
                UI.FloatingBox(TEXT.MESSAGE("DUNGEONFAILED_RESTTIME"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_DUNGEON)
            {
                UI.FloatingBox("no corressponse dungeon", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_IN_TEAM)
            {
                UI.FloatingBox(TEXT.MESSAGE("Team_FAIL_IN_TEAM"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_TEAM)
            {
                UI.FloatingBox(TEXT.MESSAGE("Team_FAIL_NO_TEAM"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_TEAM_MEMBER_OFFLINE)
            {
                UI.FloatingBox(TEXT.MESSAGE("Team_FAIL_TEAM_MEMBER_OFFLINE"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_TEAM_MEMBER_COUNT)
            {
                UI.FloatingBox(TEXT.MESSAGE("Team_FAIL_TEAM_MEMBER_COUNT"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NOT_TEAM_CAPTAIN)
            {
                UI.FloatingBox(TEXT.MESSAGE("Team_FAIL_NOT_TEAM_CAPTAIN"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_MEMBER_LEVEL)
            {
                // The level failure names the team member whose uid the server returned, looked up
                // in the player's own team.
                string name = TeamManager.myTeam.GetMemberName(msg.memberUid);
                string str = string.Format(TEXT.MESSAGE("TeamMemberLvInvalid"), name);
                UI.FloatingBox(str, 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NOT_SAMP_CAMP)
            {
                // The camp mismatch text is formatted with an empty argument array, so it is shown
                // without any inserted values.
                string str = string.Format(TEXT.MESSAGE("DungeonErrorCampNotSame"), new object[0]);
                UI.FloatingBox(str, 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// Shows a text for the two family bar entry failures checked here, and any other result
        /// value produces no message.
        /// </summary>
        private static bool OnEnterFamilyBar(MemoryStream stream)
        {
            PKS_ZC_ENTER_FAMILY_BAR msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_FAMILY_BAR>(stream);

            if (msg.result == (int)PKS_ZC_ENTER_FAMILY_BAR.FAIL_CAUSE.NO_FAMILY)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.result == (int)PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_MEMBER_LEVEL)
            {
                UI.FloatingBox(TEXT.MESSAGE("TeamMemberLvInvalid"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        private static bool OnFamilyBarItem(MemoryStream stream)
        {
            PKS_ZC_FAMILY_BAR_ITEM msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_BAR_ITEM>(stream);
            // The item count is added to the family party reward, which stays in PLAYER until a
            // successful dungeon entry resets it.
            PLAYER.AddFamilyPartyReward(msg.itemId, msg.count);
            return true;
        }
      
    }
}
