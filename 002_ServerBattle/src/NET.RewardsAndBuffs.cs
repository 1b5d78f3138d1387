/*
 * Handles incoming game server packets about level-ups, rewards, revival, buffs, the camp system,
 * camp battles and card equipping. Each handler parses its message from the stream with m_protocol
 * and then updates actors from CharacterManager, the PLAYER state, the CampManager or
 * CampBattleManager singletons, and UI panels. Buff messages for an actor that is not loaded yet
 * are stored as delegates in CharacterManager.temp, keyed by actor id, and the actor is looked up
 * again when the delegate runs. Most handlers return true; OnReward returns false when the reward
 * list holds one of a few specific ids.
 */
using System.Collections.Generic;
using System.IO;
using System;

using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using Util;
using UnityEngine;

using DataProperty;
using Share;
using Message.Server;

/// <summary>
/// 게임 리소스 패킷 처리
/// </summary>
public static partial class NET
{
	internal static partial class GAME_RES
	{
		
		/// <summary>
		/// Only other players' characters are rebound here; when the message is for the player's
		/// own actor, nothing happens in this handler. The result is always true.
		/// </summary>
		private static bool OnPCLevelUp(MemoryStream stream)
		{
			PKS_ZC_LEVELUP_BROADCAST recv = m_protocol.OnMessageParse<PKS_ZC_LEVELUP_BROADCAST>(stream);
			Actor actor = Singleton<CharacterManager>.inst.GetActor(recv.info.id);
			if (actor != null)
			{
				if (actor.IsMyActor == false)
				{
					// The received position is replaced with where the actor stands now, so
					// rebinding the character info does not move it to the position the server
					// sent.
					recv.info.posX = actor.Pos.x;
					recv.info.posY = actor.Pos.y;

					BindCharacterInfo(GetCharInfo(recv.info), false);
					BindCharacterStat(GetCharStat(recv.info));
					BindNature(GetCharNature(recv.info));

					EFF.Effect2(actor, "Level_Up", 0f, false, false);
				}
			}

			return true;
		}

		/// <summary>
		/// Builds an item packet with only type_id set; all other fields keep their defaults.
		/// </summary>
		private static PKS_ZC_ITEM GetRewardInfo(int id)
		{
			PKS_ZC_ITEM GoldTemp = new PKS_ZC_ITEM();
			GoldTemp.type_id = id;
			return GoldTemp;
		}

