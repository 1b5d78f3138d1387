/*
 * Builds and sends the client's requests to the game server for shops, channel changes, world
 * entry, dungeons, the wonderland area, battles, the arena, ability books, pets, items, monster
 * cards, currency exchange, guide progress and friends. Most methods create a fresh ProtocolCZ
 * packet, copy their arguments into its fields and hand it to the shared m_protocol.Send,
 * sometimes with a Callback_Request. The methods keep no state of their own between calls. A few
 * read shared state: PLAYER for the acting character's id, and the GuideManager singleton for
 * guide encoding. Request_DungeonLeave also releases the ServerBattle entry before it sends.
 */
using System;
using System.Collections.Generic;
using ProtocolCZ = Message.Server.Game.Protocol.CZ;


public static partial class NET
{
	internal static partial class GAME_REQ
	{
        
        /// <summary>
        /// Sends the same open-shop packet as OpenShop but with shoudongRefresh set to true, so the
        /// server can tell a refresh request apart from a plain open.
        /// </summary>
        public static void RefreshShop(int shopID)
        {
            ProtocolCZ.PKS_CZ_OPEN_SHOP send = new ProtocolCZ.PKS_CZ_OPEN_SHOP();

            send.shop_type = shopID;
            send.shoudongRefresh = true;

            m_protocol.Send<ProtocolCZ.PKS_CZ_OPEN_SHOP>(send);
        }

        /// <summary>
        /// Uses the open-shop packet with shoudongRefresh false. Only that flag separates an open
        /// from a RefreshShop call for the same shop type.
        /// </summary>
        public static void OpenShop(int ShopType)
		{
			ProtocolCZ.PKS_CZ_OPEN_SHOP send = new ProtocolCZ.PKS_CZ_OPEN_SHOP();

			send.shop_type = ShopType;
            send.shoudongRefresh = false;
			m_protocol.Send<ProtocolCZ.PKS_CZ_OPEN_SHOP>(send);
		}

		/// <summary>
		/// Sends a separate get-shop packet that carries only the shop type, with no refresh flag.
		/// </summary>
		public static void GetShop(int ShopType)
		{
		    ProtocolCZ.PKS_CZ_GET_SHOP send = new ProtocolCZ.PKS_CZ_GET_SHOP();
			send.shop_type = ShopType;
			m_protocol.Send<ProtocolCZ.PKS_CZ_GET_SHOP>(send);
		}

		/// <summary>
		/// The argument is named mapID but is written into the packet's channel field, so callers
		/// pass the channel to switch to.
		/// </summary>
		public static void SwitchMapBranch(int mapID)
		{
			ProtocolCZ.PKS_CZ_ZONE_CHANGECHANNEL send = new ProtocolCZ.PKS_CZ_ZONE_CHANGECHANNEL();
			
			send.channel = mapID;
			m_protocol.Send<ProtocolCZ.PKS_CZ_ZONE_CHANGECHANNEL>(send);
		}

		private static void GetCrossServerInfo()
		{
		}

		/// <summary>
		/// Fills the enter-world packet with the account uid, the account id string and the
		/// character uid. dbKey is not copied into the packet.
		/// </summary>
		public static void ConnectCross(int account_uid, string account_id, int character_uid, string dbKey)
		{
			ProtocolCZ.PKS_CZ_ENTER_WORLD send = new ProtocolCZ.PKS_CZ_ENTER_WORLD();

			send.account_uid = account_uid;
			send.account_id = account_id;
			send.character_uid = character_uid;

			m_protocol.Send<ProtocolCZ.PKS_CZ_ENTER_WORLD>(send);
		}

        /// <summary>
        /// Builds a packet type from the ZC namespace, unlike the ProtocolCZ packets around it, and
        /// sends the target job string and the gender as sex.
        /// </summary>
        public static void Request_ChangeJob(string target, int gender)
        {
            Message.Server.Game.Protocol.ZC.PKS_CC_CHANGEJOB _send = new Message.Server.Game.Protocol.ZC.PKS_CC_CHANGEJOB();

            _send.job = target;
            _send.sex = gender;

            m_protocol.Send<Message.Server.Game.Protocol.ZC.PKS_CC_CHANGEJOB>(_send);
        }

