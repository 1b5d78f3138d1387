/*
 * Handles server-to-client game packets: each handler parses its message type with
 * NET.m_protocol.OnMessageParse and applies it to actors, PLAYER state, managers or UI panels.
 * Movement packets pass through OnMove, which reconciles the server's position and destination
 * with the actor's drawn position before picking a state. CharacterStop pins an actor in place
 * and, while the player is searching for a monster, either casts the selected skill or requests
 * another move. Most handlers return true, and CharacterStop returns false for a dead actor.
 * Several handlers share PLAYER fields such as IsFindPathInClient, challengeCnt and rank, and the
 * reconnect callback on m_protocol.
 */
using System;
using System.IO;
using UnityEngine;

using Util;
using Message.Server.Game;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;

using DataProperty;
using Share;
using Shop_Const = Share.Shop_Const;


public static partial class NET
{
    internal static partial class GAME_RES
	{
		static bool OnCharacterMove(System.IO.MemoryStream stream)
		{
			PKS_ZC_FieldObject_MOVE msg = NET.m_protocol.OnMessageParse<PKS_ZC_FieldObject_MOVE>(stream);

			CharacterMove(msg);

			return true;
		}

		static bool OnFieldObjectPosition(System.IO.MemoryStream stream)
		{
			PKS_ZC_FieldObject_Position msg = NET.m_protocol.OnMessageParse<PKS_ZC_FieldObject_Position>(stream);

			// Actors not known to CharacterManager are ignored. The player's own actor is also
			// skipped while joystick input drives it, so server positions don't fight local
			// control.
			foreach (var moveInfo in msg.moveList)
			{
				var actor = CharacterManager.inst.GetActor(moveInfo.instance_id);
				if (actor != null)
				{
					if (actor.IsMyActor == true && PLAYER.UsingJoystick == true)
					{
						continue;
					}
					OnMove(actor, moveInfo);
				}
			}

			return true;
		}