		/// <summary>
		/// Turns a reward message into drop effects. The ids are first added to the PVE totals,
		/// then grouped into gold, exp and card or pet entries for the target, and finally spawned
		/// as drops from the target towards the owner.
		/// </summary>
		private static bool OnReward(MemoryStream stream)
		{
			PKS_ZC_REWARD recv = m_protocol.OnMessageParse<PKS_ZC_REWARD >(stream);
			Actor owner = Singleton<CharacterManager>.inst.GetActor(recv.OwnerId);
			Actor target = Singleton<CharacterManager>.inst.GetActor(recv.TargetId);
			List<int> DropItemIDList = new List<int>(); 
			List<int> DropItemNumList = new List<int>();
            // This runs before the id checks below, so PVE totals are updated even when a later id
            // makes the method return false.
            for (int i = 0; i < recv.RewardId.Count; i++)
            {
                AddPVERewards(recv.RewardId[i], recv.RewardNum[i]);
            }
			// With no target the drop lists stay empty, so the owner block below spawns nothing.
			if (target != null)
			{
				int golds = 0;
				int exp = 0;

                List<int> cardIDList = new List<int>();
                List<int> cardNumList = new List<int>();

				for (int i = 0; i < recv.RewardId.Count; ++i)
				{
					// Id 3 is gold and id 1 is exp, as the drop types below show; repeated entries
					// add up, so rewards of 3:50 and 3:30 give 80 gold.
					if (recv.RewardId[i] == 3)
					{
						golds += recv.RewardNum[i];
						continue;
					}
					else if (recv.RewardId[i] == 1)
					{
						exp += recv.RewardNum[i];
						continue;
					}
					else if (recv.RewardId[i] == 4)
					{
						// These ids end the handler with false, skipping all drops, even when gold
						// or exp were already counted earlier in the list.
						return false;
					}
					else if (recv.RewardId[i] == 36)
					{
						return false;
					}
					else if (recv.RewardId[i] == 38)
					{
						return false;
					}
					else if (recv.RewardId[i] == 14)
					{
						return false;
					}
					else if (recv.RewardId[i] >= 40000000)
					{
                        //펫
                        if (recv.RewardNum[i] == 0)
                        {
                            cardIDList.Add(recv.RewardId[i]);
                            cardNumList.Add(1);
                        }
                        else
                        {
                            cardIDList.Add(recv.RewardId[i]);
                            cardNumList.Add(recv.RewardNum[i]);
                        }
                    }
                    else
                    {
						// The Card data table decides stacking: a pileMaxNum of 1, or a boss
						// target, splits the reward into single drops, so a count of 3 becomes
						// three entries of 1.
						int pileMaxNum = DataListManager.inst.GetData("Card", recv.RewardId[i]).GetInt("pileMaxNum");

						if(pileMaxNum == 1 || target.Info.isBoss )
                        {
                            for (int j = 0; j < recv.RewardNum[i]; ++j)
                            {
                                cardIDList.Add(recv.RewardId[i]);//몬스터 카드는 1개씩만
                                cardNumList.Add(1);//몬스터 카드는 1개씩만
                            }
                        }
                        else
                        {
                            cardIDList.Add(recv.RewardId[i]);
                            cardNumList.Add(recv.RewardNum[i]);
                        }
                    }
				}

				// A boss always spreads gold over 20 drops of golds/20, truncated: 105 gold gives
				// 20 drops of 5, which is 100 in all, and less than 20 gold gives 20 drops of 0.
				if (target.Info.isBoss == true)
				{
					int DROP = 20;
					int golds_div = (int)((float)golds / (float)DROP);

					for (int g = 0; g < DROP; ++g)
					{
						DropItemIDList.Add(3);
						DropItemNumList.Add(golds_div);
					}

				}
				else
				{
					if (0 < golds)
					{
						DropItemIDList.Add(3);
						DropItemNumList.Add(golds);
					}
				}

				// Gold comes first, then exp, then cards, so drops keep that order.
				if (0 < exp)
				{
					DropItemIDList.Add(1);
					DropItemNumList.Add(exp);
				}
                for (int i=0;i< cardIDList.Count;i++)
                {
                    DropItemIDList.Add(cardIDList[i]);
                    DropItemNumList.Add(cardNumList[i]);
                }
			}

			if (owner != null)
			{
				// The list count, including exp entries later skipped for other owners, is passed
				// as the total to every drop call.
				if (0 < DropItemIDList.Count)
				{
					for (int i = 0; i < DropItemIDList.Count; ++i)
					{
						DropItem.DropType type = DropItem.DropType.GOLD;
						int cardId = -1;

						if (DropItemIDList[i] == 3)
						{
							type = DropItem.DropType.GOLD;
						}
						else if (DropItemIDList[i] == 1)
						{
							//경험치는 나 자신만
							if (owner != PLAYER.CurrentActor)
								continue;

							type = DropItem.DropType.EXP;
						}
						else if (DropItemIDList[i] >= 40000000)
						{
							type = DropItem.DropType.PET;
							cardId = DropItemIDList[i];
						}
						else
						{
							type = DropItem.DropType.ITEM;
							cardId = DropItemIDList[i];
						}

						// A living target spawns drops through a DropItemWait coroutine on
						// CharacterManager; a dead target spawns them at once with OnDropItem.
						if (target.IsDead == false)
						{
							Singleton<CharacterManager>.inst.StartCoroutine(Singleton<CharacterManager>.inst.DropItemWait(target, owner, type, DropItemNumList[i], DropItemIDList.Count, cardId));
						}
						else
						{

							Singleton<CharacterManager>.inst.OnDropItem(target, owner, type, DropItemNumList[i], DropItemIDList.Count, cardId);
						}
					}
					
				}
			}

			return true;
		}

        /// <summary>
        /// Only counts rewards while PLAYER.InPVEDungeon is true. Id 3 adds to PVEGolds and id 1 to
        /// PVEExp. Ids from 1001 up to and including 40000000 go to AddPVEReward, and any other id
        /// is ignored, for example 1000 or 40000001.
        /// </summary>
        private static void AddPVERewards(int id, int num)
        {
            if (PLAYER.InPVEDungeon == false)
                return;

            if(id == 3)
            {
                PLAYER.PVEGolds += num;
            }
            else if(id == 1)
            {
                PLAYER.PVEExp += num;
            }
            else if(id <= 40000000 && id > 1000)
            {
                PLAYER.AddPVEReward(id, num);
            }
        }