        /// <summary>
        /// Sends the requested CharacterState enum value as the packet's Type. No local state
        /// changes here.
        /// </summary>
        public static void Request_ChangeState(Message.Server.Game.Protocol.CZ.PKS_CZ_CHANGE_STATE.CharacterState state)
        {
            ProtocolCZ.PKS_CZ_CHANGE_STATE send = new ProtocolCZ.PKS_CZ_CHANGE_STATE();
            send.Type = state;
            m_protocol.Send<ProtocolCZ.PKS_CZ_CHANGE_STATE>(send);
        }

        /// <summary>
        /// Sends the dungeon type for which an extra benefit-dungeon entry count is bought. No
        /// count is sent, so the quantity is left to the server.
        /// </summary>
        public static void Request_BenefitDungeonBuy(int type) {
            ProtocolCZ.PKS_CZ_BUY_BENEFIT_DUGEON_COUNT send = new ProtocolCZ.PKS_CZ_BUY_BENEFIT_DUGEON_COUNT();
            send.dungeonType = type;
            m_protocol.Send<ProtocolCZ.PKS_CZ_BUY_BENEFIT_DUGEON_COUNT>(send);
        }

        /// <summary>
        /// Asks the server to reset the entry count of the dungeon with this id.
        /// </summary>
        public static void Request_DungeonResetEnterNum(int id)
        {
            ProtocolCZ.PKS_CZ_RESET_DUNGEON_NUMBER send = new ProtocolCZ.PKS_CZ_RESET_DUNGEON_NUMBER();
            send.DungeonId = id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_RESET_DUNGEON_NUMBER>(send);
        }

        /// <summary>
        /// The argument is stored in PcUid, so callers pass a character uid here, not a dungeon id.
        /// </summary>
        public static void Request_DungeonStamina(int id)
        {
            ProtocolCZ.PKS_CZ_RESET_DUNGEON_STAMINA send = new ProtocolCZ.PKS_CZ_RESET_DUNGEON_STAMINA();
            send.PcUid = id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_RESET_DUNGEON_STAMINA>(send);
        }

        /// <summary>
        /// Type defaults to DungeonIdType.Dungeon, so callers only pass it for other kinds of id.
        /// Only id and type reach the packet. uid is not sent.
        /// </summary>
        public static void Request_EnterDungeon(int id, int uid,
            ProtocolCZ.PKS_CZ_ENTER_DUNGEON.DungeonIdType type = ProtocolCZ.PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon)
        {
            ProtocolCZ.PKS_CZ_ENTER_DUNGEON send = new ProtocolCZ.PKS_CZ_ENTER_DUNGEON();
            send.DungeonId = id;
            send.Type = type;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ENTER_DUNGEON>(send);
        }

        /// <summary>
        /// Sends a raid request for this dungeon; times becomes Count, the number of runs asked
        /// for.
        /// </summary>
        public static void Request_DungeonRaids(int id, int times)
        {
            ProtocolCZ.PKS_CZ_DUNGEON_RAIDS send = new ProtocolCZ.PKS_CZ_DUNGEON_RAIDS();
            send.Count = times;
            send.DungeonId =id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_DUNGEON_RAIDS>(send);
        }

        /// <summary>
        /// Carries both the dungeon id and the instance uid, unlike the enter request, so the
        /// server can name the exact run being left.
        /// </summary>
        public static void Request_DungeonLeave(int id, int uid)
        {
            ProtocolCZ.PKS_CZ_LEAVE_DUNGEON send = new ProtocolCZ.PKS_CZ_LEAVE_DUNGEON();
            send.DungeonId = id;
            send.DungeonUid = uid;
            // Releases the local ServerBattle entry before the leave packet is queued. By the time
            // the request goes out, the local battle state has already been torn down.
            ServerBattle.ServerEntry.inst.Release();
            m_protocol.Send<ProtocolCZ.PKS_CZ_LEAVE_DUNGEON>(send);
        }

        /// <summary>
        /// star defaults to -1, and that value is sent unchanged when the caller gives no star
        /// count. A caller that wants to report stars must pass them.
        /// </summary>
        public static void Request_DungeonEnd(int id, int uid,
            ProtocolCZ.PKS_CZ_DUNGEON_END.DungeonIdType type, int star = -1)
        {
            ProtocolCZ.PKS_CZ_DUNGEON_END send = new ProtocolCZ.PKS_CZ_DUNGEON_END();
            send.DungeonId = id;
            send.DungeonUid = uid;
            send.Type = type;
            send.stars = star;
            m_protocol.Send<ProtocolCZ.PKS_CZ_DUNGEON_END>(send);
        }