		/// <summary>
		/// Order matters here: the server position and destination are stored first, then the
		/// duration is scaled from the distance ratio, and only after that is the state chosen from
		/// movetype.
		/// </summary>
		public static void OnMove(Actor actor, PKS_ZC_FieldObject_MOVE msg)
		{
			if (actor.IsDead == true)
			{
				return;
			}
			if (actor.IsMyActor == true)
			{
				// While the client is walking its own path, a server move whose destination is
				// already on the stored path is dropped as redundant.
				if (PLAYER.IsFindPathInClient == true || PLAYER.IsFindPathByJoystick == true)
				{
					if (PLAYER.CurrentActor.StorePath.Contains(new Vec2(msg.destination.x, msg.destination.y)) == true)
					{
						return;
					}
				}
			}

			// Any move of the player's actor cancels an in-progress flag grab by hiding its panel
			// and clearing the skill and collect flags.
			if (actor.IsMyActor == true && UI.IsPanelVisible<Panel_FlagGrab>() == true)
			{
				UI.GetPanel<Panel_FlagGrab>().SetVisible(false);
				actor.m_is_playingskill = 0;
				actor.IsCollectFlag = false;
			}

			Vec2 arcdir = null;
			// Knock-fly keeps the pre-update cPos so that it can be restored further down as the
			// arc's start point, after the distance checks have used the new server position.
			if (msg.movetype == PKS_ZC_FieldObject_MOVE.MoveType.KnockFly)
			{
				arcdir = actor.Info.cPos;
			}
			actor.Info.dPos = new Vec2(msg.destination.x, msg.destination.y);
			actor.Info.cPos = new Vec2(msg.position.x, msg.position.y);

			float serverDest = ZooUtil.GetDistance(actor.Info.dPos, actor.Info.cPos);
			float clientDest = ZooUtil.GetDistance(actor.Info.dPos, actor.Pos);
			// Ratio of the client's remaining distance to the server's. For example, a server
			// distance of 4 and a client distance of 6 gives 1.5, so a 2 second move is stretched
			// to 3 seconds. A server distance of zero gives a ratio of 1.
			float dev = serverDest > 0f ? clientDest / serverDest : 1f;
			float dist_dev = System.Math.Abs(clientDest - serverDest);
			float duration = msg.duration * dev;

			// Charge snaps the drawn position to the server position immediately; clientDest was
			// already measured from the old position.
			if(msg.movetype == PKS_ZC_FieldObject_MOVE.MoveType.Charge)
			{
				actor.Pos.x = actor.Info.cPos.x;
				actor.Pos.y = actor.Info.cPos.y;
			}

			// Resync rule: if the scaled duration differs by more than 0.5 s, the distances differ
			// by more than 1 unit and the ratio lies outside 0.9 to 1.1, a non-knock-fly move
			// falls back to the server duration and calls BindPosition(true). Example: server 4,
			// client 6 and duration 2 give dev 1.5, duration 3, dur_dev 1 and dist_dev 2, so the
			// duration goes back to 2.
			float dur_dev = System.Math.Abs(duration - msg.duration);
			if (dur_dev > 0.5f && dist_dev > 1.0f)
			{
				if (dev > 1.1f || dev < 0.9f)
				{
					if (msg.movetype != PKS_ZC_FieldObject_MOVE.MoveType.KnockFly)
					{
						duration = msg.duration;
						actor.BindPosition(true);
					}
				}
			}

			// When the player's actor is already within 0.3 of the destination, no state change is
			// made, although Info positions have been updated above.
			if (actor.IsMyActor == true && clientDest < 0.3f)
			{
				return;
			}

			if(msg.movetype == PKS_ZC_FieldObject_MOVE.MoveType.KnockFly)
			{
				actor.Info.cPos = arcdir;
				duration = msg.duration;
			}

			actor.SetChaseTarget(msg.target_id);

			actor.SetDuration(duration);
			actor.SetSpeedScale(msg.speed_scale);

			// Movetypes not listed here set the chase target, duration and speed scale but leave
			// movetype and the state unchanged; Charge changes no state either.
			switch (msg.movetype)
			{
				case PKS_ZC_FieldObject_MOVE.MoveType.COMMON:
					actor.movetype = "common";
					actor.ChangeState(CharacterState.RUN);
					break;

				case PKS_ZC_FieldObject_MOVE.MoveType.KnockFly:
					actor.movetype = "knockfly";
					actor.ChangeState(CharacterState.KNOCKFLY);
					break;

				case PKS_ZC_FieldObject_MOVE.MoveType.Charge:
					actor.movetype = "charge";
					break;
			}
		}

		static bool CharacterStop(PKS_ZC_CHARACTER_STOP msg)
		{
			Actor actor = CharacterManager.inst.GetActor(msg.instance_id);

			if (actor != null)
			{
				if (actor.IsDead == true)
				{
					return false;
				}

				// cPos is overwritten in place and dPos then refers to the same Vec2, so the actor
				// has no pending destination.
				actor.Info.cPos.x = msg.position.x;
				actor.Info.cPos.y = msg.position.y;
				actor.Info.dPos = actor.Info.cPos;

				if (actor.Info.type == ActorType.TRIGGER)
				{
					actor.SetForward(actor.Pos, PLAYER.CurrentActor.Pos);
				}

				if (actor.IsMyActor == true)
				{
					PLAYER.IsFindPathInClient = false;
				}
				actor.ChangeState(CharacterState.IDLE);

				// Auto-attack search: when the player's stopped actor has a hittable target, the
				// selected skill's CastRange decides the next step. In range, the skill is sent
				// and the search ends. Otherwise another move toward the target is requested and
				// the search flag is kept, so the next stop packet runs this check again.
				if(PLAYER.Search.searchMonster
					&& actor.IsMyActor 
					&& PLAYER.CurrentActor.TargetActor != null 
					&& CharacterManager.CanHit(PLAYER.CurrentActor, PLAYER.CurrentActor.TargetActor))
				{
					DataProperty.Data skillData = DataListManager.inst.GetData("Skill", PLAYER.selectSkill);
                    
					if(CharacterManager.inst.IsDistanceInRange(PLAYER.CurrentActor, PLAYER.CurrentActor.TargetActor, skillData.GetFloat("CastRange")))
					{
						PLAYER.lastSelectedActor = PLAYER.CurrentActor.TargetActor; 
						PLAYER.Search.searchMonster = false;
						PLAYER.SendSkill(PLAYER.selectSkill);
					}
					else
					{
						PLAYER.Search.searchMonster = true;
						GAME_REQ.Move(PLAYER.CurrentActor.TargetActor.View_Pos);
						PLAYER.IsFindPathInClient = true;
					}
				}
			}

			return true;
		}

