/*
 * Turns parsed server-to-client map messages into client state: zone entry, channel and camp
 * setup, and binding, moving and removing characters, pets, APCs, monsters, derives and NPCs. Each
 * stream handler parses one message with m_protocol.OnMessageParse, hands it to a helper or to
 * CharacterManager, and returns true. Character data goes through BindCharacterInfo first, then
 * BindCharacterStat and BindNature, which both look the actor up by instance id and do nothing
 * when no info entry exists. BindCharacterInfo stores the own character's instance id in
 * PLAYER.current_character_Id, and the pet handlers compare owner ids against it. Removal handlers
 * choose between a death state, immediate removal and a delayed coroutine, depending on whether a
 * live actor or only its info exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static Protocol;
using UnityEngine;
using Share;
using Util;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;
using LitJson;


public static partial class NET
{
	internal static partial class GAME_RES
	{
		#region map

		/// <summary>
		/// Handles the server's reply to a zone entry request. Only SUCCESS loads the map and
		/// rebinds the own character; FULLPC, LEVEL and TICKET each show a floating message, and
		/// FULLPC also puts the current actor back to idle. EnterMap_AfterOnce runs after every
		/// result, including ones with no branch here.
		/// </summary>
		private static bool OnEnterZone(MemoryStream stream)
		{
			PKS_ZC_ENTER_ZONE msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_ZONE>(stream);
			if (msg.result == PKS_ZC_ENTER_ZONE.RESULT.SUCCESS) { // login success
                PLAYER.MapTransforming = true;
                BattleAssistManager.inst.NormalSetState(BattleAssistManager.State.None);
                BattleAssistManager.inst.SetCurState(BattleAssistManager.State.None);
                Singleton<MapManager>.inst.LoadMap(msg.zoneID);
                // Channel and path-finding flags are reset for the new zone, the world map counter
                // goes up by one, and dungeon state is ended and cleared.
                CheckFirEnter(msg);
                PLAYER.TotalChannel = msg.totalchannel;
				PLAYER.Channel = msg.channel;
   
				PLAYER.IsFindPathInClient = false;
				PLAYER.IsFindPathByJoystick = false;
			    PLAYER.EnterWorldMap = true;
			    PLAYER.PassWorldMapNum++;
			    PLAYER.SetDungeonEnd();
			    PLAYER.IsInDungeon = false;

				// clear queue
				Singleton<CharacterManager>.inst.ClearQueue();

				// reboot camera
				BindCharacterInfo(msg.myself.info, true);
				// Stat and nature are bound after the info, since both binders need the actor info
				// entry to exist before they can write to it.
				BindCharacterStat(msg.myself.stat);
				BindNature(msg.myself.nature);
                Coin.SetCoinInfo(msg.myself.currencies,false);
				Singleton<ZooGameCamera>.inst.MoveMainCamera(false);

                // Camp setup runs only when the entered character is the one the player selected.
                // Each of the four totem ids is clamped into 0..200 before use, so for example a
                // Totem1 of 250 becomes 200 and a Totem2 of -3 becomes 0, giving a list of four
                // ids in totem order.
                if (msg.myself.info.uid == PLAYER.current_character_uid)
                {
                    var totemList = new List<int>();
                    var totemId = Mathf.Clamp(msg.myself.info.Totem1, 0, 200);
                    totemList.Add(totemId);
                    totemId = Mathf.Clamp(msg.myself.info.Totem2, 0, 200);
                    totemList.Add(totemId);
                    totemId = Mathf.Clamp(msg.myself.info.Totem3, 0, 200);
                    totemList.Add(totemId);
                    totemId = Mathf.Clamp(msg.myself.info.Totem4, 0, 200);
                    totemList.Add(totemId);

                    CampManager.Init((Util.CampType)msg.myself.info.camp, totemList);
                }

                //切换地图后刷新重生按钮
                PLAYER.UpdateReviveInfo();
			} else if (msg.result == PKS_ZC_ENTER_ZONE.RESULT.FULLPC) {
                if (PLAYER.CurrentActor != null)
                {
                    PLAYER.CurrentActor.ChangeToIdle();
                }
				UI.FloatingBox(TEXT.MESSAGE("FullPC"), 100,new Color(), 400, "UI", "Sound/system/button_click_2");
			}else if (msg.result == PKS_ZC_ENTER_ZONE.RESULT.LEVEL) {
				UI.FloatingBox(TEXT.MESSAGE("LackLevel"), 100,new Color(), 400, "UI", "Sound/system/button_click_2");
			} else if (msg.result == PKS_ZC_ENTER_ZONE.RESULT.TICKET) {
				UI.FloatingBox(TEXT.MESSAGE("PVPExpTicketNotEnough"), 100,new Color(), 400, "UI", "Sound/system/button_click_2");
			}

		    PLAYER.EnterMap_AfterOnce();
			return true;
		}
		
		/// <summary>
		/// Switches to another zone server. The ip, port and CAPTCHA are kept in HOST and PLAYER
		/// before connecting, because OnConnectOtherZone takes no arguments and reads them back
		/// from there once the connection is up.
		/// </summary>
		private static bool OnEnterOtherZone(MemoryStream stream)
		{
			PKS_ZC_ENTER_OTHER_ZONE msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_OTHER_ZONE>(stream);
			HOST.current_server_ip = msg.ip;
			HOST.zone_port = msg.port;
			PLAYER.CAPTCHA = msg.CAPTCHA;
			// connect to server
			m_protocol.ConnectToZoneServer(OnConnectOtherZone);
			return true;
		}

        /// <summary>
        /// 上传头像返回以后
        /// </summary>
        private static bool OnUploadFaceUrl(MemoryStream stream)
        {
            CustomEventSystem.EventManager.Dispatch("OnDownAlbum");
            return true;
        }

        /// <summary>
        /// Puts the face url sent back by the server into both PLAYER.faceUrl and the current actor
        /// info, then raises OnDefaultIcon so listeners can refresh.
        /// </summary>
        private static bool OnUnUseFaceUrl(MemoryStream stream)
        {
            PKS_ZC_UNUSE_FACE_URL msg = m_protocol.OnMessageParse<PKS_ZC_UNUSE_FACE_URL>(stream);
            PLAYER.faceUrl = msg.faceUrl;
            PLAYER.CurrentActorInfo.faceUrl = msg.faceUrl;
            CustomEventSystem.EventManager.Dispatch("OnDefaultIcon");
            return true;
        }

		/// <summary>
		/// Connect callback passed to ConnectToZoneServer. It sends the enter-world request with
		/// the account and character ids and the CAPTCHA saved by OnEnterOtherZone.
		/// </summary>
		private static void OnConnectOtherZone()
		{
			PKS_CZ_ENTER_WORLD cmd = new PKS_CZ_ENTER_WORLD();
			cmd.account_uid = PLAYER.account_uid;
			cmd.account_id = PLAYER.account_id;
			cmd.character_uid = PLAYER.current_character_uid;
			cmd.CAPTCHA = PLAYER.CAPTCHA;
			m_protocol.Send(cmd);
		}
		
		/// <summary>
		/// Binds every APC in a batch list one at a time through CharacterManager.
		/// </summary>
		private static bool OnEnterZoneApc(MemoryStream stream)
		{
			PKS_ZC_APC_INFOList msg = m_protocol.OnMessageParse<PKS_ZC_APC_INFOList>(stream);
			foreach (PKS_ZC_APC_INFO item in msg.Apc_list) {
				Singleton<CharacterManager>.inst.BindAPC(item);
			}
			return true;
		}


		private static bool OnEnterZonePet(MemoryStream stream)
		{
			PKS_ZC_PET_INFOList msg = m_protocol.OnMessageParse<PKS_ZC_PET_INFOList>(stream);
			foreach (PKS_ZC_PET_SIMPLE_INFO item in msg.pet_list) {
				Singleton<CharacterManager>.inst.BindPetSimple(item);
			}
			return true;
		}

		/// <summary>
		/// Stores the full pet list and its counters in PLAYER. firstCrystalTen is true only when
		/// CrystalTenNum is exactly -1, and any other value, 0 included, gives false. The fruit and
		/// crystal times then start the pet timers, and the mounts list is bound last.
		/// </summary>
		private static bool OnInitPet(MemoryStream stream)
		{
			PKS_ZC_PET_LIST msg = m_protocol.OnMessageParse<PKS_ZC_PET_LIST>(stream);
			PLAYER.PetList = msg;
			PLAYER.InitPetList(msg);
            PLAYER.fruitFreeNum = msg.FruitFreeNum;
            PLAYER.fruitNum = msg.FruitNum;
            PLAYER.crystalNum = msg.CrystalNum;
            PLAYER.firstCrystalTen = msg.CrystalTenNum == -1 ? true : false;
            PLAYER.InitPetTimer(msg.FruitTime, msg.CrystalTime);

			BindPetList(msg.Mounts);
			return true;
		}

		private static bool OnEnterZoneDerive(MemoryStream stream)
		{
			PKS_ZC_DERIVE_INFOList msg = m_protocol.OnMessageParse<PKS_ZC_DERIVE_INFOList>(stream);
			foreach (PKS_ZC_DERIVE_INFO item in msg.derive_list) {
				Singleton<CharacterManager>.inst.BindDerive(item);
			}
			return true;
		}

		/// <summary>
		/// Binds all NPCs in the message first, then the goods entries, both through
		/// CharacterManager.
		/// </summary>
		private static bool OnEnterZoneNpc(MemoryStream stream)
		{
			PKS_ZC_NPC_INFOList msg = m_protocol.OnMessageParse<PKS_ZC_NPC_INFOList>(stream);
			foreach (PKS_ZC_NPC_INFO item in msg.npc_list) {
				Singleton<CharacterManager>.inst.BindNPC(item);
			}
            foreach (PKS_ZC_GOODS_INFO item in msg.goods_list)
            {
                Singleton<CharacterManager>.inst.BindNPCItem(item);
            }
			return true;
		}

		/// <summary>
		/// Monster move info is optional per entry; when present it is bound under the monster's
		/// instance id after the monster itself.
		/// </summary>
		private static bool OnEnterZoneMonster(MemoryStream stream)
		{
			PKS_ZC_MONSTER_INFOList msgs = m_protocol.OnMessageParse<PKS_ZC_MONSTER_INFOList>(stream);
			foreach (PKS_ZC_MONSTER_SIMPLE_INFO msg in msgs.monster_list) {
				Singleton<CharacterManager>.inst.BindMonster(msg.monsterInfo);
				if(msg.moveInfo != null)
					Singleton<CharacterManager>.inst.BindMonsterMoveInfo(msg.monsterInfo.instance_id, msg.moveInfo);
			}
			return true;
		}

		/// <summary>
		/// Batch character entry: every simple entry is turned into full info, stat and nature
		/// messages and bound in that order. Unlike SimplePCEnter, any move info in these entries
		/// is not applied here.
		/// </summary>
		private static bool OnPCEnetr(MemoryStream stream)
		{
			PKS_ZC_CHARACTER_ENTERList msgs = m_protocol.OnMessageParse<PKS_ZC_CHARACTER_ENTERList>(stream);
			foreach (PKS_ZC_CHAR_SIMPLE_INFO msg in msgs.character_list) {
				BindCharacterInfo(GetCharInfo(msg));
				BindCharacterStat(GetCharStat(msg));
				BindNature(GetCharNature(msg));
			}
			return true;
		}

		/// <summary>
		/// Binds one character from its simple form and, if it carries move info, starts a
		/// CharacterManager coroutine that moves the actor to destX/destY over the given duration
		/// with its speed scale, target id and move type.
		/// </summary>
		private static void SimplePCEnter(PKS_ZC_CHAR_SIMPLE_INFO msg)
		{
			BindCharacterInfo(GetCharInfo(msg));
			BindCharacterStat(GetCharStat(msg));
			BindNature(GetCharNature(msg));
			if(msg.moveInfo != null){
				PKS_ZC_CHAR_SIMPLE_INFO.MOVE_INFO moveInfo = msg.moveInfo;
				Singleton<CharacterManager>.inst.StartCoroutine(
						Singleton<CharacterManager>.inst.ActorMove(
						msg.id, moveInfo.destX, moveInfo.destY, moveInfo.duration , moveInfo.speedScale, moveInfo.targetId, moveInfo.moveType
						));
			}

		}

		private static bool OnSimplePCEnter(MemoryStream stream)
		{
			PKS_ZC_CHAR_SIMPLE_INFO msg = m_protocol.OnMessageParse<PKS_ZC_CHAR_SIMPLE_INFO>(stream);
			SimplePCEnter(msg);
			return true;
		}

		/// <summary>
		/// Copies the shared fields of a simple character entry into a new full info message for
		/// BindCharacterInfo. Fields not copied here, such as IsCampLeader and IsFamous, keep the
		/// values of a freshly made instance.
		/// </summary>
		private static PKS_ZC_CHARACTER_INFO GetCharInfo (PKS_ZC_CHAR_SIMPLE_INFO info){
			PKS_ZC_CHARACTER_INFO msg = new PKS_ZC_CHARACTER_INFO();
			msg.id = info.id;
			msg.uid = info.uid;
			msg.name = info.name;
			msg.jobID = info.jobID;
			msg.angle = info.angle;
			msg.dummyBLWeapon = info.dummyBLWeapon;
			msg.dummyHead = info.dummyHead;
			msg.dummyHeadMiddle = info.dummyHeadMiddle;
			msg.dummyHeadTop = info.dummyHeadTop;
			msg.dummyMount = info.dummyMount;
			msg.dummyRoot = info.dummyRoot;
			msg.level = info.level;
			msg.isFlying = info.isFlying;
			msg.posX = info.posX;
			msg.posY = info.posY;
			msg.camp = info.camp;
            msg.Fid = info.Fid;
            msg.brickId = info.brickId;
            msg.TitleId = info.TitleId;
		    msg.lastMount = info.lastMount;
            msg.faceUrl = info.faceUrl;

			return msg;
		}

		/// <summary>
		/// Only the instance id is set, so BindCharacterStat can find the actor info, and it writes
		/// only whatever property entries the new message holds.
		/// </summary>
		private static PKS_ZC_CHARACTER_STAT GetCharStat (PKS_ZC_CHAR_SIMPLE_INFO info){
			PKS_ZC_CHARACTER_STAT msg = new PKS_ZC_CHARACTER_STAT();
			msg.instance_id = info.id;
			PKS_ZC_PROPERTY property = new PKS_ZC_PROPERTY();
			return msg;
		}
		
		/// <summary>
		/// Builds a nature list from the simple entry with three pairs: run speed from speed,
		/// PRO_HP from hp and PRO_MAX_HP from maxHp. BindNature merges these keys into the actor's
		/// nature map and leaves the other keys unchanged.
		/// </summary>
		private static PKS_ZC_NATURELIST GetCharNature (PKS_ZC_CHAR_SIMPLE_INFO info){
			PKS_ZC_NATURELIST msg = new PKS_ZC_NATURELIST();
			msg.InstanceId = info.id;
			PKS_ZC_NATURE nature = new PKS_ZC_NATURE();
			nature.key = NatureType.PRO_RUN_SPEED;
			nature.value = info.speed;
			msg.list.Add(nature);
			nature = new PKS_ZC_NATURE();
			nature.key = NatureType.PRO_HP;
			nature.value = info.hp;
			msg.list.Add(nature);
			nature = new PKS_ZC_NATURE();
			nature.key = NatureType.PRO_MAX_HP;
			nature.value = info.maxHp;
			msg.list.Add(nature);

			return msg;
		}

		[Obsolete]
		private static bool OnEnterZone2(MemoryStream stream)
		{
			return true;
		}

		private static bool OnCharacterInfo(MemoryStream stream)
		{
            PKS_ZC_CHARACTER_INFO msg = m_protocol.OnMessageParse<PKS_ZC_CHARACTER_INFO>(stream);
			BindCharacterInfo(msg);
			return true;
		}

        /// <summary>
        /// Stores a newly made face url in PLAYER and in the current actor info, then raises
        /// OnUpAlbum.
        /// </summary>
        private static bool OnChangeFaceUrl(MemoryStream stream)
        {
            PKS_ZC_GEN_FACE_URL msg = m_protocol.OnMessageParse<PKS_ZC_GEN_FACE_URL>(stream);
            PLAYER.faceUrl = msg.faceUrl;
            PLAYER.CurrentActorInfo.faceUrl = msg.faceUrl;
            CustomEventSystem.EventManager.Dispatch("OnUpAlbum");
            return true;
        }

		/// <summary>
		/// Binds the character through CharacterManager. Only for the selected character (uid
		/// match) does it also update camp leader status, the stored instance id, the face url, the
		/// famous flag and experience.
		/// </summary>
		private static void BindCharacterInfo(PKS_ZC_CHARACTER_INFO msg, bool needDestoryActor = true)
		{
			Singleton<CharacterManager>.inst.BindPC(msg, needDestoryActor);

		    if (msg.uid == PLAYER.current_character_uid)
		    {
                CampManager.IsCampLeader = msg.IsCampLeader;
		        PLAYER.current_character_Id = msg.id;
                PLAYER.faceUrl = msg.faceUrl;
		        UnityEngine.Debug.Log("BindCharacterInfo: " + msg.faceUrl);
		        Singleton<CampBattleManager>.inst.IsFamous = msg.IsFamous;
		        PLAYER.BindExp();
		    }
		}

		/// <summary>
		/// Updates PLAYER's pet record first. A pet actor is bound only when isEquip is not 1, and
		/// a pet owned by the current character sets hasPetNum to 1 on the current actor if that
		/// actor exists.
		/// </summary>
		private static bool OnPetInfo(MemoryStream stream)
		{
			PKS_ZC_PET_INFO msg = m_protocol.OnMessageParse<PKS_ZC_PET_INFO>(stream);

            PLAYER.UpdatePetInfo(msg.pet_uid, msg.instance_id, msg.isEquip, msg.isExist);

            if (msg.isEquip != 1)
            {
                Singleton<CharacterManager>.inst.BindPet(msg);
            }

            if (msg.owner_instance_id == PLAYER.current_character_Id)
            {
                if (PLAYER.CurrentActor)
                    PLAYER.CurrentActor.hasPetNum = 1;
            }
			return true;
		}

		private static bool OnPetSimpleInfo(MemoryStream stream)
		{
			PKS_ZC_PET_SIMPLE_INFO msg = m_protocol.OnMessageParse<PKS_ZC_PET_SIMPLE_INFO>(stream);
			Singleton<CharacterManager>.inst.BindPetSimple(msg);
			return true;
		}

		/// <summary>
		/// For a pet owned by the current character, its uid is looked up by instance id and its
		/// record is set to not equipped and not existing (0, 0). hasPetNum drops to 0, and if the
		/// current quest has WrapPressed the actor drops its target and enters the WRAP state.
		/// </summary>
		private static void PetRemove(PKS_ZC_PET_REMOVE msg)
		{
			if (msg.owner_instance_id == PLAYER.current_character_Id)
			{
			    ulong petUId = PLAYER.GetPetUId(msg.instance_id);
                PLAYER.UpdatePetInfo(petUId, msg.instance_id, 0, 0);
                if (PLAYER.CurrentActor)
                {
                    PLAYER.CurrentActor.hasPetNum = 0;
                    if (PLAYER.curQuestInfo != null && PLAYER.curQuestInfo.WrapPressed)
                    {
                        PLAYER.CurrentActor.ReleaseTarget();
                        PLAYER.CurrentActor.ChangeState(CharacterState.WRAP);
                    }                  
                }
			}
			
			// remove actor
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
			// A live actor either plays its death, at most once because of the AlreadyOnDead
			// guard, or is removed at once. When there is only actor info and no actor, removal is
			// delayed through a coroutine.
			if (actor != null)
			{
				if (msg.isDead)
				{
					if(!actor.AlreadyOnDead)
						actor.OnDead();
				}
				else
				{
					Singleton<CharacterManager>.inst.RemoveActor(msg.instance_id);
				}
			}
			else if (Singleton<CharacterManager>.inst.GetActorInfo(msg.instance_id) != null)
			{
				Singleton<CharacterManager>.inst.StartCoroutine(Singleton<CharacterManager>.inst.ActorRemoveDelay(msg.instance_id));
			}

		}

		private static bool OnRemovePet(MemoryStream stream)
		{
			PKS_ZC_PET_REMOVE msg = m_protocol.OnMessageParse<PKS_ZC_PET_REMOVE>(stream);
			PetRemove(msg);
			return true;
		}

		private static bool OnAPCInfo(MemoryStream stream)
		{
			PKS_ZC_APC_INFO msg = m_protocol.OnMessageParse<PKS_ZC_APC_INFO>(stream);
			Singleton<CharacterManager>.inst.BindAPC(msg);
			return true;
		}

		/// <summary>
		/// Only a live actor that is not dead is handled: a visible one is switched to DEAD, and an
		/// invisible one is removed at once. An actor that is already dead, or a missing one, is
		/// left as it is.
		/// </summary>
		private static bool OnAPCRemove(MemoryStream stream)
		{
			PKS_ZC_APC_REMOVE msg = m_protocol.OnMessageParse<PKS_ZC_APC_REMOVE>(stream);
			
			// remove actor
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
			if (actor != null && actor.IsDead == false)
			{
				if (actor.IsVisible)
				{
					actor.ChangeState(CharacterState.DEAD);
				}
				else
				{
					Singleton<CharacterManager>.inst.RemoveActor(msg.instance_id);
				}
			}

			return true;
		}

		/// <summary>
		/// Other players' actors are marked as having started a skill, but the own actor is not.
		/// The facing is set from the server's X/Z position pair and the input X/Z pair, with Z in
		/// the second Vec2 component.
		/// </summary>
		private static void SkillProcess(PKS_ZC_SKILL_SKILLPROCESS msg)
		{
			Actor actor = Singleton<CharacterManager>.inst.GetActor((int)msg.instance_id);
			if (actor != null)
			{
				if(!actor.IsMyActor)
					actor.isSkillStart = true;
				Vec2 dir = new Vec2(msg.posX, msg.posZ);
				Vec2 inputDir = new Vec2(msg.input_posX, msg.input_posZ);
				actor.SetForward(dir, inputDir);
			}
		}

		private static bool OnSkillProcess(MemoryStream stream)
		{
			PKS_ZC_SKILL_SKILLPROCESS msg = m_protocol.OnMessageParse<PKS_ZC_SKILL_SKILLPROCESS>(stream);
			SkillProcess(msg);
			return true;
		}

		/// <summary>
		/// After binding the monster, the leave-dungeon button's hook is turned off when the
		/// current dungeon's type is 19; other dungeon types and no dungeon leave it unchanged.
		/// </summary>
		private static bool OnMonsterSimpleInfo(MemoryStream stream)
		{
			PKS_ZC_MONSTER_SIMPLE_INFO msg = m_protocol.OnMessageParse<PKS_ZC_MONSTER_SIMPLE_INFO>(stream);
			Singleton<CharacterManager>.inst.BindMonsterSimple(msg);

            //副本中刷出怪物，隐藏离开副本btn
            if (PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 19)
            {
                Panel_PlayerInfoSimple panelPlayerInfoApc = UI.GetPanel<Panel_PlayerInfoSimple>();
                panelPlayerInfoApc.LeaveDungeon.OnHookEnable(false);
            }

			return true;
		}

		/// <summary>
		/// Before the actor is removed, UpdateDungeonCondition gets 0 and the actor's PRO_MAX_HP.
		/// Then it follows the same dead, remove or delayed-remove choice as PetRemove.
		/// </summary>
		private static void MonsterRemove(PKS_ZC_MONSTER_REMOVE msg)
		{
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
			if (actor != null)
			{
				actor.UpdateDungeonCondition(0, actor.Info.nature[NatureType.PRO_MAX_HP]);
				if (msg.isDead)
				{
					if(!actor.AlreadyOnDead)
						actor.OnDead();
				}
				else
				{
					Singleton<CharacterManager>.inst.RemoveActor(msg.instance_id);
				}
			}
			else if (Singleton<CharacterManager>.inst.GetActorInfo(msg.instance_id) != null)
			{
				Singleton<CharacterManager>.inst.StartCoroutine(Singleton<CharacterManager>.inst.ActorRemoveDelay(msg.instance_id));
			}

		}

		private static bool OnMonsterRemove(MemoryStream stream)
		{
			PKS_ZC_MONSTER_REMOVE msg = m_protocol.OnMessageParse<PKS_ZC_MONSTER_REMOVE>(stream);
			MonsterRemove(msg);
			return true;
		}

		private static bool OnDeriveSimpleInfo(MemoryStream stream)
		{
			PKS_ZC_DERIVE_SIMPLE_INFO msg = m_protocol.OnMessageParse<PKS_ZC_DERIVE_SIMPLE_INFO>(stream);
			Singleton<CharacterManager>.inst.BindSimpleDerive(msg);
			return true;
		}

		/// <summary>
		/// Follows the same visible-to-DEAD, invisible-to-remove choice as OnAPCRemove, and does
		/// nothing for dead or missing actors.
		/// </summary>
		private static void DeriveRemove(PKS_ZC_DERIVE_REMOVE msg)
		{
			// remove actor
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
			if (actor != null && actor.IsDead == false)
			{
				if (actor.IsVisible)
				{
					actor.ChangeState(CharacterState.DEAD);
				}
				else
				{
					Singleton<CharacterManager>.inst.RemoveActor(msg.instance_id);
				}
			}

		}

		private static bool OnDeriveRemove(MemoryStream stream)
		{
			PKS_ZC_DERIVE_REMOVE msg = m_protocol.OnMessageParse<PKS_ZC_DERIVE_REMOVE>(stream);
			DeriveRemove(msg);
			return true;
		}

		/// <summary>
		/// Removes only the ids that have a live actor. Ids with only actor info, or with nothing,
		/// are skipped, and no delayed removal is started.
		/// </summary>
		private static bool OnInstancesRemove(MemoryStream stream)
		{
			PKS_ZC_INSTANCES_REMOVE msg = m_protocol.OnMessageParse<PKS_ZC_INSTANCES_REMOVE>(stream);
			foreach (int instanceId in msg.instanceList) {
				Actor actor = Singleton<CharacterManager>.inst.GetActor(instanceId);
				if (actor != null)
				{
					Singleton<CharacterManager>.inst.RemoveActor(instanceId);
				}
			}


			return true;
		}

		private static bool OnNpcInfo(MemoryStream stream)
		{
			PKS_ZC_NPC_INFO msg = m_protocol.OnMessageParse<PKS_ZC_NPC_INFO>(stream);
			Singleton<CharacterManager>.inst.BindNPC(msg);
			return true;
		}

		/// <summary>
		/// A world boss appearance is bound as a plain NPC for each entry in the list.
		/// </summary>
		private static bool OnWorldBossInfo(MemoryStream stream)
		{
			PKS_ZC_NPC_APPEAR msg = m_protocol.OnMessageParse<PKS_ZC_NPC_APPEAR>(stream);
			foreach (PKS_ZC_NPC_INFO item in msg.npcList) {
				Singleton<CharacterManager>.inst.BindNPC(item);
			}

			return true;
		}

		/// <summary>
		/// Each listed NPC id is passed to RemoveActor with no check that an actor exists.
		/// </summary>
		private static bool OnWorldBossRemove(MemoryStream stream)
		{
			PKS_ZC_NPC_DISAPPEAR msg = m_protocol.OnMessageParse<PKS_ZC_NPC_DISAPPEAR>(stream);
			foreach (int item in msg.npcList) {
				Singleton<CharacterManager>.inst.RemoveActor(item);
			}
			
			return true;
		}

		private static bool OnCharacterStat(MemoryStream stream)
		{
			PKS_ZC_CHARACTER_STAT msg = m_protocol.OnMessageParse<PKS_ZC_CHARACTER_STAT>(stream);
			BindCharacterStat(msg);
			return true;
		}

		/// <summary>
		/// Stats are merged key by key into the actor info: keys in the message overwrite earlier
		/// values, and keys not in the message keep what they had. A null message or an unknown
		/// instance id does nothing.
		/// </summary>
		private static void BindCharacterStat(PKS_ZC_CHARACTER_STAT msg)
		{
			if(msg == null)
				return;
			Actor_Info actor = Singleton<CharacterManager>.inst.GetActorInfo(msg.instance_id);
			if (actor != null)
			{
			    bool needResetHp = false;
                if (actor.stat == null || actor.stat.Count == 0)
                    needResetHp = true;

				foreach (PKS_ZC_PROPERTY item in msg.property_list) {
					// Entries keyed "Power" are never written, so any stored Power value stays as
					// it was.
					if (item.key == "Power") // remove power
					{

					}
					else
					{
						actor.stat[item.key] = item.value;
					}
				}
			}
		}

		private static bool OnNATURELIST(MemoryStream stream)
		{
			PKS_ZC_NATURELIST msg = m_protocol.OnMessageParse<PKS_ZC_NATURELIST>(stream);
			BindNature(msg);
			return true;
		}

		/// <summary>
		/// Merges nature pairs into the actor info, but only when the info exists and the result is
		/// SUCCESS; an empty list returns before anything changes. The actor's hp is then set from
		/// CAL_HP. For example, if CAL_HP ends up 0 and a live actor exists, it is switched to
		/// DEAD. The own character rebinds experience, and a character that is the current actor's
		/// target refreshes the target HUD.
		/// </summary>
		private static void BindNature(PKS_ZC_NATURELIST msg)
		{
			if (msg == null)
				return;
			Actor_Info actor = Singleton<CharacterManager>.inst.GetActorInfo(msg.InstanceId);
			if (actor != null && msg.result == PKS_ZC_NATURELIST.RESULT.SUCCESS)
			{
			    if (msg.list.Count <= 0)
			        return;

                foreach (PKS_ZC_NATURE item in msg.list)
                {
                    actor.nature[item.key] = item.value;
                }
			    int hp = actor.nature[NatureType.CAL_HP];
                actor.hp = hp;
			    Actor realactor = Singleton<CharacterManager>.inst.GetActor(msg.InstanceId);
                if (realactor != null && hp <= 0)
                    realactor.ChangeState(CharacterState.DEAD, false);

                if (actor.uid == PLAYER.current_character_uid)
                {
                    PLAYER.BindExp();
                }
                else if (PLAYER.CurrentActor != null && PLAYER.CurrentActor.TargetInfo != null && PLAYER.CurrentActor.TargetInfo.uid == actor.uid)
                {
                    PLAYER.ReflushTargetHud();
                }
			}

			return;
		}

		/// <summary>
		/// Moves from the server are ignored for the own actor while the joystick is in use, unless
		/// the move type is Charge, so joystick input is not overridden. All other moves for a
		/// known actor go to OnMove.
		/// </summary>
		private static void CharacterMove(PKS_ZC_FieldObject_MOVE msg)
		{
			Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.instance_id);
			if (actor != null)
			{
				if (actor.IsMyActor &&
				    PLAYER.UsingJoystick &&
				    msg.movetype != PKS_ZC_FieldObject_MOVE.MoveType.Charge) {
					return;	
				}
				OnMove(actor, msg);
			}
		}
		#endregion
    }
}