		/// <summary>
		/// 캐릭터 부활 처리
		/// </summary>
		private static bool OnRevive(MemoryStream stream)
		{
			PKS_ZC_REVIVE recv = m_protocol.OnMessageParse<PKS_ZC_REVIVE>(stream);
			// Compares with the player's character id, so only the player's own revival updates
			// counters and panels.
			bool isMe = (recv.instance_id == PLAYER.current_character_Id);

			// The waiting UI is released before the result is checked, so a failed revive also
			// clears it.
			UI.ReleaseWait();

			// Result 1 is success. Codes 21 to 25 each show a floating message, and any other
			// failure code shows nothing.
			if (recv.result != 1)
			{
				// 부활 실패
				if(recv.result == 21)
				{
					UI.FloatingBox(TEXT.MESSAGE("ReviveNotDead"));
				}
				else if(recv.result == 22)
				{
					UI.FloatingBox(TEXT.MESSAGE("MapNotRevive"));
				}
				else if(recv.result == 23)
				{
					UI.FloatingBox(TEXT.MESSAGE("ReviveCountLimit"));
				}
				else if(recv.result == 24)
				{
					UI.FloatingBox(TEXT.MESSAGE("ReviveTimeNotReached"));
				}
				else if(recv.result == 25)
				{
					UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_DIAMOND"));
				}
			}
			else
			{
				UI.ReleaseWait();
				Actor actor = Singleton<CharacterManager>.inst.GetActor(recv.instance_id);
				// The actor is placed at the revive position the server sent.
				actor.Revive(new Vec2(recv.revivePosX, recv.revivePosY));

				if (isMe)
				{
					// curReviveTimes counts successful revivals of the player's own character.
					PLAYER.curReviveTimes++;
					SOUND.PlaySound("Sound/system/sys_equipreinforce_jinjie");

					Panel_Dead panel = UI.GetPanel<Panel_Dead>();
					panel.SetVisible(false,false,false);
					UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_PlayerHud();
				}

				// The actor is remounted when a saved mount exists (not -1) or mountId is
				// non-zero; a saved mount id replaces the current one before GetOnMount runs as a
				// coroutine.
				if (actor.Info.SavedMountID != -1 || actor.Info.mountId != 0)
				{
					actor.Info.IsMounting = true;
					if (actor.Info.SavedMountID != -1)
						actor.Info.mountId = actor.Info.SavedMountID;

					// The animation id is set to "std" before the mount coroutine starts.
					actor.m_current_animID = "std";
						Singleton<CharacterManager>.inst.StartCoroutine(Singleton<CharacterManager>.inst.GetOnMount(actor));

				}

			}

			return true;
		}

		/// <summary>
		/// 캐릭터 버프 처리
		/// </summary>
		private static bool OnCharacterBuff(MemoryStream stream)
		{
			PKS_ZC_CHARACTER_BUFF msg = m_protocol.OnMessageParse<PKS_ZC_CHARACTER_BUFF>(stream);

			Actor_Info actorInfo = Singleton<CharacterManager>.inst.GetActorInfo(msg.instance_id);
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
			if (actor == null || actorInfo == null)
			{
				// Only one pending delegate is kept per id, so a later message replaces an earlier
				// one. The same dictionary is written by CharacterBuffs, so a pending single-buff
				// update and a pending buff-status update for the same id replace each other.
				if (Singleton<CharacterManager>.inst.temp.ContainsKey(msg.instance_id))
				{
					Singleton<CharacterManager>.inst.temp[msg.instance_id] =  delegate
					{
						// The delegate looks the actor up again when it runs, so it uses whatever
						// is loaded at that moment; CBuff does nothing if the info is still null.
						Actor_Info check = Singleton<CharacterManager>.inst.GetActorInfo(msg.instance_id);
						Actor check1 = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
						CBuff(check,check1, msg); 
					};
				}
				else
				{
					Singleton<CharacterManager>.inst.temp.Add(msg.instance_id, delegate
					{
						Actor_Info check2 = Singleton<CharacterManager>.inst.GetActorInfo(msg.instance_id);
						Actor check3 = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
						CBuff(check2,check3, msg); 
					});
				}
				return true;
			}


			return CBuff(actorInfo, actor, msg);
		}