		static bool OnCharacterStop(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHARACTER_STOP msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHARACTER_STOP>(stream);
			return CharacterStop(msg);
		}

		static bool OnCharacterEnter(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHARACTER_ENTER msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHARACTER_ENTER>(stream);

			// Info is bound before stat and nature, in that order.
			BindCharacterInfo(msg.info, true);
			BindCharacterStat(msg.stat);
			BindNature(msg.nature);

			return true;
		}

		static bool OnCharacterLeave(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHARACTER_LEAVE msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHARACTER_LEAVE>(stream);

			foreach (var id in msg.instance_id_list)
			{
				CharacterManager.inst.RemoveActor(id);
			}

			return true;
		}

		static bool OnCharacterJobChange(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHARACTER_CHANGEJOB msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHARACTER_CHANGEJOB>(stream);

			// The PC is updated from the new info before the actor is looked up and the nature
			// bound.
			CharacterManager.inst.UpdatePC(msg.info);

			var actor = CharacterManager.inst.GetActor(msg.info.id);
			BindNature(msg.nature);

			if (actor.IsMyActor == true)
			{
				PKS_ZC_CHARACTER_INFO info = msg.info;
                
				PLAYER.actorData = DataListManager.inst.GetDataList("Job").Get(info.jobID);
				UI.GetPanel<Panel_PlayerInfoSimple>().Function_RedDot();

				// The player's actor is turned to face the camera position projected onto the x/z
				// plane.
				Vector3 forward = Singleton<ZooGameCamera>.inst.mainCamera.transform.position;
				actor.SetForward(actor.Info.cPos, new Vec2(forward.x, forward.z)); 

				UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Quest();
				UI.GetPanel<Panel_PlayerInfoSimple>().action.UpdateMenuItems();
			}

			// The job-up sound plays for every job change received, not only the player's own.
			SOUND.PlaySound("Sound/system/job_up");

			return true;
		}

		static bool OnPCJobChange(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHARACTER_CHANGEJOB_BROADCAST msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHARACTER_CHANGEJOB_BROADCAST>(stream);

			// The broadcast form carries one combined info, which GetCharInfo and GetCharNature
			// split into the same parts used by OnCharacterJobChange.
			CharacterManager.inst.UpdatePC(GetCharInfo(msg.info));

			BindNature(GetCharNature(msg.info));

			return true;
		}

		static bool OnJobChangeRes(System.IO.MemoryStream stream)
		{
			PKS_CC_CHANGEJOB msg = NET.m_protocol.OnMessageParse<PKS_CC_CHANGEJOB>(stream);

			if (msg.result != PKS_CC_CHANGEJOB.RESULT.SUCCESS)
			{
				UI.MessageBox(TEXT.MESSAGE("JOBCHANGING_FAILED"));
			}
			else
			{
				JobChangingManager.OnJobChange(msg);
			}

			return true;
		}

		static bool OnShowTargetEquip(System.IO.MemoryStream stream)
		{
			return true;
		}


		static void OnGetCrossServerInfo(MemoryStream stream)
		{
		}

		static void OnConnectCross(MemoryStream stream)
		{
		}

		static bool OnCHANGECHANNEL(MemoryStream stream)
		{
			return true;
		}