        /// <summary>
        /// Sends an empty quick-finish packet. Which dungeon it applies to is not carried in the
        /// request.
        /// </summary>
        public static void Request_DungeonFinish()
        {
            ProtocolCZ.PKS_CZ_QUICK_FINISH_DUNGEON send = new ProtocolCZ.PKS_CZ_QUICK_FINISH_DUNGEON();
            m_protocol.Send<ProtocolCZ.PKS_CZ_QUICK_FINISH_DUNGEON>(send);
        }

        /// <summary>
        /// enable is an int, not a bool, and is forwarded unchanged to the server together with the
        /// dungeon uid.
        /// </summary>
        public static void Request_RefreshMonster(int dungeonUID, int enable)
        {
            ProtocolCZ.PKS_CZ_REFRESH_MONSTER send = new ProtocolCZ.PKS_CZ_REFRESH_MONSTER();
            send.DungeonUID = dungeonUID;
            send.Enable = enable;
            m_protocol.Send<ProtocolCZ.PKS_CZ_REFRESH_MONSTER>(send);
        }

        /// <summary>
        /// Tells the server the client finished loading this map on this channel.
        /// </summary>
        public static void Request_MapLoadingDone(int mapID, int channel)
        {
            ProtocolCZ.PKS_CZ_MAP_LOADING_DONE send = new ProtocolCZ.PKS_CZ_MAP_LOADING_DONE();
            send.mapId = mapID;
            send.channel = channel;
            m_protocol.Send<ProtocolCZ.PKS_CZ_MAP_LOADING_DONE>(send);
        }

        /// <summary>
        /// Copies type into dungeonType and sends the area id and step that identify which reward
        /// box to open.
        /// </summary>
        public static void Requeset_OpenDungeonRewardBox(int type, int areaID, int step)
        {
            ProtocolCZ.PKS_CZ_DUNGEON_AREA_REWARD _send = new ProtocolCZ.PKS_CZ_DUNGEON_AREA_REWARD();
            _send.areaId = areaID;
            _send.dungeonType = type;
            _send.step = step;
            m_protocol.Send<ProtocolCZ.PKS_CZ_DUNGEON_AREA_REWARD>(_send);
        }

        // ------------------------ 奇迹大陆 Start -------------------------
        public static void Request_WonderLandBuyEnterNum(int num)
        {
            ProtocolCZ.PKS_CZ_ADD_WONDERLAND_C_NUMBER send = new ProtocolCZ.PKS_CZ_ADD_WONDERLAND_C_NUMBER();
            send.Number = num ;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ADD_WONDERLAND_C_NUMBER>(send);
        }

        /// <summary>
        /// Sends an empty prayer packet. The server decides the outcome.
        /// </summary>
        public static void Request_WonderLandPray()
        {
            ProtocolCZ.PKS_CZ_WONDERLAND_PRAYER send = new ProtocolCZ.PKS_CZ_WONDERLAND_PRAYER();

            m_protocol.Send<ProtocolCZ.PKS_CZ_WONDERLAND_PRAYER>(send);
        }

        /// <summary>
        /// Sends an empty packet to claim the prayer reward.
        /// </summary>
        public static void Request_WonderLandPrayObtain()
        {
            ProtocolCZ.PKS_CZ_GET_PRAYER_REWARD send = new ProtocolCZ.PKS_CZ_GET_PRAYER_REWARD();

            m_protocol.Send<ProtocolCZ.PKS_CZ_GET_PRAYER_REWARD>(send);
        }

        /// <summary>
        /// Sends an empty packet asking the server to reset the prayer.
        /// </summary>
        public static void Request_WonderLandPrayRedeem()
        {
            ProtocolCZ.PKS_CZ_RESET_PRAYER send = new ProtocolCZ.PKS_CZ_RESET_PRAYER() ;

            m_protocol.Send<ProtocolCZ.PKS_CZ_RESET_PRAYER>(send);
        }

