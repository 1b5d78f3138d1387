/*
 * Applies game-server replies for dungeons, the wonder land mode, email and families to client
 * state and to the UI. Each handler parses its message type from the stream with m_protocol,
 * writes the result into PLAYER, TeamManager, EmailManager or FamilyManager, then shows, hides or
 * refreshes panels. Every handler here returns true, whatever the result code. The dungeon result
 * handlers read PLAYER.CurDungeonInfo and PLAYER.DungeonResMode, so those must describe the
 * current run when a reply arrives. Family replies merge into FamilyManager.Inst.FamilyList by
 * family id, so entries and their members build up across messages.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
public static partial class NET
{ 
  internal static partial class GAME_RES
  {
    #region Dungeon
    
    // PKS_ZC_DUNGEON_RAIDS
    private static bool OnDungeonRaids(MemoryStream stream)
    {
      PKS_ZC_DUNGEON_RAIDS res = m_protocol.OnMessageParse<PKS_ZC_DUNGEON_RAIDS>(stream);
      
      
      // Fetched before the branches because the success and stamina/count failure paths place
      // their panels relative to this panel's depth.
      var dungeonPanel = UI.GetPanel<Panel_DungeonEntry>();
      
      if(res.Result == PKS_ZC_DUNGEON_RAIDS.RESULT.SUCCESS)
      {
        var wipeResPanel = UI.GetPanel<Panel_DungeonWipeRes>();
        wipeResPanel.SetWipeRes(res);
        // Only the remaining entry count changes, lowered by the number of raids in the reply: for
        // example 5 entries left and 3 raids gives 2. Stars and the buy-reset count are passed
        // back unchanged, and null passes no star state.
        PLAYER.UpdatePassedDungeon(PLAYER.CurDungeonInfo.ID, PLAYER.CurDungeonInfo.StarNum, 
          PLAYER.CurDungeonInfo.RestEnterCnt - res.Raids.Count, PLAYER.CurDungeonInfo.BuyRestTime, null);
        wipeResPanel.SetVisible(true);
        // Depth + 3 puts the wipe result above the entry panel; the failure toasts below use + 5
        // so they sit higher still.
        wipeResPanel.SetDepth(dungeonPanel.GetComponent<UIPanel>().depth + 3);
        UI.GetPanel<Panel_DungeonEntry>().Invalidate();
      }
      else if(res.Result == PKS_ZC_DUNGEON_RAIDS.RESULT.FAIL_NO_STAMINA)
      {
        var floatingBox = UI.GetPanel<Panel_DungeonToast>();
        floatingBox.ShowToast(TEXT.MESSAGE("DUNGEONFAILED_STAMINA"), dungeonPanel.GetComponent<UIPanel>().depth + 5, 
          0.2f, 0.1f, 400, default(Color));
        floatingBox.SetVisible(true);
      }
      else if(res.Result == PKS_ZC_DUNGEON_RAIDS.RESULT.FAIL_NO_NUMBER)
      {
        var floatingBox = UI.GetPanel<Panel_DungeonToast>();
        floatingBox.ShowToast(TEXT.MESSAGE("DUNGEONFAILED_RESTTIME"), dungeonPanel.GetComponent<UIPanel>().depth + 5, 
          0.2f, 0.1f, 400, default(Color));
        floatingBox.SetVisible(true);
      }      
      else if(res.Result == PKS_ZC_DUNGEON_RAIDS.RESULT.FAIL_NO_RAID_LOTTERY)
      {
        // This failure shows a literal string, unlike the text-table messages above. A result code
        // not listed here gets no feedback at all.
        UI.FloatingBox("You have not enough ticket", dungeonPanel.GetComponent<UIPanel>().depth + 5);
      }
      return true;
    }
    
    // PKS_ZC_DUNGEONSTATES
    private static bool OnDungeonInit(MemoryStream stream)
    {
        // The message is a full snapshot, so local dungeon progress is wiped first and then
        // rebuilt from it.
        PKS_ZC_DUNGEONSTATES res = m_protocol.OnMessageParse<PKS_ZC_DUNGEONSTATES >(stream);
        // Every normal and elite dungeon is reset before the reported states are applied, so a
        // dungeon missing from the message ends up reset instead of keeping old progress.
        PLAYER.PassedDungeonClear();
        foreach(DungeonInfo dInfo in PLAYER.TotalNormalDungeonInfo.Values)
        {
            PLAYER.ResetDungeonInfo(dInfo);
        }
        foreach(DungeonInfo dInfo in PLAYER.TotalEliteDungeonInfo.Values)
        {
            PLAYER.ResetDungeonInfo(dInfo);
        } 
     
        foreach(PKS_ZC_DUNGEON_STATE dstate in res.DungeonStates)
        {
          PLAYER.UpdatePassedDungeon(dstate.DungeonUid, dstate.StarCount, dstate.CurrentNumber, dstate.ResetNum, dstate.StarState);
        }
        // Runs only after every reported state has been applied, so it works from the complete
        // updated data.
        PLAYER.SetProcessingDungeon();
        foreach(var areaReward in res.normalAreaReward)
        {
          // Area ids arrive 1-based and the box status uses a 0-based index: area 1 becomes index
          // 0.
          PLAYER.UpdateDungeonBoxStatus(areaReward.areaId-1, (int)DUNGEON_TYPE.DUNGEON_NORMAL, areaReward.step);
        }
        foreach(var areaReward in res.eliteAreaReward)
        {
          PLAYER.UpdateDungeonBoxStatus(areaReward.areaId-1, (int)DUNGEON_TYPE.DUNGEON_ELITE, areaReward.step);
        }        
        
        // Marks the DungeonUpdate red-dot event as changed so its indicator is recomputed.
        Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.DungeonUpdate].Changed = true;
        return true;
    }
  
    
    // PKS_ZC_DUNGEON_AREA_REWARD
    private static bool OnDungeonBoxReward(MemoryStream stream)
    {
        PKS_ZC_DUNGEON_AREA_REWARD res = m_protocol.OnMessageParse<PKS_ZC_DUNGEON_AREA_REWARD >(stream);
        if(res.result == PKS_ZC_DUNGEON_AREA_REWARD.RESULT.SUCCESS)
        {
          PLAYER.UpdateDungeonBoxStatus(res.areaId - 1, res.dungeonType, res.step);
          // Both callbacks are optional and are invoked only when something has subscribed to
          // them.
          if(PLAYER.ReflushBox != null)
          {
              PLAYER.ReflushBox();
          }
          if(PLAYER.ReflushBoxEvent != null)
          {
              PLAYER.ReflushBoxEvent();
          }
          UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);
        }
        else
        {
          UI.FloatingBox(TEXT.MESSAGE("DungeonBoxFail"), 100);
        }
      // Set on failure as well as success, so the indicator is recomputed either way.
      Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.DungeonUpdate].Changed = true;
      return true;
    }
    
    // PKS_ZC_DUNGEON_REWARD
    private static bool OnDungeonResult(MemoryStream stream)
    {
      PKS_ZC_DUNGEON_REWARD res = m_protocol.OnMessageParse<PKS_ZC_DUNGEON_REWARD>(stream);
      
      // This type is checked before Result and returns early, so none of the general
      // success/failure handling below runs for it, and its result panel opens whatever the result
      // code.
      if(PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 23)
      {
        // Cleared first because the reward and rank lists below are appended to and would
        // otherwise carry over from a previous run.
        TeamManager.Result.Reset();
        TeamManager.Result.Score1 = res.teamDefendReward.Count;
        TeamManager.Result.Score2 = res.teamDefendReward.Kill;
        // A win only when Score is above zero: a score of 0 counts as a loss.
        TeamManager.Result.IsWin = res.teamDefendReward.Score <= 0? false:true;

        // Rewards from the team-defend block go to RewardEx, while the general Rewards list below
        // goes to RewardList.
        for(int i = 0; i < res.teamDefendReward.Rewards.Count; i++)
        {
          PKS_ZC_REWARD_ITEM rwdItem = res.teamDefendReward.Rewards[i];

          PLAYER.RewardInfo rwdInfo = PLAYER.ParseReward(rwdItem.RewardId.ToString(), rwdItem.Number);

          TeamManager.Result.RewardEx.Add(rwdInfo);
        }
           
       for(int i = 0; i < res.Rewards.Count; i++)
        {
          PKS_ZC_REWARD_ITEM rwdItem = res.Rewards[i];

          PLAYER.RewardInfo rwdInfo = PLAYER.ParseReward(rwdItem.RewardId.ToString(), rwdItem.Number);

          TeamManager.Result.RewardList.Add(rwdInfo);
        }
        
        for(int i = 0; i < res.teamDefendReward.rankList.Count; i++)
        {
          PKS_ZC_DAMAGE_RANK rankInfo = res.teamDefendReward.rankList[i];
          TeamManager.BattleMemInfo bInfo = new TeamManager.BattleMemInfo();
          bInfo.rank = rankInfo.rank;
          bInfo.Name = rankInfo.name;
          // The rank entry's damage value is stored as the kill count.
          bInfo.killCnt = rankInfo.damage;
          
          // The row for the current character also fills the player's own rank and count in the
          // result.
          if(rankInfo.uid == PLAYER.current_character_uid)
          {
            TeamManager.Result.teamRank = rankInfo.rank;
            TeamManager.Result.ownKillCnt = rankInfo.damage;
          }
          TeamManager.Result.RankList.Add(bInfo);
        } 
      
        var panel = UI.GetPanel<Panel_TowerResult>();
        panel.SetVisible(true);
        return true;
      }
      
      
      // Outside the early return above, handling depends first on the result code and then on
      // DungeonResMode.
      if(res.Result == PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS)
      {
        if(PLAYER.DungeonResMode == PLAYER.DungeonMode.Dungeon)
        {
          
          var dungeonType = PLAYER.CurDungeonInfo.DungeonType;
          if(dungeonType == (int)DUNGEON_TYPE.DUNGEON_ARENA)
          {
            bool autoFindOpponent = dungeonType == (int)DUNGEON_TYPE.DUNGEON_RUNFOR;
            var arenaPanel = UI.GetPanel<Panel_ArenaResult>();
            arenaPanel.Init(true, autoFindOpponent);
            arenaPanel.SetVisible(true);
            
  
          }
          else if(dungeonType == (int)DUNGEON_TYPE.DUNGEON_WORLD)
          {
              // The whole message is kept on PLAYER for the world boss result panel to read.
              PLAYER.teamBossResMsg = res;
              var bpanel = UI.GetPanel<Panel_WorldBossOver>();
              bpanel.SetVisible(true);
              SOUND.StopBGM(true);
              SOUND.PlaySound("Sound/system/wind", false);
          }
          else if(dungeonType == (int)DUNGEON_TYPE.DUNGEON_FAMILY)
          {
              var famP = UI.GetPanel<Panel_FamilyPartyRes>();
              famP.SetVisible(true);
          }
          else if(dungeonType != (int)DUNGEON_TYPE.DUNGEON_RUNFOR)
          {
              // Reached for any dungeon type other than arena, world, family and RUNFOR. One entry
              // is used up and the star count and star state come from the reply, before the
              // processing dungeon is recomputed.
              PLAYER.UpdatePassedDungeon(PLAYER.CurDungeonInfo.ID, res.StarCount, 
                                         PLAYER.CurDungeonInfo.RestEnterCnt - 1,
                                         PLAYER.CurDungeonInfo.BuyRestTime, res.StarState);
              PLAYER.SetProcessingDungeon();
              var resPanel = UI.GetPanel<Panel_DungeonRes>();
              // The result panel is told to close the UI only for team dungeons.
              resPanel.CloseUI = dungeonType == (int)DUNGEON_TYPE.DUNGEON_TEAM;
              resPanel.SetRes(res);
              // Game time runs at 17% of normal speed while the result panel is shown, alongside
              // stopping the background music and playing the wind sound.
              Time.timeScale = 0.17f;
              SOUND.StopBGM(true);
              SOUND.PlaySound("Sound/system/wind", false);
              resPanel.SetVisible(true);
          }
        }
        else if(PLAYER.DungeonResMode == PLAYER.DungeonMode.Runfor)
        {
            // Records that the result came from the RUNFOR mode; the same flag is set on failure
            // below.
            PLAYER.IsFromRunFor = true;
            var arenaPanel = UI.GetPanel<Panel_ArenaResult>();
            arenaPanel.Init(true, false);
            arenaPanel.SetVisible(true);
        }
        else if(PLAYER.DungeonResMode == PLAYER.DungeonMode.WonderLand)
        {
            // Records stars for the current wonder land stage, recomputes the processing stage,
            // then spends one challenge.
            PLAYER.UpdatePassedWonderLandInfo(PLAYER.CurWLDungeonInfo.ID, res.StarCount, res.StarState);
            PLAYER.UpdateProcessingWonderLandInfo();
            // Decremented locally, for example 3 to 2; the next wonder land state message
            // overwrites this count from the server.
            PLAYER.WondLandRestTime -= 1;
            var resPanel = UI.GetPanel<Panel_WonderLandRes>();
            resPanel.SetRes(res);
            Time.timeScale = 0.17f;
            SOUND.StopBGM(true);
            SOUND.PlaySound("Sound/system/wind", false);
            resPanel.SetVisible(true);          
        }
      }
      else
      {
        // On failure, the dungeon, RUNFOR and wonder land branches mirror the success ones, but
        // team dungeons and wonder land show nothing.
        if(PLAYER.DungeonResMode == PLAYER.DungeonMode.Dungeon)
        {
          var dungeonType = PLAYER.CurDungeonInfo.DungeonType;
          if(dungeonType == (int)DUNGEON_TYPE.DUNGEON_ARENA)
          {
            bool autoFindOpponent = dungeonType == (int)DUNGEON_TYPE.DUNGEON_RUNFOR;
            var arenaPanel = UI.GetPanel<Panel_ArenaResult>();
            arenaPanel.Init(false, autoFindOpponent);
            arenaPanel.SetVisible(true);
          }
          else if(dungeonType == (int)DUNGEON_TYPE.DUNGEON_TEAM)
          {
            
          }
          else
          {
            // The death panel is hidden before the fail panel is shown so the two do not overlap.
            var deadPanel = UI.GetPanel<Panel_Dead>();
            deadPanel.SetVisible(false);
            var failPanel = UI.GetPanel<Panel_DungeonFail>();
            failPanel.Init(false);
            failPanel.SetVisible(true);
          }
        }
        else if(PLAYER.DungeonResMode == PLAYER.DungeonMode.Runfor)
        {
            PLAYER.IsFromRunFor = true;
        }
        else if(PLAYER.DungeonResMode == PLAYER.DungeonMode.WonderLand)
        {
            
        }

      }
       

      return true;
    }
    #endregion
    
    
    #region Wonder Land
    // PKS_ZC_ADD_WONDERLAND_C_NUMBER
    private static bool OnWonderLandBuyEnterNum(MemoryStream stream)
    {
      PKS_ZC_ADD_WONDERLAND_C_NUMBER res = m_protocol.OnMessageParse<PKS_ZC_ADD_WONDERLAND_C_NUMBER>(stream);

      var panel = UI.GetPanel<Panel_WonderLandStage>();
      // A null parse result is treated the same as a failed purchase.
      if(res != null && res.Result == PKS_ZC_ADD_WONDERLAND_C_NUMBER.RESULT.SUCCESS)
      {
        // The server sends the new absolute count, which replaces the local value rather than
        // adding to it.
        PLAYER.WondLandRestTime = res.Number;
        panel.UpdateRestTime();
        UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
      }
      else
      {
        UI.FloatingBox("Buy Enter Num Failed", panel.GetComponent<UIPanel>().depth + 2);  
      }
      return true;
    }
    
    // PKS_ZC_WONDERLAND_STATE
    private static bool OnWonderLandState(MemoryStream stream)
    {
      PKS_ZC_WONDERLAND_STATE res = m_protocol.OnMessageParse<PKS_ZC_WONDERLAND_STATE>(stream);
      
      // A null message is ignored and leaves all wonder land state untouched.
      if(res != null)
      {
          // Reset first because the stages below only write what the message reports.
          PLAYER.WonderlandReset();
          PLAYER.SetPrayMonsterInfo(res.MonsterState);
          PLAYER.PrayCnt = res.RewardCount;
          PLAYER.RedeemCnt = res.RedemptionNumber;
          PLAYER.WondLandRestTime = res.ChallengeCount;
          foreach(PKS_ZC_WONDERLAND_STAGE stage in res.Stages)
          {
            // Stage numbers are 1-based while WLMap is indexed from 0: stage 1 is WLMap[0].
            PLAYER.WLMap[stage.Stage-1].StarCnt = stage.TotalStarCount;
            // BoxReward holds one character per box, and each character is passed with its
            // position. Note that UpdateMapBoxStatus receives the 1-based stage number, unlike the
            // WLMap index above.
            var boxStatus = stage.BoxReward.ToCharArray();
            for(int i = 0; i < boxStatus.Length; i++)
            {
              PLAYER.UpdateMapBoxStatus(stage.Stage, i, boxStatus[i]);  
            }
            for(int i = 0; i < stage.Infos.Count; i++)
            {
              PLAYER.UpdatePassedWonderLandInfo(stage.Infos[i].WonderlandId, stage.Infos[i].StarCount, stage.Infos[i].StarState);
            }
          }
          
          // Recomputed only after every stage's passed info has been applied.
          PLAYER.UpdateProcessingWonderLandInfo();
          // Existence is checked before the panel is fetched, and it is redrawn only when it is
          // visible.
          if(UI.GetPanelExist<Panel_WonderLandStage>() && UI.GetPanel<Panel_WonderLandStage>().IsVisible())
          {
              UI.GetPanel<Panel_WonderLandStage>().Invalidate();
          }

      }
      return true;
    }
    
    // PKS_ZC_WONDERLAND_PRAYER
    private static bool OnWonderLandPray(MemoryStream stream)
    {
      PKS_ZC_WONDERLAND_PRAYER res = m_protocol.OnMessageParse<PKS_ZC_WONDERLAND_PRAYER>(stream);
      // On success the pray panel takes the new degree and counts from the reply and is redrawn.
      if(res.Result == PKS_ZC_WONDERLAND_PRAYER.RESULT.SUCCESS)
      {
        var panel = UI.GetPanel<Panel_WonderLandPray>();
        panel.AlreadyPrayed = true;
        panel.PrayDegree = res.PrayDegree;
        PLAYER.PrayCnt = res.RewardCount;
        PLAYER.RedeemCnt = res.RedemptionNumber;
        PLAYER.SetPrayMonsterInfo(res.MonsterState);
        panel.Invalidate();
      }
      else
      {
        // The failure message is placed relative to the map panel, not the pray panel.
        var panel = UI.GetPanel<Panel_WonderLandMap>();
        UI.FloatingBox("Pray failed", panel.GetComponent<UIPanel>().depth + 2);
      }
      return true;
    }
    
    // PKS_ZC_GET_PRAYER
    private static bool OnWonderLandPrayObtain(MemoryStream stream)
    {
      PKS_ZC_GET_PRAYER res = m_protocol.OnMessageParse<PKS_ZC_GET_PRAYER>(stream);
      // A failed obtain gets no feedback; on success the pray state is cleared and the local pray
      // count drops by one.
      if(PKS_ZC_GET_PRAYER.RESULT.SUCCESS == res.Result)
      {
        var panel = UI.GetPanel<Panel_WonderLandPray>();        
        panel.ResetPray();
        panel.ResetPrayMonsterSlot();
        panel.Invalidate();
        PLAYER.PrayCnt--;
        UI.FloatingBox("Obtain Success!!", panel.GetComponent<UIPanel>().depth + 2);        
      }
      return true;
    }
    
    // PKS_ZC_AREA_REWARD
    private static bool OnWonderLandBoxReward(MemoryStream stream)
    {
        PKS_ZC_AREA_REWARD res = m_protocol.OnMessageParse<PKS_ZC_AREA_REWARD>(stream);
        if(res.Result == PKS_ZC_AREA_REWARD.RESULT.SUCCESS)
        {
          var panel = UI.GetPanel<Panel_WonderLandStage>();
          panel.OnBoxReward();          
        }
      return true;
    }
    #endregion
    
    
    #region Email
    // PKS_ZC_EMAIL_OPENE_BOX
    public static bool OnEmailOpen(MemoryStream stream)
    {
      // The email handlers only parse and pass the whole message to EmailManager.
      PKS_ZC_EMAIL_OPENE_BOX res = m_protocol.OnMessageParse<PKS_ZC_EMAIL_OPENE_BOX>(stream);
      EmailManager.OnEmailOpen(res);
      return true;
    }

    // PKS_ZC_EMAIL_READ
    public static bool OnEmailDetail(MemoryStream stream)
    {
        PKS_ZC_EMAIL_READ res = m_protocol.OnMessageParse<PKS_ZC_EMAIL_READ>(stream);
        EmailManager.OnEmailDetail(res);
        return true;
    }

    // PKS_ZC_ATTACHMENT_PICKUP
    public static bool OnEmailAttachment(MemoryStream stream)
    {
        PKS_ZC_ATTACHMENT_PICKUP res = m_protocol.OnMessageParse<PKS_ZC_ATTACHMENT_PICKUP>(stream);
        EmailManager.OnEmailAttachment(res);
        return true;
    }

    // PKS_ZC_EMAIL_REMIND
    public static bool OnEmailRemind(MemoryStream stream)
    {
        PKS_ZC_EMAIL_REMIND res = m_protocol.OnMessageParse<PKS_ZC_EMAIL_REMIND>(stream);
        EmailManager.OnRemind(res);
        return true;
    }
    // PKS_ZC_UPDATE_EMAILITEMS
    public static bool OnEmailItemsUpdate(MemoryStream stream)
    {
        PKS_ZC_UPDATE_EMAILITEMS res = m_protocol.OnMessageParse<PKS_ZC_UPDATE_EMAILITEMS>(stream);
        EmailManager.OnEmailItemsUpdate(res);
        return true;
    }
    #endregion
    
    #region Family
    // PKS_ZC_FAMILY_LIST
    public static bool OnFamilyInfo(MemoryStream stream)
    {
        PKS_ZC_FAMILY_LIST res = m_protocol.OnMessageParse<PKS_ZC_FAMILY_LIST>(stream);
        var mgr = FamilyManager.Inst;
        // TotalCnt comes from the server's count and can differ from the number of entries in this
        // list.
        mgr.TotalCnt = res.familyCnt;
        
        for(int i = 0; i < res.familyList.Count;i++)
        {
          FamilyInfo fmInfo = null;
          PKS_ZC_FAMILY_SIMPLE_INFO simpleInfo = res.familyList[i];
          // An existing entry is reused so that members gathered from earlier messages, such as a
          // detail reply, are kept.
          if(mgr.FamilyList.ContainsKey(simpleInfo.fid))
          {
            fmInfo = mgr.FamilyList[simpleInfo.fid];
          }
          else
          {
            fmInfo = new FamilyInfo();
          }   
          
          fmInfo.Name = simpleInfo.familyName;
          fmInfo.Level = simpleInfo.level;
          fmInfo.TotalMemCnt = simpleInfo.mamberCount;
          fmInfo.ID = simpleInfo.fid;
          fmInfo.Applied = simpleInfo.applied;
          fmInfo.Declaration = simpleInfo.declaration;
          fmInfo.Rank = simpleInfo.rank;
          
          // MaxMem is looked up in the FamilyLevel table by family level.
          Data fData = DataListManager.inst.GetData("FamilyLevel", simpleInfo.level);
          fmInfo.MaxMem = fData.GetInt("MemberCount");
          // The chief is added when absent, with the Top job type; when already present, only the
          // name, job, level and face fields are refreshed.
          if(!fmInfo.MemDic.ContainsKey(simpleInfo.chiefUid))
          {
            FamilyMemberInfo chief = new FamilyMemberInfo();
            chief.Name = simpleInfo.chiefName;
            chief.JobID = simpleInfo.chiefJob;
            chief.JobType = FamilyMemberInfo.Type.Top;
            chief.Uid = simpleInfo.chiefUid;
            chief.Level = simpleInfo.level;
            chief.faceUrl = simpleInfo.chiefFaceUrl;
            fmInfo.MemDic.Add(chief.Uid, chief);
          }
          else
          {
            fmInfo.MemDic[simpleInfo.chiefUid].Name = simpleInfo.chiefName;
            fmInfo.MemDic[simpleInfo.chiefUid].JobID = simpleInfo.chiefJob;
            fmInfo.MemDic[simpleInfo.chiefUid].Level = simpleInfo.level;
            fmInfo.MemDic[simpleInfo.chiefUid].faceUrl = simpleInfo.chiefFaceUrl;
          }
          // TopOne points at the dictionary entry, so later updates to that member show through
          // it.
          fmInfo.TopOne = fmInfo.MemDic[simpleInfo.chiefUid];
          
          // A new entry is registered only after all of its fields have been filled.
          if(!mgr.FamilyList.ContainsKey(fmInfo.ID))
          {
            mgr.FamilyList.Add(fmInfo.ID, fmInfo);
          }
        }
        
        // The list refresh passes false, while the detail reply passes true.
        mgr.UpdateFamilyPage(false);
        return true;
    }
    
    // PKS_ZC_FAMILY_DETAIL_INFO
    public static bool OnFamilyDetailInfo(MemoryStream stream)
    {
        PKS_ZC_FAMILY_DETAIL_INFO res = m_protocol.OnMessageParse<PKS_ZC_FAMILY_DETAIL_INFO>(stream);
        var mgr = FamilyManager.Inst;
        FamilyInfo info = null;
        // Unlike the list reply, an unknown family is registered immediately and then filled in.
        if(mgr.FamilyList.ContainsKey(res.fid))
        {
          info = mgr.FamilyList[res.fid];
        }
        else
        {
          info = new FamilyInfo();
          mgr.FamilyList.Add(res.fid, info);
        }
        info.ID = res.fid;
        info.Level = res.familyLevel;
        info.HistoryContribution = res.contribution;
        info.Declaration = res.declaration;
        info.Announcement = res.notice;
        info.OnlineCnt = res.onlineCnt;
        info.TotalMemCnt = res.memberCnt;
        info.Name = res.familyName;
        
        Data fData = DataListManager.inst.GetData("FamilyLevel", res.familyLevel);
        info.MaxMem = fData.GetInt("MemberCount");
        // Each reported member replaces any earlier object under the same uid. Members already in
        // MemDic but missing from this reply are left in place.
        for(int i = 0; i < res.memberList.Count; i++)
        {
          FamilyMemberInfo mInfo = new FamilyMemberInfo();
          PKS_ZC_FAMILY_MEMBER_INFO smInfo = res.memberList[i];
          mInfo.Name = smInfo.name;
          mInfo.Uid = smInfo.uid;
          mInfo.HistoryContribution = smInfo.contributed;
          mInfo.Contribution = mInfo.HistoryContribution;
          mInfo.JobID = smInfo.job;
          // The numeric title is cast straight to the member type enum.
          mInfo.JobType = (FamilyMemberInfo.Type)smInfo.title;
          mInfo.Level = smInfo.level;
          // DateTime.Parse throws on a string it cannot read, which ends the handler before the
          // remaining members and page update run.
          mInfo.OfflineTime = DateTime.Parse(smInfo.lastLoginTime);
          mInfo.Online = smInfo.isOnline;
          mInfo.faceUrl = smInfo.faceUrl;
          if(info.MemDic.ContainsKey(mInfo.Uid))
          {
            info.MemDic[mInfo.Uid] = mInfo; 
          }
          else
          {
            info.MemDic.Add(mInfo.Uid, mInfo);
          }

          if(mInfo.JobType == FamilyMemberInfo.Type.Top)
          {
            info.TopOne = mInfo;
          }
          
          // The member matching the current actor becomes the manager's current member info.
          if(mInfo.Uid == PLAYER.CurrentActorInfo.uid)
          {
            mgr.CurMemInfo = mInfo;
          }
        }

        // On the first detail reply, the chat family widget is also updated, and the chat family
        // channel too when RealTimeFamilyId is -1.
        if(mgr.CurInfo == null)//enter family page first time.
        {
          mgr.CurInfo = info;
          if(mgr.RealTimeFamilyId == -1)
          {
            ChatManager.Inst.UpdateFamilyChannel();
          }
          UI.GetPanel<Panel_Chat>().UpdateFamilyWidget();
        }
        else //already in family page.
        {
          mgr.CurInfo = info;
        }
        
        mgr.UpdateFamilyPage(true);
        return true;
        
    }
    
    /// <summary>
    /// A positive fid means a family was found. A result from another camp is passed to
    /// OnSearchResult as null with true. Otherwise the list holds one family, or none when fid is 0
    /// or below, and is passed with false.
    /// </summary>
    public static void OnFamilySearch(PKS_ZC_FAMILY_SIMPLE_INFO msg, int campId)
    {
        List<FamilyInfo> infoList = new List<FamilyInfo>();
        var mgr = FamilyManager.Inst;
        if(msg.fid > 0)
        {
          if(campId != (int)PLAYER.campType)
          {
            FamilyManager.Inst.OnSearchResult(null, true);
            return;
          }
          
          // The search result is built as a new object and is not merged into FamilyList.
          FamilyInfo info = new FamilyInfo();
          info.Name = msg.familyName;
          info.Level = msg.level;
          info.TotalMemCnt = msg.mamberCount;
          info.ID = msg.fid;
          info.Declaration = msg.declaration;
          info.Rank = msg.rank;
          
          Data fData = DataListManager.inst.GetData("FamilyLevel", info.Level);
          info.MaxMem = fData.GetInt("MemberCount");
          FamilyMemberInfo chief = new FamilyMemberInfo();
          chief.Name = msg.chiefName;
          chief.JobID = msg.chiefJob;
          chief.JobType = FamilyMemberInfo.Type.Top;
          chief.Uid = msg.chiefUid;
          chief.faceUrl = msg.chiefFaceUrl;
          info.MemDic.Add(chief.Uid, chief);
          info.TopOne = chief;
          
          infoList.Add(info);
        }
        mgr.OnSearchResult(infoList, false);
    }
    
    // PKS_ZC_SEARCH_FAMILY
    public static bool OnFamilySearchResult(MemoryStream stream)
    {
        PKS_ZC_SEARCH_FAMILY res = m_protocol.OnMessageParse<PKS_ZC_SEARCH_FAMILY>(stream);
        // The search reply only unpacks its info and camp for OnFamilySearch.
        OnFamilySearch(res.info, res.camp);
        
        return true;
    }
    
    // PKS_ZC_JOIN_FAMILY
    public static bool OnFamilyJoinResult(MemoryStream stream)
    {
        PKS_ZC_JOIN_FAMILY res = m_protocol.OnMessageParse<PKS_ZC_JOIN_FAMILY>(stream);
        
        // The wait state is released and the family info panel hidden before any outcome is shown.
        UI.ReleaseWait();
        var wnd = UI.GetPanel<Panel_FamilyInfo>();
        wnd.SetVisible(false);
        // Result 1 sends the application and passes the returned list on; result 82 shows the
        // leave-time error; any other code shows a generic failure.
        if(res.result == 1)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilyApplySend"), 100);
          FamilyManager.Inst.OnRecApplyFamily(res.list);
        }
        else if(res.result == 82)
        {
          // The leave time limit text is read from row 1 of the FamilyConfig table and inserted
          // into the message.
          Data fData = DataListManager.inst.GetData("FamilyConfig", 1);
          string note = fData.GetString("LeaveFamilyTimeLimit");
          UI.FloatingBox(string.Format(TEXT.MESSAGE("LeaveFamilyTimeError"),note), 100);
        }
        else
        {
          UI.FloatingBox(TEXT.MESSAGE("Apply failed"), 100);
        }
        return true;
    }
    
    
    
    // PKS_ZC_CREATE_FAMILY
    public static bool OnFamilyCreateResult(MemoryStream stream)
    {
        PKS_ZC_CREATE_FAMILY res = m_protocol.OnMessageParse<PKS_ZC_CREATE_FAMILY>(stream);
        
        var mgr = FamilyManager.Inst;
        // Codes 40 and 42 clear the entered name and leave the create panel open. Codes 52 and 61
        // show an error but still call OnCreateCB as on success. Unlisted codes show the numeric
        // code itself.
        if(res.result == 1)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilyCreateSuccess"), 100);
          mgr.OnCreateCB();
        }
        else if(res.result == 40)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilyNameError"), 100);
          UI.GetPanel<Panel_FamilyCreate>().ResetName();

        }
        else if(res.result == 42)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilySameName"), 100);
          UI.GetPanel<Panel_FamilyCreate>().ResetName();
        }
        else if(res.result == 52)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilyDeclarationError"), 100);          
          mgr.OnCreateCB();
        }
        else if(res.result == 61)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilyNameNumber"), 100);
          mgr.OnCreateCB();
        }
        else
        {
          UI.FloatingBox(string.Format(TEXT.MESSAGE("ErrorCode"),res.result), 100);
        }
        
        return true;
    }

    // PKS_ZC_FAMILY_APPLY_LIST
    public static bool OnFamilyApplyList(MemoryStream stream)
    {
      PKS_ZC_FAMILY_APPLY_LIST res = m_protocol.OnMessageParse<PKS_ZC_FAMILY_APPLY_LIST>(stream);

      // The applications are converted into a new list each time and handed over as a whole with
      // the server's apply count.
      List<ApplyInfo> applyList = new List<ApplyInfo>();
      for(int i = 0; i < res.list.Count; i++)
      {
        PKS_ZC_FAMILY_APPLICATION_INFO info = res.list[i];
        var aInfo = new ApplyInfo();
        aInfo.Job = info.job;
        aInfo.Level = info.level;
        aInfo.Name = info.name;
        aInfo.Power = info.power;
        // DateTime.Parse throws on an unreadable apply time, which stops the list from being
        // passed on.
        aInfo.Time = DateTime.Parse(info.applyTime);
        aInfo.Uid = info.uid;
        aInfo.faceUrl = info.faceUrl;
        applyList.Add(aInfo);
      }
      
      FamilyManager.Inst.RecApplyListCB(applyList, res.applyCount);
      
      return true;
    }
    
    
    /// <summary>
    /// Result 1 leaves the family and flags the Apply red-dot event; 48 shows a chief-specific
    /// message.
    /// </summary>
    public static bool OnFamilyQuit(MemoryStream stream)
    {
        PKS_ZC_QUIT_FAMILY res = m_protocol.OnMessageParse<PKS_ZC_QUIT_FAMILY>(stream);
        if(res.result == 1)
        {
          FamilyManager.Inst.OnQuit();
          Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Apply].Changed = true;
        }
        else if(res.result == 48)
        {
          UI.FloatingBox(TEXT.MESSAGE("FamilyChiefQuit"), 100);         
        }
        else
        {
          // Other codes show this literal key string rather than a text-table message.
          UI.FloatingBox("FamilyQuitFailed", 100);            
        }
        return true;
    }
    #endregion
  }
}
