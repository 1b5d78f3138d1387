/*
 * Routes all client networking through one shared Protocol instance held in m_protocol. Init
 * creates that instance and registers message ids and response handlers, so it must run before any
 * request, parse or OnDisconnect call, since these use m_protocol without a null check. Process
 * pumps it each frame, and Terminate closes and drops it. Each handler decodes a MemoryStream into
 * a typed server message, then updates PLAYER state, the managers or UI panels, and reports true
 * when handled. BARRACK_REQ builds and sends login, character and server-list requests, and
 * BARRACK_RES receives the matching replies and keeps the cached character list they share.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Dest = DataProperty;
using ProtoBuf;

static public partial class NET
{
	/// <summary>
	/// The one Protocol shared by every member here. It is null before Init and after Terminate.
	/// </summary>
	static Protocol m_protocol;
	static public T Parse<T>(System.IO.MemoryStream stream)
	{
		return m_protocol.OnMessageParse<T>(stream);
	}
	
	static public bool ParseServerMsg(uint id, System.IO.MemoryStream stream)
	{
		return m_protocol.OnParseServerMsg(id, stream);
	}

	static public void Init()
	{
		// The protocol is created and initialized before the Bind calls below, because Bind
		// registers responders on m_protocol.
		m_protocol = new Protocol();
		m_protocol.Initialize();

		// Responders are keyed by generated message ids, so the game-server ids are generated
		// before the two Bind calls.
		Server.Game.Protocol.ZC.GenerateId();
		NET.BARRACK_RES.Bind();
		NET.GAME_RES.Bind();
	}

	static public void Terminate()
	{
		// The null check makes a second Terminate do nothing. Nulling the field turns Process into
		// a no-op and makes IsConnectedToBarrack false.
		if (m_protocol != null)
		{
			m_protocol.Close();
			m_protocol = null;
		}
	}
	
	static public void Reconnect()
	{
		// Unlike Terminate, this only closes the connection and keeps the Protocol instance and
		// its registered responders.
		if (m_protocol != null)
			m_protocol.Close();
	}

	static public bool IsConnectedToBarrack
	{
		// False before Init, after Terminate, or whenever the protocol reports no connection.
		get { return m_protocol != null && m_protocol.IsConnected(); }
	}
	
	
	static public void Process(float deltaTime)
	{
		// Does nothing until Init has run or after Terminate.
		if (m_protocol != null)
			m_protocol.Process(deltaTime);
	}
	
	static public void OnDisconnect(Protocol.ServerDisconnected callback)
	{
		// Uses +=, so each call adds another callback and none are removed here. Before Init this
		// throws, because m_protocol is null.
		m_protocol.Callback_OnZoneServerDisconnected += callback;
	}

	static public int GetFirChallengeID()
	{
		return ARENA.FirID;
	}

	static public int GetSecChallengeID()
	{
		return ARENA.SecID;
	}

	static bool OnRankGoDown(MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_NEW New =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_NEW>(stream);
		// The flag is only ever set to true here. Any other value of New leaves it as it was.
		if (New.New == 1)
		{
			PLAYER.isRankGoDown = true;
		}
		return true;
	}

	static bool OnJJCEnable(MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_ENABLE jjc_enable =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_ENABLE>(stream);
		// Only a Yes result changes anything. Then the rank is stored, the arena panel is
		// requested behind a wait screen, the daily challenge count is reset from row 0 of the Jjc
		// table, and the battle entry panel is redrawn.
		if (jjc_enable.result == Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_ENABLE.Result.Yes)
		{
            PLAYER.rank = jjc_enable.Rank;
            NET.GAME_REQ.Request_OpenArenaPanel();
            UI.Wait(true, null);
            PLAYER.challengeCnt = DataProperty.DataListManager.inst.GetData("Jjc", 0).GetInt("ChallengeTimePerDay");
            UI.GetPanel<Panel_BattleEntry>().Invalidate();
		}
		return true;
	}

	static bool OnActorControl(MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL info = null;
		info = m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL>(stream);

		// InstanceID is narrowed to int for the lookup. A message for a missing or dead actor is
		// ignored, but true is still returned.
		Actor target = Singleton<CharacterManager>.inst.GetActor((int)info.InstanceID);
        if (target != null && !target.IsDead)
        {
            // Each server control type maps to the Actor_Info control type of the same meaning,
            // passing the remaining time and value. An unlisted type falls through and changes
            // nothing.
            switch (info.controlType)
            {
                case Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL.Result.isNotAttack:
                    target.Info.SetControlInfo(Share.Actor_Info.ControlType.NOTATTACK, info.remnanttime, info.value);
                    break;
                case Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL.Result.isNotMove:
                    target.Info.SetControlInfo(Share.Actor_Info.ControlType.NOTMOVE, info.remnanttime, info.value);
                    break;
                    case Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL.Result.isNotSkill:
                    target.Info.SetControlInfo(Share.Actor_Info.ControlType.NOTSKILL, info.remnanttime, info.value);
                    break;
                case Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL.Result.isNotUseItem:
                    target.Info.SetControlInfo(Share.Actor_Info.ControlType.NOTUSEITEM, info.remnanttime, info.value);
                    break;
            }
        }
		return true;
	}
	static bool OnResponsePVPDead(MemoryStream stream)
	{
		// Decodes with ProtoBuf.Serializer directly rather than through m_protocol.OnMessageParse.
		Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_DEAD deadInfo =
			ProtoBuf.Serializer.Deserialize<Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_DEAD>(stream);
		string killerName = deadInfo.killerName;
		// loseMax takes priority: it shows its own message and returns, so loseItem is never
		// checked. Only the max and drop cases also go to the system notice list. The no-drop case
		// only floats on screen.
		if (deadInfo.loseMax)
		{
			// The killer's name fills the {0} slot of the localized text.
			string messageMax = string.Format(TEXT.MESSAGE("PVPDeadLoseMax"), killerName);
			UI.PVPFloating(messageMax, 100, default(Color), 400, "UI");
			NoticeManager.Inst.AddSystemMsg(messageMax);
			return true;
		}
		if (deadInfo.loseItem)
		{
			string messageDrop = string.Format(TEXT.MESSAGE("PVPDeadDrop"), killerName);
			UI.PVPFloating(messageDrop, 100, default(Color), 400, "UI");
			NoticeManager.Inst.AddSystemMsg(messageDrop);
		}
		else
		{
			string messageNotDrop = string.Format(TEXT.MESSAGE("PVPDeadNoDrop"), killerName);
			UI.PVPFloating(messageNotDrop, 100, default(Color), 400, "UI");
		}
		return true;
	}
	static bool OnResponsePVPKill(MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_KILL killInfo =
			ProtoBuf.Serializer.Deserialize<Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_KILL>(stream);
		string deadName = killInfo.deadName;
		// Mirrors the death handler: robMax wins and returns early, robItem adds a system notice,
		// and the no-rob case only floats the text.
		if (killInfo.robMax)
		{
			string messageMax = string.Format(TEXT.MESSAGE("PVPKillRobMax"), deadName);
			UI.PVPFloating(messageMax, 100, default(Color), 400, "UI");
			NoticeManager.Inst.AddSystemMsg(messageMax);
			return true;
		}
		if (killInfo.robItem)
		{
			string messageRob = string.Format(TEXT.MESSAGE("PVPKillRob"), deadName);
			UI.PVPFloating(messageRob, 100, default(Color), 400, "UI");
			NoticeManager.Inst.AddSystemMsg(messageRob);
		}
		else
		{
			string messageNotRob = string.Format(TEXT.MESSAGE("PVPKillNoRob"), deadName);
			UI.PVPFloating(messageNotRob, 100, default(Color), 400, "UI");
		}
		return true;
	}

	static bool OnDungeonLottery(MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_LOTTERY_LIST info =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_LOTTERY_LIST>(stream);

		// The decoded list is passed unchanged to PLAYER, which does the processing.
		PLAYER.OnDungeonLettery(info);
		return true;
	}

	static bool OnDungeonLotteryReward(MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_LOTTERY_REWARD info =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_LOTTERY_REWARD>(stream);

		PLAYER.OnDungeonLetteryReward(info);
		return true;
	}

	static bool OnMapWaitingEnd(MemoryStream stream)
	{
		// The message's fields are not read. Its arrival alone starts the countdown.
		Message.Server.Game.Protocol.ZC.PKS_ZC_MAP_WAITING_TIME_END actor_reborn_actor =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_MAP_WAITING_TIME_END>(stream);

		Singleton<GameManager>.inst.StartCountDown();

		return true;
	}

	static bool OnTreasureEventReward(System.IO.MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_EVENT_REWRD reward =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_EVENT_REWRD>(stream);

		// Ids and Nums are passed together as parallel lists to build the reward entries. Type is
		// narrowed to int for the panel.
		List<PLAYER.RewardInfo> rewards = QuestManager.GetRewardList(reward.Ids, reward.Nums);
		Panel_TreasureReward panel = UI.GetPanel<Panel_TreasureReward>();
		panel.Init(rewards, (int)reward.Type);
		panel.SetVisible(true, false, false);

		return true;
	}
	static bool OnStartTreasure(System.IO.MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_USE_TREASURE start_treasure =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_USE_TREASURE>(stream);
		// The server's 2D position maps PosX to world X and PosY to world Z, with height fixed at
		// 0.
		QuestManager.StartTreasure(start_treasure.ItemId, start_treasure.ZoneId, new Vector3(start_treasure.PosX, 0 , start_treasure.PosY));
		return true;
	}

	static bool OnTreasureKillMonster(System.IO.MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_KILL_MONSTER info =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_KILL_MONSTER>(stream);
		QuestManager.TreasureMonsterID = info.MonsterId;
		QuestManager.MonsterCount = info.MonsterNum;
		// EventID must be stored before the RandomEvent lookup below, which reads it back from
		// QuestManager.
		QuestManager.EventID = info.EventId;

		DataProperty.Data data = DataProperty.DataListManager.inst.GetData("RandomEvent", QuestManager.EventID);
		UI.FloatingBox(TEXT.LABEL(data.GetInt("InfomationTextId")), 100, default(Color), 400, "UI", "Sound/system/button_click_2");

		// The emoticon to send comes from row 1 of ActivityConfig, column EmotionType3.
		int EmoticID = DataProperty.DataListManager.inst.GetData("ActivityConfig", 1).GetInt("EmotionType3");
		GAME_REQ.Emoticon(EmoticID);

		// Auto hunt is enabled both in player state and on the simple player-info panel, so the
		// two stay in agreement.
		PLAYER.auto_hunt = true;
		UI.GetPanel<Panel_PlayerInfoSimple>().SetAutoHuntWork(true);

		return true;
	}

	static bool OnTreasureTeamDungeon(System.IO.MemoryStream stream)
	{
		Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_TEAM_DUNGEON val =
			m_protocol.OnMessageParse<Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_TEAM_DUNGEON>(stream);
		// The Stage row for the dungeon supplies the Scene value that is passed to both
		// TeamManager calls.
		DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Stage", val.DungeonId);
		TeamManager.UseTreasure = true;
		TeamManager.SetTeamType(data.GetInt("Scene"));
		TeamManager.GetTeamTypeList(data.GetInt("Scene"));
		return true;
	}

	/// <summary>
	/// Each request builds a fresh message and sends it with a null second argument, returning at
	/// once. Replies arrive later through the handlers bound in BARRACK_RES.
	/// </summary>
	internal static class BARRACK_REQ
	{
		#region request
		//bat dau login
		static public void Request_Login(string account_id, int token = 0,int serverId = 1, string pwd = "")
		{
			Message.Server.Barrack.Protocol.Client.PKS_CB_USER_LOGIN info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_USER_LOGIN();

			info.account_id = account_id;
			// The password field is left unset when pwd is null or empty.
			if(!string.IsNullOrEmpty(pwd))
				info.password = pwd;
			// The device id is sent in the request and also kept in PLAYER.IDFA.
			info.device_id = PhoneNativeUtil.GetDeviceId();
            PLAYER.IDFA = info.device_id ;
            Debug.Log("device id " + info.device_id);
			info.token = token; ;
			
			// The target game server comes from PLAYER.GameServerID, and the client version from
			// CFG.Version.
			info.mainId = PLAYER.GameServerID;
			info.version = CFG.Version;
			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_USER_LOGIN>(info, null);
		}

		static public void Request_CreateCharacter(string character_name, string job_id,
			int hairId, int hairColorId, int eyeId)
		{
			Message.Server.Barrack.Protocol.Client.PKS_CB_CREATE_CHARACTER info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_CREATE_CHARACTER();

			info.charName = character_name;
			info.jobID = job_id;
			// The hair and eye choices go into the dummyHead and dummyEye fields. The hair colour
			// goes into hairColor.
			info.dummyHead = hairId;
			info.hairColor = hairColorId;
			info.dummyEye = eyeId;
			info.mainId = PLAYER.GameServerID;
			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_CREATE_CHARACTER>(info, null);
		}

		static public void Request_DeleteCharacter(int character_uid)
		{
			Message.Server.Barrack.Protocol.Client.PKS_CB_DELETE_CHARACTER info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_DELETE_CHARACTER();
			info.char_uid = character_uid;
			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_DELETE_CHARACTER>(info, null);
		}
		static public void Request_CheckVersion(string str)
		{
			Message.Server.Barrack.Protocol.Client.PKS_CB_CHECK_VERSION info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_CHECK_VERSION();
			info.Version =str;
			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_CHECK_VERSION>(info, null);
		}

		static public void Request_ConnectToZone(int channel_id, int character_uid)
		{
			// A uid of -1 means no character is selected: a message box is shown and nothing is
			// sent.
			if (character_uid == -1)
			{
				UI.MessageBox("BARRACK_NO_SELECTED");
				return;
			}

			// The channel, the character, and the last-played uid in CFG are all recorded before
			// sending, whether or not the zone later accepts.
			PLAYER.current_channel_Id = channel_id;
			PLAYER.current_character_uid = character_uid;
			CFG.last_play_character_uid = character_uid;

			List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO> list = BARRACK_RES.GetCharacterArray();
			// actorData is set from the Job row of the matching cached character. If no cached
			// character has this uid, actorData keeps its earlier value.
			foreach (Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO player in list)
			{
				if (player.uid == character_uid)
				{
					PLAYER.actorData = DataProperty.DataListManager.inst.GetData("Job", player.jobID);
					break;
				}
			}

			// This wait screen is released by OnConnectToZone for most results.
			UI.Wait("LOGIN_ENTER_WORLD");

			Message.Server.Barrack.Protocol.Client.PKS_CB_TO_ZONE info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_TO_ZONE();
			info.character_uid = character_uid;
			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_TO_ZONE>(info, null);
		}

		static public void Request_ServerInfo(int page)
		{
			Message.Server.Barrack.Protocol.Client.PKS_CB_SERVER_LIST info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_SERVER_LIST();

			info.page = page;
			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_SERVER_LIST>(info, null);
		}

		static public void Request_LastLoginServer()
		{
			// The request carries no fields. OnRecLastLoginServer handles the reply.
			Message.Server.Barrack.Protocol.Client.PKS_CB_LAST_MAIN_IDS info =
				new Message.Server.Barrack.Protocol.Client.PKS_CB_LAST_MAIN_IDS();

			m_protocol.Send<Message.Server.Barrack.Protocol.Client.PKS_CB_LAST_MAIN_IDS>(info, null);
		}
		#endregion
	}

	
	internal static partial class BARRACK_RES
	{
        /// <summary>
        /// The version-check button callback is built once, on first use, and rebound to the panel
        /// each time the panel is shown.
        /// </summary>
        private static VersionCallback vt;
		/// <summary>
		/// The character cache is rebuilt by OnLogin, appended to by OnCreateCharacter, trimmed by
		/// OnDeleteCharacter and read by Request_ConnectToZone.
		/// </summary>
		static private List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO> m_list_character
			= new List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO>();
		/// <summary>
		/// Returns the live list, so callers see later changes and can alter the cache.
		/// </summary>
		static public List<Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO> GetCharacterArray() { return m_list_character; }

		static internal void Bind()
		{
			// Barrack ids are generated first, because each AddResponser call below keys its
			// handler by Id<T>.Value for its response type.
			Message.Server.Barrack.Protocol.Client.Api.GenerateId();
			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN>.Value,
				new Protocol.Responser(OnLogin));
			
			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_CREATE_CHARACTER>.Value,
				new Protocol.Responser(OnCreateCharacter));

			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_DELETE_CHARACTER>.Value,
				new Protocol.Responser(OnDeleteCharacter));
			
			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE>.Value,
				new Protocol.Responser(OnConnectToZone));

			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_CHECK_VERSION>.Value,
				new Protocol.Responser(OnRecVersionInfo));
			
			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_ANNOUNCEMENT>.Value,
				new Protocol.Responser(OnAnnoucement));

			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_SERVER_LIST>.Value,
				new Protocol.Responser(OnServerList));

			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_LAST_MAIN_IDS>.Value,
				new Protocol.Responser(OnRecLastLoginServer));

			m_protocol.AddResponser((uint)Engine.Foundation.Id<Message.Server.Barrack.Protocol.Client.PKS_BC_WAIT_QUEUE>.Value,
				new Protocol.Responser(OnReflushWaitPage));
							
		}

		static public bool OnRecVersionInfo(System.IO.MemoryStream stream)
		{
			Message.Server.Barrack.Protocol.Client.PKS_BC_CHECK_VERSION info =
				m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_CHECK_VERSION>(stream);
			// TRUE unlocks the login panel and redraws it. Any other result shows the update
			// prompt and returns false.
			if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_CHECK_VERSION.Result.TRUE)
			{
				UI.GetPanel<Panel_Login>().VersionPass = true;
				UI.GetPanel<Panel_Login>().Invalidate();
			}
			else
			{
				ShowCheckVersion(info.Message);
				return false;
			}

			return true;
		}

        private static void IOSCheckVersion(string url)
        {
            // Opens the given URL and then quits the application.
            Application.OpenURL(url);
            Application.Quit();
        }

		private static void ShowCheckVersion(string message)
		{
			// The server message is treated as a text key, and the raw message is used when no
			// localized text is found.
			string msg = TEXT.MESSAGE(message);
			if (msg == string.Empty)
				msg = message;
            var data = DataProperty.DataListManager.inst.GetData("Channel", Singleton<SDKUtil>.inst.Channel);
            var downloadmsg = msg;
            // When the current SDK channel has a Channel row, its download text replaces the
            // server message in the panel.
            if(data != null)
                downloadmsg = data.GetString("download");
            var panel = UI.GetPanel<Panel_CheckVersion>();
            panel.SetVisible(true, false, false);
            panel.SetMessage(VERSION_MSG_TYPE.INFO, downloadmsg);
			Panel_CheckVersion msgbox = panel;
            if (vt == null)
            {
                vt = delegate
                {
                    var data1 = DataProperty.DataListManager.inst.GetData("Channel", Singleton<SDKUtil>.inst.Channel);
                    var url = data1 != null ? data1.GetString("market") : null;
                    var uri = data1 != null ? data1.GetString("uri") : null;
                    Debug.Log("Check btn Clicked");
                    if (!string.IsNullOrEmpty(url) || !string.IsNullOrEmpty(uri))
                    {
                        // Calls OpenMarket on the current Unity Android activity with the market
                        // and uri strings, as long as at least one of them is non-empty.
                        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                        Debug.Log("OpenMarket");
                        currentActivity.Call("OpenMarket", new string[]{url,uri});
                    }
                        
                    // The application quits after the button press, whether or not the market was
                    // opened.
                    Application.Quit();
                };
            }

            msgbox.BindCallback(vt);
		}

		static public bool OnLogin(System.IO.MemoryStream stream)
		{
            Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN info =
				m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN>(stream);

			// Any result other than SUCCESS shows the message box for its code, and an unlisted
			// code shows the unknown-failure text. The handler returns true in every case.
			if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.SUCCESS)
			{
				PLAYER.account_uid = info.account_uid;
				PLAYER.account_id = info.account_id;

				int last_character_uid = 0;
				// The cache is cleared first, so a repeated login replaces the list instead of
				// adding duplicates.
				m_list_character.Clear();				
				for (int i = 0; i < info.character_list.Count; ++i)
				{
					Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO character = info.character_list[i];
					m_list_character.Add(character);

					// Reselects the last played character only if it is still on the account. For
					// example, with a saved uid of 42 and characters 17 and 42, 42 is chosen. If
					// 42 is gone, the uid stays 0.
					if (character.uid == CFG.last_play_character_uid)
						last_character_uid = character.uid;
				}

				PLAYER.current_character_uid = last_character_uid;

				PLAYER.DisableAutoHuntMode();
				PLAYER.ResetAuto(false);
                // An account with characters goes to character selection, and an empty account
                // goes straight to character creation.
                if (m_list_character.Count > 0)
                {
                    Singleton<GameManager>.inst.ChangeScene("SelectCharacter");
                }
                else
                {
                    Singleton<GameManager>.inst.ChangeScene("CreateCharacter");
                }
                UI.ReleaseWait();
				// Recent servers are requested only when the local recent list is empty.
				if(ServerManager.Instance.RecentList.Count == 0)
					BARRACK_REQ.Request_LastLoginServer();
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.FAILED_WRONG_VERSION)
			{
				UI.MessageBox("LOGIN_WRONG_VERSION");
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.FAILED_NO_CERTIFIED)
			{
				UI.MessageBox("LOGIN_NO_CERTIFIED");
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.FAILED_NOTFOUND_ID)
			{
				UI.MessageBox("LOGIN_WRONG_ID");
			}
            else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.FAILED_CREATE_ACCOUNT)
			{
				UI.MessageBox("LOGIN_FAILED_CREATE_ACCOUNT");
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.BAD_WORD)
			{
				UI.MessageBox("BARRACK_CREATE_FAILED_BAD_WORD");
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_USER_LOGIN.RESULT.SERVER_NOT_OPEN)
			{
				UI.MessageBox("SERVER_NOT_OPEN");
			}
			else
			{
				UI.MessageBox("LOGIN_FAILED_UNKNOWN");
			}

			return true;
		}

		static public bool OnCreateCharacter(System.IO.MemoryStream stream)
		{
            Message.Server.Barrack.Protocol.Client.PKS_BC_CREATE_CHARACTER info =
                m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_CREATE_CHARACTER>(stream);

			// On success the wait screen is not released here. Instead, the new character is
			// cached, made current, and sent straight to zone channel 1, and Request_ConnectToZone
			// shows its own wait. Every failure releases the wait and shows its message.
			if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_CREATE_CHARACTER.Result.SUCCESS)
			{
				m_list_character.Add(info.character);

				PLAYER.current_character_uid = info.character.uid;

                BARRACK_REQ.Request_ConnectToZone(1, info.character.uid);
                Singleton<SDKUtil>.inst.SendCustomEvent("af_level_achieved", "1");
                // The SDK creation notice is queued for a delayed UI refresh rather than sent
                // immediately.
                UI.DelayReflushUIMsg delayMsg = new UI.DelayReflushUIMsg(UI.DelayType.NOTIFY_SDK_CREATE, null);
                UI.DelayReflushQue.Enqueue(delayMsg);
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_CREATE_CHARACTER.Result.FAILED_EXIST_ID)
			{
                UI.ReleaseWait();
				UI.MessageBox("BARRACK_CREATE_FAILED_EXISTNAME");
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_CREATE_CHARACTER.Result.FAILED_BAD_WORD)
			{
                UI.ReleaseWait();
				UI.MessageBox("BARRACK_CREATE_FAILED_BAD_WORD");
			}
			else
			{
                UI.ReleaseWait();
				UI.MessageBox("BARRACK_CREATE_FAILED_KNOWN");
			}

			return true;
		}

        static public bool OnDeleteCharacter(System.IO.MemoryStream stream)
        {
            // The wait screen is released before decoding, whatever the result.
            UI.ReleaseWait();
            Message.Server.Barrack.Protocol.Client.PKS_BC_DELETE_CHARACTER info =
                m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_DELETE_CHARACTER>(stream);

            if(info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_DELETE_CHARACTER.Result.SUCCESS)
            {
                int now_character_uid = 0;

                foreach(Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO _char in m_list_character)
                {
                    // Removes only the first entry with the deleted uid. Breaking right after
                    // Remove stops the enumeration before it can continue over the changed list.
                    if(_char.uid == info.deleted_char_uid)
                    {
                        m_list_character.Remove(_char);
                        break;
                    }
                }

                // After a successful delete, the current and last-played uids are both reset to 0,
                // whichever character was removed.
                PLAYER.current_character_uid = now_character_uid;
                CFG.last_play_character_uid = now_character_uid;
                
            }
            else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_DELETE_CHARACTER.Result.FAILED_NOTFOUND_UID)
            {
                UI.MessageBox("BARRACK_REMOVE_FAILED_NOEXIST");
            }

            return true;
        }

		static public bool OnConnectToZone(System.IO.MemoryStream stream)
		{
			Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE info =
				m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE>(stream);
			
            // SUCCESS stores the zone address and the temporary key, then opens the zone
            // connection with OnConnectedZone as the completion callback.
            if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE.RESULT.SUCCESS) 
			{
				HOST.current_server_ip = info.ip;
				HOST.zone_port = info.port;
                PLAYER.CAPTCHA = info.tempmima;
				UI.ReleaseWait();				
				m_protocol.ConnectToZoneServer(OnConnectedZone);
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE.RESULT.WAIT)
			{
                // WAIT shows a wait screen instead of releasing it.
                UI.Wait(false, null);
			}
            else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE.RESULT.ALREADY_LOGIN)
			{
                UI.ReleaseWait();
				UI.MessageBox("ALREADY_LOGIN");
			}
			else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE.RESULT.SERVER_CLOSE)
			{
				UI.ReleaseWait();
				UI.MessageBox("SERVER_CLOSE");
			}
            else if (info.result == Message.Server.Barrack.Protocol.Client.PKS_BC_TO_ZONE.RESULT.FULL)
			{
				UI.ReleaseWait();
				// FULL stores the queue position in WaitCount, which OnReflushWaitPage later
				// overwrites, and opens the queue panel with it.
				WaitCount = info.currentlinenum;

				Panel_MessageWait panel = UI.GetPanel<Panel_MessageWait>();
				panel.Init(WaitCount);
				panel.SetVisible(true, false, false);
			}

			return true;
		}
		
		// check zone ok -> go to the gameplay
		static internal void OnConnectedZone()
		{
            // Starts the coroutine on the ResManager singleton, which waits until XML parsing is
            // done.
            Singleton<ResManager>.inst.StartCoroutine(Singleton<ResManager>.inst.WaitParseXMLDone());
		}
		

		/// <summary>
		/// Bubble sort in ascending order, done in place. Equal orders are never swapped, so their
		/// relative order is kept. For example, orders 3,1,2 become 1,3,2 on the first pass and
		/// 1,2,3 on the second.
		/// </summary>
		static void SortAnnounceByOder(List<AnnounceInfo> list)
		{
			int cnt = list.Count;
			for (int i = cnt - 1; i > 0; --i)
			{
				for (int j = 0; j < i; ++j)
				{
					if (list[j + 1].order < list[j].order)
					{
						AnnounceInfo temp = list[j];
						list[j] = list[j + 1];
						list[j + 1] = temp;
					}
				}
			}
		}

        /// <summary>
        /// The queue position shared by the FULL branch of OnConnectToZone and by
        /// OnReflushWaitPage.
        /// </summary>
        static int WaitCount = 0;
		static public bool OnReflushWaitPage(System.IO.MemoryStream stream)
		{
			UI.ReleaseWait();
			Message.Server.Barrack.Protocol.Client.PKS_BC_WAIT_QUEUE info = 
				m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_WAIT_QUEUE>(stream);
			
			WaitCount = info.num;
			// The new position is always stored, but the panel is refreshed only if it is already
			// open.
			if (UI.IsPanelVisible<Panel_MessageWait>())
				UI.GetPanel<Panel_MessageWait>().Init(WaitCount);

			return true;
		}

		static public bool OnRecLastLoginServer(System.IO.MemoryStream stream)
		{
			UI.ReleaseWait();
			Message.Server.Barrack.Protocol.Client.PKS_BC_LAST_MAIN_IDS info = 
				m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_LAST_MAIN_IDS>(stream);

			var recentServers = ServerManager.Instance.RecentList;
			// The recent-server queue is replaced with the ids in the order the server sent them.
			recentServers.Clear();
			for (int i = 0; i < info.lastMainIds.Count; ++i)
				recentServers.Enqueue(info.lastMainIds[i]);
			// The UI is touched only while the login panel is showing. Both branches open the
			// server list, and the non-empty branch first rebuilds the recent entries.
			if (UI.IsPanelVisible<Panel_Login>())
			{
				if (recentServers.Count < 1)
				{
					var panel = UI.GetPanel<Panel_ServerList>();
					panel.InitUI();
					panel.SetVisible(true, false, false);
				}
				else
				{
					ServerManager.Instance.InitRecentList();
					var panel = UI.GetPanel<Panel_ServerList>();
					panel.InitUI();
					panel.SetVisible(true, false, false);
				}
			}
			return true;
		}


		static public bool OnServerList(System.IO.MemoryStream stream)
		{
			Message.Server.Barrack.Protocol.Client.PKS_BC_SERVER_LIST info =
				m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_SERVER_LIST>(stream);
			UI.ReleaseWait();
			var servers = ServerManager.Instance;

			int grpId = 1;
			// Groups hold four consecutive main ids, and the group comes from the first entry. For
			// example, mainid 1–4 gives group 1, 5 gives 2, and 9 gives 3. An empty list falls
			// back to group 1.
			if (info.list.Count > 0)
				grpId = (info.list[0].mainid - 1) / 4 + 1;

			ServerGroup grp = null;
			foreach (ServerGroup g in servers.Groups.Values)
			{
				if (g.ID == grpId)
				{
					grp = g;
					break;
				}
			}

			// When the derived group is unknown, an error is logged, false is returned and nothing
			// is updated.
			if (grp == null)
			{
				Debug.LogError("Wrong Server List");
				return false;
			}

			foreach (ServerItem item in grp.Items.Values)
			{
				ServerItem ft = null;
				for (int i = 0; i < info.list.Count; i++)
				{
					Message.Server.Barrack.Protocol.Client.PKS_BC_SERVER_LIST.ServerInfo ei = info.list[i];
					if (item.ID == ei.mainid)
					{
						// A listed server takes the state sent by the server, cast to
						// ServerItem.State.
						item.StateInfo = (ServerItem.State)ei.state;
						ft = item;
						break;
					}
				}

				// A server missing from the reply is hidden. Hide is not set back to false here
				// when a server appears again.
				if (ft == null)
					item.Hide = true;
				if (item.ID == info.recommendMainId)
					item.Recommand = true;
				else
					item.Recommand = false;
			}
			servers.RecommandId = info.recommendMainId;
			// The recommended flag is also set through the full Items map, so it applies even when
			// the recommended server is outside this group.
			if (servers.Items.ContainsKey(servers.RecommandId))
				servers.Items[servers.RecommandId].Recommand = true;


			if (UI.IsPanelVisible<Panel_ServerList>())
			{
				var panel = UI.GetPanel<Panel_ServerList>();
				panel.UpdateGroup(grp, info.recommendMainId);
			}
			// ServerManager is notified last, after the group items and the visible panel have
			// been updated.
			ServerManager.Instance.OnRecServerList();
			return true;
		}

	}
}
