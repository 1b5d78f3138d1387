/*
 * Applies server responses for quests, lucky-draw turntables, monster cards, pets, mounts,
 * broadcast batches and skill upgrades to client state and UI. Each handler is registered by its
 * NetResponse protocol id and parses its message from the stream through the shared m_protocol. It
 * then passes the message to a manager such as QuestManager, LuckDraw, VIPManager,
 * MonsterCardControl, PLAYER or CharacterManager, or updates panels directly. Several handlers
 * call UI.ReleaseWait to end a waiting state, and many flag RedEventManager entries as Changed so
 * indicator badges are recomputed. Every handler returns true except the quest-open handler when
 * the quest's table row is missing.
 */
using System;
using Util;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

public static partial class NET
{
    internal static partial class GAME_RES
    {
        /// <summary>
        /// Handles a quest completion that opens UI. The quest is marked complete in QuestManager
        /// before its "Quest" table row is looked up. If the row exists, the handler releases the
        /// wait, releases the fashion quest and plays effects. It then opens the menu-unlock panel
        /// for a "Limit" row tied to this quest.
        /// </summary>
        [NetResponse(ProtoID.RES_INTERACTION_UIOPEN)]
        static bool OnInteractionOpenUI(MemoryStream stream)
        {
            PKS_ZC_INTERACTION_UIOPEN msg = m_protocol.OnMessageParse<PKS_ZC_INTERACTION_UIOPEN>(stream);

            // This runs before the table check, so completion is recorded even when the row is
            // missing.
            QuestManager.OnComplete(msg);

            DataProperty.Data questData = DataProperty.DataListManager.inst.GetData("Quest", msg.id);
            if (questData == null)
            {
                // Returning early here also skips UI.ReleaseWait and every step below.
                return false;
            }

            UI.ReleaseWait();

            ReleaseFashionQuest(questData);

            // The sound and the UI effect play only when the checked sound path exists.
            if (SOUND.CheckSoundName("Sound/system/char_levelup") == true)
            {
                SOUND.PlaySound("Sound/system/quest_complete");
                UI.AddEffect(UI.GetRoot(), "Eff_UI_RenWuWanChen", "UI_Overstory");
            }

            DataProperty.DataList limitList = DataProperty.DataListManager.inst.GetDataList("Limit");
            // Only the first "Limit" row whose AnimeTask equals the quest id and whose isAnime is
            // 1 opens the panel. The break stops the search, so two rows tied to the same quest
            // still show a single unlock panel.
            foreach (var it in limitList)
            {
                if (it.Value.GetInt("AnimeTask") == msg.id && it.Value.GetInt("isAnime") == 1)
                {
                    Panel_MenuUnLock panel = UI.GetPanel<Panel_MenuUnLock>();
                    panel.Init(it.Value.ID);
                    panel.SetVisible(true);
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds one turntable history list from the server's records. The target list is
        /// cleared first, so it holds only this message's entries. Records that LuckDraw marks as
        /// hidden are skipped, and LuckDraw is notified once the list is complete.
        /// </summary>
        [NetResponse(ProtoID.RES_LUCK_DRAW_RECORD)]
        static bool OnLuckyRecordList(MemoryStream stream)
        {
            UI.ReleaseWait();
            PKS_ZC_TURNTABLE_HISTORY msg = m_protocol.OnMessageParse<
                PKS_ZC_TURNTABLE_HISTORY>(stream);
            LuckDraw luckDraw = LuckDraw.Inst;

            int group = msg.Group;
            // Group selects the list: 1 normal, 2 advanced, 3 diamond normal, 4 diamond advanced.
            Dictionary<int, LuckDrawMsg> dic = null;
            if (group == 1)
            {
                dic = luckDraw.MsgNormalList;
            }
            else if (group == 2)
            {
                dic = luckDraw.MsgAdvancedList;
            }
            else if (group == 3)
            {
                dic = luckDraw.MsgDiamondNormalList;
            }
            else if (group == 4)
            {
                dic = luckDraw.MsgDiamondAdvancedList;
            }
            dic.Clear();

            int index = msg.Infos.Count;
            for (int i = 0; i < msg.Infos.Count; i++)
            {
                PKS_ZC_TURNTABLE_ITEM item = msg.Infos[i];
                // All four lookups are keyed by the record's reward entry id, not by its position
                // in the list.
                string reward = luckDraw.GetRewardDec(item.Id);
                int num = luckDraw.GetRewardNum(item.Id);
                int rewardId = luckDraw.GetRewardId(item.Id);
                bool show = luckDraw.ShowInPanel(item.Id);
                if (show)
                {
                    LuckDrawMsg m = new LuckDrawMsg(item.Name, rewardId, num,
                        reward, show);
                    // Entries are keyed by the message's Token. Dictionary.Add throws if two
                    // records produce the same Token.
                    dic.Add(m.Token, m);
                }
            }
            // This is called after the dictionary is filled, so LuckDraw sees the whole rebuilt
            // list for this group.
            luckDraw.OnRecRewardsList(group);

            return true;
        }

        /// <summary>
        /// Applies a turntable draw result. On OK, groups 1 and 2 subtract the configured add-cost
        /// from the matching VIP accumulation. Groups 3 and 4 add one to the matching free count,
        /// but only for single draws. LuckDraw then records the reward. ERROR shows a floating
        /// message, and any other result changes nothing. Example: NormalAccumulate 300 with
        /// NormalAddCost 100 leaves 200.
        /// </summary>
        [NetResponse(ProtoID.RES_GET_TURNTABLE_REWARD)]
        static bool OnLuckyReward(MemoryStream stream)
        {
            PKS_ZC_GET_TURNTABLE_REWARD msg = m_protocol.OnMessageParse<
                PKS_ZC_GET_TURNTABLE_REWARD>(stream);

            if (msg.Result == PKS_ZC_GET_TURNTABLE_REWARD.RESULT.OK)
            {
                LuckDraw luckDraw = LuckDraw.Inst;
                VIPManager vipManager = VIPManager.Inst;

                if (msg.Group == 1)
                {
                    vipManager.NormalAccumulate
                        -= luckDraw.NormalAddCost;
                }
                else if (msg.Group == 2)
                {
                    vipManager.AdvancedAccumulate
                        -= luckDraw.AdvancedAddCost;
                }
                else if (msg.Group == 3)
                {
                    // A ten-draw in group 3 or 4 leaves the free count as it was.
                    if (!msg.IsTen)
                    {
                        vipManager.NormalFreeCnt++;
                    }
                }
                else if (msg.Group == 4)
                {
                    if (!msg.IsTen)
                    {
                        vipManager.AdvancedFreeCnt++;
                    }
                }
                luckDraw.OnRecReward(msg.Group, msg.Id);
            }
            else if (msg.Result == PKS_ZC_GET_TURNTABLE_REWARD.RESULT.ERROR)
            {
                UI.FloatingBox(TEXT.MESSAGE("LuckyRewardErr"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }

        /// <summary>
        /// This and the next four monster card handlers do no checks of their own. Each passes the
        /// parsed message to MonsterCardControl: Init for the full list, and OnEquip, OnUnequip,
        /// UpdateMonsterCard or OnReInforce for single changes.
        /// </summary>
        [NetResponse(ProtoID.RES_MONSTER_EQUIP)]
        public static bool OnMonsterEquipResult(MemoryStream stream)
        {
            PKS_ZC_MONSTERCARD_EQUIP msg = m_protocol.OnMessageParse<PKS_ZC_MONSTERCARD_EQUIP>(stream);

            MonsterCardControl.OnEquip(msg);
            return true;
        }

        [NetResponse(ProtoID.RES_MONSTER_UNEQUIP)]
        public static bool OnMonsterUnequipResult(MemoryStream stream)
        {
            PKS_ZC_MONSTERCARD_UNEQUIP msg = m_protocol.OnMessageParse<PKS_ZC_MONSTERCARD_UNEQUIP>(stream);
            MonsterCardControl.OnUnequip(msg);
            return true;
        }

        [NetResponse(ProtoID.RES_MONSTERCARD_EQUIPMENT_LIST)]
        public static bool OnMonsterCardInfo(MemoryStream stream)
        {
            PKS_ZC_MONSTERCARD_INFO msg = m_protocol.OnMessageParse<PKS_ZC_MONSTERCARD_INFO>(stream);

            MonsterCardControl.Init(msg);
            return true;
        }

        [NetResponse(ProtoID.RES_MONSTER_UPDATE)]
        public static bool OnMonsterCardUpdate(MemoryStream stream)
        {
            PKS_ZC_MONSTERCARD_UPDATE msg = m_protocol.OnMessageParse<PKS_ZC_MONSTERCARD_UPDATE>(stream);

            MonsterCardControl.UpdateMonsterCard(msg);
            return true;
        }

        [NetResponse(ProtoID.RES_MONSTER_STRENGTHEN)]
        public static bool OnMonsterCardUpgrade(MemoryStream stream)
        {
            PKS_ZC_MONSTERCARD_REINFORCE msg = m_protocol.OnMessageParse<PKS_ZC_MONSTERCARD_REINFORCE>(stream);

            MonsterCardControl.OnReInforce(msg);
            return true;
        }
        #region 宠物
        /// <summary>
        /// Most pet handlers only forward the parsed message to the same-named PLAYER method.
        /// Handlers that do more carry their own comments.
        /// </summary>
        [NetResponse(ProtoID.RES_PET_ACTIVATION)]
        static bool OnPetActive(MemoryStream stream)
        {
            PKS_ZC_PET_ACTIVATION msg = m_protocol.OnMessageParse<PKS_ZC_PET_ACTIVATION>(stream);
            PLAYER.OnPetActive(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_UPDATE_PET_LIST)]
        static bool OnPetUpdate(MemoryStream stream)
        {
            PKS_ZC_UPDATE_PET_LIST msg = m_protocol.OnMessageParse<PKS_ZC_UPDATE_PET_LIST>(stream);
            PLAYER.OnPetUpdate(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_REMOVE_PET)]
        static bool OnPetRemove(MemoryStream stream)
        {
            PKS_ZC_REMOVE_PET msg = m_protocol.OnMessageParse<PKS_ZC_REMOVE_PET>(stream);
            PLAYER.OnPetRemove(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_PET_FIGHTING)]
        static bool OnPetFighting(MemoryStream stream)
        {
            PKS_ZC_PET_FIGHTING msg = m_protocol.OnMessageParse<PKS_ZC_PET_FIGHTING>(stream);
            PLAYER.OnPetFighting(msg);
            return true;
        }
        /// <summary>
        /// The wait is released before parsing. Only a FAIL result produces visible feedback;
        /// success changes no state here.
        /// </summary>
        [NetResponse(ProtoID.RES_PET_GAIN_EXP)]
        static bool OnPetLevelEXP(MemoryStream stream)
        {
            UI.ReleaseWait();
            PKS_ZC_PET_GAIN_EXP msg = m_protocol.OnMessageParse<PKS_ZC_PET_GAIN_EXP>(stream);
            if (msg.Result == PKS_ZC_PET_GAIN_EXP.RESULT.FAIL)
            {
                UI.FloatingBox(TEXT.MESSAGE("PetExpMax"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }
        /// <summary>
        /// On OK, the local pet copy is marked alive by clearing DeadTime. The pet panel is redrawn
        /// if it is visible, and a pet-death check is queued. Results other than OK change nothing.
        /// </summary>
        [NetResponse(ProtoID.RES_PET_REVIVE)]
        static bool OnPetRevive(MemoryStream stream)
        {
            PKS_ZC_PET_REVIVE msg = m_protocol.OnMessageParse<PKS_ZC_PET_REVIVE>(stream);
            if (msg.Result == PKS_ZC_PET_REVIVE.RESULT.OK)
            {
                // The loop does not break, so every list entry with the matching Uid is cleared.
                for (int i = 0; i < PLAYER.m_pet_list.Count; i++)
                {
                    if (PLAYER.m_pet_list[i].Uid == msg.PetUid)
                    {
                        PLAYER.m_pet_list[i].DeadTime = null;
                    }
                }

                if (UI.IsPanelVisible<Panel_Pet>())
                {
                    Panel_Pet panel = UI.GetPanel<Panel_Pet>();
                    panel.Invalidate();
                }
                // The check goes onto UI.DelayReflushQue with a null payload rather than running
                // immediately, so it is processed whenever that queue is drained.
                UI.DelayReflushUIMsg dm = new UI.DelayReflushUIMsg(UI.DelayType.CHECK_PET_DIE, null);
                UI.DelayReflushQue.Enqueue(dm);

            }
            return true;
        }
        [NetResponse(ProtoID.RES_PET_GAIN_REINFORCE_EXP)]
        static bool OnPetQualityEXP1(MemoryStream stream)
        {
            PKS_ZC_PET_GAIN_REINFORCE_EXP msg = m_protocol.OnMessageParse<PKS_ZC_PET_GAIN_REINFORCE_EXP>(stream);
            PLAYER.OnPetQualityEXP1(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_PET_RAISE_STAR)]
        static bool OnPetRaiseStar(MemoryStream stream)
        {
            UI.ReleaseWait();
            PKS_ZC_PET_RAISE_STAR msg = m_protocol.OnMessageParse<PKS_ZC_PET_RAISE_STAR>(stream);
            PLAYER.OnPetRaiseStar(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_PET_REINCARNATION)]
        static bool OnPetHatch(MemoryStream stream)
        {
            PKS_ZC_PET_REINCARNATION msg = m_protocol.OnMessageParse<PKS_ZC_PET_REINCARNATION>(stream);
            PLAYER.OnPetHatch(msg);
            return true;
        }

        [NetResponse(ProtoID.RES_PET_TREASURE)]
        static bool OnPetTreasure(MemoryStream stream)
        {
            PKS_ZC_PET_TREASURE msg = m_protocol.OnMessageParse<PKS_ZC_PET_TREASURE>(stream);
            PLAYER.OnPetTreasure(msg);
            return true;
        }

        [NetResponse(ProtoID.RES_PET_TREASURE_REFRESH)]
        static bool OnPetTreasureRefresh(MemoryStream stream)
        {
            PKS_ZC_PET_TREASURE_REFRESH msg = m_protocol.OnMessageParse<PKS_ZC_PET_TREASURE_REFRESH>(stream);
            // Only the free fruit count is stored here; no panel is refreshed.
            PLAYER.fruitFreeNum = msg.FruitFreeNum;
            return true;
        }
        #endregion

        /// <summary>
        /// Handles a claim of the legend gift mount. On SUCCESS, the first claim (GiftMountGot not
        /// yet Got) marks it got and shows the preview panel in mode 2. It also flags the matching
        /// pet entry as owned, refreshes the gift-mount button and records the sync time. Later
        /// successes set GiftPetGot and show a reward box instead. TIME_ERROR and FAIL show fixed
        /// English text.
        /// </summary>
        [NetResponse(ProtoID.RES_GET_LEGEND_MOUNTS)]
        static bool OnGetGiftMount(MemoryStream stream)
        {
            PKS_ZC_GET_LEGEND_MOUNTS msg = m_protocol.OnMessageParse<PKS_ZC_GET_LEGEND_MOUNTS>(stream);

            if (msg.Result == PKS_ZC_GET_LEGEND_MOUNTS.RESULT.SUCCESS)
            {
                if (PLAYER.GiftMountGot != PLAYER.GiftMountMode.Got)
                {
                    PLAYER.GiftMountGot = PLAYER.GiftMountMode.Got;

                    Panel_PetPreviewNew panel = UI.GetPanel<Panel_PetPreviewNew>();
                    panel.GiftMountMode = 2;
                    panel.Init(PLAYER.GiftMount, true, true);
                    panel.SetVisible(true);

                    // The pet entry with the gift mount's id is flagged IsHave, so pet lists show
                    // it as owned.
                    IPetInfo mi = PLAYER.GetPetById(PLAYER.GiftMount.Id);
                    mi.IsHave = true;

                    UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateGiftMount();
                    // The claim time comes from RefreshTimer's synchronized clock rather than the
                    // local clock.
                    PLAYER.giftMountTime = Singleton<RefreshTimer>.inst.GetSyncTime();
                }
                else
                {
                    // This branch writes GiftPetGot, a flag separate from GiftMountGot, using the
                    // same Got value.
                    PLAYER.GiftPetGot = PLAYER.GiftMountMode.Got;
                    UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateGiftMount();
                    UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
                }
            }
            else if (msg.Result == PKS_ZC_GET_LEGEND_MOUNTS.RESULT.TIME_ERROR)
            {
                UI.FloatingBox("Time not reach", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if (msg.Result == PKS_ZC_GET_LEGEND_MOUNTS.RESULT.FAIL)
            {
                UI.FloatingBox("Get mount failed", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            return true;
        }
        #region 坐骑
        /// <summary>
        /// Mount handlers forward each parsed message to the matching PLAYER method without checks.
        /// </summary>
        [NetResponse(ProtoID.RES_ACTIVATE_MOUNTS)]
        static bool OnActivateMounts(MemoryStream stream)
        {
            PKS_ZC_ACTIVATE_MOUNTS msg = m_protocol.OnMessageParse<PKS_ZC_ACTIVATE_MOUNTS>(stream);
            PLAYER.OnActivateMounts(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_UPDATE_MOUNT_PET_LIST)]
        static bool OnUpdateMounts(MemoryStream stream)
        {
            PKS_ZC_UPDATE_MOUNT_PET_LIST msg = m_protocol.OnMessageParse<PKS_ZC_UPDATE_MOUNT_PET_LIST>(stream);
            PLAYER.OnUpdateMounts(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_PET_MOUNTS)]
        static bool OnMounts(MemoryStream stream)
        {
            PKS_ZC_PET_MOUNTS msg = m_protocol.OnMessageParse<PKS_ZC_PET_MOUNTS>(stream);
            PLAYER.OnMounts(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_MOUNTS_STRENGTHEN_LEVEL)]
        static bool OnMountLevel(MemoryStream stream)
        {
            PKS_ZC_MOUNTS_STRENGTHEN_LEVEL msg = m_protocol.OnMessageParse<PKS_ZC_MOUNTS_STRENGTHEN_LEVEL>(stream);
            PLAYER.OnMountLevel(msg);
            return true;
        }
        [NetResponse(ProtoID.RES_MOUNTS_STRENGTHEN_STAR)]
        static bool OnMountStar(MemoryStream stream)
        {
            PKS_ZC_MOUNTS_STRENGTHEN_STAR msg = m_protocol.OnMessageParse<PKS_ZC_MOUNTS_STRENGTHEN_STAR>(stream);
            PLAYER.OnMountStar(msg);
            return true;
        }
        #endregion

        /// <summary>
        /// Initializes all quest state from the full quest list. Activity value and box states are
        /// applied first, and the activity panel is redrawn if it is open. Quests are then
        /// assembled in a fixed order and passed to QuestManager.Init together with the camp daily
        /// list. Finally the camp acquisition counters are applied.
        /// </summary>
        [NetResponse(ProtoID.RES_QUEST_INFO_LIST)]
        static bool QuestInit(MemoryStream stream)
        {
            PKS_ZC_QUEST_LIST msg = m_protocol.OnMessageParse<PKS_ZC_QUEST_LIST>(stream);

            if (msg.ActicityValue != null)
            {
                ActivityManager.curActivityValue = msg.ActicityValue.Num;
                ActivityManager.InitBoxList(msg.ActicityValue.BoxState);
                Panel_Activity pnlActivity = UI.GetPanelExist<Panel_Activity>();
                if (pnlActivity != null && pnlActivity.IsVisible())
                {
                    pnlActivity.Invalidate();
                }
            }

            if (msg.ActicityList.Count > 0)
            {
                for (int i = 0; i < msg.ActicityList.Count; i++)
                {
                    DataProperty.Data questData = DataProperty.DataListManager.inst.GetData("Quest", msg.ActicityList[i].quest_id);
                    // If a quest id has no "Quest" row, the lookup result, possibly null, is still
                    // passed to ActivityManager.
                    ActivityManager.Invalidate(questData, msg.ActicityList[i]);
                }
            }

            // Main quests keep the server's order, followed by the treasure quest, then the
            // acquisition task, then branch quests sorted by id. Example: main [5, 3] and branch
            // [9, 2] give [5, 3, treasure, acquisition, 2, 9]; absent optional quests are simply
            // omitted.
            List<PKS_ZC_QUEST> questList = new List<PKS_ZC_QUEST>();
            foreach (PKS_ZC_QUEST q in msg.MainList)
            {
                questList.Add(q);
            }

            if (msg.Treasure != null)
            {
                questList.Add(msg.Treasure);
            }

            if (msg.AcquisitionTask != null)
            {
                questList.Add(msg.AcquisitionTask);
            }

            // The branch quests are copied to a new list before sorting, so the message's own list
            // keeps its order.
            List<PKS_ZC_QUEST> branchList = new List<PKS_ZC_QUEST>(msg.BranchList.ToArray());
            branchList.Sort((PKS_ZC_QUEST q1, PKS_ZC_QUEST q2) => { return q1.quest_id.CompareTo(q2.quest_id); });

            foreach (PKS_ZC_QUEST q in branchList)
            {
                questList.Add(q);
            }

            QuestManager.Init(questList, msg.CampDailyList);

            if (msg.AcquisitionManager != null)
            {
                CampManager.AcquisitionCount = msg.AcquisitionManager.AcquisitionCount;
                CampManager.BlessingCount = msg.AcquisitionManager.BlessingCount;
                CampManager.GemId = msg.AcquisitionManager.GemId;
            }

            // This is read after QuestManager.Init and after GemId is updated. When the camp build
            // quest is complete but not committed, LastGemId therefore takes the GemId from this
            // message.
            var campBuildQuest = QuestManager.campBuildQuest;
            if (campBuildQuest != null && campBuildQuest.IsComplete && !campBuildQuest.isCommit)
            {
                CampManager.LastGemId = CampManager.GemId;
            }

            return true;
        }

        /// <summary>
        /// Applies incremental quest changes. Updates are applied in ascending id order, then
        /// removals are applied to both PLAYER and QuestManager. The camp daily badge and the
        /// quest-related parts of the player info panel are then refreshed.
        /// </summary>
        [NetResponse(ProtoID.RES_UPDATE_QUESTS)]
        static bool OnQuestInfoList(MemoryStream stream)
        {
            PKS_ZC_UPDATE_QUESTS msg = m_protocol.OnMessageParse<PKS_ZC_UPDATE_QUESTS>(stream);
            List<PKS_ZC_QUEST> updateList = new List<PKS_ZC_QUEST>(msg.UpdateList.ToArray());
            // The copy is sorted so updates apply in id order. Example: ids 12, 4, 7 are applied
            // as 4, 7, 12.
            updateList.Sort((PKS_ZC_QUEST q1, PKS_ZC_QUEST q2) => { return q1.quest_id.CompareTo(q2.quest_id); });
            foreach (PKS_ZC_QUEST quest in updateList)
            {
                QuestManager.UpdateQuest(quest);
            }

            // Removals run after updates, so a quest that appears in both lists ends up removed.
            foreach (PKS_ZC_QUEST quest in msg.RemoveList)
            {
                PLAYER.RemoveQuest(quest.quest_id);
                QuestManager.RemoveQuest(quest.quest_id);
            }

            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.CampDaily].Changed = true;
            UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckStronger();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateLuckyDraw();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateDiamondLuckyDraw();
            return true;
        }

        /// <summary>
        /// Updates a single quest and flags the 7-day, sign-in, activity box and camp daily badges,
        /// since any of them can depend on quest progress. BattleAssistManager.DoNext is called
        /// last, after all refreshes.
        /// </summary>
        [NetResponse(ProtoID.RES_QUEST_INFO)]
        static bool OnQuestInfo(MemoryStream stream)
        {
            PKS_ZC_QUEST msg = m_protocol.OnMessageParse<PKS_ZC_QUEST>(stream);
            QuestManager.UpdateQuest(msg);
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Welfare7Day].Changed = true;
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareSign].Changed = true;
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.ActivityBox].Changed = true;
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.CampDaily].Changed = true;
            UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckStronger();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateDiamondLuckyDraw();
            UI.GetPanel<Panel_PlayerInfoSimple>().function.UpdateLuckyDraw();
            BattleAssistManager.inst.DoNext();
            return true;
        }

        /// <summary>
        /// Refreshes the quest section only when GetPanelExist reports the panel. Other handlers
        /// here call GetPanel without that check.
        /// </summary>
        static void ReflushQuestUI()
        {
            if (UI.GetPanelExist<Panel_PlayerInfoSimple>())
            {
                UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
            }
        }

        /// <summary>
        /// Shows a progress line only when the player holds the quest and its "Quest" row exists;
        /// otherwise nothing is shown. Example: title Find Key gives [FFDD00]"Find Key"[-] followed
        /// by the localized progress text, with the title quoted inside the color markup.
        /// </summary>
        [NetResponse(ProtoID.RES_QUEST_NOTIFY)]
        static bool OnQuestNotify(MemoryStream stream)
        {
            PKS_ZC_QUEST_NOTIFY msg = m_protocol.OnMessageParse<PKS_ZC_QUEST_NOTIFY>(stream);
            PKS_ZC_QUEST quest = PLAYER.GetQuestById(msg.quest_id);
            if (quest != null)
            {
                DataProperty.Data questData = DataProperty.DataListManager.inst.GetData("Quest", msg.quest_id);
                if (questData != null)
                {
                    string progressStr = TEXT.MESSAGE("QUEST_PROGRESS");
                    string str = "[FFDD00]\"" + questData.GetString("caption_title") + "\"[-] " + progressStr;
                    UI.MessageLine(str, false);
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the whole quest list or removes a single quest. In either case the camp daily
        /// badge and the quest section are refreshed afterwards.
        /// </summary>
        [NetResponse(ProtoID.RES_QUEST_REMOVE)]
        static bool OnQuestRemove(MemoryStream stream)
        {
            PKS_ZC_QUEST_REMOVE msg = m_protocol.OnMessageParse<PKS_ZC_QUEST_REMOVE>(stream);

            if (msg.is_clearall == true)
            {
                for (int i = 0; i < PLAYER.GetQuestCount(); i++)
                {
                    PKS_ZC_QUEST quest = PLAYER.GetQuest(i);
                }
                PLAYER.ClearQuestList();
            }
            else
            {
                // questRemoveFlag is set only on the single-removal path, before RemoveQuest runs;
                // the clear-all path leaves it untouched.
                PLAYER.questRemoveFlag = true;
                PLAYER.RemoveQuest(msg.quest_id);
            }

            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.CampDaily].Changed = true;
            UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
            return true;
        }

        /// <summary> 设置任务触发器NPC的任务标记 </summary>
        static void BindQuestTrigger(int quest_id, PKS_ZC_QUEST quest)
        {
            // The method returns silently if the quest row, its complete_trigger key or the
            // trigger's actor info is missing. Otherwise the mark follows the quest state: none,
            // complete or in progress.
            DataProperty.Data quest_data = DataProperty.DataListManager.inst.GetData("Quest", quest_id);
            if (quest_data == null)
            {
                return;
            }

            string trigger_id = quest_data.Get("complete_trigger");
            if (trigger_id == null)
            {
                return;
            }

            string keyName = trigger_id;
            Share.Actor_Info triggerInfo = Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName(keyName);
            if (triggerInfo == null)
            {
                return;
            }

            // With no quest, the mark is cleared only when the quest's cond_level is above the
            // current level. Example: cond_level 30 at level 25 sets NONE, while at level 30 or
            // higher the mark is left unchanged.
            if (quest == null)
            {
                int level = quest_data.GetInt("cond_level");
                if (level <= PLAYER.CurrentActorInfo.level)
                {
                    return;
                }

                triggerInfo.mark = Share.MarkType.NONE;
                return;
            }

            if (quest.is_complete == true)
            {
                triggerInfo.mark = Share.MarkType.QUEST_COMPLETE;
            }
            else
            {
                triggerInfo.mark = Share.MarkType.QUEST_PROGRESS;
            }
        }

        [NetResponse(ProtoID.RES_PLAY_WRAP)]
        static bool OnQuestPlayWrap(MemoryStream stream)
        {
            PKS_ZC_PLAY_WRAP msg = m_protocol.OnMessageParse<PKS_ZC_PLAY_WRAP>(stream);
            // Unknown instance ids are ignored.
            Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instanceID);
            if (actor != null)
            {
                // WrapInfo is set to Start before the state change, so the WRAP state sees it when
                // it begins.
                actor.Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
                actor.ChangeState(CharacterState.WRAP, true);
            }
            return true;
        }

        /// <summary>
        /// Applies a batch of broadcast entries in list order. Within one entry the sub-messages
        /// run in a fixed order: skill process, character enter, buffs, skill, attack, buff damage,
        /// move, stop, then monster, pet and derive binds, then character leave and the three
        /// removals. An entry that carries both an enter and a leave therefore creates the actor
        /// and then removes it.
        /// </summary>
        [NetResponse(ProtoID.RES_BROADCAST_LIST)]
        static bool OnBroadcastList(MemoryStream stream)
        {
            PKS_ZC_BROADCAST_LIST msg = m_protocol.OnMessageParse<PKS_ZC_BROADCAST_LIST>(stream);

            foreach (PKS_ZC_BROADCAST_INFO info in msg.list)
            {
                if (info.skillProcess != null)
                {
                    SkillProcess(info.skillProcess);
                }

                if (info.charSimpleInfo != null)
                {
                    SimplePCEnter(info.charSimpleInfo);
                }

                if (info.buffs != null)
                {
                    CharacterBuffs(info.buffs);
                }

                if (info.characterSkill != null)
                {
                    CharacterSkill(info.characterSkill);
                }

                if (info.attack != null)
                {
                    CharacterAttack(info.attack);
                }

                if (info.buffDamage != null)
                {
                    CharacterBuffDamage(info.buffDamage);
                }

                if (info.move != null)
                {
                    CharacterMove(info.move);
                }

                if (info.stop != null)
                {
                    CharacterStop(info.stop);
                }

                if (info.monsterSimpleInfo != null)
                {
                    Singleton<CharacterManager>.inst.BindMonsterSimple(info.monsterSimpleInfo);
                }

                if (info.petSimpleInfo != null)
                {
                    Singleton<CharacterManager>.inst.BindPetSimple(info.petSimpleInfo);
                }

                if (info.deriveSimpleInfo != null)
                {
                    Singleton<CharacterManager>.inst.BindSimpleDerive(info.deriveSimpleInfo);
                }

                if (info.charLeave != null)
                {
                    foreach (int instance_id in info.charLeave.instance_id_list)
                    {
                        Singleton<CharacterManager>.inst.RemoveActor(instance_id);
                    }
                }

                if (info.monsterRemove != null)
                {
                    MonsterRemove(info.monsterRemove);
                }

                if (info.petRemove != null)
                {
                    PetRemove(info.petRemove);
                }

                if (info.deriveRemove != null)
                {
                    DeriveRemove(info.deriveRemove);
                }

            }
            return true;
        }

        /// <summary>
        /// On OK, the basic skill's level is set from the message and PLAYER.OnSkillLevelUp is
        /// called. Any other result shows the required level as the current level plus one, for
        /// example 21 at level 20. The skill badge and StrongerManager are refreshed in both cases.
        /// </summary>
        [NetResponse(ProtoID.RES_SKILLUP)]
        static bool OnSkillUpgrade(MemoryStream stream)
        {
            UI.ReleaseWait();
            PKS_ZC_SKILLUP msg = m_protocol.OnMessageParse<PKS_ZC_SKILLUP>(stream);

            if (msg.Result == PKS_ZC_SKILLUP.RESULT.OK)
            {
                Share.SkillInfo sI = PLAYER.GetBasicSkillInfoBySkillID(msg.skillid);
                sI.Level = msg.skilllevel;
                PLAYER.OnSkillLevelUp();
            }
            else
            {
                UI.FloatingBox(string.Format(TEXT.MESSAGE("NeedPCLevel"), PLAYER.CurrentActorInfo.level + 1), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }

            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.SkillLevel].Changed = true;
            StrongerManager.Inst.UpdateSkillInfo();
            return true;
        }
    }
}