		/// <summary>
		/// Same deferral pattern as OnCharacterBuff, keyed by OwnerId and finishing through CBuffs.
		/// </summary>
		private static bool CharacterBuffs(PKS_ZC_BUFFS msg)
		{
			Actor_Info actorInfo = Singleton<CharacterManager>.inst.GetActorInfo(msg.OwnerId);
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.OwnerId);
			if (actor == null || actorInfo == null)
			{
				if (Singleton<CharacterManager>.inst.temp.ContainsKey(msg.OwnerId))
				{
					Singleton<CharacterManager>.inst.temp[msg.OwnerId] =  delegate
					{ 
						Actor_Info check = Singleton<CharacterManager>.inst.GetActorInfo(msg.OwnerId);
						Actor check1 = Singleton<CharacterManager>.inst.GetActor(msg.OwnerId);
						CBuffs(check,check1, msg); 
					};
				}
				else
				{
					Singleton<CharacterManager>.inst.temp.Add(msg.OwnerId, delegate
					{
						Actor_Info check2 = Singleton<CharacterManager>.inst.GetActorInfo(msg.OwnerId);
						Actor check3 = Singleton<CharacterManager>.inst.GetActor(msg.OwnerId);
						CBuffs(check2,check3, msg); 
					});
				}
				return true;
			}


			return CBuffs(actorInfo, actor, msg);
		}
		private static bool OnCharacterBuffs(MemoryStream stream)
		{
			PKS_ZC_BUFFS recv = m_protocol.OnMessageParse<PKS_ZC_BUFFS>(stream);
      
			return CharacterBuffs(recv);

		}

		/// <summary>
		/// Updates the actor's buffs, then refreshes the buff display on the player HUD when the
		/// actor is either the player's own character or the current actor's target. Null info is
		/// skipped, and the result is always true.
		/// </summary>
		private static bool CBuff(Share.Actor_Info actorInfo, Actor actor, PKS_ZC_CHARACTER_BUFF msg)
		{
			if (actorInfo != null)
			{
				actorInfo.BuffUpdate(msg.buff_list);
				if (PLAYER.CurrentActor != null)
				{
					if ((actorInfo.id == PLAYER.current_character_Id)||PLAYER.CurrentActor.TargetInfo == actorInfo)
					{
						Panel_PlayerInfoSimple panel = UI.GetPanel<Panel_PlayerInfoSimple>();
						panel.Invalidate_Buff();
					}
				}
			}
		
			return true;
		}

		/// <summary>
		/// Passes the buff status list, the owner id and the actor, which may be null, to
		/// BuffUpdateStatus.
		/// </summary>
		private static bool CBuffs(Share.Actor_Info actorInfo, Actor actor,PKS_ZC_BUFFS msg)
		{
			if (actorInfo != null)
			{
				actorInfo.BuffUpdateStatus(msg.Buffs, msg.OwnerId, actor);
			}

			return true;
		}

		/// <summary>
		/// Does not read the stream and always reports success.
		/// </summary>
		private static bool OnBuff(MemoryStream stream)
		{
			return true;
		}

		#region 진영 시스템
		/// <summary>
		/// 진영에 참가했을때
		/// </summary>
		/// <param name="stream"></param>
		static private bool OnCampJoin(MemoryStream stream)
		{
			// This and the camp handlers below parse their message and hand it unchanged to the
			// matching CampManager method.
			PKS_ZC_JOININ_CAMP recv = m_protocol.OnMessageParse<PKS_ZC_JOININ_CAMP>(stream);
			CampManager.OnCampJoin(recv);
			return true;
		}

		/// <summary>
		/// 진영이 바뀌었을때
		/// </summary>
		/// <param name="stream"></param>
		static private bool OnCampChange(MemoryStream stream)
		{
			PKS_ZC_REPLACE_CAMP recv = m_protocol.OnMessageParse<PKS_ZC_REPLACE_CAMP>(stream);
			CampManager.OnCampChange(recv);
			return true;
		}