        /// <summary>
        /// stepID goes into Id and boxIdx into IndexNum, naming the step and the box within it.
        /// </summary>
        public static void Request_WonderLandBoxReward(int stepID, int boxIdx)
        {
            ProtocolCZ.PKS_CZ_AREA_REWARD send = new ProtocolCZ.PKS_CZ_AREA_REWARD();
            send.Id = stepID;
            send.IndexNum = boxIdx;
            m_protocol.Send<ProtocolCZ.PKS_CZ_AREA_REWARD>(send);
        }
        // ------------------------ 奇迹大陆 End -------------------------

        //battle    (begin)
        public static void Request_BattleEntry(int instanceID)
        {
            ProtocolCZ.PKS_CZ_BATTLE_ENTER send = new ProtocolCZ.PKS_CZ_BATTLE_ENTER();
            send.instance_id = instanceID;

            m_protocol.Send<ProtocolCZ.PKS_CZ_BATTLE_ENTER>(send);
        }
        //battle    (end)

        //jjc          (begin)
        public static void Request_OpenArenaPanel()
        {
            // Takes the id from PLAYER.current_character_Id, while the rank, record and refresh
            // requests below read PLAYER.CurrentActorInfo.id.
            ProtocolCZ.PKS_CZ_JJC_ENTER send = new ProtocolCZ.PKS_CZ_JJC_ENTER();
            send.instance_id = PLAYER.current_character_Id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_ENTER>(send);
        }

        /// <summary>
        /// index picks which arena replay to fetch.
        /// </summary>
        public static void Request_JJCShowReply(int index)
        {
            ProtocolCZ.PKS_CZ_JJC_VIDEO send = new ProtocolCZ.PKS_CZ_JJC_VIDEO();
            send.index = index;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_VIDEO>(send);
        }

        public static void Request_GetArenaRankList()
        {
            ProtocolCZ.PKS_CZ_JJC_SHOW_RANK send = new ProtocolCZ.PKS_CZ_JJC_SHOW_RANK();
            // The current actor's id goes into instance_id for the rank list query.
            send.instance_id = PLAYER.CurrentActorInfo.id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_SHOW_RANK>(send);
        }

        public static void Request_GetArenaChallengeList()
        {
            ProtocolCZ.PKS_CZ_JJC_SHOW_VS_RECORD send = new ProtocolCZ.PKS_CZ_JJC_SHOW_VS_RECORD();
            // Asks for the current actor's challenge record list, again keyed by
            // PLAYER.CurrentActorInfo.id.
            send.instance_id = PLAYER.CurrentActorInfo.id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_SHOW_VS_RECORD>(send);
        }

        public static void Request_GetRuleDetail()
        {
        }

        public static void Request_ChangeChallengeList()
        {
            // Asks the server for a new set of challengers for the current actor.
            ProtocolCZ.PKS_CZ_JJC_REFRESH_CHALLENGER send = new ProtocolCZ.PKS_CZ_JJC_REFRESH_CHALLENGER();
            send.instance_id = PLAYER.CurrentActorInfo.id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_REFRESH_CHALLENGER>(send);
        }

        public static void Request_StartChallenge(int index, int actorUid)
        {
            // Only actorUid, as challenge_uid, is sent. The index argument does not reach the
            // packet.
            ProtocolCZ.PKS_CZ_JJC_CHALLENGE_PC send = new ProtocolCZ.PKS_CZ_JJC_CHALLENGE_PC();
            send.challenge_uid = actorUid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_CHALLENGE_PC>(send);
        }

        public static void Request_ChallengeImmed(int diamondCnt)
        {
            // Sends the diamond cost the client expects for challenging at once.
            ProtocolCZ.PKS_CZ_JJC_CHALLENGE_NOW send = new ProtocolCZ.PKS_CZ_JJC_CHALLENGE_NOW();
            send.cost_diamond = diamondCnt;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_CHALLENGE_NOW>(send);
        }