		static bool OnBattleEntry(System.IO.MemoryStream stream)
		{
			PKS_ZC_BATTLE_ENTER msg = NET.m_protocol.OnMessageParse<PKS_ZC_BATTLE_ENTER>(stream);

			// The remaining challenge count is the daily ChallengeTimePerDay from Jjc row 0 minus
			// the times used: for example, 5 - 2 gives 3. With NO_JJC these values stay as they
			// were, but the panel is still opened at page 0.
			if(msg.result != PKS_ZC_BATTLE_ENTER.RESULT.NO_JJC)
			{
				var maxChallegeCnt = DataListManager.inst.GetData("Jjc", 0).GetInt("ChallengeTimePerDay");
				PLAYER.challengeCnt = maxChallegeCnt - msg.challenge_time;
				PLAYER.rank = msg.rank;
			}

			Panel_BattleEntry panel = UI.GetPanel<Panel_BattleEntry>();
			panel.PageIndex = 0;
			panel.Invalidate();
			panel.SetVisible(true);
			panel.PlayAnim();

			return true;
		}

		static bool OnCheckJJCEnter(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHECK_ENTER msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHECK_ENTER>(stream);

			if (msg.Result != PKS_ZC_CHECK_ENTER.RESULT.NO_JJC)
			{
				int maxChallegeCnt = DataListManager.inst.GetData("Jjc", 0).GetInt("ChallengeTimePerDay");
				PLAYER.challengeCnt = maxChallegeCnt - msg.Time;
				PLAYER.rank = msg.Rank;

				// Unlike OnBattleEntry, this only refreshes the panel when it already exists and
				// is visible; it never opens it.
				if (UI.GetPanelExist<Panel_BattleEntry>() != null && UI.GetPanel<Panel_BattleEntry>().IsVisible() == true)
				{
					UI.GetPanel<Panel_BattleEntry>().Invalidate();
				}
			}

			return true;
		}

		static bool OnUpdateBattlePower(System.IO.MemoryStream stream)
		{
			PKS_ZC_POWER msg = NET.m_protocol.OnMessageParse<PKS_ZC_POWER>(stream);
			PLAYER.UpdateBattlePower(msg);
			return true;
		}

		static bool OnSend(System.IO.MemoryStream stream)
		{
			PKS_ZC_SEND msg = NET.m_protocol.OnMessageParse<PKS_ZC_SEND>(stream);
            
			// Command IDs other than 19 and 1001 only reach the event check below.
			switch (msg.commandID)
			{
				case 19:
					{
						// The key is the prefix joined with the account id, so only the current
						// account's stored value is removed.
						var curStrDaySeial = "PetGetDay" + PLAYER.account_id;
						PlayerPrefs.DeleteKey(curStrDaySeial);
					}
					break;

				case 1001:
					{
						// DateTime.TryParse writes DateTime.MinValue to the out field on failure,
						// so a bad string resets the stored time. LastSyncTime is parsed before
						// SetRefreshTime runs, and GameSyncTime records the local clock at the
						// moment of sync.
						DateTime.TryParse(msg.argsString[0], out Singleton<RefreshTimer>.inst.LastSyncTime);
						Singleton<RefreshTimer>.inst.SetRefreshTime();
						DateTime.TryParse(msg.now, out Singleton<RefreshTimer>.inst.ServerTime);
						Singleton<RefreshTimer>.inst.GameSyncTime = DateTime.Now;
						Singleton<GameManager>.inst.StartTeamBossFreshTimer(msg.now);
						Singleton<CampBattleManager>.inst.Init();
						Singleton<HonorBattleManager>.inst.Init();
						LuckDraw.Inst.Init();
					}
					break;
			}

			// 캐릭터 이벤트 퀘스트 확인
			if (UI.GetPanelExist<Panel_PlayerInfoSimple>() != null && PLAYER.CurrentActor != null)
			{
				UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
			}

			return true;
		}


