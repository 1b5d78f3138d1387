/*
 * Handles parsed server responses for activity boxes, recharge and gift packs, VIP rewards, the
 * goddess pool, bonus treasure and the arena (JJC). Each handler reads one message type from the
 * stream with m_protocol.OnMessageParse and passes the result to a manager (ActivityManager,
 * GiftPackManager, VIPManager, GoddessPool, BonusTreasure, JJCManager) or to the arena panels. The
 * arena handlers share static state kept in PLAYER and Panel_Arena, mainly challengeCnt,
 * challenge_CD and rank, so the enter, buy, challenge-now and start-challenge responses each
 * change counters that the others read. Helper methods turn challenger records and '%'-separated
 * replay strings into Actor_Info objects plus parallel pet arrays for the arena panel.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Share;

public static partial class NET
{
    internal static partial class GAME_RES
    {
        /// <summary>
        /// Stores the activity value and rebuilds the box list before the panel refresh, so a
        /// visible Panel_Activity redraws from the new data. The red-dot flag for activity boxes is
        /// set whether or not the panel is open.
        /// </summary>
        static bool OnActivityBoxInfo(MemoryStream stream)
        {
            PKS_ZC_ACTIVITY_VALUE msg = m_protocol.OnMessageParse<PKS_ZC_ACTIVITY_VALUE>(stream);
            ActivityManager.curActivityValue = msg.Num;
            ActivityManager.InitBoxList(msg.BoxState);
            Panel_Activity panel = UI.GetPanelExist<Panel_Activity>();
            if (panel != null && panel.IsVisible())
            {
                panel.Invalidate();
            }
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.ActivityBox].Changed = true;
            return true;
        }

        /// <summary>
        /// The reward is applied to ActivityManager before the panel is invalidated; nothing is
        /// redrawn when Panel_Activity is missing or hidden.
        /// </summary>
        static bool OnGetActivityReward(MemoryStream stream)
        {
            PKS_ZC_GET_ACTIVITY_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_GET_ACTIVITY_REWARD>(stream);
            ActivityManager.OnGetReward(msg);
            Panel_Activity panel = UI.GetPanelExist<Panel_Activity>();
            if (panel != null && panel.IsVisible())
            {
                panel.Invalidate();
            }
            return true;
        }

        /// <summary>
        /// 该接口类型:充值
        /// </summary>
        /// <param name="stream"></param>
        static bool OnVIPRecharge(MemoryStream stream)
        {
            PKS_ZC_VIP_RECHARGE msg = m_protocol.OnMessageParse<PKS_ZC_VIP_RECHARGE>(stream);
            // Read before VIPManager.Update runs, so accumulate_total - beforeExp below equals the
            // VIP exp held before this recharge. Example: VIPExp 450, accumulate_total 620 gives
            // beforeExp 170; 620 - 170 = 450 is under 500 and 620 is at least 500, so
            // af_purchase_500 is sent.
            int beforeExp = msg.accumulate_total - VIPManager.Inst.VIPExp;

            // An empty gift pack list is taken as the first recharge message after login, which
            // fills the list; any later message updates the existing entries instead.
            if (GiftPackManager.giftPackList.Count == 0)
            {
                GiftPackManager.Init(msg); //登录初始化
            }
            else
            {
                GiftPackManager.Update(msg); //充值之后//登录默认充值记录
            }
            VIPManager.Inst.Update(msg);
            if (msg.AddDiamond > 0)//飘字或者不足提示
            {
                // Each threshold event is sent only when the old total was below the threshold and
                // the new total reaches it, so one large recharge can cross and send several
                // events at once, and a total that was already past a threshold sends nothing.
                if(msg.accumulate_total - beforeExp < 500 && msg.accumulate_total >= 500)
                {
                    Singleton<SDKUtil>.inst.SendCustomEvent("af_purchase_500", null);
                }
                if (msg.accumulate_total - beforeExp < 1000 && msg.accumulate_total >= 1000)
                {
                    Singleton<SDKUtil>.inst.SendCustomEvent("af_purchase_1000", null);
                }
                if (msg.accumulate_total - beforeExp < 2000 && msg.accumulate_total >= 2000)
                {
                    Singleton<SDKUtil>.inst.SendCustomEvent("af_purchase_2000", null);
                }
                if (msg.accumulate_total - beforeExp < 5000 && msg.accumulate_total >= 5000)
                {
                    Singleton<SDKUtil>.inst.SendCustomEvent("af_purchase_5000", null);
                }
                string text = string.Format(TEXT.LABEL("GetDiamondCoin"), msg.AddDiamond);
                // RechargeType 1 joins the month-card tip to the diamond text with a comma so both
                // appear in one floating message.
                if (msg.RechargeType == 1)
                {
                    string text1 = TEXT.MESSAGE("MonthCardTip");
                    Singleton<GameManager>.inst.StartCoroutine(Singleton<GameManager>.inst.DoMsgDiamond(text + "," + text1, 1));
                }
                else
                {
                    Singleton<GameManager>.inst.StartCoroutine(Singleton<GameManager>.inst.DoMsgDiamond(text, 1));
                }

            }

            // The discount check runs only when the simple player info panel is already visible,
            // and it does not depend on whether diamonds were added.
            if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
                UI.GetPanel<Panel_PlayerInfoSimple>().function.CheckDiscount();

            // Treasure progress is updated on every recharge message, including ones with no added
            // diamonds.
            BonusTreasure.Update(msg.current_treasure, msg.current_treasure_receive);


            return true;
        }

        /// <summary>
        /// 该接口类型:首充领取
        /// </summary>
        /// <param name="stream"></param>
        static bool OnFirstReward(MemoryStream stream)
        {
            PKS_ZC_GET_FIRST_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_GET_FIRST_REWARD>(stream);
            GiftPackManager.OnFirstReward(msg);
            return true;
        }
        /// <summary>
        /// 该接口类型:领取成长基金
        /// </summary>
        /// <param name="stream"></param>
        static bool OnGrowthFund(MemoryStream stream)
        {
            PKS_ZC_GET_GROWTH_FUND msg = m_protocol.OnMessageParse<PKS_ZC_GET_GROWTH_FUND>(stream);
            GiftPackManager.OnGrowthFund(msg);
            return true;
        }
        /// <summary>
        /// 该接口类型:领取圣诞的奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnSantoFund(MemoryStream stream)
        {
            PKS_ZC_GET_SANTO_FUND msg = m_protocol.OnMessageParse<PKS_ZC_GET_SANTO_FUND>(stream);
            GiftPackManager.OnSantoFund(msg);
            return true;
        }

        /// <summary>
        /// 该接口类型:领取累充奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnAccumulateReward(MemoryStream stream)
        {
            PKS_ZC_ACCUMULATE_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_ACCUMULATE_REWARD>(stream);
            GiftPackManager.OnAccumulateReward(msg);
            return true;
        }
        /// <summary>
        /// 该接口类型:领取每日礼包的奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnDailyReward(MemoryStream stream)
        {
            PKS_ZC_DAILY_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_DAILY_REWARD>(stream);
            GiftPackManager.OnDailyReward(msg);
            return true;
        }
        /// <summary>
        /// 该接口类型:领取每日累计花费商店的奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnDailyCostReward(MemoryStream stream)
        {
            PKS_ZC_DAILY_COST msg = m_protocol.OnMessageParse<PKS_ZC_DAILY_COST>(stream);
            GiftPackManager.OnDailyCostReward(msg);
            return true;
        }
        /// <summary>
        /// 该接口类型:领取每日累计花费宝石商店的奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnDailyCostDiamondReward(MemoryStream stream)
        {
            PKS_ZC_DAILY_COST_DIAMOND msg = m_protocol.OnMessageParse<PKS_ZC_DAILY_COST_DIAMOND>(stream);
            GiftPackManager.OnDailyCostDiamondReward(msg);
            return true;
        }



        /// <summary>
        /// 该接口类型:领取累计花费宝石商店的奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnAccumulateDiamondReward(MemoryStream stream)
        {
            PKS_ZC_ACCUMULATE_DIAMOND_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_ACCUMULATE_DIAMOND_REWARD>(stream);
            GiftPackManager.OnAccumulateDiamondReward(msg);
            return true;
        }
        /// <summary>
        /// 该接口类型:领取VIP礼包的奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnGetVIPReward(MemoryStream stream)
        {
            PKS_ZC_GET_VIP_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_GET_VIP_REWARD>(stream);
            VIPManager.Inst.OnGetVIPReward(msg);
            return true;
        }
        static bool OnRechargeHistory(MemoryStream stream)
        {
            PKS_ZC_RECHARGE_HISTORY msg = m_protocol.OnMessageParse<PKS_ZC_RECHARGE_HISTORY>(stream);
            VIPManager.Inst.OnNextPage(msg);
            return true;
        }

        /// <summary>
        /// 该接口类型:领取女神池预览
        /// </summary>
        /// <param name="stream"></param>
        static bool OnOpenGoddessPool(MemoryStream stream)
        {
            PKS_ZC_OPEN_GODDESS_POOL msg = m_protocol.OnMessageParse<PKS_ZC_OPEN_GODDESS_POOL>(stream);
            GoddessPool.OnOpen(msg);

            return true;
        }

        /// <summary>
        /// 该接口类型:领取女神池奖励
        /// </summary>
        /// <param name="stream"></param>
        static bool OnGetGoddessPool(MemoryStream stream)
        {
            PKS_ZC_GET_GODDESS_POOL msg = m_protocol.OnMessageParse<PKS_ZC_GET_GODDESS_POOL>(stream);
            GoddessPool.OnGet(msg);

            return true;
        }

        /// <summary>
        /// 获取累充宝箱的奖励
        /// </summary>
        static bool OnGetBonusTreasure(MemoryStream stream)
        {
            PKS_ZC_GET_BONUS_TREASURE msg = m_protocol.OnMessageParse<PKS_ZC_GET_BONUS_TREASURE>(stream);
            BonusTreasure.OnGet(msg);
            return true;
        }

        static bool OnPVEExpBoss(MemoryStream stream)
        {
            PKS_ZC_PVE_EXP_BOSS msg = m_protocol.OnMessageParse<PKS_ZC_PVE_EXP_BOSS>(stream);
            // Stage / 2 + 1 uses integer division, so stages 0 and 1 both show 1, stages 2 and 3
            // show 2, and stage 5 shows 3.
            UI.FloatingBox(string.Format(TEXT.MESSAGE("PVESuccess"), msg.Name, (msg.Stage / 2 + 1)), 100, default(Color), 400);
            return true;
        }

        static bool OnPrivilegeReward(System.IO.MemoryStream stream)
        {
            PKS_ZC_GET_PRIVILEGE_GIFT_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_GET_PRIVILEGE_GIFT_REWARD>(stream);
            GiftPackManager.OnPrivilegeReward(msg);
            return true;
        }

        /// <summary>
        /// 打开竞技场面板
        /// </summary>
        static bool OnJJCPanelEnter(MemoryStream stream)
        {
            // Arena entry response: releases the wait lock, loads the arena counters from the
            // message and the Jjc table, restores the player actor and camera, then rebuilds the
            // UI around Panel_Arena.
            PKS_ZC_JJC_ENTER msg = m_protocol.OnMessageParse<PKS_ZC_JJC_ENTER>(stream);
            UI.ReleaseWait();

            // The daily maximum is read from row 0 of the Jjc table before the remaining count is
            // computed from it.
            PLAYER.challengeCntMax = DataListManager.inst.GetData("Jjc", 0).GetInt("ChallengeTimePerDay");
            Panel_Arena.highestRank = msg.highestRank;
            Panel_Arena.challenge_CD = msg.challengeCD;
            Panel_Arena.lastCheckTime = Time.time;
            PLAYER.rank = msg.rank;
            PLAYER.yesterdayRank = msg.yesterdayRank;
            // Remaining challenges are the daily maximum minus those already used; for example a
            // maximum of 5 with 2 used leaves 3.
            PLAYER.challengeCnt = PLAYER.challengeCntMax - msg.challengedTime;

            UI.SetVisiblePanel<Panel_ArenaResult>(false,false);
            // The actor is reactivated and the camera re-targeted only when a current actor
            // exists; Panel_Arena.lastCheckTime is taken from Time.time either way.
            if (PLAYER.CurrentActor != null)
            {
                PLAYER.CurrentActor.gameObject.SetActive(true);
                Singleton<ZooGameCamera>.inst.Init(PLAYER.CurrentActor.transform, ZooGameCamera.CameraMode.Default);
            }
            Singleton<JJCManager>.inst.Reset();
            UI.GetPanel<Panel_PlayerInfoSimple>().SetResourceEnable(true);
            // Panels are recovered and closed first so that Panel_Dead and Panel_Arena, opened
            // below, are not closed by this reset.
            UI.RecoverAll(true);
            UI.CloseAllPanel(true);
            // The dead flag is cleared as it is used, so the death panel is shown once per arena
            // entry; it is moved to z = -200 to sit in front of the arena panel.
            if (Panel_Arena.deadInJJC)
            {
                Panel_Arena.deadInJJC = false;
                Panel_Dead panelDead = UI.SetVisiblePanel<Panel_Dead>(true, true);
                panelDead.transform.localPosition = Vector3.forward * -200;
            }
            Panel_Arena panel = UI.SetVisiblePanel<Panel_Arena>(true);
            UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
            // Init must run before the character lists are filled, because InitCharacterList
            // writes into the top and challenger lists of this same panel.
            panel.Init();
            InitCharacterList(msg.topList, true);
            InitCharacterList(msg.challengerList, false);
            Singleton<ZooGameCamera>.inst.MoveMainCamera(true);
            return true;
        }

        /// <summary>
        /// Builds a three-slot skill list, hands it to PLAYER.GetSkill, then equips each skill into
        /// PVP slot 0, 1 and 2 in the order given.
        /// </summary>
        static void InitJJCSkill(int skill1, int skill2, int skill3)
        {
            List<int> skills = new List<int>();
            skills.Add(skill1); skills.Add(skill2); skills.Add(skill3);
            PLAYER.GetSkill(skills);
            PLAYER.SetSkillEquippedSlotBySkillIDPVP(skills[0], 0);
            PLAYER.SetSkillEquippedSlotBySkillIDPVP(skills[1], 1);
            PLAYER.SetSkillEquippedSlotBySkillIDPVP(skills[2], 2);
        }

        /// <summary>
        /// Only the challenger list is rebuilt here; the top-three list and the counters are left
        /// as they are.
        /// </summary>
        static bool OnJJCRefreshChallenger(MemoryStream stream)
        {
            PKS_ZC_JJC_REFRESH_CHALLENGER msg = m_protocol.OnMessageParse<PKS_ZC_JJC_REFRESH_CHALLENGER>(stream);
            InitCharacterList(msg.challengerList, false);
            return true;
        }

        /// <summary>
        /// Converts challenger records into Actor_Info objects and three dictionaries keyed by list
        /// position, so petId[i], level[i] and starLevel[i] all describe the actor at idList[i]. An
        /// empty list passes empty collections to the panel.
        /// </summary>
        static void InitCharacterList(List<CHALLENGER_INFO> list, bool isTop)
        {
            List<Actor_Info> idList = new List<Actor_Info>();
            Dictionary<int, int[]> petId = new Dictionary<int, int[]>();
            Dictionary<int, int[]> level = new Dictionary<int, int[]>();
            Dictionary<int, int[]> starLevel = new Dictionary<int, int[]>();
            for (int i = 0; i < list.Count; i++)
            {
                // Each record gets fresh three-element arrays, which GetActorInfo fills for pet
                // slots 1 to 3.
                int[] idst = new int[3];
                int[] levelst = new int[3];
                int[] starLevelst = new int[3];
                idList.Add(GetActorInfo(list[i], idst, levelst, starLevelst));
                petId.Add(i, idst);
                level.Add(i, levelst);
                starLevel.Add(i, starLevelst);
            }
            // SetVisiblePanel is called again here so the refresh handler also works when the
            // arena panel has not been shown yet.
            Panel_Arena panel = UI.SetVisiblePanel<Panel_Arena>(true);
            // isTop chooses which panel list is replaced; the same conversion serves both the
            // top-three and the challenger lists.
            if (isTop)
                panel.UpdateTop3ActorList(idList, petId, level, starLevel);
            else
                panel.UpdateChallengeActorList(idList, petId, level, starLevel);
        }

        /// <summary>
        /// Copies appearance and ranking fields into a new player-character Actor_Info and writes
        /// the three pet slots into the caller's arrays. Sex, HUD icon and attack sound are looked
        /// up from the Job table by job ID, so the job must have a row there.
        /// </summary>
        static Actor_Info GetActorInfo(CHALLENGER_INFO msg, int[] petId, int[] level,int[] starLevel)
        {
            Actor_Info actorInfo = new Actor_Info();
            actorInfo.uid = msg.uid;
            actorInfo.isPc = true;
            actorInfo.name = msg.name;
            actorInfo.jobID = msg.jobId;
            actorInfo.level = msg.level;
            actorInfo.weaponBL = msg.weapon;
            actorInfo.headTopId = msg.headTop;
            actorInfo.headMiddleId = msg.headMiddle;
            actorInfo.mountId = msg.mount;
            actorInfo.rootId = msg.root;
            actorInfo.rank = msg.rank;
            actorInfo.power = msg.power;
            actorInfo.lastMount = msg.lastMount;
            actorInfo.sex = actorInfo.GetSex(actorInfo.jobID);
            actorInfo.hudIcon = DataListManager.inst.GetData("Job", actorInfo.jobID).GetString("face_Icon");
            actorInfo.atksound = DataListManager.inst.GetData("Job", actorInfo.jobID).GetString("AtkSound");

            // An empty pet slot (null) is stored as 0 in all three arrays, so callers see type 0,
            // level 0 and star level 0 rather than a null.
            petId[0] = msg.petId1 == null ? 0 : msg.petId1.TypeId;
            petId[1] = msg.petId2 == null ? 0 : msg.petId2.TypeId;
            petId[2] = msg.petId3 == null ? 0 : msg.petId3.TypeId;
            level[0] = msg.petId1 == null ? 0 : msg.petId1.Level;
            level[1] = msg.petId2 == null ? 0 : msg.petId2.Level;
            level[2] = msg.petId3 == null ? 0 : msg.petId3.Level;
            // For a present pet, the star level is read through its Strengthen data, so that field
            // must be set whenever the pet is.
            starLevel[0] = msg.petId1 == null ? 0 : msg.petId1.Strengthen.StarLevel;
            starLevel[1] = msg.petId2 == null ? 0 : msg.petId2.Strengthen.StarLevel;
            starLevel[2] = msg.petId3 == null ? 0 : msg.petId3.Strengthen.StarLevel;
            return actorInfo;
        }

        /// <summary>
        /// Picks a skill level from five level values using the last digit of the skill ID. A combo
        /// skill is split into its two basic skill IDs and gets the integer average of their two
        /// levels; for example levels 3 and 4 give (3 + 4) / 2 = 3.
        /// </summary>
        static int GetSkillLevel(int skillId, int level1, int level2, int level3, int level4, int level5)
        {
            int result = 1;
            if (SkillInfo.IsComboSkill(skillId))
            {
                int realSkill1, realSkill2;
                SkillInfo.GetBasicIDsFromComboSkillID(skillId, out realSkill1, out realSkill2);
                // Only the units digit is used, so IDs 1012 and 2002 map to level1 and level2.
                int index1 = realSkill1 % 10; int index2 = realSkill2 % 10;
                result = (GetLevel(index1, level1, level2, level3, level4, level5) +
                    GetLevel(index2, level1, level2, level3, level4, level5)) / 2;
            }
            else
            {
                int index = skillId % 10;
                result = GetLevel(index, level1, level2, level3, level4, level5);
            }
            return result;
        }

        /// <summary>
        /// Index 1 to 5 selects level1 to level5; any other index, including 0 from an ID ending in
        /// 0, keeps the default of 1.
        /// </summary>
        static int GetLevel(int index, int level1, int level2, int level3, int level4, int level5)
        {
            int result = 1;
            if (index == 1) result = level1;
            if (index == 2) result = level2;
            if (index == 3) result = level3;
            if (index == 4) result = level4;
            if (index == 5) result = level5;
            return result;
        }

        /// <summary>
        /// 排行榜信息
        /// </summary>
        /// <returns></returns>
        public static bool OnShowRankList(MemoryStream stream)
        {
            // Splits each rank entry into parallel lists of the same order; the panel relies on
            // matching indices across all seven lists.
            PKS_ZC_JJC_SHOW_RANK msg = m_protocol.OnMessageParse<PKS_ZC_JJC_SHOW_RANK>(stream);
            List<int> uids = new List<int>();
            List<string> names = new List<string>();
            List<int> levels = new List<int>();
            List<int> ranks = new List<int>();
            List<int> root = new List<int>();
            List<string> jobsIds = new List<string>();
            List<string> faceUrls = new List<string>();
            for (int i =0;i < msg.rank_info_list.Count;++i)
            {
                uids.Add(msg.rank_info_list[i].pc_uid);
                names.Add(msg.rank_info_list[i].name);
                levels.Add(msg.rank_info_list[i].level);
                root.Add(msg.rank_info_list[i].Root);
                jobsIds.Add(msg.rank_info_list[i].Job);
                faceUrls.Add(msg.rank_info_list[i].faceUrl);
                // Rank is the entry's 0-based position in the received list, not a value sent by
                // the server, so the list order decides the shown ranking.
                ranks.Add(i);
            }
            Panel_Arena panel = UI.GetPanel<Panel_Arena>();
            panel.UpdateRankPanel(uids, names, levels, ranks, root,jobsIds,faceUrls);
            return true;
        }
        /// <summary>
        /// 竞技场战斗记录
        /// </summary>
        /// <returns></returns>
        public static bool OnShowArenaFightRecList(MemoryStream stream)
        {
            // The rank-drop flag is cleared before parsing, so it is reset even when the record
            // list turns out to be empty.
            PLAYER.isRankGoDown = false;
            PKS_ZC_JJC_SHOW_VS_RECORD msg = m_protocol.OnMessageParse<PKS_ZC_JJC_SHOW_VS_RECORD>(stream);
            List<int> uids = new List<int>();
            List<int> levels = new List<int>();
            List<string> names = new List<string>();
            List<string> timeList = new List<string>();
            List<int> ranksChange = new List<int>();
            List<int> isUp = new List<int>();
            List<int> root = new List<int>();
            List<string> jobIds = new List<string>();
            List<int> index = new List<int>();
            List<string> faceUrls = new List<string>();
            Panel_Arena panel = UI.GetPanel<Panel_Arena>();
            // With no records, the wait lock is released and a floating notice is drawn two depth
            // levels above the arena panel; this is the only handler in the file that returns
            // false.
            if (msg.recordList.Count == 0)
            {
                UI.ReleaseWait();
                UI.FloatingBox(TEXT.MESSAGE("NO_FIGHTREC"), panel.GetComponent<UIPanel>().depth + 2, default(Color), 400);
                return false;
            }
            for (int i = 0; i < msg.recordList.Count; ++i)
            {
                PKS_ZC_JJC_SHOW_VS_RECORD.Record record = msg.recordList[i];
                levels.Add(record.level);
                names.Add(record.name);
                timeList.Add(record.time);
                // A 0 change marked as up is stored for this sentinel, so the list shows a win
                // without a rank number.
                if (record.rankChange == 100000)//上场就赢,又不批改协议,所以客户端判断
                {
                    ranksChange.Add(0);
                    isUp.Add(1);
                }
                else
                {
                    ranksChange.Add(record.rankChange);
                    // Changes of zero or below are marked not-up (0); positive changes are marked
                    // up (1).
                    isUp.Add(record.rankChange <= 0 ? 0 : 1);
                }
                root.Add(record.root);
                jobIds.Add(record.jobId);
                index.Add(record.index);
                uids.Add(record.uid);
                faceUrls.Add(record.faceUrl);
            }
            panel.UpdateFightRecPanel(uids, names, levels, timeList, ranksChange, isUp, root,
                jobIds, index, faceUrls);
            return true;
        }

        /// <summary>
        /// Turns a date string parsed by DateTime.Parse, which follows the current culture, into
        /// comma-joined year, month, day, hour, minute and second with no zero padding. A string
        /// that cannot be parsed throws a FormatException.
        /// </summary>
        static string GetTimeFormat(string timeStr)
        {
            DateTime time = DateTime.Parse(timeStr);
            string dateTime = time.Year + "," + time.Month + "," + time.Day + "," + time.Hour + "," + time.Minute + "," + time.Second;
            return dateTime;
        }
        static bool OnShowRuleDetail(MemoryStream stream)
        {
            return true;
        }
        /// <summary>
        /// 立即挑战
        /// </summary>
        static bool OnChallengeImmed(MemoryStream stream)
        {
            PKS_ZC_JJC_CHALLENGE_NOW msg = m_protocol.OnMessageParse<PKS_ZC_JJC_CHALLENGE_NOW>(stream);
            Panel_Arena panel = UI.GetPanel<Panel_Arena>();
            // Success clears the cooldown locally and enables the normal fight button; result
            // values not checked here change nothing.
            if(msg.result == PKS_ZC_JJC_CHALLENGE_NOW.RESULT.SUCCESS)
            {
                Panel_Arena.challenge_CD = 0;
                panel.SetFightBtnState(Panel_Arena.FightBtnState.Fight);
            }
            else if(msg.result == PKS_ZC_JJC_CHALLENGE_NOW.RESULT.NOT_ENOUGH_DIAMOND)
            {
                // After each message box is opened, MatchMsgBoxTransform is passed the clone's
                // object name, so the box is found by the name Unity gives a spawned instance.
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", 
                        UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
                panel.MatchMsgBoxTransform("Panel_MessageBox(Clone)");
            }
            else if(msg.result == PKS_ZC_JJC_CHALLENGE_NOW.RESULT.WRONG_COST_DIAMOND)
            {
                //"花费数值不对"
                UI.MessageBox_YesNo(TEXT.LABEL("WrongCostDiamond"), "MESSAGE_YES", "MESSAGE_NO",null, null);
                panel.MatchMsgBoxTransform("Panel_MessageBox(Clone)");
            }
            return true;
        }
        /// <summary>
        /// 购买挑战次数
        /// </summary>
        static bool OnBuyChallengeCnt(MemoryStream stream)
        {
            PKS_ZC_JJC_BUY_CHALLENGE msg = m_protocol.OnMessageParse<PKS_ZC_JJC_BUY_CHALLENGE>(stream);
            Panel_Arena panel = UI.GetPanel<Panel_Arena>();
            if(msg.result == PKS_ZC_JJC_BUY_CHALLENGE.RESULT.SUCCESS)
            {
                // A bought challenge is added locally without waiting for another arena enter
                // message.
                PLAYER.challengeCnt++;
                // If a cooldown is still running, the button offers an immediate fight and the
                // panel's timer resumes; otherwise the plain fight button is shown.
                if(Panel_Arena.challenge_CD > 0)
                {
                    panel.SetFightBtnState(Panel_Arena.FightBtnState.FightImmed);
                    panel.ContinueTimer();
                }
                else
                {
                    panel.SetFightBtnState(Panel_Arena.FightBtnState.Fight);
                }
            }
            else if(msg.result == PKS_ZC_JJC_BUY_CHALLENGE.RESULT.NOT_ENOUGH_DIAMOND)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO",
                        UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
                panel.MatchMsgBoxTransform("Panel_MessageBox(Clone)");
            }
            else if (msg.result == PKS_ZC_JJC_BUY_CHALLENGE.RESULT.WRONG_COST_DIAMOND)
            {
                //花费数值不对
                UI.MessageBox_YesNo(TEXT.LABEL("WrongCostDiamond"), "MESSAGE_YES", "MESSAGE_NO", null, null);
                panel.MatchMsgBoxTransform("Panel_MessageBox(Clone)");
            }
            else if (msg.result == PKS_ZC_JJC_BUY_CHALLENGE.RESULT.IS_BUY_LIMIT)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("OutOfAuthority"), "MESSAGE_YES", "MESSAGE_NO",
                   UI.PayBoxCallBack);
                panel.MatchMsgBoxTransform("Panel_MessageBox(Clone)");
            }
            return true;
        }
        /// <summary>
        /// 战斗回放
        /// </summary>
        static bool OnShowReply(MemoryStream stream)
        {
            // Builds both replay fighters from their info strings, binds them at fixed positions,
            // and starts JJCManager in replay mode with the ids and scripts in left-right order.
            PKS_ZC_JJC_VIDEO msg = m_protocol.OnMessageParse<PKS_ZC_JJC_VIDEO>(stream);
            bool leftWin = false, rightWin = false, playerWin = false;
            Actor_Info leftInfo = ParseReplyCharacterInfo(msg.info1, true, out leftWin);
            Actor_Info rightInfo = ParseReplyCharacterInfo(msg.info2, false, out rightWin);
            
            List<int> ids = new List<int>();
            Singleton<CharacterManager>.inst.BindPVPPC(leftInfo, new Util.Vec2(998.5f, 1003.3f));
            Singleton<CharacterManager>.inst.BindPVPPC(rightInfo, new Util.Vec2(993.8f, 998.63f));
            // ids and rebots are filled in the same left-then-right order, so entry 0 in each list
            // belongs to the left fighter and entry 1 to the right.
            ids.Add(leftInfo.id);
            ids.Add(rightInfo.id);
            List<string> rebots = new List<string>();
            rebots.Add(msg.script1);
            rebots.Add(msg.script2);

            // The outcome shown to the player follows whichever side carries the current actor's
            // name; when neither name matches, the right side's result is used.
            if (leftInfo.name == PLAYER.CurrentActorInfo.name)//确实播放了一轮
                playerWin = leftWin;
            else
                playerWin = rightWin;

            Singleton<JJCManager>.inst.Init(playerWin,ids,rebots,false,true);

            return true;
        }
        /// <summary>
        /// 解析回放中人物信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        static Actor_Info ParseReplyCharacterInfo(string info, bool isLeft, out bool win)
        {
            Actor_Info player = new Actor_Info();
            // The info string must hold at least ten '%'-separated fields: name, level, job ID,
            // max HP, mount, root, weapon, head top, head middle and win flag. Fewer fields throw
            // IndexOutOfRangeException, and a non-numeric value in fields 1 or 3 to 9 makes
            // int.Parse throw.
            string[] strs = info.Split('%');
            player.name = strs[0];                                              
            player.level = int.Parse(strs[1]);

            player.jobID = strs[2];
            player.nature[NatureType.PRO_MAX_HP] = int.Parse(strs[3]);
            player.mountId = int.Parse(strs[4]);
            player.rootId = int.Parse(strs[5]);
            player.weaponBL = int.Parse(strs[6]);
            player.headTopId = int.Parse(strs[7]);
            player.headMiddleId = int.Parse(strs[8]);
            // Only a win field of exactly 1 counts as a win; any other number is a loss.
            win = int.Parse(strs[9]) == 1 ? true : false;

            player.cPos = new Util.Vec2(998.5f, 1003.3f);
            player.dPos = new Util.Vec2(998.5f, 1003.3f);
            // The left fighter takes the first challenge ID and copies the current actor's speed;
            // the right fighter takes the second challenge ID and keeps its default speed.
            if (isLeft)
            {
                player.id = NET.GetFirChallengeID();
                player.nature[NatureType.speed] = PLAYER.CurrentActorInfo.nature[NatureType.speed];
                player.atksound = PLAYER.CurrentActorInfo.atksound;
            }
            else
                player.id = NET.GetSecChallengeID();

            // Current HP and the CAL_HP value both start at the max HP taken from field 3, so each
            // fighter begins the replay at full health.
            player.hp = player.nature[NatureType.PRO_MAX_HP];
            player.nature[NatureType.CAL_HP] = player.hp;
            player.isPc = true;
            player.sex = player.GetSex(player.jobID);
            player.hudIcon = DataListManager.inst.GetData("Job", player.jobID).GetString("face_Icon");
            player.atksound = DataListManager.inst.GetData("Job", player.jobID).GetString("AtkSound");
            return player;
        }

        /// <summary>
        /// 挑战结果
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        static bool OnStartChallenge(MemoryStream stream)
        {
            PKS_ZC_JJC_CHALLENGE_RESULT msg = m_protocol.OnMessageParse<PKS_ZC_JJC_CHALLENGE_RESULT>(stream);
            // Each non-success result shows a notice and returns early. RESET_CHALLENGER and
            // IS_CHALLENGED also ask the server for a new challenger list, and the first three
            // results close the challenger info view.
            if(msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.RESET_CHALLENGER)
            {
                NET.GAME_REQ.Request_ChangeChallengeList();
                UI.GetPanel<Panel_Arena>().OnInfoBackBtnClick(null);
                UI.FloatingBox(TEXT.MESSAGE("RestChallenger"), 100, default(Color), 400);
                return true;
            }
            if(msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.CHALLENGED_TIME)
            {
                UI.GetPanel<Panel_Arena>().OnInfoBackBtnClick(null);
                UI.FloatingBox("No Challenge Time", 100, default(Color), 400);
                return true;
            }
            if(msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.STILL_CD)
            {
                UI.GetPanel<Panel_Arena>().OnInfoBackBtnClick(null);
                UI.FloatingBox("Still in CD", 100, default(Color), 400);
                return true;
            }
            if(msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.IS_CHALLENGED)
            {
                UI.FloatingBox(TEXT.MESSAGE("Arena_IsFighting"), 100, default(Color), 400);
                NET.GAME_REQ.Request_ChangeChallengeList();
                return true;
            }

            if (msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.ERROR)
            {
                UI.FloatingBox("Challenge result error", 100, default(Color), 400);
                return true;
            }

            if (msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.IN_TEAM)
            {
                UI.FloatingBox("In team can't play JJC", 100, default(Color), 400);
                return true;
            }

            if (msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.WRONG_UID)
            {
                UI.FloatingBox("Wrong uid", 100, default(Color), 400);
                return true;
            }

            if (msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.WRONG_INDEX)
            {
                UI.FloatingBox("Wrong index", 100, default(Color), 400);
                return true;
            }

            if(msg.result == PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.SUCCESS)
            {
                // One challenge is used on success; the result panel needs at least two entries in
                // both Ids and Nums, because indices 0 and 1 are read as the two rewards.
                PLAYER.challengeCnt--;
                Panel_ArenaResult panel = UI.GetPanel<Panel_ArenaResult>();
                // An isWin value of 1 means a win; any other value is passed on as a loss.
                panel.Init(msg.isWin == 1, true);
                panel.SetReward(msg.Ids[0], msg.Nums[0], msg.Ids[1], msg.Nums[1]);
                panel.SetVisible(true);
            }
            else
            {
                // Results not matched above are shown with their enum value appended to the text.
                UI.FloatingBox("Challenge Error " + msg.result, 100, default(Color), 400);
            }
            return true;
        }

        //function:1.无发送消息，2.无回传消息
        static void NoRes<T>(T pks) where T : ProtoBuf.IExtensible { }
    }
}