        public static void Request_BuyChallengeCnt(int diamondCnt)
        {
            // Sends the diamond cost the client expects for buying more challenges.
            ProtocolCZ.PKS_CZ_JJC_BUY_CHALLENGE send = new ProtocolCZ.PKS_CZ_JJC_BUY_CHALLENGE();
            send.cost_diamond = diamondCnt;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_BUY_CHALLENGE>(send);
        }
        public static void Request_JJCEnable()
        {
            ProtocolCZ.PKS_CZ_JJC_ENABLE send = new ProtocolCZ.PKS_CZ_JJC_ENABLE();
            // instance_id is always 0 here, whatever character is active.
            send.instance_id = 0;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_ENABLE>(send);
        }
        //jjc        (end)
        public static void Request_AbilityBookOpen(int positionID, int uid)
        {

        }
        public static void Request_Operation(int operationNum, Callback_Request callback = null)
        {
            // The optional callback, null by default, is handed to Send together with the packet.
            ProtocolCZ.PKS_CZ_Operation _send = new ProtocolCZ.PKS_CZ_Operation();
            _send.operationNum = operationNum;
            m_protocol.Send<ProtocolCZ.PKS_CZ_Operation>(_send, callback);
        }
        public static void Request_Command(string command, Callback_Request callback = null)
        {
            // The command is split on "~" with empty pieces dropped. For example, "give~3~~x"
            // becomes ["give", "3", "x"]. The first piece is the function name and the rest are
            // arguments in order. A null command throws at Split. A command with no non-empty
            // pieces leaves fcommand empty, and fcommand[0] then throws IndexOutOfRangeException.
            string[] fcommand = command.Split(new string[]{"~"},StringSplitOptions.RemoveEmptyEntries);
            ProtocolCZ.PKS_CZ_Command _send = new ProtocolCZ.PKS_CZ_Command();
            _send.functionName = fcommand[0];
            // Starts at 1 because index 0 was taken as the function name. A command with only a
            // name sends an empty args list.
            for (int i=1;i<fcommand.Length;i++)
            {
                _send.args.Add(fcommand[i]);
            }
            m_protocol.Send<ProtocolCZ.PKS_CZ_Command>(_send, callback);
        }
        //能力书重置
        public static void Request_AbilityBookRecast(int position, bool isLock1, bool isLock2, bool isLock3,
            int times, Callback_Request callback = null)
        {

            // Each isLock flag marks one of the three ability slots that should keep its value
            // during the recast. recasttimes carries how many recasts are asked for.
            ProtocolCZ.PKS_CZ_AbilityBookRecast _send = new ProtocolCZ.PKS_CZ_AbilityBookRecast();
            _send.positionid = position;
            _send.isLockA1 = isLock1;
            _send.isLockA2 = isLock2;
            _send.isLockA3 = isLock3;
            _send.recasttimes = times;
            m_protocol.Send<ProtocolCZ.PKS_CZ_AbilityBookRecast>(_send, callback);
        }
        //能力书开启
        public static void Request_AbilityBookOpen(int position, Callback_Request callback = null)
        {
            // This overload takes a position and an optional callback. The two-int overload above
            // sends nothing.
            ProtocolCZ.PKS_CZ_AbilityBookOpen _send = new ProtocolCZ.PKS_CZ_AbilityBookOpen();
            _send.positionid = position;
            m_protocol.Send<ProtocolCZ.PKS_CZ_AbilityBookOpen>(_send, callback);
        }
        //选择力量
        public static void Request_ChooseAbilityRecast(int position, int num, Callback_Request callback = null)
        {
            // num picks which recast result to keep for the book at this position.
            ProtocolCZ.PKS_CZ_ChooseAbilityRecast _send = new ProtocolCZ.PKS_CZ_ChooseAbilityRecast();
            _send.positionid = position;
            _send.num = num;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ChooseAbilityRecast>(_send, callback);
        }
        //购买宠物
        public static void Request_OpenPet(int position)
        {
            // Despite the method name, the position argument goes into pet_id of a pet-buy packet.
            ProtocolCZ.PKS_CZ_PET_BUY _send = new ProtocolCZ.PKS_CZ_PET_BUY();
            _send.pet_id = position;
            m_protocol.Send<ProtocolCZ.PKS_CZ_PET_BUY>(_send, null);
        }
        //召唤宠物
        public static void Request_IllusionPet(int position)
        {
            // Sends a hatch packet for the pet id passed as position.
            ProtocolCZ.PKS_CZ_PET_HATCH _send = new ProtocolCZ.PKS_CZ_PET_HATCH();
            _send.pet_id = position;
            m_protocol.Send<ProtocolCZ.PKS_CZ_PET_HATCH>(_send, null);
        }
        internal static void PetGetResource()
        {
            // Sends an empty packet to collect pet resources.
            ProtocolCZ.PKS_CZ_PetGetResource _send = new ProtocolCZ.PKS_CZ_PetGetResource();
            m_protocol.Send<ProtocolCZ.PKS_CZ_PetGetResource>(_send, null);
        }