		/// <summary>
		/// 진영 토템 충전
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampTotemCharge(MemoryStream stream)
		{
			PKS_ZC_TOTEM_CHARGED recv = m_protocol.OnMessageParse<PKS_ZC_TOTEM_CHARGED>(stream);
			CampManager.OnCampTotemCharge(recv);
			return true;
		}
		/// <summary>
		/// 건축 임무 정보
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnAcquisitionTask(MemoryStream stream)
		{
			PKS_ZC_ACQUISITION_TASK recv = m_protocol.OnMessageParse<PKS_ZC_ACQUISITION_TASK>(stream);
			CampManager.OnAcquisitionTask(recv);
			return true;
		}
		static private bool OnReceiveBuildMession(MemoryStream stream)
		{
			PKS_ZC_GET_ACQUISITION_TASK recv = m_protocol.OnMessageParse<PKS_ZC_GET_ACQUISITION_TASK>(stream);
			CampManager.OnReceiveBuildMession(recv);
			return true;
		}
		/// <summary>
		/// Stores the brick id on the actor as gemId and shows it as text on the actor's gauge bar;
		/// unknown actors are ignored.
		/// </summary>
		static private bool OnReceiveGemId(MemoryStream stream)
		{
			PKS_ZC_ACQUISITION_BRICK_ID recv = m_protocol.OnMessageParse<PKS_ZC_ACQUISITION_BRICK_ID>(stream);
			Actor actor = Singleton<CharacterManager>.inst.GetActor(recv.InstanceId);

			if (actor != null)
			{
				actor.Info.gemId = recv.BrickId;
				actor.m_gaugeBar.ShowGem(actor.Info.gemId.ToString());
			}

			return true;
		}

		/// <summary>
		/// 중간 회의 메시지 시작
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnOpenElection(MemoryStream stream)
		{
			PKS_ZC_OPEN_ELECTION recv = m_protocol.OnMessageParse<PKS_ZC_OPEN_ELECTION>(stream);

			CampManager.OnOpenElection(recv);
			return true;
		}

		/// <summary>
		/// 투표 결과
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampVote(MemoryStream stream)
		{
			PKS_ZC_CAMP_VOTE recv = m_protocol.OnMessageParse<PKS_ZC_CAMP_VOTE>(stream);

			CampManager.OnCampVote(recv);
			return true;
		}

		/// <summary>
		/// 입후보 리스트
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampRunFor(MemoryStream stream)
		{
			PKS_ZC_CAMP_RUNFOR recv = m_protocol.OnMessageParse<PKS_ZC_CAMP_RUNFOR>(stream);
			CampManager.OnCampRunFor(recv);

			return true;
		}

		/// <summary>
		/// 숭배 결과
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampWorship(MemoryStream stream)
		{
			PKS_ZC_CAMP_WORSHIP recv = m_protocol.OnMessageParse<PKS_ZC_CAMP_WORSHIP>(stream);
			CampManager.OnWorship(recv);
			return true;
		}

		/// <summary>
		/// 세 부족장 발표
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampCelebrity(MemoryStream stream)
		{
			PKS_ZC_CAMP_CELEBRITY recv = m_protocol.OnMessageParse<PKS_ZC_CAMP_CELEBRITY>(stream);
			CampManager.OnCelebrity(recv);
			return true;
		}

		/// <summary>
		/// 투표 득표 순위
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampLeaderBoard(MemoryStream stream)
		{
			PKS_ZC_CAMP_LEADERBOARD recv = m_protocol.OnMessageParse<PKS_ZC_CAMP_LEADERBOARD> (stream);
			CampManager.OnLeaderBoard(recv);
			return true;
		}

		/// <summary>
		/// 숭배 예약 완료
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampOpenWorship(MemoryStream stream)
		{
			PKS_ZC_OPEN_CAMP_WORSHIP recv = m_protocol.OnMessageParse<PKS_ZC_OPEN_CAMP_WORSHIP>(stream);
			CampManager.OnOpenWorship(recv);
			return true;
		}

		/// <summary>
		/// 강림 예약 완료
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampOpenCelebrity(MemoryStream stream)
		{
			PKS_ZC_OPEN_CAMP_CELEBRITY recv = m_protocol.OnMessageParse<PKS_ZC_OPEN_CAMP_CELEBRITY>(stream);
			CampManager.OnOpenCelebrity(recv);
			return true;
		}

		/// <summary>
		/// 직함 바뀌었을 때
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampChangeTitle(MemoryStream stream)
		{
			PKS_ZC_CHANGE_TITLE recv = m_protocol.OnMessageParse < PKS_ZC_CHANGE_TITLE > (stream);
			CampManager.OnChangeTitle(recv);
			return true;
		}