		static bool OnRecGuideInfo(System.IO.MemoryStream stream)
		{
			PKS_ZC_GUIDE_INFO msg = NET.m_protocol.OnMessageParse<PKS_ZC_GUIDE_INFO>(stream);

			// GuideId packs the guide id in the tens and above and the record step in the last
			// digit: for example, 37 gives guide 3 and step 7. A step that matches no ESaveRecord
			// value leaves RaidsOver unchanged and passes play as false.
			int tid = msg.GuideId / 10;
			int stepId = msg.GuideId % 10;
			bool play = false;
			if (stepId == (int)GuideManager.ESaveRecord.FirstNotShow)
			{
				play = false;
				Singleton<GuideManager>.inst.RaidsOver = false;
			}
			else if (stepId == (int)GuideManager.ESaveRecord.FirstShowed)
			{
				play = true;
				Singleton<GuideManager>.inst.RaidsOver = false;
			}
			else if (stepId == (int)GuideManager.ESaveRecord.OverNotShow)
			{
				play = false;
				Singleton<GuideManager>.inst.RaidsOver = true;
			}
			else if (stepId == (int)GuideManager.ESaveRecord.OverShowed)
			{
				play = true;
				Singleton<GuideManager>.inst.RaidsOver = true;
			}
			
			Singleton<GuideManager>.inst.SetCurGuide(tid, play);

			return true;
		}


		static bool OnPackAdd(System.IO.MemoryStream stream)
		{
			PKS_ZC_ADD_INVENTORY_COUNT msg = NET.m_protocol.OnMessageParse<PKS_ZC_ADD_INVENTORY_COUNT>(stream);
			PLAYER.OnPackBuy(msg);
			return true;
		}

		static bool OnChooseMap(System.IO.MemoryStream stream)
		{
			PKS_ZC_CHOOSE_MAP msg = NET.m_protocol.OnMessageParse<PKS_ZC_CHOOSE_MAP>(stream);

			// Only result 11 produces feedback; other results are ignored.
			if (msg.result == 11)
			{
				UI.FloatingBox(TEXT.MESSAGE("MapLevelLimit"));
			}

			return true;
		}

		static bool OnHeartbeat(System.IO.MemoryStream stream)
		{
			// The stream's contents are not read; every heartbeat received is answered with a new
			// heartbeat.
			PKS_CZ_HEARTBEAT msg = new PKS_CZ_HEARTBEAT();
			m_protocol.Send(msg);
			return true;
		}

		static bool OnUseReconnect(System.IO.MemoryStream stream)
		{
			PKS_ZC_OFFLINE_LOGIN msg = NET.m_protocol.OnMessageParse<PKS_ZC_OFFLINE_LOGIN>(stream);
            
			Debug.Log("use reconnect " + msg.result);
			// Any result other than 1 clears the reconnect callback before returning to the
			// barrack.
			if (msg.result != 1)
			{
				m_protocol.OnReconnect = null;
				m_protocol.BackToBarrack();
			}

			return true;
		}

		static bool OnNewInstance(System.IO.MemoryStream stream)
		{
			PKS_ZC_NEW_INSTANCE_ID msg = NET.m_protocol.OnMessageParse<PKS_ZC_NEW_INSTANCE_ID>(stream);
			UI.ReleaseWait();
            
			Debug.Log("OnNewInstance ");
            
			m_protocol.OnReconnect = null;
			// The player's actor is re-keyed from its old id to the new instance id before the id
			// is recorded and map loading is reported done for the current zone and channel.
			CharacterManager.inst.ChangeActorId(PLAYER.CurrentActorInfo.id, msg.instanceId);
			PLAYER.current_character_Id = msg.instanceId;

			GAME_REQ.Request_MapLoadingDone(MapManager.inst.zoneID, PLAYER.Channel);

			PLAYER.MapTransforming = false;

			return true;
		}

		static bool OnActivationCode(System.IO.MemoryStream stream)
		{
			PKS_ZC_ACTIVATION_CODE msg = NET.m_protocol.OnMessageParse<PKS_ZC_ACTIVATION_CODE>(stream);

			UI.ReleaseWait();

			// Each result maps to its own message key, and results not listed here show nothing,
			// though the wait indicator has already been released.
			if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.SUCCESS)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeSuccess"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.CHANEL_ERROR)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr1"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.CHECKING)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr2"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.ERROR)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr3"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.HAS_BEEN_USED)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr4"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.NOT_FIND)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr5"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.NOT_START)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr6"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.SAME_TYPE)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr7"));
			}
			else if (msg.Result == PKS_ZC_ACTIVATION_CODE.RESULT.TIME_OUT)
			{
				UI.FloatingBox(TEXT.MESSAGE("ActivationCodeErr8"));
			}

			return true;
		}
	}

}