        public static void Requeset_PetDead(ulong uid)
        {
            // Sends the 64-bit uid of the pet that died.
            ProtocolCZ.PKS_CZ_PET_ON_DEAD _send = new ProtocolCZ.PKS_CZ_PET_ON_DEAD();
            _send.Uid = uid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_PET_ON_DEAD>(_send, null);
        }

        //开启能力2
        public static void Request_AbilityOpenSlot2(int position, Callback_Request callback = null)
        {
            // Each of the three slot-opening methods sends only the position. The packet type
            // alone says whether slot 2, slot 3 or both are opened.
            ProtocolCZ.PKS_CZ_AbilityOpenSlot2 _send = new ProtocolCZ.PKS_CZ_AbilityOpenSlot2();
            _send.positionid = position;
            m_protocol.Send<ProtocolCZ.PKS_CZ_AbilityOpenSlot2>(_send, callback);
        }
        //开启能力3
        public static void Request_AbilityOpenSlot3(int position, Callback_Request callback = null)
        {
            ProtocolCZ.PKS_CZ_AbilityOpenSlot3 _send = new ProtocolCZ.PKS_CZ_AbilityOpenSlot3();
            _send.positionid = position;
            m_protocol.Send<ProtocolCZ.PKS_CZ_AbilityOpenSlot3>(_send, callback);
        }
        //开启能力2,3
        public static void Request_AbilityOpenSlot2And3(int position, Callback_Request callback = null)
        {
            ProtocolCZ.PKS_CZ_AbilityOpenSlot2And3 _send = new ProtocolCZ.PKS_CZ_AbilityOpenSlot2And3();
            _send.positionid = position;
            m_protocol.Send<ProtocolCZ.PKS_CZ_AbilityOpenSlot2And3>(_send, callback);
        }

        //jjc          (begin)
        public static void Request_ChallengeFinish()
        {
            // Reports the end of an arena challenge, keyed by PLAYER.current_character_Id like the
            // panel-open request.
            ProtocolCZ.PKS_CZ_JJC_CHALLENGE_FINISH send = new ProtocolCZ.PKS_CZ_JJC_CHALLENGE_FINISH();
            send.instance_id = PLAYER.current_character_Id;
            m_protocol.Send<ProtocolCZ.PKS_CZ_JJC_CHALLENGE_FINISH>(send);
        }


        public static void Request_ItemActive(UInt64 itemID, int slotID)
        {
            // Sends the item's 64-bit uid and the slot id to work on.
            ProtocolCZ.PKS_CZ_ITEM_REINFORCE _send = new ProtocolCZ.PKS_CZ_ITEM_REINFORCE();
            _send.item_uid = itemID;
            _send.slot_id = slotID;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_REINFORCE>(_send, null);
        }

        public static void Request_ItemReInforce(UInt64 itemUID)
        {
            // Sends only the item uid.
            ProtocolCZ.PKS_CZ_ITEM_CALLREINFORCE _send = new ProtocolCZ.PKS_CZ_ITEM_CALLREINFORCE();
            _send.item_uid = itemUID;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_CALLREINFORCE>(_send, null);
        }
        public static void Request_ItemCombine(int itemID, int combineNum = 1)
        {
            // combineNum defaults to 1. The item is named by type id, not by instance uid.
            ProtocolCZ.PKS_CZ_ITEM_COMBIN _send = new ProtocolCZ.PKS_CZ_ITEM_COMBIN();
            _send.TypeId = itemID;
            _send.Number = combineNum;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_COMBIN>(_send, null);
        }

        public static void Request_ItemRandomCombine(int itemID, int combineNum = 1, int combineType = 0)
        {
            // Like Request_ItemCombine, but with a CombinType that defaults to 0.
            ProtocolCZ.PKS_CZ_ITEM_RANDOM_COMBIN _send = new ProtocolCZ.PKS_CZ_ITEM_RANDOM_COMBIN();
            _send.TypeId = itemID;
            _send.Number = combineNum;
            _send.CombinType = combineType;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_RANDOM_COMBIN>(_send, null);
        }