		/// <summary>
		/// 진영전 플래그 진행 상황
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleAreaProcess(MemoryStream stream)
		{
			// The flag is itself an actor looked up by flagID; when it is not loaded, the message
			// is dropped.
			PKS_ZC_CAMPBATTLE_AREA_PROCESS recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_AREA_PROCESS>(stream);
			Debug.Log("CampBattleProcess area id " + recv.areaID +" owner " + recv.owner);

			Actor actor = Singleton<CharacterManager>.inst.GetActor(recv.flagID);

			if (actor == null)
			{
				return true;
			}

			// An interrupt removes the flag object. Otherwise owner 1 or 2 gets its camp's effect
			// attached as a tip, and any other owner clears the flag's camp.
			if (recv.interrupt)
			{
				GameObject.Destroy(actor.GetCampBattleFlag());
			}
			else
			{
				if (recv.owner == 1)
				{
					// The effect is created under the UI root and handed to the actor through
					// AddCampBattleFlagTip.
					GameObject obj = (GameObject)OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_ShuiJing/Eff_UI_SXTW", UI.GetRoot());

					actor.AddCampBattleFlagTip(obj);

					//플래그를 점령하고 있는 진영의 이펙트를 붙이자.
				}
				else if (recv.owner == 2)
				{
					GameObject obj = (GameObject)OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_ShuiJing/Eff_UI_SYLM", UI.GetRoot());

					actor.AddCampBattleFlagTip(obj);
					//플래그를 점령하고 있는 진영의 이펙트를 붙이자.
				}
				else
				{
					actor.Info.Camp = CampType.NONE;
				}
			}

			// A finished capture sets the flag's camp, with 1 as FREEDOM, 2 as ROYAL and anything
			// else as NONE, then refreshes its gauge.
			if (recv.done)
			{
				if (recv.owner == 1)
				{
					actor.Info.Camp = CampType.FREEDOM;
				}
				else if (recv.owner == 2)
				{
					actor.Info.Camp = CampType.ROYAL;
				}
				else
				{
					actor.Info.Camp = CampType.NONE;
				}
				actor.UpdateGuage();
			}


			return true;
		}

		/// <summary>
		/// 진영전 플래그 변경 정보
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleChange(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_AREA_CHANGE recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_AREA_CHANGE>(stream);
			

			Debug.Log("OnCampBattleChange area id " + recv.areaID + " owner " + recv.owner);

			Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();
			CampBattleManager inst = CampBattleManager.inst;
			// The area table is indexed directly by the received areaID before the panel redraws
			// the areas and shows the area-change message.
			inst.Area[recv.areaID] = recv.owner;
			panel.UpdateArea();

			panel.SetVisible(true);
			panel.Init((int)CampBattle_Message.AreaChange);
			return true;
		}

		/// <summary>
		/// 진영전 플래그 완료 정보
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleAreaDone(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_AREA_ALLDONE recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_AREA_ALLDONE>(stream);
			Debug.Log("OnCampBattleAreaAllDone " + recv.owner);
			var battleManager = CampBattleManager.inst;
			battleManager.AllDone = recv.owner;
			Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();


			// The stop time uses the synced server time: with WinAfterAllDone at 60, the battle
			// stops 60 seconds after this message arrives.
			System.DateTime now = RefreshTimer.inst.GetSyncTime();

			System.DateTime endDate = now.AddSeconds(battleManager.WinAfterAllDone);
			battleManager.StopTime = endDate;

			panel.SetAllDone();
			panel.SetVisible(true);
			return true;
		}

		/// <summary>
		/// 진영전 시작 알림 / 명예 대장전은 종료임
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleNotify(MemoryStream stream)
		{
			PKS_ZC_NOTIFY_CAMP_BATTLE_START recv = m_protocol.OnMessageParse<PKS_ZC_NOTIFY_CAMP_BATTLE_START>(stream);
			// The entry panel only opens off the battle map, with a current actor, and when that
			// actor passes the CampBattle condition check.
			if (CampBattleManager.inst.IsBattleMap() == false)
			{
				if (PLAYER.CurrentActor == null)
					return true;

				{
					bool flag = Verification.Verify((int)ConditionConst.CampBattle, (Conditions)PLAYER.CurrentActor);

					if (flag == false)
						return true;
				}

				
				Panel_CampBattleEntry panel = UI.GetPanel<Panel_CampBattleEntry>();

				// The received step is cast through CampBattle_Message into the panel's message
				// id.
				panel.Init((int)(CampBattle_Message)recv.step);
				panel.SetVisible(true);
			}
			return true;
		}

