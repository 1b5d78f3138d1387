/*
 * Handles game-server packets inside NET.GAME_RES for skill slots, skill breakthroughs, PVP
 * skills, teams, titles and marriage. Each handler first parses its message type from the stream
 * with NET.m_protocol.OnMessageParse, then updates static PLAYER state, refreshes UI panels, or
 * hands the message to a manager such as TeamManager or WeddingManager. Many handlers check a
 * result code and show a localized TEXT.MESSAGE for each code they know, doing nothing for any
 * other code. Every handler returns true, including on failure results, which only show a floating
 * message. Title handlers share PLAYER.titleDic and finish by re-sorting it through SortTitle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using static Protocol;
using Legacy_Util = Util;


public static partial class NET
{
	////////////////////////////////////////////////////////////
	// Game 서버에서 온 패킷 처리
	//
	internal static partial class GAME_RES
	{
		/// <summary>
		/// Rebuilds all six basic skill slots from the skill ids in the message, keeping each
		/// slot's current level. It then refreshes the UI that shows skills and flags the Level and
		/// Gold red-dot events for recalculation.
		/// </summary>
		private static bool OnSkillChangeList(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_LIST msgResult = (Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_LIST)NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_LIST>(stream);
		
			// Slot index i picks the matching field: slot 0 takes SkillId1 and slot 5 takes
			// SkillId6.
			for (int i = 0; i < 6; ++i)
			{
				// The current info is read before the slot is overwritten, so the new SkillInfo
				// can carry the old level forward.
				Share.SkillInfo skillInfo = PLAYER.GetBasicSkillInfoBySlot(i);
				switch (i)
				{
					case 0:
						// Slots 0 to 3 read skillInfo.Level without a null check. The -1 is passed
						// where OnSkillBreakThrough passes the id of the skill being replaced.
						PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId1, skillInfo.Level, 0, i), -1);
						break;
					case 1:
						PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId2, skillInfo.Level, 0, i), -1);
						break;
					case 2:
						PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId3, skillInfo.Level, 0, i), -1);
						break;
					case 3:
						PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId4, skillInfo.Level, 0, i), -1);
						break;
					case 4:
						// Slots 4 and 5 may have no current info. In that case the new skill
						// starts at level 1; otherwise it keeps the existing level.
						if (skillInfo == null)
							PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId5, 1, 0, i), -1);
						else
							PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId5, skillInfo.Level, 0, i), -1);
						break;
					case 5:
						if (skillInfo == null)
							PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId6, 1, 0, i), -1);
						else
							PLAYER.SetSkillBySlot(i, new Share.SkillInfo(msgResult.SkillId6, skillInfo.Level, 0, i), -1);
						break;
				}
			}
			// The preview panel is re-initialised only if it already exists, so this handler does
			// not create it.
			if (UI.GetPanelExist<Panel_SkillPreview>())
			{
				UI.GetPanel<Panel_SkillPreview>().Init(PLAYER.CurrentActor.jobData, Panel_SkillPreview.Mode.Cur);
			}
			
			// Lock states are recomputed from the current actor's level after the new skills are
			// placed, so the unlock check sees the new ids.
			PLAYER.UpdateBasicSkillLockStatus(PLAYER.CurrentActorInfo.level, 0);

			UI.GetPanel<Panel_Attack>().Invalidate();
			
			// Setting Changed on both event entries marks them for re-evaluation by
			// RedEventManager.
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Level].Changed = true;
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Gold].Changed = true;
      
			return true;
		}
		
		/// <summary>
		/// On success, replaces the broken-through skill with msgResult.NextId in the same slot and
		/// then refreshes the skill UI. On failure, it shows only a fixed English message.
		/// </summary>
		private static bool OnSkillBreakThrough(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_BREAKTHROUGH msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_BREAKTHROUGH>(stream);
		
			if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_BREAKTHROUGH.RESULT.SUCCESS)
			{
				UI.FloatingBox(TEXT.MESSAGE("UpgradeSuccess"));
				
				// The old skill is found by the id in the message so that its slot and level can
				// be reused.
				Share.SkillInfo info = PLAYER.GetSkillInfoByID(msgResult.SkillId);
				
				// If the player has no info for the old id, the new skill goes into slot 4 at
				// level 1, unlocked, and -1 is passed as the replaced id.
				if (info == null)
				{
					Share.SkillInfo skillInfo = new Share.SkillInfo(msgResult.NextId, 1, 0, 4);
					skillInfo.IsLocked = false;
					PLAYER.SetSkillBySlot(4, skillInfo, -1);
				}
				else
				{
					// Example: old skill in slot 2 at level 7 gives a new SkillInfo(NextId, 7, 0,
					// 2), and the old skillID is passed so SetSkillBySlot can tell what it
					// replaces.
					int slot = info.Slot;
					Share.SkillInfo skillInfo = new Share.SkillInfo(msgResult.NextId, info.Level, 0, slot);
					skillInfo.IsLocked = false;
					PLAYER.SetSkillBySlot(slot, skillInfo, info.skillID);
				}
				
				if (UI.GetPanelExist<Panel_SkillPreview>())
				{
					UI.GetPanel<Panel_SkillPreview>().Init(PLAYER.CurrentActor.jobData, Panel_SkillPreview.Mode.Cur);
				}

				UI.GetPanel<Panel_Attack>().Invalidate();
                Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Level].Changed = true;
                Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Gold].Changed = true;

                // StrongerManager is updated last, after the player's skills have changed, so it
                // reads the new skill set.
                StrongerManager.Inst.UpdateSkillInfo();
			}
			else
			{
				UI.FloatingBox("Skill break through failed");
			}
		
			return true;
		}
		
		/// <summary>
		/// Loads the PVP skill list, then equips the first three ids into PVP slots 0, 1 and 2 in
		/// order. It finally releases the UI wait state that was shown while the request was
		/// pending.
		/// </summary>
		private static bool OnPVPSkillUpdate(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_SKILL msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_SKILL>(stream);
			List<int> ids = msgResult.Skills;
			PLAYER.GetSkill(ids);
			PLAYER.SetSkillEquippedSlotBySkillIDPVP(ids[0], 0);
			PLAYER.SetSkillEquippedSlotBySkillIDPVP(ids[1], 1);
			PLAYER.SetSkillEquippedSlotBySkillIDPVP(ids[2], 2);
			
			UI.ReleaseWait();
			return true;
		}
		
		/// <summary>
		/// This handler and the team handlers below it mostly parse their message and pass it
		/// unchanged to the matching TeamManager method, which holds all team state.
		/// </summary>
		private static bool OnInviteJoinTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_INVITE_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_INVITE_JOIN_TEAM>(stream);

			TeamManager.OnInviteJoinTeam(msgResult);
			return true;
		}

		private static bool OnAskInviteJoinTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_INVITE_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_INVITE_JOIN_TEAM>(stream);

			TeamManager.OnAskInviteJoinTeam(msgResult);

			return true;
		}
		
		private static bool OnAnswerInviteJoinTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_INVITE_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_INVITE_JOIN_TEAM>(stream);
			
			TeamManager.OnAnswerInviteJoinTeam(msgResult);
			return true;
		}
		
		/// <summary>
		/// If no current actor info exists yet, the create-team result is queued as a delayed UI
		/// refresh of type UPDATE_CREATETEAM, with the message as its Param, for later handling.
		/// Otherwise the team is created at once and the team chat channel is updated.
		/// </summary>
		private static bool OnCreateTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_CREATE_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CREATE_TEAM>(stream);
			
			if (PLAYER.CurrentActorInfo == null)
			{
				UI.DelayReflushUIMsg msg = new UI.DelayReflushUIMsg(UI.DelayType.UPDATE_CREATETEAM);
				msg.Param = msgResult;
				UI.DelayReflushQue.Enqueue(msg);
			}
			else
			{
				TeamManager.OnCreateTeam(msgResult);
				ChatManager.Inst.UpdateTeamChannel();
			}
            return true;
		}
		
		private static bool OnJoinTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_JOIN_TEAM>(stream);

			TeamManager.OnJoinTeam(msgResult);
            
            return true;
		}
		
		private static bool OnAnswerCaptain(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_JOIN_TEAM>(stream);

			TeamManager.OnAnswerCaptain(msgResult);
			return true;
		}

		private static bool OnAskJoinTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_JOIN_TEAM>(stream);
			
			TeamManager.OnAskJoinTeam(msgResult);
			
			return true;
		}
		
		private static bool OnAnswerJoinTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_ASK_JOIN_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_ASK_JOIN_TEAM>(stream);
			
			TeamManager.OnAnswerJoinTeam(msgResult);
			return true;
		}
		
		private static bool OnTeamMember(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER>(stream);
			
			TeamManager.OnTeamMember(msgResult);

			return true;
		}
		
		private static bool OnQuitTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_QUIT_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_QUIT_TEAM>(stream);
			
			TeamManager.OnQuitTeam(msgResult);
			return true;
		}
		
		private static bool OnMemberQuitTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_MEMBER_QUIT_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_MEMBER_QUIT_TEAM>(stream);
			
			TeamManager.OnMemberQuitTeam(msgResult);
			return true;
		}
		
		/// <summary>
		/// Acts only when result is 1. It sends the kick chat message first and then calls
		/// OnKickMember, which removes the member through TeamManager. Any other result is ignored
		/// without feedback.
		/// </summary>
		private static bool OnKickTeamMember(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_KICK_TEAM_MEMBER msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_KICK_TEAM_MEMBER>(stream);
			
			if (msgResult.result == 1)
			{
				TeamManager.SendKickChatMsg(msgResult.kickUid, msgResult.captainCamp);
				TeamManager.OnKickMember(msgResult);
			}
			
			return true;
		}
		
		private static bool OnPublishTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_PUBLISH_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_PUBLISH_TEAM>(stream);
			
			TeamManager.OnPublishTeam(msgResult);
			return true;
		}
		
		private static bool OnTeamTypeList(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_TYPE_LIST msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_TYPE_LIST>(stream);
			
			TeamManager.OnTeamTypeList(msgResult);
			return true;
		}
		
		private static bool OnUnpublishTeam(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_UNPUBLISH_TEAM msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_UNPUBLISH_TEAM>(stream);
			
			TeamManager.OnUnpublishTeam(msgResult);
			return true;
		}
		
		private static bool OnASKTransferCaptain(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_TRANSFER_CAPTAIN msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_TRANSFER_CAPTAIN>(stream);
			
			TeamManager.OnASKTransferCaptain(msgResult);
			return true;
		}
		
		private static bool OnTransferCaptain(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TRANSFER_CAPTAIN msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TRANSFER_CAPTAIN>(stream);
			
			TeamManager.OnTransferCaptain(msgResult);
			return true;
		}
		
		private static bool OnTeamMemberOnline(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_ONLINE msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_ONLINE>(stream);
			
			TeamManager.OnTeamMemberOnline(msgResult);
			return true;
		}
		
		private static bool OnTeamMemberOffline(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_OFFLINE msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_OFFLINE>(stream);
			
			TeamManager.OnTeamMemberOffline(msgResult);
			return true;
		}
		
		private static bool OnTeamMemberHP(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_HP msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_HP>(stream);

			TeamManager.OnTeamMemberHP(msgResult);
			return true;
		}
		
		/// <summary>
		/// Only a SUCCESS result refreshes the remaining team dungeon count for that dungeon type;
		/// other results change nothing.
		/// </summary>
		private static bool OnTeamNormalDungeonBuy(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_TEAM_DUNGEON_COUNT msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_TEAM_DUNGEON_COUNT>(stream);

			if (msgResult.result == Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_TEAM_DUNGEON_COUNT.RESULT.SUCCESS)
			{
				PLAYER.ReflushTeamRest(msgResult.dungeonType);
			}

			return true;
		}

		/// <summary>
		/// Logs the raw result code, then shows a localized message for each of three known codes.
		/// Any other code, including a success, shows nothing.
		/// </summary>
		private static bool OnFollowCaptain(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_FOLLOW_CAPTAIN msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_FOLLOW_CAPTAIN>(stream);

            Debug.Log(msgResult.result);

            if (msgResult.result == 84)
            {
                UI.FloatingBox(TEXT.MESSAGE("PVPCantUseFly"));
            }
            else if (msgResult.result == 11)
            {
                UI.FloatingBox(TEXT.MESSAGE("FollowCaptainLevelLimit"));
            }
            else if (msgResult.result == 64)
            {
                UI.FloatingBox(TEXT.MESSAGE("NearCaptain"));
            }

            return true;
		}

		/// <summary>
		/// Help requests are dropped entirely while the map is in any PVP mode.
		/// </summary>
		private static bool OnNeedTeamHelp(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_NEED_TEAM_HELP msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_NEED_TEAM_HELP>(stream);
			
			if (Singleton<MapManager>.inst.PVPType != Legacy_Util.PVPType.None)
				return true;
			
			// During loading, the invite panel is initialised but left hidden, and isNeedTeamHelp
			// records that it is still waiting to be shown. Outside loading, the panel is
			// initialised and shown at once.
			if ( UI.IsPanelVisible<Panel_Loading>() )
			{
				PLAYER.isNeedTeamHelp = true ;
				Panel_TeamInvite panel = UI.GetPanel<Panel_TeamInvite>() ;
				panel.Init(msgResult) ;
			}
			else
			{
				Panel_TeamInvite panel = UI.GetPanel<Panel_TeamInvite>() ;
				panel.Init(msgResult) ;
				panel.SetVisible(true, false, false) ;
			}

			return true;
		}

		/// <summary>
		/// The dungeon countdown message is passed to TeamManager.RefreshTower, which updates the
		/// tower view.
		/// </summary>
		private static bool OnTowerDungeon(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_COUNT_DOWN msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_COUNT_DOWN>(stream);

			TeamManager.RefreshTower(msgResult);
			return true;
		}

		private static bool OnEnterTeamBossDungeon(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_TEAM_BOSS_DUNGEON msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_TEAM_BOSS_DUNGEON>(stream);
			
			PLAYER.OnEnterTeamBossDungeon(msgResult);
			
			return true;
		}
		
		/// <summary>
		/// Adds every title in the full title list to PLAYER.titleDic, keyed by title id, and then
		/// re-sorts the dictionary.
		/// </summary>
		private static bool OnTitleList(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_TITLE_LIST msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TITLE_LIST>(stream);

			// Add is used rather than the indexer, so each id must not already be present in
			// titleDic.
			foreach (var title in msgResult.Titles)
			{
				Title t = new Title(title.Id, title.EquipIndex);
				PLAYER.titleDic.Add(title.Id, t);				
			}
			
			SortTitle();
			
			return true;
		}
		
		/// <summary>
		/// Applies a single title change. It removes a replaced title if there is one, updates or
		/// adds the title, re-sorts, and refreshes the role info panel when that panel is visible.
		/// </summary>
		private static bool OnUpdateTitle(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_TITLE msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_TITLE>(stream);
			
			
			// A CoverId of zero or less means no title is replaced; a positive id is removed
			// before the new title is handled.
			if (msgResult.CoverId > 0)
				PLAYER.titleDic.Remove(msgResult.CoverId);
			
			// A known title changes only its equip state; an unknown title is added and announces
			// its name in a floating tip.
			if (PLAYER.titleDic.ContainsKey(msgResult.Titles.Id))
				PLAYER.titleDic[msgResult.Titles.Id].isEquip = msgResult.Titles.EquipIndex;
			else
			{
				
				Title _title = new Title(msgResult.Titles.Id, msgResult.Titles.EquipIndex);
				PLAYER.titleDic.Add(msgResult.Titles.Id, _title);
                UI.FloatingBox(string.Format(TEXT.MESSAGE("ObtainTitleTip"), _title.data.Name));
			}
			
			SortTitle();
			
			if (UI.IsPanelVisible<Panel_RoleInfo>())
			{
				Panel_RoleInfo panel = UI.GetPanel<Panel_RoleInfo>();
				panel.OnInvalidate();
			}
			
			return true;
		}
		
		/// <summary>
		/// Maps four known failure codes to localized messages. Any other code is silently ignored.
		/// </summary>
		private static bool OnEquipTitleFailed(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_TITLE_FAILED msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_TITLE_FAILED>(stream);
			
			if (msgResult.result == 67)
                UI.FloatingBox(TEXT.MESSAGE("TitleNotFir"));
            else if (msgResult.result == 68)
                UI.FloatingBox(TEXT.MESSAGE("CampNotLeader"));
			else if (msgResult.result == 79)
                UI.FloatingBox(TEXT.MESSAGE("TitleNoMarried"));
			else if (msgResult.result == 81)
                UI.FloatingBox(TEXT.MESSAGE("TitleMarriageTimeError"));
			
			return true;
		}
		
		/// <summary>
		/// Reorders PLAYER.titleDic by copying it to a list, sorting the list, then clearing the
		/// dictionary and re-adding the entries in sorted order.
		/// </summary>
		private static void SortTitle()
		{
			List< KeyValuePair<int, Title> > keyValues = new List<KeyValuePair<int,Title>>(PLAYER.titleDic);
			
			// A title with isEquip 0 comes before one with isEquip -1; every other pair is ordered
			// by Order. Example: A (isEquip 0, Order 5) sorts before B (isEquip -1, Order 1). C
			// (isEquip 2, Order 3) against B falls through to Order, so B comes first.
			keyValues.Sort((KeyValuePair<int, Title> s1,  KeyValuePair<int, Title> s2) => {
				if (s1.Value.isEquip == 0 && s2.Value.isEquip == -1)
					return -1;
				if (s1.Value.isEquip == -1 && s2.Value.isEquip == 0)
					return 1;
				return s1.Value.Order.CompareTo(s2.Value.Order);
			});

			// The dictionary is cleared only after the sorted copy is built, so no entry is lost
			// during the rebuild.
			PLAYER.titleDic.Clear();
			foreach(KeyValuePair<int, Title> kv in keyValues)
			{
				PLAYER.titleDic.Add(kv.Key, kv.Value);
			}
		}
		
		/// <summary>
		/// The parsed message is not read further; receiving it triggers only
		/// WeddingManager.inst.CheckGoToMuShi.
		/// </summary>
		private static bool OnWeddingGotoPriest(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GOTO_PRIEST msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GOTO_PRIEST>(stream);
			
			WeddingManager.inst.CheckGoToMuShi();
			return true;
		}
		
		/// <summary>
		/// On success, opens the priest check panel. On a FAIL result whose error is
		/// NOT_BEST_PARTNER, it reopens the current NPC's job quest dialog instead.
		/// </summary>
		private static bool OnWeddingGoRegistry(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_ENGAGEMENT msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_ENGAGEMENT>(stream);
			
			if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT.SUCCESS)
			{
				WeddingManager.inst.ShowWeddingPriestCheckPanel();
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT.FAIL
			         && msgResult.ErrorCode == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_ENGAGEMENT.Error_INFO.NOT_BEST_PARTNER)
			{
				// The NPC is looked up by INTERACTION.CurNpcId, and the dialog is reopened only
				// when that actor still exists.
				Actor mu = Singleton<CharacterManager>.inst.GetActor(INTERACTION.CurNpcId);
				if (mu != null)
					INTERACTION.OnNPCJobQuestInfo(mu, string.Empty, INTERACTION.CurNpcDialogId, 0f);
			}
			return true;
		}
		
		/// <summary>
		/// The wedding date panel opens only when weddingTimes differs from string.Empty; the
		/// string is passed on unparsed.
		/// </summary>
		private static bool OnGetWeddingTimes(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_WEDDINGTIMES msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_WEDDINGTIMES>(stream);
			
			if (msgResult.weddingTimes != string.Empty)
			{
				WeddingManager.inst.ShowChooseWeddingDatePanel(msgResult.weddingTimes);
			}
			return true;
		}

		/// <summary>
		/// On success, refreshes the priest check panel. On FAIL, it clears the stored chosen time
		/// and shows a failure message.
		/// </summary>
		private static bool OnChooseWeddingTimes(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_CHOOSE_WEDDINGTIME msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_CHOOSE_WEDDINGTIME>(stream);
			
			if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_CHOOSE_WEDDINGTIME.RESULT.SUCCESS)
			{
				UI.GetPanel<Panel_WeddingPriestCheck>().Invalidate();
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_CHOOSE_WEDDINGTIME.RESULT.FAIL)
			{
				// Resetting weddingTime means a later choice starts with no time stored.
				WeddingManager.inst.weddingTime = string.Empty;
                UI.FloatingBox(TEXT.MESSAGE("WeddingTimeChooseFail"));
			}
			return true;
		}
		
		/// <summary>
		/// Shows the invite panel with the partner name and time on success. Two failure results
		/// show localized messages; other results show nothing.
		/// </summary>
		private static bool OnGetMarriedRequest(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_REQUSET msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_REQUSET>(stream);
			
			if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_REQUSET.RESULT.SUCCESS)
			{
				WeddingManager.inst.ShowWeddingInvitePanel(msgResult.name, msgResult.weddingTime);
				
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_REQUSET.RESULT.MATERIALNOTENOUGH)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingRequestMaterialNotEnough"));
				
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_REQUSET.RESULT.NOTATEAM)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingRequestTeamError"));
			}
			return true;
		}
		
		/// <summary>
		/// SUCCESS and REFUSE both open the invite result panel, with the last argument true or
		/// false to tell them apart; the two material and team failures show messages.
		/// </summary>
		private static bool OnGetMarriedAnswer(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER>(stream);
			
			if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.SUCCESS)
			{
				WeddingManager.inst.ShowWeddingInviteResultPanel(msgResult.name, msgResult.weddingTime, true);
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.REFUSE)
			{
				WeddingManager.inst.ShowWeddingInviteResultPanel(msgResult.name, msgResult.weddingTime, false);
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.MATERIALNOTENOUGH)
			{
                UI.FloatingBox(TEXT.MESSAGE("WeddingRequestMaterialNotEnough"));
			}
			else if (msgResult.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.NOTATEAM)
			{
                UI.FloatingBox(TEXT.MESSAGE("WeddingRequestTeamError"));
			}
			return true;
		}
		
		/// <summary>
		/// Only result codes 69 and 2 produce a message; any other result, including entry, shows
		/// nothing here.
		/// </summary>
		private static bool OnEnterMarriageDungeon(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_MARRIAGE_DUNGEON msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_MARRIAGE_DUNGEON>(stream);
			
			if (msgResult.result == 69)
                UI.FloatingBox(TEXT.MESSAGE("WeddingRoomNotOpen"));
			else if (msgResult.result == 2)
                UI.FloatingBox(TEXT.MESSAGE("WeddingRoomInTeamError"));
			return true;
		}
		
		/// <summary>
		/// Passes the lover card fields one by one to WeddingManager.OnGetWeddingInfo, in the order
		/// that method takes them.
		/// </summary>
		private static bool OnGetWeddingInfo(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_LOVER_CARDINFO msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_LOVER_CARDINFO>(stream);
			
			WeddingManager.inst.OnGetWeddingInfo(
				msgResult.weddingTime, 
				msgResult.loverCardId, 
				msgResult.jobID, 
				msgResult.happinessValue, 
				msgResult.isGiftBagAlreadyOpen, 
				msgResult.loverName, 
				msgResult.canInvitation,
				msgResult.faceUrl);
			return true;
		}
		
		/// <summary>
		/// On success, always shows the gift message. When the certificate panel is visible, it
		/// also hides the panel's gift-open state and sets weddingInfo.isGiftBagAlreadyOpen.
		/// </summary>
		private static bool OnGetMarriageGift(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_GIFTBAG msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_GIFTBAG>(stream);
			
			if (msgResult.result == Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_GIFTBAG.Result.SUCCESS)
			{
                UI.FloatingBox(TEXT.MESSAGE("WeddingGiftGet"));

				// The isGiftBagAlreadyOpen flag is set only inside this visible-panel branch.
				if (UI.IsPanelVisible<Panel_MarriageCertificate>())
				{
					Panel_MarriageCertificate panel = UI.GetPanel<Panel_MarriageCertificate>();
					panel.ShowGiftCanOpen(false);
                    WeddingManager.inst.weddingInfo.isGiftBagAlreadyOpen = true;
				}
			}
			return true;
		}

		/// <summary>
		/// Result 1 clears WeddingManager.inst.weddingInfo to null and confirms the divorce. Result
		/// 0 shows a failure message, and other values do nothing.
		/// </summary>
		private static bool OnGetDivorce(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_DIVORCE msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_DIVORCE>(stream);
			
			if (msgResult.Result == 1)
			{
				WeddingManager.inst.weddingInfo = null;
                UI.FloatingBox(TEXT.MESSAGE("WeddingDivorceOk"));
			}
			else if (msgResult.Result == 0)
			{
                UI.FloatingBox(TEXT.MESSAGE("WeddingDivorceFail"));
			}
			return true;
		}
		
		/// <summary>
		/// Result 1 confirms the trumpet was sent; codes 80 and 79 show their own localized
		/// messages; any other code shows nothing.
		/// </summary>
		private static bool OnGetWeddingTrumpet(MemoryStream stream)
		{
			Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_USE_WEDDINGSPEAKER msgResult =
				NET.m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_USE_WEDDINGSPEAKER>(stream);

			if (msgResult.result == 1)
			{
				UI.FloatingBox(TEXT.MESSAGE("TrumpetSendSuccess"));
			}			
			else if (msgResult.result == 80)
			{
				UI.FloatingBox(TEXT.MESSAGE("TrumpetWeddingFinished"));
			}
			else if (msgResult.result == 79)
			{
				UI.FloatingBox(TEXT.MESSAGE("TrumpetNoWedding"));
			}
			return true;
		}
	}
}