        public static void Request_ItemConvert(int itemID, int convertNum = 1)
        {
            // convertNum defaults to 1 and goes into Number together with the type id.
            ProtocolCZ.PKS_CZ_ITEM_CONVERSION _send = new ProtocolCZ.PKS_CZ_ITEM_CONVERSION();
            _send.TypeId = itemID;
            _send.Number = convertNum;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_CONVERSION>(_send, null);
        }

        public static void Request_ItemForge(int itemID, int combineNum = 1) {
            // Forge uses the same type-id-plus-count shape as combine and convert.
            ProtocolCZ.PKS_CZ_ITEM_FORGE _send = new ProtocolCZ.PKS_CZ_ITEM_FORGE();
            _send.TypeId = itemID;
            _send.Number = combineNum;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_FORGE>(_send, null);
        }

        public static void Request_ItemDecompose(UInt64 uid, int num) {

            // Decompose names an item instance by 64-bit uid, not by type id, together with a
            // count.
            ProtocolCZ.PKS_CZ_ITEM_UNRAVEL _send = new ProtocolCZ.PKS_CZ_ITEM_UNRAVEL();
            _send.Num = num;
            _send.Uid = uid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ITEM_UNRAVEL>(_send, null);
        }

        public static void Request_MonsterCombin(int cardId, int type)
        {
            // Sends the card id and the combine type.
            ProtocolCZ.PKS_CZ_MONSTERCARD_COMBIN _send = new ProtocolCZ.PKS_CZ_MONSTERCARD_COMBIN();
            _send.CardId = cardId;
            _send.Type = type;
            m_protocol.Send<ProtocolCZ.PKS_CZ_MONSTERCARD_COMBIN>(_send, null); 
        }

        /// <summary>
        /// Copies each uid in list order. An empty list still sends a packet with no uids, and a
        /// null list throws at uids.Count.
        /// </summary>
        public static void Request_MonsterCardReInforce(System.Collections.Generic.List<int> uids)
        {
            ProtocolCZ.PKS_CZ_MONSTERCARD_REINFORCE _send = new ProtocolCZ.PKS_CZ_MONSTERCARD_REINFORCE();
            for (int i = 0; i < uids.Count; ++i)
            {
                _send.CardUids.Add(uids[i]);
            }
            m_protocol.Send<ProtocolCZ.PKS_CZ_MONSTERCARD_REINFORCE>(_send, null);
        }

        /// <summary>
        /// Single-card form of the reinforce request: wraps one uid in the same CardUids list.
        /// </summary>
        public static void Request_MonsterCardReInforce(int uids)
        {
            ProtocolCZ.PKS_CZ_MONSTERCARD_REINFORCE _send = new ProtocolCZ.PKS_CZ_MONSTERCARD_REINFORCE();
            _send.CardUids.Add(uids);
            m_protocol.Send<ProtocolCZ.PKS_CZ_MONSTERCARD_REINFORCE>(_send, null);
        }

        public static void Request_MonsterEquipAll(List<int> card_uid_list, List<int> card_slot_list)
        {
            ProtocolCZ.PKS_CZ_MONSTERCARD_EQUIP _send = new ProtocolCZ.PKS_CZ_MONSTERCARD_EQUIP();
            // Clears CardUids and CardSlots before filling them from the two lists. The counts of
            // the two lists are not checked against each other; each is copied as given.
            _send.CardUids.Clear();
            foreach (var elem in card_uid_list)
            {
                _send.CardUids.Add(elem);
            }
            _send.CardSlots.Clear();
            foreach (var elem in card_slot_list)
            {
                _send.CardSlots.Add(elem);
            }
            
            m_protocol.Send<ProtocolCZ.PKS_CZ_MONSTERCARD_EQUIP>(_send, null);
        }

        public static void Request_MonsterUnequip(int uid)
        {
            ProtocolCZ.PKS_CZ_MONSTERCARD_UNEQUIP _send = new ProtocolCZ.PKS_CZ_MONSTERCARD_UNEQUIP();
            _send.CardUid = uid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_MONSTERCARD_UNEQUIP>(_send, null);
        }