		/// <summary>
		/// 진영전 킬 정보
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleKill(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_KILL recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_KILL>(stream);

			Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();
			panel.SetVisible(true);

			CampBattleManager info = CampBattleManager.inst;

			// Owner 1 updates the freedom kill count and owner 2 the royal count; other owners
			// change neither. The player's own count changes only when isMyself is set.
			if (recv.owner == 1)
			{
				info.FreedomKill = recv.num;
			}
			else if (recv.owner == 2)
			{
				info.RoyalKill = recv.num;
			}

			if (recv.isMyself)
			{
				info.OwnKill = recv.ownKill;
			}

			panel.Refresh();
			return true;
		}

		
		/// <summary>
		/// 진영전에서 최근 승리한 진영 정보
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleLastWinner(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_LAST_WINNER recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_LAST_WINNER>(stream);

			var inst = CampBattleManager.inst;

			inst.LastWinner = recv.winner;

			// The last-win display is refreshed only while no honor battle is running; the value
			// itself is always stored.
			if (HonorBattleManager.inst.InBattle == false)
			{
				CampBattleManager.inst.UpdateLastWin();
			}
			return true;
		}

		/// <summary>
		/// 진영전 결과
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleResult(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_AREA_RESULT recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_AREA_RESULT>(stream);

			// The battle panel is hidden before the result panel opens at offset (0, 35) with 0.9
			// scale.
			UI.GetPanel<Panel_CampBattle>().SetVisible(false);
			var panel = UI.GetPanel<Panel_CampBattleRes>();
			panel.Init(recv);
			panel.SetVisible(true);

			panel.transform.localPosition = new Vector2(0.0f, 35.0f);

			panel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

			Singleton<CampBattleManager>.inst.LastWinner = recv.winner;

			return true;
		}

		/// <summary>
		/// 진영전 무승부
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleEqualResult(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_EQUAL recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_EQUAL>(stream);
			Singleton<CampBattleManager>.inst.LastWinner = recv.winner;

			var panel = UI.GetPanel<Panel_CampBattle>();

			// Shows the draw message on the camp battle panel and, when the player HUD is visible,
			// calls InitFindNPC(false) on its leave-dungeon control.
			panel.Init((int)CampBattle_Message.Equal);

			if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
			{
				UI.GetPanel<Panel_PlayerInfoSimple>().LeaveDungeon.InitFindNPC(false);
			}
			return true;
		}

		/// <summary>
		/// 진영전 정보 (최초 들어왔을 때)
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampBattleInfo(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_INFO recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_INFO>(stream);

			
			CampBattleManager inst = CampBattleManager.inst;
			Panel_CampBattle panel = UI.GetPanel<Panel_CampBattle>();

			// A finished battle only calls BeginEnd. Otherwise kills and the three area owners are
			// copied into the manager and the panel is redrawn.
			if (recv.isEnd == true)
			{
				inst.BeginEnd();
			}
			else
			{
				inst.FreedomKill = recv.freedomKill;
				inst.RoyalKill = recv.royalKill;
				inst.Area[1] = recv.area1;
				inst.Area[2] = recv.area2;
				inst.Area[3] = recv.area3;

				panel.UpdateBattleInfo();

				// DateTime.Parse throws on text it cannot read. A parsed value of
				// DateTime.MinValue means there is no finish time, so StopTime becomes MaxValue;
				// any other value gets WinAfterAllDone seconds added.
				System.DateTime finishTime = System.DateTime.Parse(recv.restTime);

				if (finishTime != System.DateTime.MinValue)
				{
					Debug.Log("rest Time " + recv.restTime);
					inst.StopTime = finishTime.AddSeconds(inst.WinAfterAllDone);
				}
				else
				{
					inst.StopTime = System.DateTime.MaxValue;
				}
			}

			// The player's own kill count is reset in both branches, whenever this info arrives.
			inst.OwnKill = 0;
			panel.SetVisible(true);
			return true;
		}

