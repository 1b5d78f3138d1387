/*
 * Handlers for server-to-client family messages: each one parses the MemoryStream into its
 * protocol message through m_protocol.OnMessageParse and turns result codes into floating text.
 * Payload data is copied into the FamilyManager, FamilyBattleManager or FamilyDungeonManager
 * singleton, and then that manager's notification method (OnRec..., Update...) runs so it can
 * react to the data just written. The order within a handler therefore matters: manager fields and
 * lists are filled first, and the notification comes last. GetSimpleInfo is the shared converter
 * from a family summary record to FamilyInfo, used by the rank handler. Every handler returns true
 * once the message has been consumed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

public static partial class NET
{
		
	
	//////////////////////////////////////////////////////////////////////////
	internal static partial class GAME_RES
	{

		///////////////////////////////////////////////////////////////////////////////////////////////

		public static bool OnFamilyChangeTitle(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_ASSIGN_FAMILY_TITLE>(stream); 
			// Result 1 is treated as success and applies the new titles; 47 and 43 select their
			// own text keys.
			if (msg.result == 1)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyChangeTitleSuccess"),100,default(Color),400,"UI","Sound/system/button_click_2");
				FamilyManager.Inst.OnRecAssign(msg.memberUid,msg.memberTitle,msg.myTitle);
			}
			else if (msg.result == 47)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyJobLimit"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			else if (msg.result == 43)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyAssignLimit"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			else
			{
				// The numeric code is concatenated into the key given to TEXT.MESSAGE, so result
				// 12 looks up "FamilyChangeTitleFailed 12".
				UI.FloatingBox(TEXT.MESSAGE("FamilyChangeTitleFailed " + msg.result),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			
			// The job operation panel is hidden whatever the result was.
			UI.GetPanel<Panel_FamilyJobOp>().SetVisible(false);
			return true;
		}

		public static bool OnFamilyApplyAcceptResult(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_APPLICATION_AGREE>(stream); 
			// On success each server member record is converted to FamilyMemberInfo before the
			// manager receives both the accepted list and the applications to remove.
			if (msg.result == 1)
			{
				List<FamilyMemberInfo> newMemList = new List<FamilyMemberInfo>();
				for (int i = 0; i < msg.newMemberList.Count; i++)
				{
					PKS_ZC_FAMILY_MEMBER_INFO rec = msg.newMemberList[i];
					FamilyMemberInfo mem = new FamilyMemberInfo();
					mem.Name = rec.name;
					mem.Uid = rec.uid;
					mem.HistoryContribution = rec.contributed;
					// Current contribution starts equal to the historical contribution sent by the
					// server.
					mem.Contribution = mem.HistoryContribution;
					mem.JobID = rec.job;
					// The numeric title is cast straight to the FamilyMemberInfo.Type enum, so the
					// server values must line up with the enum values.
					mem.JobType = (FamilyMemberInfo.Type)rec.title;
					mem.Level = rec.level;
					// DateTime.Parse throws a FormatException if lastLoginTime is not a parsable
					// date, which would abort the whole handler.
					mem.OfflineTime = DateTime.Parse(rec.lastLoginTime);
					mem.Online = rec.isOnline;
                    newMemList.Add(mem);
				}
				FamilyManager.Inst.OnRecAcceptMsg(msg.removeApplyList,newMemList);
			}
			else if (msg.result == 38)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyMemberFull"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			else if (msg.result == 37)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyAlreadyJoinOther"),100,default(Color),400,"UI","Sound/system/button_click_2");
				// Result 37 still forwards removeApplyList, paired with an empty member list, so
				// the manager gets the removals without any new members.
				List<FamilyMemberInfo> newMemList = new List<FamilyMemberInfo>();
				FamilyManager.Inst.OnRecAcceptMsg(msg.removeApplyList,newMemList);
			}
			else
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyApplyAcceptErr"),100,default(Color),400,"UI","Sound/system/button_click_2");
				// Only this generic error path closes the application list panel.
				UI.GetPanel<Panel_FamilyApplyList>().SetVisible(false);
			}
			return true;
		}

		public static bool OnFamilyKick(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_KICK_FAMILY_MEMBER>(stream); 
			// The member operation panel is closed before the result is checked, so it closes on
			// both success and failure.
			UI.GetPanel<Panel_FamilyMemOp>().SetVisible(false);
			if (msg.result == 1)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyKickSuc"),100,default(Color),400,"UI","Sound/system/button_click_2");
				FamilyManager.Inst.OnRecKick(msg.memberUid);
			}
			else
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyKickFailed"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			return true;
		}
		
		/// <summary>
		/// Builds a FamilyInfo from a rank-list summary; the only member placed in MemDic is the
		/// chief, who is also stored as TopOne with job type Top.
		/// </summary>
		public static FamilyInfo GetSimpleInfo(PKS_ZC_FAMILY_SIMPLE_INFO simpleInfo)
		{
			FamilyInfo info = new FamilyInfo();
			info.Name = simpleInfo.familyName;
			info.Level = simpleInfo.level;
			info.TotalMemCnt = simpleInfo.mamberCount;
			info.ID = simpleInfo.fid;
			info.Applied = simpleInfo.applied;
			info.Declaration = simpleInfo.declaration;
			info.Rank = simpleInfo.rank;
			info.HistoryContribution = simpleInfo.contribution;
			// MaxMem is not sent by the server; it is read from the FamilyLevel table row for the
			// family's level.
			DataProperty.Data lvData = DataProperty.DataListManager.inst.GetData("FamilyLevel", simpleInfo.level);
			info.MaxMem = lvData.GetInt("MemberCount");
			FamilyMemberInfo mem = new FamilyMemberInfo();
			mem.Name = simpleInfo.chiefName;
			mem.JobID = simpleInfo.chiefJob;
			mem.JobType = FamilyMemberInfo.Type.Top;
			mem.Uid = simpleInfo.chiefUid;
			mem.faceUrl   = simpleInfo.chiefFaceUrl;
			info.MemDic.Add(mem.Uid,mem);
			info.TopOne = mem;
			info.WeekContribute = simpleInfo.weekContribution;
			return info;
		}

		public static bool OnFamilyRank(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_RANK>(stream); 
			// Types 1 and 2 refill the general family ranking, and types 3 and 4 refill the family
			// battle ranking; any other type is ignored.
			if (msg.type == 1 || msg.type == 2)
			{
				List<FamilyInfo> rankList = FamilyManager.Inst.RankList;
				// The list is cleared in place, so any holder of this same list object sees the
				// new contents.
				rankList.Clear();
				for (int i = 0; i < msg.list.Count; i++)
				{
					PKS_ZC_FAMILY_SIMPLE_INFO info = msg.list[i];
					rankList.Add(GetSimpleInfo(info));
				}
				// The player's own family summary is converted separately from the list and stored
				// before the manager is notified.
				FamilyManager.Inst.RankOwnInfo = GetSimpleInfo(msg.myFamily);
				FamilyManager.Inst.OnRecRank();
			}
			else if (msg.type == 3 || msg.type == 4)
			{
				FamilyBattleManager bMgr = FamilyBattleManager.inst;
				List<FamilyInfo> rankList = bMgr.RankList;
				rankList.Clear();
				// The battle ranking keeps at most 10 entries: a list of 25 yields 10 rows, and a
				// list of 6 yields 6.
				int rankCount = 10;
				if (msg.list.Count < 10)
				{
					rankCount = msg.list.Count;
				}
				for (int i = 0; i < rankCount; i++)
				{
					PKS_ZC_FAMILY_SIMPLE_INFO info = msg.list[i];
					rankList.Add(GetSimpleInfo(info));
				}
				bMgr.RankOwnInfo = GetSimpleInfo(msg.myFamily);
				bMgr.OnRecRank();
			}
			return true;
		}

		public static bool OnFamilyBless(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_BLESS>(stream); 
			if (msg.result == 1)
			{
				SOUND.PlaySound("Sound/system/quest_count",false,null,1f);
				// The contribution value is formatted into the success text.
				UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyBlessSuc"),msg.contribution),100,default(Color),400,"UI","Sound/system/button_click_2");
				// An extReward of 0 means no extra reward; otherwise its name comes from the Card
				// table, and the popup is skipped if there is no row.
				if (msg.extReward != 0)
				{
					DataProperty.Data icon = DataProperty.DataListManager.inst.GetData("Card", msg.extReward);
					if (icon != null)
					{
						string itemName = icon.GetString("ItemName");
						// The displayed extra-reward count is taken from ConstConfig row 1, not
						// from the message.
						int count = DataProperty.DataListManager.inst.GetData("ConstConfig", 1).GetInt("FamilyBlessExtRewardCount");
						UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyBlessExt"), itemName,count), 100, default(Color), 400,"UI","Sound/system/button_click_2");
					}
				}
			}
			else
			{
				// The failure text is also formatted with msg.contribution.
				UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyBlessFailed"), msg.contribution), 100, default(Color), 400,"UI","Sound/system/button_click_2");
			}
			return true;
		}

		public static bool OnFamilyEditContent(MemoryStream stream)
		{
		    var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_CONTENT_EDIT>(stream); 
			if (msg.result == 1)
			{
				// The edit type and new content are passed on unchanged; the manager decides which
				// text they replace.
				FamilyManager.Inst.OnRecEditContent(msg.type,msg.content);
			}
			else
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyEditContentFailed"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			return true;
		}

		public static bool OnFamilyUnlockContribution(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_UNFREEZE_FAMILY_CONTRIBUTION>(stream);
			// Result codes other than 25 and 1 produce no feedback.
			if (msg.result == 25)// Error::FAMILY_JOB_NOT_ENOUGH_DIAMOND : 钻石不足
			{
                UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"), 100, default(Color), 400,"UI","Sound/system/button_click_2");
            }
			else if (msg.result == 1)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyUnlockSuccess"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			return true;
		}

		public static bool OnFamilyHelp(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_HELP_FAMILY_MEMBER>(stream); 
			return true;
		}
		
		public static bool OnFamilyInfoChange(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_NOTIFY>(stream); 
            // The previous family id is captured before it is overwritten, so the chat family
            // channel is rebuilt only when the id actually changes.
            int preFamilyId = FamilyManager.Inst.RealTimeFamilyId;
            int curFamilyId = msg.fild;
			FamilyManager.Inst.RealTimeFamilyId = msg.fild;
			FamilyManager.Inst.RealTimeTitle = msg.title;
			FamilyManager.Inst.RealTimeLevel = msg.level;
			FamilyManager.Inst.HasApplyEvent = msg.hasApplication;
			// The chat family widget is refreshed immediately only when the chat panel is open.
			if (UI.IsPanelVisible<Panel_Chat>())
			{
				UI.GetPanel<Panel_Chat>().UpdateFamilyWidget(); 
			}
			// A true hasApplication raises the Apply red-dot event; a false value does not reset
			// it here.
			if (msg.hasApplication)
			{
				Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Apply].Changed = true;
			}

            UI.DelayReflushUIMsg reflushMsg = new UI.DelayReflushUIMsg(UI.DelayType.CHECK_FAMILY, null);
            // A CHECK_FAMILY refresh is queued on every notification, leaving the UI update to the
            // delayed refresh queue.
            UI.DelayReflushQue.Enqueue(reflushMsg);

            if (preFamilyId != curFamilyId)
            {
                ChatManager.Inst.UpdateFamilyChannel();
            }

			Dictionary<int, FamilyDungeonManager.FamilyDungeonInfo> dic = new Dictionary<int, FamilyDungeonManager.FamilyDungeonInfo>();
			FamilyDungeonManager inst = FamilyDungeonManager.Inst;
            // Dungeon state is reset before applying the server list, so dungeons missing from
            // msg.dungeons keep their reset state.
            inst.ResetDungeonState();
			for (int i = 0; i < msg.dungeons.Count; i++)
			{
				PKS_ZC_FAMILY_DUNGEON_STATE state = msg.dungeons[i];
				// Entries are looked up in Infos by the server's DungeonId and mutated in place.
				FamilyDungeonManager.FamilyDungeonInfo data = inst.Infos[state.DungeonId];
				data.TotalTopDamageName = state.AccumulateDamage;
				data.SingleTopDamangeName = state.SingleDamage;
				data.FastPassFamilyName = state.FirstWin;
				data.RestBlood = state.CurrentHp;
				data.MaxBlood = state.MaxHp;
				data.MTotalDamage = state.Damage;
				data.BattleMemCnt = state.playerNum;
				// RewardGot is true only when RewardState is exactly 1.
				data.RewardGot = state.RewardState == 1 ? true : false;
            }

            // UpdateState runs after every dungeon entry has been written.
            FamilyDungeonManager.Inst.UpdateState();

            if (UI.IsPanelVisible<Panel_FamilyDungeonItem>())
            {
                Panel_FamilyDungeonItem panel_FDI = UI.GetPanel<Panel_FamilyDungeonItem>();
                panel_FDI.Init();
            }
			return true;
		}
		
		public static bool OnFamilyPractice(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_PRACTICE>(stream);
			// Result 1 forwards the gained exp and its multiplier; 55 has its own message, and any
			// other code gets the generic failure text.
			if (msg.result == 1)
			{
				FamilyManager.Inst.OnRecPractice(msg.exp,msg.multiple);
			}
			else if (msg.result == 55)
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyNoContribution"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			else
			{
				UI.FloatingBox(TEXT.MESSAGE("FamilyPracticeFailed"),100,default(Color),400,"UI","Sound/system/button_click_2");
			}
			return true;
		}
				
		public static bool OnFamilyPracticeInfo(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_PRACTICE_INFO>(stream);

            // The waiting indicator is released before the data is applied.
            UI.ReleaseWait();

            for (int i = 0; i < msg.list.Count; i++)
			{
				// Exp is written into the PracticeList entry indexed by each record's id;
				// OnRecPracticeInfo runs after all of them are written.
				FamilyManager.Inst.PracticeList[msg.list[i].id].Exp = msg.list[i].exp;
			}
			FamilyManager.Inst.OnRecPracticeInfo();
			return true;
		}
		
		public static bool OnFamilyNewApplication(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_NEW_FAMILY_APPLICANT>(stream);
			// The message contents are not read; its arrival alone sets the pending-application
			// flag and the Apply red dot.
			FamilyManager.Inst.HasApplyEvent = true;
			Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Apply].Changed = true;
			return true;
		}

		public static bool OnFamilyWarList(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_WAR_LIST>(stream);
			// These war handlers hand the whole parsed message to FamilyBattleManager, which does
			// all interpretation.
			FamilyBattleManager.inst.Init(msg);
			return true;
		}

		public static bool OnFamilyWarMemberList(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_WAR_MEMVER_LIST>(stream);
			FamilyBattleManager.inst.OnMemberList(msg);
			return true;
		}

		public static bool OnFamilySaveWarMemberList(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_SAVE_FAMILY_WAR_MEMBER>(stream);
			FamilyBattleManager.inst.OnSaveSubmitList(msg);
			return true;
		}

		public static bool OnFamilyWarGetReward(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_GET_FAMILY_WAR_REWARD>(stream);
			FamilyBattleManager.inst.OnGetReward(msg);
			return true;
		}

		public static bool OnFamilyWarEnter(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_FAMILY_WAR>(stream);
			FamilyBattleManager.inst.OnEnter(msg);
			return true;
		}

		public static bool OnNoticeFamilyWarMember(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_NOTICE_FAMILY_WAR_MEMBER>(stream);
			FamilyBattleManager.inst.OnNoticeFamilyMember(msg);
			return true;
		}

		public static bool OnFamilyWarCollect(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_COLLECT_ITEM>(stream);
			FamilyBattleManager.inst.OnFamilyWarCollect(msg);

			return true;
		}

		public static bool OnFamilyBattleReward(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_WAR_REWARD>(stream);
			FamilyBattleManager bInst = FamilyBattleManager.inst;
			// Result is reset before any field is written, because the loops below only append to
			// its reward and rank lists.
			bInst.Result.Reset();
			bInst.Result.Score1 = msg.source1;
			bInst.Result.Score2 = msg.source2;
			bInst.Result.FName1 = msg.fname1;
			bInst.Result.FName2 = msg.fname2;
			// IsWin is true only when the server sends 1.
			bInst.Result.IsWin = msg.IsWin == 1 ? true : false;
			bInst.Result.OwnScore = msg.Source;
			bInst.Result.OwnCollect = msg.Count;
			for (int i = 0; i < msg.SourceRewards.Count; i++)
			{
			    PKS_ZC_REWARD_ITEM item = msg.SourceRewards[i];
                int rewardCid = item.RewardId;
                // Reward ids are converted to strings because PLAYER.ParseReward takes the id as
                // text, together with the item count.
                PLAYER.RewardInfo reward = PLAYER.ParseReward(rewardCid.ToString(), item.Number);
				bInst.Result.ScoreReward.Add(reward);
			}
			for (int i = 0; i < msg.WarRewards.Count; i++)
			{
				PKS_ZC_REWARD_ITEM item = msg.WarRewards[i];
				PLAYER.RewardInfo reward = PLAYER.ParseReward(item.RewardId.ToString(), item.Number);
				bInst.Result.FamilyReward.Add(reward);
			}

			for (int i = 0; i < msg.SourceItems.Count; i++)
			{
				// SourceItems fill SourceRank, and CountItems below fill CollectRank; both use the
				// same BattleMemInfo shape with num as Score.
				PKS_ZC_FAMILY_WAR_ITEM memInfo = msg.SourceItems[i];
				FamilyBattleManager.BattleMemInfo sourceInfo = new FamilyBattleManager.BattleMemInfo();
				sourceInfo.Fid = memInfo.fid;
				sourceInfo.Name = memInfo.name;
				sourceInfo.Score = memInfo.num;
				bInst.Result.SourceRank.Add(sourceInfo);
			}
			for (int i = 0; i < msg.CountItems.Count; i++)
			{
				PKS_ZC_FAMILY_WAR_ITEM memInfo = msg.CountItems[i];
				FamilyBattleManager.BattleMemInfo sourceInfo = new FamilyBattleManager.BattleMemInfo();
				sourceInfo.Fid = memInfo.fid;
				sourceInfo.Name = memInfo.name;
				sourceInfo.Score = memInfo.num;
				bInst.Result.CollectRank.Add(sourceInfo);
			}
			bInst.OnRecResult();
			return true;
		}

		public static bool OnFamilyBattleBuffsInfo(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_WAR_BUFFS>(stream);
			FamilyBattleManager bInst = FamilyBattleManager.inst;
			List<int> sortList = new List<int>();
			for (int i = 0; i < msg.Buffs.Count; i++)
			{
				// Each buff's remaining time is written by its sort index and refreshed
				// individually; the collected indices are then passed to UpdateBuffsInfo for one
				// batch update.
				bInst.buffInfo[msg.Buffs[i].sort].RestTime = msg.Buffs[i].time;
				bInst.UpdateBuffInfo(msg.Buffs[i].sort);
				sortList.Add(msg.Buffs[i].sort);
			}
			bInst.UpdateBuffsInfo(sortList);
			return true;
		}
		
		public static bool OnFamilyBattleBuffInfo(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_ADD_FAMILY_WAR_BUFF>(stream);
			FamilyBattleManager bInst = FamilyBattleManager.inst;
			// A single added buff updates only its own slot, with no batch call.
			bInst.buffInfo[msg.sort].RestTime = msg.time;
			bInst.UpdateBuffInfo(msg.sort);
			return true;
		}

		public static bool OnFamilyBattleInfo(MemoryStream stream)
		{

			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_WAR_SORCE>(stream);
			FamilyBattleManager bInst = FamilyBattleManager.inst;
			// Names and scores are rebuilt as two-element lists: index 0 holds side 1 and index 1
			// holds side 2.
			bInst.FamilyNameList.Clear();
			bInst.FamilyNameList.Add(msg.fname1);
			bInst.FamilyNameList.Add(msg.fname2);
			bInst.FamilyScoreList.Clear();
			bInst.FamilyScoreList.Add(msg.source1);
			bInst.FamilyScoreList.Add(msg.source2);
			bInst.AudienceCnt = msg.obsercerCount;
			// The top lists are keyed by member name and rebuilt from scratch on each update.
			bInst.top3ScoreDic.Clear();
			for (int i = 0; i < msg.Sources.Count; i++)
			{
				PKS_ZC_FAMILY_WAR_ITEM mem = msg.Sources[i];
				FamilyBattleManager.BattleMemInfo info = new FamilyBattleManager.BattleMemInfo();
				info.Name = mem.name;
				info.Score = mem.num;
				info.Fid = mem.fid;
				bInst.top3ScoreDic.Add(mem.name, info);
			}
			bInst.top3CollectionDic.Clear();
			for (int i = 0; i < msg.Count.Count; i++)
			{
				PKS_ZC_FAMILY_WAR_ITEM mem = msg.Count[i];
				FamilyBattleManager.BattleMemInfo info = new FamilyBattleManager.BattleMemInfo();
				info.Name = mem.name;
				info.Score = mem.num;
				info.Fid = mem.fid;
				bInst.top3CollectionDic.Add(mem.name, info);
			}
			bInst.UpdateBattleInfo();
			return true;
		}

		public static bool OnFamilyBattleOBReward(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_GET_FAMILY_WAR_OBSERVER_REWARD>(stream);
			// Only result 0 builds the reward name list.
			if ((int)msg.Result == 0)
			{
				List<string[]> names = new List<string[]>();
				// FamilyWar is split on '|' into entries and each entry on ':'; field 0 is the
				// item id, field 2 is kept as the second string, and an entry "5:0:100" yields a
				// coin-name lookup for id 5 with "100".
				string[] Gears = msg.FamilyWar.Split('|');
				for (int i = 0; i < Gears.Length; i++)
				{
					string[] OneInfo = new string[2];
					int CoinCid = ZALVEROUtil.ToInt(Gears[i].Split(':')[0]);
					OneInfo[1] = Gears[i].Split(':')[2];
					// Ids below 1000 resolve through Coin, ids strictly between 40000000 and
					// 50000000 through the Pet table, and all others through the Card table.
					if (CoinCid < 1000)
					{
						OneInfo[0] = Coin.QueryCoinNameCN(CoinCid); //物品名
					}else if(CoinCid >40000000 && CoinCid < 50000000)
					{
						DataProperty.Data pet =  DataProperty.DataListManager.inst.GetData("Pet", CoinCid);
						OneInfo[0] = pet.GetString("PetName"); //物品名
					}
					else
					{
						DataProperty.Data icon = DataProperty.DataListManager.inst.GetData("Card", CoinCid); //道具表
						OneInfo[0] = icon.GetString("ItemName"); //物品名
					}
					names.Add(OneInfo);
				}
                // The collected name pairs are handed to a GameManager coroutine rather than shown
                // here.
                Singleton<GameManager>.inst.StartCoroutine(Singleton<GameManager>.inst.DoMsg(names));
			}
			// This check is separate from the one above, and only the ERROR value shows the
			// failure text.
			if (msg.Result == PKS_ZC_GET_FAMILY_WAR_OBSERVER_REWARD.RESULT.ERROR)
			{
				UI.FloatingBox(TEXT.MESSAGE("FBObserverRewardFailed"), 100, default(Color), 400, "UI",
					"Sound/system/button_click_2");
			}
			return true;
		}

		public static bool OnFamilyDungeonEnter(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_ENTER_FAMILY_DUNGEON>(stream);
			// FULL and COUNT_ERROR have localized texts; any other result shows the literal
			// "FamilyDungeonErr " followed by the result, without going through TEXT.
			switch (msg.Result)
			{
				case PKS_ZC_ENTER_FAMILY_DUNGEON.RESULT.FULL:
					UI.FloatingBox(TEXT.MESSAGE("FullPC"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					break;

				case PKS_ZC_ENTER_FAMILY_DUNGEON.RESULT.COUNT_ERROR:
					UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_DUNGEONENTEREDTIME"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					break;

				default:
					UI.FloatingBox("FamilyDungeonErr " + msg.Result, 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					break;
			}
			return true;
		}

		public static bool OnFamilyDungeonRecFastPassHis(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_FIRST_WIN_LIST>(stream);
			FamilyDungeonManager inst = FamilyDungeonManager.Inst;
			inst.PassedFamily.Clear();
			// Exactly FirPassShowCnt rows are always produced, keyed 0 upward: with a count of 5
			// and 2 records, ranks 1 and 2 are filled and ranks 3 to 5 are blank, while records
			// past the count are ignored.
			for (int i = 0; i < inst.FirPassShowCnt; i++)
			{
				FamilyDungeonManager.PassFamilyInfo info = new FamilyDungeonManager.PassFamilyInfo();
				if (i < msg.Infos.Count)
				{
					info.CheifName = msg.Infos[i].chiefName;
					info.FamilyName = msg.Infos[i].familyName;
					info.PassTime = DateTime.Parse(msg.Infos[i].time);
					info.Rank = i + 1;
				}
				else
				{
					// Padding rows get empty names and a rank, and PassTime is left unset.
					info.CheifName = string.Empty;
					info.FamilyName = string.Empty;
					info.Rank = i + 1;
				}
				inst.PassedFamily.Add(i, info);
			}
			inst.OnRecFastPassHis();
			return true;
		}

		public static bool OnFamilyDungeonRecSingleHis(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_SINGLE_DAMAGE_LIST>(stream);
			FamilyDungeonManager inst = FamilyDungeonManager.Inst;
			inst.SingleDamage.Clear();
			// The player's own rank and damage are first taken from Myself and are overwritten
			// below if the player's uid appears among the shown rows.
			inst.MSingleHis.Rank = msg.Myself.rank;
			inst.MSingleHis.Damage = (ulong)msg.Myself.singleDamage;
			for (int i = 0; i < inst.SingleShowCnt; i++)
			{
				FamilyDungeonManager.DamageInfo info = new FamilyDungeonManager.DamageInfo();
				if (i < msg.Infos.Count)
				{
					info.Rank = i + 1;
					info.Damage = (ulong)msg.Infos[i].singleDamage;
					info.Name = msg.Infos[i].name;
					// The head icon comes from the Job table's face_Icon column for the member's
					// job.
					info.Hud = DataProperty.DataListManager.inst.GetData("Job", msg.Infos[i].job).GetString("face_Icon");
					info.faceUrl = msg.Infos[i].faceUrl;
					if (PLAYER.CurrentActorInfo.uid == msg.Infos[i].uid)
					{
						inst.MSingleHis.Rank = i + 1;
						inst.MSingleHis.Damage = (ulong)msg.Infos[i].singleDamage;
					}
				}
				else
				{
					info.Name = string.Empty;
					info.Rank = i + 1;
				}
				inst.SingleDamage.Add(i, info);
			}
			inst.OnRecSingleDamageHis();
			return true;
		}

		public static bool OnFamilyDungeonRecFamilyDamageHis(MemoryStream stream)
		{
			var msg = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DUNGEON_ACCUMULATE_DAMAGE_LIST>(stream);
			FamilyDungeonManager inst = FamilyDungeonManager.Inst;
			// The player's own rank and damage are set from the message header before the rows are
			// processed.
			inst.MFamilyHis.Rank = msg.rank;
			inst.MFamilyHis.Damage = msg.myself.accumulateDamage;
			inst.TotalDamageRankCnt = msg.totle;
			// TotalDamage is never cleared here, so pages accumulate: offsetRank is the count
			// before this page, and with 20 entries stored a page of 10 gets ranks 21 to 30.
			int offsetRank = inst.TotalDamage.Count;
			for (int i = 0; i < msg.Infos.Count; i++)
			{
				PKS_ZC_FAMILY_ACCUMULATE_DAMAGE rec = msg.Infos[i];
				// An already stored uid only has its damage, rank and face updated; its name and
				// head icon stay as first stored, and the own-rank override below is not applied.
				if (inst.TotalDamage.ContainsKey(msg.Infos[i].uid))
				{
					inst.TotalDamage[rec.uid].Damage = (rec.accumulateDamage);
					inst.TotalDamage[rec.uid].Rank = (offsetRank + i + 1);
					inst.TotalDamage[rec.uid].faceUrl = rec.faceUrl;
				}
				else
				{
					FamilyDungeonManager.DamageInfo info = new FamilyDungeonManager.DamageInfo();
					info.Rank = offsetRank + i + 1;
					info.Damage = msg.Infos[i].accumulateDamage;
					info.Name = msg.Infos[i].name;
					info.Hud = DataProperty.DataListManager.inst.GetData("Job", msg.Infos[i].job).GetString("face_Icon");
					info.Uid = msg.Infos[i].uid;
					info.faceUrl = rec.faceUrl;
					if (PLAYER.CurrentActorInfo.uid == msg.Infos[i].uid)
					{
						// The player's own rank is taken from the row's position when the uid
						// matches, replacing the header rank set above.
						inst.MFamilyHis.Rank = offsetRank + i + 1;
						inst.MFamilyHis.Damage = msg.Infos[i].accumulateDamage;
					}
					inst.TotalDamage.Add(info.Uid, info);
				}
			}
			inst.OnRecFamilyDamageHis();
			return true;
		}
	};
}