        /// <summary>
        /// num defaults to 0. isseries is sent as the series flag for the currency type.
        /// </summary>
        public static void Exchang(int type, bool isseries, int num = 0)
        {
            ProtocolCZ.PKS_CZ_EXCHANGE send = new ProtocolCZ.PKS_CZ_EXCHANGE();
            send.currenciesType = type;
            send.series = isseries;
            send.num = num;
            m_protocol.Send<ProtocolCZ.PKS_CZ_EXCHANGE>(send);
        }

        public static void Request_SaveGuideStatus(int id, bool over = false)
        {
            ProtocolCZ.PKS_CZ_SAVE_GUIDE send = new ProtocolCZ.PKS_CZ_SAVE_GUIDE();
            // Packs two flags into the saved id as id*10 plus a digit: 0 when not over and raids
            // not over, 1 over only, 2 raids over only, 3 both. For example, id 12 with over true
            // and RaidsOver false is sent as 121. Ids above int.MaxValue / 10 do not fit this
            // encoding.
            if (over)
            {
                if (Singleton<GuideManager>.inst.RaidsOver) {
                    id = id * 10 + 3;
                } else {
                    id = id * 10 + 1;
                }
            }
            else
            {
                if (Singleton<GuideManager>.inst.RaidsOver)
                    id = id * 10 + 2;
                else
                    id = id * 10;
            }
            send.GuideId = id;

            m_protocol.Send<ProtocolCZ.PKS_CZ_SAVE_GUIDE>(send);
        }

        static public void Request_FriendList()
        {
            // Sends an empty request for the friend list.
            ProtocolCZ.PKS_CZ_FRIEND_LIST send = new ProtocolCZ.PKS_CZ_FRIEND_LIST();
            m_protocol.Send<ProtocolCZ.PKS_CZ_FRIEND_LIST>(send);
        }

        public static void Request_FriendReflushOnline(int uid, List<int> list)
        {
            // An empty list sends nothing. A null list throws at list.Count.
            if (list.Count <= 0)
                return;
            ProtocolCZ.PKS_CZ_STRANGER_LIST send = new ProtocolCZ.PKS_CZ_STRANGER_LIST();
            send.uid = uid;
            // Copies each uid into uidList in order, together with the requesting uid.
            for (int i = 0; i < list.Count; ++i)
                send.uidList.Add(list[i]);
            m_protocol.Send<ProtocolCZ.PKS_CZ_STRANGER_LIST>(send);
        }

        public static void Request_FriendDetail(int friendUid)
        {
            ProtocolCZ.PKS_CZ_PLAYER_DETAIL_INFO send = new ProtocolCZ.PKS_CZ_PLAYER_DETAIL_INFO();
            // Asks for detail info on the player with this uid.
            send.uid = friendUid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_PLAYER_DETAIL_INFO>(send);
        }

        public static void Request_NearBy()
        {
            // Sends an empty request for nearby players.
            ProtocolCZ.PKS_CZ_PLAYER_NEARBY send = new ProtocolCZ.PKS_CZ_PLAYER_NEARBY();
            m_protocol.Send<ProtocolCZ.PKS_CZ_PLAYER_NEARBY>(send);
        }

        public static void Request_HeartList()
        {
            // Sends an empty request for the heart list.
            ProtocolCZ.PKS_CZ_HEART_LIST send = new ProtocolCZ.PKS_CZ_HEART_LIST();
            m_protocol.Send<ProtocolCZ.PKS_CZ_HEART_LIST>(send);
        }

        public static void Request_AddFriend(int uid)
        {
            // Sends the uid of the player to add as a friend.
            ProtocolCZ.PKS_CZ_ADD_FRIEND send = new ProtocolCZ.PKS_CZ_ADD_FRIEND();
            send.friend_uid = uid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_ADD_FRIEND>(send);
        }

        public static void Request_RemoveFriend(int uid)
        {
            // Sends the uid of the friend to remove.
            ProtocolCZ.PKS_CZ_REMOVE_FRIEND send = new ProtocolCZ.PKS_CZ_REMOVE_FRIEND();
            send.friend_uid = uid;
            m_protocol.Send<ProtocolCZ.PKS_CZ_REMOVE_FRIEND>(send);
        }
	}
}