		static private bool OnCampBattleLimit(MemoryStream stream)
		{
			PKS_ZC_CAMPBATTLE_NOTOPEN recv = m_protocol.OnMessageParse<PKS_ZC_CAMPBATTLE_NOTOPEN>(stream);

			Actor actor = Singleton<CharacterManager>.inst.GetActor(recv.uid);

			if (actor != null)
			{
				// An actor in the WRAP state is returned to idle before the message is shown.
				if (actor.State == CharacterState.WRAP)
				{
					actor.ChangeToIdle();
				}

				string sIndex = string.Empty;

				// A camp other than FREEDOM or ROYAL leaves the label empty in the formatted
				// message.
				if (actor.Info.Camp == CampType.FREEDOM)
				{
					sIndex = TEXT.LABEL("ZYLM");
				}
				else if (actor.Info.Camp == CampType.ROYAL)
				{
					sIndex = TEXT.LABEL("HJWD");
				}

				string msg = string.Format(TEXT.MESSAGE("CampBattleLimit"), sIndex);
				UI.FloatingBox(msg);
			}

			return true;
		}

		/// <summary>
		/// 강림 모드 설정/해제 결과 패킷
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		static private bool OnCampFamous(MemoryStream stream)
		{
			PKS_ZC_CHANGE_FAMOUS recv = m_protocol.OnMessageParse<PKS_ZC_CHANGE_FAMOUS>(stream);
			Singleton<CampBattleManager>.inst.IsFamous = recv.IsFamous;

			return true;
		}
		#endregion 진영시스템
		/// <summary>
		/// 카드 장착 처리
		/// </summary>
		private static bool OnCardEquip(MemoryStream stream)
		{
			PKS_ZC_CARD_EQUIP recv = m_protocol.OnMessageParse<PKS_ZC_CARD_EQUIP>(stream);

			UI.ReleaseWait();

			// Result 0 is success. The failure messages are shown only when the card was for the
			// player's own character; other failures are silent.
			if ((int)recv.result == 0)
			{
				if (recv.character_uid == PLAYER.current_character_Id)
				{	
					int equip_index = -1;
					// A card uid of 0 is equipped into the WEAPON_SKIN slot whatever equip_index
					// was sent.
					if (recv.card_uid == 0)
					{
						equip_index = (int)EQUIP.WEAPON_SKIN;
					}
					else
					{
						equip_index = recv.equip_index;
					}
                    // Equip runs before OnEquip, and the stronger-equipment info is updated after
                    // both.
                    PLAYER.Equip(recv.card_uid, equip_index);
					PLAYER.OnEquip(recv);

                    StrongerManager.Inst.UpdateEquipInfo();
					if (recv.equip_index == (int)EQUIP.WEAPON_SKIN)
					{
						Panel_PlayerInfoSimple panel = UI.GetPanel<Panel_PlayerInfoSimple>();
					}
				}
				else
				{
					Actor actor = Singleton<CharacterManager>.inst.GetActor(recv.character_uid);
					if (actor != null)
					{
						// Other characters get the card by type id through the actor, and only
						// when that actor is loaded.
						actor.GetEquip(recv.card_type_id, recv.equip_index);
					}
				}
			}
			else if ((recv.result == PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTFOUND_CARD) && (recv.character_uid == PLAYER.current_character_Id))
			{
				UI.MessageBox("NOTFOUND_CARD");
			}
			else if ((recv.result == PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTENOUGH_COST) && (recv.character_uid == PLAYER.current_character_Id))
			{
				UI.MessageBox("NOTENOUGH_COST");
			}

			return true;
		}

        /// <summary>
        /// Shows a daily card notice as "name:count", so a card named A with a pile of 5 gives
        /// "A:5".
        /// </summary>
        private static void CheckShowMsg(Share.CardInfo card)
        {
            string cardName = card.ItemName;
            int cardNum = card.pileNum;

            string msg = cardName + ":" + cardNum;
            NoticeManager.Inst.ShowDailyNotice(DailyNoticeType.Card, msg);
        }

        /// <summary>
        /// Same notice text as the CardInfo overload, built from a name and count passed in
        /// directly.
        /// </summary>
        private static void CheckShowMsg(string cardName, int cardNum)
        {
            string name = cardName;
            int num = cardNum;

            string msg = name + ":" + num;
            NoticeManager.Inst.ShowDailyNotice(DailyNoticeType.Card, msg);
        }
        
		/// <summary>
		/// True only for type ids 49035 through 49039, both ends included.
		/// </summary>
		private static bool IsRedPacket(PKS_ZC_ITEM item)
		{
			if(item.type_id >= 49035 && item.type_id <= 49039)
			{
				return true;
			}

			return false;
		}
	}
}
