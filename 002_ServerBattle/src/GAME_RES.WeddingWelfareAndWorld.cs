/*
 * Handles incoming server packets for the wedding (lover) event, welfare rewards, offline
 * experience, renaming, the gift shop, red packets, and entering or leaving the world. Each On*
 * handler parses one typed packet with m_protocol.OnMessageParse. It then pushes the fields into
 * shared static or singleton state (WeddingManager.inst, PLAYER, Shop, RedPackManager,
 * RedEventManager) and shows UI feedback. Every handler returns true, except OnEnterWorld for a
 * frozen character. OnEnterWorld calls BindCardList and BindSkill, and the Bind helpers clear a
 * PLAYER list before refilling it. Some UI refreshes are deferred through UI.DelayReflushQue
 * instead of running immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using Message.Server.Barrack.Protocol;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;
using Share;
using DataProperty;
using MasterServerLib;
using LitJson;

public static partial class NET
{
	internal static partial class GAME_RES
	{
		// 연인의날
		static bool OnSendWeddingInvitation(MemoryStream stream)
		{
			PKS_ZC_LOVER_SEND_WEDDINGINVITATION msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_SEND_WEDDINGINVITATION>( stream );
			// Result 1 is success. Results 80 and 79 map to the two Trumpet messages, and any
			// other result shows nothing.
			if (msg.result == 1 )
			{
				UI.FloatingBox(TEXT.MESSAGE("InvitationSendSuccess"), 100, default(Color), 400, "UI", "Sound/system/button_click_2" );	
				// Clearing canInvite after a successful send keeps the local wedding state from
				// offering the invitation again.
				WeddingManager.inst.weddingInfo.canInvite = false;
			}
			else if (msg.result == 80)
			{
				UI.FloatingBox(TEXT.MESSAGE("TrumpetWeddingFinished"), 100, default(Color), 400, "UI", "Sound/system/button_click_2" );	
			}
			else if (msg.result == 79)
			{
				UI.FloatingBox(TEXT.MESSAGE("TrumpetNoWedding"), 100, default(Color), 400, "UI", "Sound/system/button_click_2" );	
			}
			return true;
		}

		static bool OnGetLoverInfo(MemoryStream stream)
		{
			PKS_ZC_LOVER_CHAR_INFO msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_CHAR_INFO>( stream );
			WeddingManager.inst.SetLoverInfo(msg.loverUid,msg.charName,msg.jobId,msg.isOnline,msg.charLevel, msg.faceUrl);
			return true;
		}

		static bool OnGetLoverRanking(MemoryStream stream)
		{
			PKS_ZC_LOVER_SHOW_RANK msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_SHOW_RANK>( stream );
			WeddingManager ins = WeddingManager.inst;
			// Both the player's own entry and the list are reset first, so a packet with no own
			// info or an empty list leaves them empty instead of showing the previous ranking.
			ins.myRankingInfo = null;
			ins.rankings.Clear();

			PKS_LoverCharacterRankInfo myRankInfo = msg.myRankInfo;
			List<PKS_LoverCharacterRankInfo> rankInfoList = msg.rank_info_list;
			if (myRankInfo != null) 
			{
				ins.myRankingInfo = new WeddingManager.RankingInfo(myRankInfo.name1, myRankInfo.name2, (int)myRankInfo.job1, (int)myRankInfo.job2, myRankInfo.faceUrl1, myRankInfo.faceUrl2, myRankInfo.rankNum, myRankInfo.happinessValue);
			}
			if (rankInfoList != null && rankInfoList.Count > 0)
			{
				// A new list replaces ins.rankings wholesale rather than being appended to the
				// cleared one.
				List<WeddingManager.RankingInfo> List = new List<WeddingManager.RankingInfo>();
				foreach (PKS_LoverCharacterRankInfo rank in rankInfoList)
				{
					List.Add(new WeddingManager.RankingInfo(rank.name1, rank.name2, (int)rank.job1, (int)rank.job2, rank.faceUrl1, rank.faceUrl2, rank.rankNum, rank.happinessValue));
				}
				ins.rankings = List;
			}

			// The ranking view is opened only after both fields are filled, whatever the packet
			// contained.
			ins.OpenLoverRanking();
			return true;
		}

		static bool OnGetCurrentWeddingIdentity(MemoryStream stream)
		{
			PKS_ZC_LOVER_GET_CURRENT_IDENTITY msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_GET_CURRENT_IDENTITY>( stream );
			WeddingManager.inst.SetCurrentWeddingStatus(msg.Name1,msg.Name2,msg.Sex1, msg.Sex2);
			return true;
		}

		static bool OnWeddingItemSelect(MemoryStream stream)
		{
			PKS_ZC_LOVER_SELECT msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_SELECT>( stream );
			// The selection and the diamond total are applied for every receiver. The count update
			// and the reward toast below apply only when the packet's Uid is the current
			// character.
			WeddingManager.inst.OnGetWeddingItemSelect(msg.Identity,msg.Name,msg.SelectIndex,msg.State, msg.Args, msg.Camp);
			WeddingManager.inst.SetRewardDiamond(msg.TotalDiamond);
			
			if (PLAYER.current_character_uid == msg.Uid)
			{
				WeddingManager.inst.myNums = msg.Nums;
				UI.GetPanel<Panel_WeddingReward>().UpdateMyNums();
				
				// A reward toast is built only when RewardNum is positive. RewardId picks the
				// table: 1000 to 40000000 inclusive reads Card, above 40000000 reads Pet, and
				// anything below 1000 is named as GOLD with no quality lookup.
				if (msg.RewardNum > 0)
				{
					int itemGrade = 0;
					string itemColor;
					string itemString;
					if(msg.RewardId >= 1000 && msg.RewardId <= 40000000)
					{
						DataProperty.Data card = DataProperty.DataListManager.inst.GetData("Card",msg.RewardId);
						// Quality selects the color tag, and qualities 8 and 9 share one color.
						// For example, a card of quality 5 is wrapped in COLOR.Box_OrangeColor;
						// qualities outside 1 to 9 fall back to the same tag as quality 1.
						itemGrade = card.GetInt("Quality");
						switch(itemGrade)
						{
						case 1:
							itemColor = "[ffffff]";
							break;
						case 2:
							itemColor = COLOR.NGreen;
							break;
						case 3:
							itemColor = "[74ADE8]";
							break;
						case 4:
							itemColor = "[A892F7]";
							break;
						case 5:
							itemColor = COLOR.Box_OrangeColor;
							break;
						case 6:
							itemColor = COLOR.NCostYellow;
							break;
						case 7:
							itemColor = "[FC606A]";
							break;
						case 8:
						case 9:
							itemColor = "[FA4122]";
							break;
						default:
							itemColor = "[ffffff]";
							break;
						}
						// The text is assembled as the "sortGain" label, the colored count, the
						// "Num1" label, and then the colored card name, with COLOR.NEnd closing
						// each colored span.
						itemString = TEXT.LABEL("sortGain") + itemColor + msg.RewardNum + COLOR.NEnd + TEXT.LABEL("Num1") + itemColor + DataProperty.DataListManager.inst.QueryName(ItemType.CARD,msg.RewardId) + COLOR.NEnd;
					}
					else if(msg.RewardId > 40000000)
					{
						DataProperty.Data card = DataProperty.DataListManager.inst.GetData("Pet",msg.RewardId);
						itemGrade = card.GetInt("Quality");
						switch(itemGrade)
						{
						case 1:
							itemColor = "[ffffff]";
							break;
						case 2:
							itemColor = COLOR.NGreen;
							break;
						case 3:
							itemColor = "[74ADE8]";
							break;
						case 4:
							itemColor = "[A892F7]";
							break;
						case 5:
							itemColor = COLOR.Box_OrangeColor;
							break;
						case 6:
							itemColor = COLOR.NCostYellow;
							break;
						case 7:
							itemColor = "[FC606A]";
							break;
						case 8:
						case 9:
							itemColor = "[FA4122]";
							break;
						default:
							itemColor = "[ffffff]";
							break;
						}
						itemString = TEXT.LABEL("sortGain") + itemColor + msg.RewardNum + itemColor + TEXT.LABEL("Num1") + itemColor + DataProperty.DataListManager.inst.QueryName(ItemType.PET,msg.RewardId) + COLOR.NEnd;

					}
					else 
					{
						// Gold rewards always use COLOR.NCostYellow for the count and leave the
						// name uncolored.
						itemString = TEXT.LABEL("sortGain") + COLOR.NCostYellow + msg.RewardNum + COLOR.NEnd + DataProperty.DataListManager.inst.QueryName(ItemType.GOLD, msg.RewardId);
					}
					UI.RewardToast( itemString, 200, 1, SOUND_PATH.GetReward);
				}
			}
			return true;
		}

		static bool OnWeddingResult(MemoryStream stream)
		{
			PKS_ZC_LOVER_REWARD_NUMBER msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_REWARD_NUMBER>( stream );
			// Hands the drawn numbers and the player's own counts to WeddingManager, which decides
			// how to present the result.
			WeddingManager.inst.OnGetWeddingResult(msg.Numbers, msg.MyCounts);
			return true;
		}

		static bool OnWeddingNotifyParties(MemoryStream stream)
		{
			PKS_ZC_LOVER_NOTIFY_PARTIES msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_NOTIFY_PARTIES>( stream );
			WeddingManager.inst.ShowWeddingStartNotify();
			return true;
		}

		static bool OnGetBarrage(MemoryStream stream)
		{
			PKS_ZC_LOVER_SEND_BULLET_SCREEN msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_SEND_BULLET_SCREEN>( stream );
			// Received barrages are queued with -1 as the last argument.
			WeddingManager.inst.AddToBarrageQueue(msg.Name,msg.BulletScreen,msg.Camp, -1);
			return true;
		}

		static bool OnGetFirework(MemoryStream stream)
		{
			PKS_ZC_LOVER_SEND_FIREWORKS msg = m_protocol.OnMessageParse<PKS_ZC_LOVER_SEND_FIREWORKS>( stream );
			WeddingManager.inst.OnGetFirework(msg.Name, msg.SelectIndex, msg.Camp);
			return true;
		}

		static bool OnGetFailMessage(MemoryStream stream)
		{
			PKS_ZC_LOVER_FAIL message = m_protocol.OnMessageParse<PKS_ZC_LOVER_FAIL>( stream );
			// FailCode is cast to int to test for zero, and each known FAILCODE maps to one
			// message key. Codes with no branch show nothing.
			if((int)message.FailCode == 0)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingOtherError"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.MATERIALNOTENOUGH)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingMaterialNotEnough"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.NOTATEAM)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingRequestTeamError"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.ONEMARRIED)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingOneMarried"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.TIMEOUT)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingTimeOut"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.WRONGMENBERCOUT)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingMoreThanTwo"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.NOMARRIEDINFO)
			{
				UI.FloatingBox(TEXT.MESSAGE("NoMarriedInfo"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.LOVERMATERIALNOTENOUGH)
			{
				UI.FloatingBox(TEXT.MESSAGE("LoverMaterialNotEnough"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(message.FailCode == PKS_ZC_LOVER_FAIL.FAILCODE.NOTMEETLOVERCONDITION)
			{
				UI.FloatingBox(TEXT.MESSAGE("WeddingPartnerLimitError"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}

			return true;
		}
		// 연인의날

		static bool OnWelfare(MemoryStream stream)
		{
			PKS_ZC_WELFARE msg = m_protocol.OnMessageParse<PKS_ZC_WELFARE>(stream);

			// The combined welfare packet feeds every welfare section at once: the general and
			// Christmas handlers get the whole message, while sign, level and online each get
			// their own sub-part.
			PLAYER.OnWelfare(msg);

			PLAYER.OnWelfareChristmas(msg);

			PLAYER.OnWelfareSign(msg.Signing);
			PLAYER.OnWelfareLevel(msg.Level);
			PLAYER.OnWelfareOnline(msg.Online);

			// Panels are invalidated only after all sections are updated, so they redraw from the
			// complete state.
			PLAYER.InvalidateWelfarePanel();
			PLAYER.InvalidateChristmasWelfarePanel();

			// Every welfare and Christmas entry in RedEventManager is flagged as Changed, because
			// this packet may have altered any of them. The single-section handlers below flag
			// only their own entry.
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Welfare7Day].Changed = true;
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareSign].Changed = true;
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareLevel].Changed = true;
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareOnLine].Changed = true;

			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Christmas7Day].Changed = true;
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.ChristmasExchange].Changed = true;
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.ChristmasMount].Changed = true;

			// The same packet also initializes the goddess pool and the red-packet wall, so these
			// are rebuilt whenever full welfare data arrives.
			GoddessPool.Init(msg.GoddessPool);

			RedPackManager.OnRedPackWallInfo(msg.RedPacketWall);

			return true;
		}

		static bool OnWelfare7Days(MemoryStream stream)
		{
			PKS_ZC_FIRST_SEVEN_DAILY msg = m_protocol.OnMessageParse<PKS_ZC_FIRST_SEVEN_DAILY>(stream);

			PLAYER.OnWelfare7Days(msg);
			// Unlike OnSign, OnWelfareLevel and OnWelfareOnline, this handler also invalidates the
			// welfare panel directly.
			PLAYER.InvalidateWelfarePanel();
			
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Welfare7Day].Changed = true;

			return true;
		}

		static bool OnSign(MemoryStream stream)
		{
			PKS_ZC_SIGNING_DAILY msg = m_protocol.OnMessageParse<PKS_ZC_SIGNING_DAILY>(stream);

			PLAYER.OnWelfareSign(msg);

			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareSign].Changed = true;

			return true;
		}

		static bool OnWelfareLevel(MemoryStream stream)
		{
			PKS_ZC_LEVEL_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_LEVEL_REWARD>(stream);

			PLAYER.OnWelfareLevel(msg);

			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareLevel].Changed = true;

			return true;
		}

		static bool OnWelfareOnline(MemoryStream stream)
		{
			PKS_ZC_ONLINE_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_ONLINE_REWARD>(stream);

			PLAYER.OnWelfareOnline(msg);

			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.WelfareOnLine].Changed = true;

			return true;
		}

		static bool OnChristmas(MemoryStream stream)
		{
			PKS_ZC_CHRISTMAS_SEVEN_DAILY msg = m_protocol.OnMessageParse<PKS_ZC_CHRISTMAS_SEVEN_DAILY>(stream);

			PLAYER.OnWelfareChristmas(msg);
			PLAYER.InvalidateChristmasWelfarePanel();

			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Christmas7Day].Changed = true;

			return true;
		}

		static bool OnOfflineExp(MemoryStream stream)
		{
			PKS_ZC_OFFLINE_REWARD_INFO msg = m_protocol.OnMessageParse<PKS_ZC_OFFLINE_REWARD_INFO>(stream);
			UI.DelayReflushUIMsg reflush = new UI.DelayReflushUIMsg(UI.DelayType.OFFLINE_EXP, null);
			// The three values are joined with colons into one string for the deferred panel to
			// split. For example, rewardCount 5, total 120 and offline 60 give "5:120:60".
			reflush.Param = msg.rewardCount + ":" + msg.totalOfflineMinuntes + ":" + msg.offlineMinutes;
			// The offline-exp display is queued rather than shown now, so it runs when the delay
			// queue is processed.
			UI.DelayReflushQue.Enqueue(reflush) ;
			return true;
		}

		static bool OnGetOfflineExp(MemoryStream stream)
		{
			PKS_ZC_GET_OFFLINE_REWARD msg = m_protocol.OnMessageParse<PKS_ZC_GET_OFFLINE_REWARD>(stream);
			// The wait indicator is released and the panel hidden before the result is checked, so
			// this happens on every outcome. Result 1 shows the success box, 63 and 25 show their
			// messages, and other results show nothing.
			UI.ReleaseWait();
			UI.GetPanel<Panel_OfflineExp>().SetVisible(false,false,false);
			if(msg.result == 1)
			{
				UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
			}				
			else if(msg.result == 63)
			{
				UI.FloatingBox(TEXT.MESSAGE("OfflineFailed"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(msg.result == 25)
			{
				UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}			
			return true;
		}

		static bool OnChangeName(MemoryStream stream)
		{
			PKS_ZC_CHANGE_NAME msg = m_protocol.OnMessageParse<PKS_ZC_CHANGE_NAME>(stream);
			// Wait release and panel hiding happen for every result. Unlike the other handlers
			// here, unknown results fall through to a generic ErrorCode message that includes the
			// number.
			UI.ReleaseWait();
			UI.GetPanel<Panel_ChangeName>().SetVisible(false,false,false);
			if(msg.result == 1)
			{
				UI.FloatingBox(TEXT.MESSAGE("ChangeOK"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
				SOUND.PlaySound("Sound/system/quest_sucess");
				// On success the new name is written to the actor info before the role panel, the
				// gauge and the simple info panel are refreshed, so each one reads the new value.
				PLAYER.CurrentActorInfo.name = msg.name;
				UI.GetPanel<Panel_RoleInfo>().SetName();
				PLAYER.CurrentActor.UpdateGuage();
				// The diamond cost is subtracted locally from the cached currency, and the
				// resources panel is invalidated to show it.
				PLAYER.Currrencise[CurrenciesType.Diamond] -= msg.costDiamond;
				UI.GetPanel<Panel_Resources>().Invalidate();
				Panel_PlayerInfoSimple panel = UI.GetPanel<Panel_PlayerInfoSimple>();
				panel.UpdateName(msg.name);
			}				
			else if(msg.result == -1)
			{
				UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}	
			else if(msg.result == -2)
			{
				UI.FloatingBox(TEXT.MESSAGE("BARRACK_CREATE_FAILED_EXISTNAME"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}			
			else if(msg.result == 52)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyNameError"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else if(msg.result == 62)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyNameLenError"), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			else
			{
				UI.FloatingBox(string.Format(TEXT.MESSAGE("ErrorCode"), msg.result), 100, default(Color), 400, "UI" , "Sound/system/button_click_2");
			}
			return true;
		}

		static bool OnAddGiftShop(MemoryStream stream)
		{
			PKS_ZC_ADD_GIFT_SHOP msg = m_protocol.OnMessageParse<PKS_ZC_ADD_GIFT_SHOP>(stream);
			// Registers the time-limited gift with its end time and flags the Shop entry as
			// Changed.
			Shop.OpenTimeLimitGift(msg.Id, msg.EndTime);

			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Shop].Changed = true;

			return true;
		}

		static bool OnBuyGiftShop(MemoryStream stream)
		{
			PKS_ZC_BUY_GIFT_SHOP msg = m_protocol.OnMessageParse<PKS_ZC_BUY_GIFT_SHOP>(stream);
			Shop.OnBuyGiftShop(msg);
			return true;
		}

		static bool OnRedPackOpen(MemoryStream stream)
		{
			PKS_ZC_GET_REDPACKET_WALL msg = m_protocol.OnMessageParse<PKS_ZC_GET_REDPACKET_WALL>(stream);
			// Opening a packet is handled by the current pack object, while a reset goes through
			// the static manager.
			RedPackManager.curPack.OnRedPackOpen(msg);
			return true;
		}
		
		static bool OnRedPackReset(MemoryStream stream)
		{
			PKS_ZC_RESET_REDPACKET_WALL msg = m_protocol.OnMessageParse<PKS_ZC_RESET_REDPACKET_WALL>(stream);
			RedPackManager.OnReset(msg);
			return true;
		}


		static bool OnEnterWorld(MemoryStream stream)
		{
			PKS_ZC_ENTER_WORLD msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_WORLD>( stream );

			// Result 0 runs the full world setup: cards, skills, chatters, callbacks, email
			// rewards, heart list, the SDK name notification, time-limited gifts and mounts.
			if(msg.result == 0)
			{
				BindCardList(msg.items_list);
				BindSkill(msg.Skill);
				PLAYER.InitChatterList();
				PLAYER.ResetCallBack();
				PLAYER.PassWorldMapNum = 0;

				if(msg.challangeHasNew == 1)
					PLAYER.isRankGoDown = true;

				EmailManager.BindRewards(msg.EmailItems);
				Friends.GetHeartList(null);
				UI.DelayReflushUIMsg msg1 = new UI.DelayReflushUIMsg(UI.DelayType.NOTIFY_SDK_NAME, null);
				UI.DelayReflushQue.Enqueue(msg1);
				Shop.InitTimeLimitGift(msg.GiftShopNewItems);
				// PVE data is initialized only when the dictionary is empty, so entering the world
				// again keeps the data already loaded.
				if(PLAYER.PVEDataDic.Count <= 0)
				{
					PLAYER.InitPVEData();
				}
				PLAYER.InitMount(msg.MountStrengthen);
			}
			else if(msg.result == PKS_ZC_ENTER_WORLD.RESULT.FAIL_NO_ZONE)
			{
				UI.ReleaseWait();
				UI.MessageBox( "人数满了", null );
			}
			else if(msg.result == PKS_ZC_ENTER_WORLD.RESULT.FAIL_NO_CHARACTER)
			{
				UI.ReleaseWait();
				UI.MessageBox( "NOTFOUND_CHARACTER", null );
			}
			else if(msg.result == PKS_ZC_ENTER_WORLD.RESULT.FREEZE)
			{
				UI.MessageBox("CharFreeze", null);
				// A frozen character returns false right after the message box and skips the
				// EnterFromWorld and pathfinding resets below.
				return false;
			}
			
			// These two assignments run for result 0, FAIL_NO_ZONE, FAIL_NO_CHARACTER and any
			// unmatched result.
			PLAYER.EnterFromWorld = true;
			PLAYER.isAutoPathfinding = 0;

			return true;
		}
		
		static void BindCardList(System.Collections.Generic.List<PKS_ZC_ITEM> list){
			
			// The card list is rebuilt from scratch on each call.
			PLAYER.ClearCardList();

			foreach(var card in list)
			{
				DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card",card.type_id);

				// Cards whose data is missing, or whose IsVisible is not 1, go to the invisible
				// list instead of the visible one.
				if(data != null &&
				   data.GetInt("IsVisible") == 1)
				{
					PLAYER.AddCard(card);
				}
				else
				{
					PLAYER.AddInVisibleCard(card);
				}
			}
			
			// Equipment binding and the quick-equip check run after every card has been added,
			// since they depend on the full list.
			PLAYER.BindEquipList();
			PLAYER.hasNewItem = false;
			PLAYER.CheckFastList(PLAYER.QuickEquipMode.OnLine);
		}	
		
		static void BindQuestList(System.Collections.Generic.List<PKS_ZC_QUEST> list){

			PLAYER.ClearQuestList();

			foreach(var quest in list)
			{
				PLAYER.AddQuest(quest);
			}

			// Setting this flag lets quest displays know the list was rebuilt.
			PLAYER.is_invalidate_quest = true;
			
		}

		static bool OnAnotherSiteLogin(MemoryStream stream)
		{
			PKS_ZC_AnotherSiteLogin msg = m_protocol.OnMessageParse<PKS_ZC_AnotherSiteLogin>( stream );

			// Confirming the box reconnects to the barrack and, once connected, switches to the
			// Login scene.
			UI.MessageBox("AnotherSiteLogin",()=>m_protocol.ConnectToBarrack(()=>Singleton<GameManager>.inst.ChangeScene("Login")));

			Panel_Arena panelArena = UI.GetPanelExist<Panel_Arena>();
			// If the arena panel exists and is visible, it adjusts its transform relative to the
			// cloned message box that was just created.
			if(panelArena && panelArena.IsVisible())
				panelArena.MatchMsgBoxTransform("Panel_MessageBox(Clone)");

			return true;
		}

		static void BindPetList(System.Collections.Generic.List<Message.Server.Game.Protocol.ZC.PKS_ZC_MOUNT_PET> list)
		{
			
			PLAYER.ClearPetList();
			
			foreach(var pet in list)
			{
				PLAYER.AddPet(pet);
			}
			
			// Pets are sorted once, after all entries are added.
			PLAYER.SortPetInfoList();
		}

		static void BindSkill(List<PKS_ZC_SKILL_EW> list)
		{
			List<SkillInfo> skillli = new List<SkillInfo>();

			// Empty skill IDs become null entries instead of being skipped, so each position in
			// skillli matches the packet index. For example, IDs [a, empty, b] become [info(slot
			// 0), null, info(slot 2)], and the last SkillInfo argument is that index.
			for (int i = 0; i < list.Count; i++ ) {
				if (!PLAYER.IsEmptySkillID(list[i].Id) )
				{
					SkillInfo skillinfo = new SkillInfo(list[i].Id,list[i].Level,0,i);
					skillli.Add(skillinfo);
					
				}else{
					skillli.Add(null);
				}
			}

			PLAYER.UpdateBasicSkillList(skillli);

			// After the basic skills are replaced, the SkillLevel entry is flagged, and the skill
			// lock refresh is deferred through the delay queue.
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.SkillLevel].Changed = true;

			UI.DelayReflushUIMsg msg = new UI.DelayReflushUIMsg(UI.DelayType.UPDATE_SKILLLOCK, null);
			UI.DelayReflushQue.Enqueue(msg) ;
		}

		static bool OnBackToBarrack(MemoryStream stream)
		{
			// 바락으로 이동
			PKS_ZC_BACK_TO_BARRACK msg = m_protocol.OnMessageParse<PKS_ZC_BACK_TO_BARRACK>( stream );
			// The second quest ID and the saved game info are cleared before reconnecting, and the
			// barrack login then uses the token from this packet.
			PLAYER.secondQuestId = 0;
			Singleton<GameManager>.inst.ClearSaveInfo();
			m_protocol.ConnectToBarrack(()=>BARRACK_REQ.Request_Login(PLAYER.account_id, msg.token, 1, string.Empty));
			return true;
		}

		static bool OnLeaveWorld(MemoryStream stream)
		{
			PKS_ZC_LEAVE_WORLD msg = m_protocol.OnMessageParse<PKS_ZC_LEAVE_WORLD>( stream );
			// State is cleared only when the leave succeeds, and the handler returns true on any
			// result.
			if(msg.result == PKS_ZC_LEAVE_WORLD.RESULT.SUCCESS)
			{
				PLAYER.secondQuestId = 0;
				Singleton<GameManager>.inst.ClearSaveInfo();
			}

			return true;
		}

		static void CheckFirEnter(PKS_ZC_ENTER_ZONE msg)
		{
			float firX = 0.492f;
			float firY = 3.169f;
			
			// Measures how far the zone entry position is from a fixed point on each axis.
			float worldX = Math.Abs(firX - msg.myself.info.posX);
			float worldY = Math.Abs(firY - msg.myself.info.posY);
			
			// The packet's angle is overwritten in place only for zone 2, and only when both axis
			// distances are under 0.01.
			if(msg.zoneID == 2 && worldX < 0.01f && worldY < 0.01f)
			{
				msg.myself.info.angle = 80;
			}
		}
	}
}
