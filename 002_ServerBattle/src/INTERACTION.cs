/*
 * Routes NPC interaction messages by name to client-side handlers, and sends the player's own
 * interaction replies to the server through NET.GAME_REQ.Interact. OnInteraction covers messages
 * for the local player: quest dialogs, dungeon entry, warp lists, gathering, camp battle notices,
 * the world boss, wedding requests and a holiday check. OnInteractionBroadCast shows comments and
 * effects on an actor. Several handlers pick a row from a data list named by the actor's jobID by
 * matching the current hour against its StartTime and EndTime. The static CurNpcId and
 * CurNpcDialogId fields hold the NPC and dialog of the latest wedding request.
 */
using System.Collections.Generic;
using Util;
using UnityEngine;

public static class INTERACTION
{
    /// <summary>
    /// Set in this class only by WeddingCheck, just before the wedding registry request is sent.
    /// </summary>
    public static int CurNpcId = 0;
    public static int CurNpcDialogId = 0;

    static INTERACTION()
    {

    }

    /// <summary>
    /// 대화 창을 보낸다
    /// </summary>
    public static void Response(string message, string argString = "", int argInt = 0, float argFloat = 0.0f)
    {
        // Forwards the reply unchanged; the optional arguments default to empty or zero when a
        // message carries no payload.
        NET.GAME_REQ.Interact(message, argString, argInt, argFloat);
    }

    /// <summary>
    /// 대화창 담(message), 내용(argString), 숫자(argInt), 실수(argFloat)
    /// </summary>
    public static void OnInteraction(Actor actor, string message, string argString, int argNumber, float argFloat)
    {
        // Compares the message with each known name in turn and calls the first match. The
        // handlers read the shared arguments differently: Collect and Grab treat argNumber as a
        // skill id, and Priest treats it as a dialog id. An unknown name falls through to the
        // Holiday check on the actor's NPC data, and when Holiday is not 1 nothing happens.
        if (message == "QuestComplete")
        {
            OnQuestComplete(actor, argString, argNumber, argFloat);
        }
        else if (message == "SelectDlg")
        {
            OnSelectDlg(actor, argString, argNumber, argFloat);
        }
        else if (message == "ReviveNPC")
        {
            OnReviveNPC(actor, argString, argNumber, argFloat);
        }
        else if (message == "RewardCard")
        {
            OnMessageRewardCard(actor, argString, argNumber, argFloat);
        }
        else if (message == "QuestInfo")
        {
            OnQuestInfo(actor, argString, argNumber, argFloat);
        }
        else if (message == "Warp")
        {
            OnWarpList(actor, argString, argNumber, argFloat);
        }
        else if (message == "Test_Message_1")
        {
            OnMessage_Test_1(actor, argString, argNumber, argFloat);
        }
        else if (message == "Test_Message_2")
        {
            OnMessage_Test_2(actor, argString, argNumber, argFloat);
        }
        else if (message == "NPC_Comment")
        {
            OnMessage_NPC_Comment(actor, argString, argNumber, argFloat);
        }
        else if (message == "MessageLine")
        {
            OnMessage_MessageLine(actor, argString, argNumber, argFloat);
        }
        else if (message == "NPC_QuestInfo")
        {
            OnNPCJobQuestInfo(actor, argString, argNumber, argFloat);
        }
        else if (message == "NPC_DungeonOpen")
        {
            OnNPCDungeonOpen(actor, argString, argNumber, argFloat);
        }
        else if(message == "Collect")
        {
            OnNPCCollect(actor,argNumber);
        }
        else if (message == "CampBattleNpc")
        {
            OpenTeamGuard();
        }
        else if (message == "CampBattleNpcNotOpen")
        {
            CampBattleNPCNotOpen();
        }
        else if (message == "BattleClose")
        {
            CampBattleFlagNotOpen();
        }
        else if (message == "Grab")
        {
            OnCampBattleFlagGrab(actor,argNumber);
        }
        else if (message == "RoyalProcess")
        {
            // The number is compared with the player's camp in CampBattleProcessing to choose
            // which flag message is shown.
            CampBattleProcessing(2);
        }
        else if (message == "FreedomProcess")
        {
            CampBattleProcessing(1);
        }
        else if (message == "AlreadyInOurSide")
        {
            CampBattleFlagAlreadyInOurSide();
        }
        else if (message == "TeamBossGone")
        {
            TeamBossGone();
        }
        else if (message == "WorldBoss")
        {
            ReachWorldBoss(actor);
        }
        else if (message == "Priest")
        {
            WeddingCheck(actor.Info.id, argNumber);
        }
        else if (actor.npcData.GetInt("Holiday") == 1)
        {
            // Players who pass verification 129 get the holiday activity panel, and everyone else
            // sees this NPC's normal quest dialog.
            if (Util.Verification.Verify(129, (Util.Conditions)PLAYER.CurrentActor))
                ChristmasGift();
            else
                OnNPCJobQuestInfo(actor, argString, argNumber, argFloat);
        }
    }

    /// <summary>
    /// Uses its own name table for broadcast messages, and any name not listed is ignored.
    /// </summary>
    public static void OnInteractionBroadCast(Actor actor, string message, string argString, int argNumber, float argFloat)
    {

        if (message == "NpcComment")
        {
            OnBroadCast_NPCComment(actor, argString, argNumber, argFloat);
        }
        else if (message == "QuestCompleteEffect")
        {
            OnBroadCast_QuestCompleteEffect(actor, argString, argNumber, argFloat);
        }
        else if (message == "BlessEffect")
        {
            OnBroadCast_BlessEffect(actor, argString, argNumber, argFloat);
        }
        else if (message == "QuestCompleteComment")
        {
            OnBroadCast_QuestCompleteComment(actor, argString, argNumber, argFloat);
        }
        else if (message == "Test_BroadCast_1")
        {
            OnBroadCast_Test_1(actor, argString, argNumber, argFloat);
        }
        else if (message == "Test_BroadCast_2")
        {
            OnBroadCast_Test_2(actor, argString, argNumber, argFloat);
        }
    }

    /// <summary>
    /// Scans rows 1 to 24 of the list named by the actor's jobID and stops at the first row whose
    /// hours cover the current hour, with StartTime inclusive and EndTime exclusive. At 14:30 a row
    /// with 12 and 18 matches, but one with 14 and 14 does not. A missing row also ends the scan
    /// and leaves data null, which selects the NPC sheet's CommentID instead.
    /// </summary>
    static void OnBroadCast_NPC(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        string jobID = actor.Info.jobID;

        DataProperty.Data data = DataProperty.DataListManager.inst.GetData(jobID, 1);

        int id = 0;

        for (id = 1; id <= 24; id++)
        {
            data = DataProperty.DataListManager.inst.GetData(jobID, id);

            if (data == null) break ;

            if (data.GetInt("StartTime") <= System.DateTime.Now.ToString("HH").ToInt())
            {
                if (data.GetInt("EndTime") > System.DateTime.Now.ToString("HH").ToInt())
                {
                    break;
                }
            }
        }

        // 데이터가 없으면 기타로 띄워준다
        if (data != null)
        {
            int card = data.GetInt("QuestCard");
            int gold = data.GetInt("RewardGold");
            int exp = data.GetInt("RewardEXP");
            int item = data.GetInt("RewardCard");

            string text = TEXT.LABEL(data.GetString("TextID"));

            actor.PlayComment(actor.Info.name, text, 2);
        }
        else
        {
            DataProperty.Data npcData = DataProperty.DataListManager.inst.GetData("NPC", jobID);
            string text = TEXT.LABEL(npcData.GetInt("CommentID"));

            actor.PlayComment(actor.Info.name, text, 2);
        }
    }

    /// <summary>
    /// Skips the hourly rows and goes straight to the NPC sheet's CommentID for the actor's jobID.
    /// </summary>
    static void OnBroadCast_NPCComment(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        string jobID = actor.Info.jobID;
        
        // 게임에 등장하지 않는 NPC는 NPC 시트에만 등록되어 있기 때문에 NPC 시트를 가지고온다.
        DataProperty.Data npcData = DataProperty.DataListManager.inst.GetData("NPC", jobID);
        string text = TEXT.LABEL(npcData.GetInt("CommentID"));

        actor.PlayComment(actor.Info.name, text, 2);
    }

    static void OnBroadCast_Test_1(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        string[] text =
        {
            "안녕하세용?",
            "퀘스트가 배고파...",
            "다음 마슬 가보자고!!"
        };

        // Random.Range with int arguments excludes the upper bound, so randNum is 0, 1 or 2, one
        // index for each line in text.
        int randNum = Random.Range(0, 3);

        // argString picks the reaction: Emoticon plays emoticon number argNumber, and Comment
        // shows a random line above the actor.
        if (argString == "Emoticon")
        {
            actor.PlayEmoticon(argNumber);
        }
        else if (argString == "Chat")
        {
            string msg = "[FFFF00]" + actor.Info.name + "님 말합니다 : [-]" + text[randNum];

        }
        else if (argString == "Comment")
        {
            actor.PlayComment(actor.Info.name, text[randNum], 2);
        }
    }

    static void OnBroadCast_QuestCompleteEffect(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

    }

    static void OnBroadCast_BlessEffect(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        // Attaches the regenerate buff effect to the actor, then refreshes the resource display of
        // the simple player info panel.
        string res = @"Buff/Eff_Buff_Regenerate";
        actor.AddEffect(res, 3, 0.5f);

        UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Resources();
    }

    /// <summary>
    /// 퀘스트 완료 수락 시 대사
    /// </summary>
    static void OnBroadCast_QuestCompleteComment(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        string jobID = actor.Info.jobID;

        DataProperty.Data data = DataProperty.DataListManager.inst.GetData(jobID, 1);

        // Without a row 1 in the jobID list, no comment is shown. Otherwise the hour scan runs and
        // the QuestTextID label is played.
        if (data == null) return;

        for (int i = 1; i <= 8; i++)
        {
            data = DataProperty.DataListManager.inst.GetData(jobID, i);

            if (data == null) break;

            if (data.GetInt("StartTime") <= System.DateTime.Now.ToString("HH").ToInt())
            {
                if (data.GetInt("EndTime") > System.DateTime.Now.ToString("HH").ToInt())
                {
                    break;
                }
            }
        }


        string text = TEXT.LABEL("QuestTextID");

        actor.PlayComment(actor.Info.name, text, 2);

    }

    static void OnBroadCast_Test_2(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        string res = string.Empty;

        Vector3 pos = actor.View_Pos;

        // Response_One attaches its effect to the actor; the other two play a free-standing effect
        // one unit above the actor's view position.
        if (argString == "Response_One")
        {
            res = @"Effect_Test/particle/buff_bloodlust";
            actor.AddEffect(res, 3, 1.0f);
        }
        else if (argString == "Response_Two")
        {
            res = @"Effect_Test/particle/hit_fire";
            pos = pos + Vector3.up * 1.0f;
            EFF.PlayEffect(res, pos, 3);
        }
        else if (argString == "Response_Three")
        {
            res = @"Effect_Test/particle/ground_fire_explosion";
            pos = pos + Vector3.up * 1.0f;
            EFF.PlayEffect(res, pos, 3);
        }
    }

    /// <summary>
    /// This and the camp battle notices below share the same floating box settings and differ only
    /// in the message key.
    /// </summary>
    static void TeamBossGone()
    {
        UI.FloatingBox(TEXT.MESSAGE("TeamBossGone"),100, default(Color),400, "UI", "Sound/system/button_click_2");
    }

    static void ReachWorldBoss(Actor actor)
    {
        // Builds the team boss dungeon from the NPC's data and stores it on PLAYER. Its DungeonID
        // then gives the dungeon info, whose SceneID sets the team type before the type list is
        // requested.
        PLAYER.curTBDInfo = new TeamBossDungeon(actor.npcData);
        DungeonInfo info = PLAYER.GetDungeonInfo(PLAYER.curTBDInfo.DungeonID);
        TeamManager.SetTeamType(info.SceneID);
        TeamManager.GetTeamTypeList(info.SceneID);
    }

    static void WeddingCheck(int npcId, int dialogId)
    {
        // The NPC id and dialog id are stored in the shared static fields before the request goes
        // out.
        INTERACTION.CurNpcId = npcId;
        INTERACTION.CurNpcDialogId = dialogId;
        WeddingManager.inst.SendWeddingGoRegistryRequest(1);

    }
    static void ChristmasGift()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Panel_ChristmasActivity panel = UI.GetPanel<Panel_ChristmasActivity>();
        panel.SetVisible(true, false, false);
    }
    

    static void CampBattleProcessing(int camp)
    {
        // Camp is cast to int to match the number passed by the dispatcher: an equal value shows
        // FlagProtect and a different one shows FlagStop.
        int myCamp = (int)PLAYER.CurrentActorInfo.Camp;
        if(camp == myCamp)
        {
            UI.FloatingBox(TEXT.MESSAGE("FlagProtect"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("FlagStop"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    static void CampBattleFlagAlreadyInOurSide()
    {
        UI.FloatingBox(TEXT.MESSAGE("FlagAlreadyInOurSide"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }
    static void CampBattleFlagNotOpen()
    {
        UI.FloatingBox(TEXT.MESSAGE("CampBattleFlag"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }
    static void CampBattleNPCNotOpen()
    {
        UI.FloatingBox(TEXT.MESSAGE("CampBattleNpcNotOpen"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }
    
    static void OpenTeamGuard()
    {
        Panel_TeamGuardDungeon panel = UI.GetPanel<Panel_TeamGuardDungeon>();
        panel.SetVisible(true, false, false);
        panel.Init(14);
    }

    /// <summary>
    /// Records the collect target and skill on the player, gives the player a locally built skill
    /// packet carrying skillID, and stops auto pathfinding. It then shows the flag grab panel with
    /// the target's CollectionText and enters the SKILL state. IsCollectFlag is set here but not in
    /// OnNPCCollect.
    /// </summary>
    static void OnCampBattleFlagGrab(Actor actor,int skillID)
    {
        PLAYER.CurrentActor.IsCollecting = true;
        PLAYER.CurrentActor.CollectSkillID = skillID;
        PLAYER.CurrentActor.CollectTargetID = actor.Info.id;
        
        Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL skill;
        skill = new Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL();
        skill.skill_id = skillID;

        PLAYER.CurrentActor.skill_id = skillID;
        // SetSkill runs before ChangeState, so the SKILL state is entered with this skill already
        // assigned.
        PLAYER.CurrentActor.SetSkill(skill);

        PLAYER.isAutoPathfinding = 0;
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Skill", skillID);
        float f_CastingTime = data.GetFloat("CastingTime");

        Panel_FlagGrab panel = UI.GetPanel<Panel_FlagGrab>();
        panel.text = actor.GoodsData.GetString("CollectionText");
        panel.SetVisible(true, false, false);
        PLAYER.CurrentActor.IsCollectFlag = true;
        PLAYER.CurrentActor.ChangeState(CharacterState.SKILL,true);
    }
    public static void OnNPCCollect(Actor actor, int skillID)
    {
        // When the actor test fails, the second branch records no target id, shows label 5211
        // instead of the target's CollectionText and resets the battle assist state to None;
        // otherwise both branches match.
        if(actor)
        {
            PLAYER.CurrentActor.IsCollecting = true;
            PLAYER.CurrentActor.CollectSkillID = skillID;
            PLAYER.CurrentActor.CollectTargetID = actor.Info.id;

            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL skill;
            skill = new Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL();
            skill.skill_id = skillID;

            PLAYER.CurrentActor.skill_id = skillID;
            PLAYER.CurrentActor.SetSkill(skill);

            PLAYER.isAutoPathfinding = 0;
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Skill", skillID);
            float f_CastingTime = data.GetFloat("CastingTime");

            Panel_Collection panel = UI.GetPanel<Panel_Collection>();
            panel.text = actor.GoodsData.GetString("CollectionText");
            // The panel's TotalTime is the skill's CastingTime from the Skill sheet.
            panel.TotalTime = f_CastingTime;
            panel.SetVisible(true, false, false);
            PLAYER.CurrentActor.ChangeState(CharacterState.SKILL,true);
        }
        else
        {
            PLAYER.CurrentActor.IsCollecting = true;
            PLAYER.CurrentActor.CollectSkillID = skillID;

            Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL skill;
            skill = new Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL();
            skill.skill_id = skillID;

            PLAYER.CurrentActor.skill_id = skillID;
            PLAYER.CurrentActor.SetSkill(skill);

            PLAYER.isAutoPathfinding = 0;
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Skill", skillID);
            float f_CastingTime = data.GetFloat("CastingTime");

            Panel_Collection panel = UI.GetPanel<Panel_Collection>();
            panel.text = TEXT.LABEL(5211);
            panel.TotalTime = f_CastingTime;
            panel.SetVisible(true, false, false);
            BattleAssistManager.inst.NormalSetState(BattleAssistManager.State.None);
            PLAYER.CurrentActor.ChangeState(CharacterState.SKILL, true);
        }
        
    }

    static void OnNPCDungeonOpen(Actor actor, string argString, int argNumber, float argFloat)
    {
        // argString holds the quest id the dungeon needs. If the current main quest is 120, id 130
        // is refused with that quest's title, id 120 opens the main quest's completion dialog, and
        // id 100 opens the dungeon stage panel.
        int id = argString.ToInt();

        DataProperty.Data quest = DataProperty.DataListManager.inst.GetData("Quest",id);

        if (QuestManager.curMainQuest == null || QuestManager.curMainQuest.ID < id)
        {
            string msg = string.Format(TEXT.MESSAGE("Dungeon_TaskNotComplete1"), quest.GetString("caption_title"));
            UI.FloatingBox(msg, UI.GetPanel<Panel_DungeonStage>().GetComponent<UIPanel>().depth + 3, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        
        // Reached only when a main quest exists with an id of at least the required id. The
        // trigger flag is set and the joystick disabled before either panel opens.
        PLAYER.SendTriggerWrap = true;
        PLAYER.DisableJoystick(true);

        if (QuestManager.curMainQuest.ID == id)
        {
            Panel_Interaction_Info panel = UI.GetPanel<Panel_Interaction_Info>();
            int nQuestCompleteID = DataProperty.DataListManager.inst.GetData("Quest", QuestManager.curMainQuest.ID).GetInt("dialog_complete");
            panel.Bind(actor, nQuestCompleteID, true);
            // argNumber and argFloat are passed on as the dungeon map info.
            panel.SetDungeonMapInfo(argNumber, (int)argFloat);
            panel.SetVisible(true, true, false);
        }
        else
        {
            // 여행/모험 선택에 따라서
            bool bTravel = argFloat == 1f ? true : false;

            Panel_DungeonStage panel = UI.GetPanel<Panel_DungeonStage>();

            panel.SetVisible(true, false, false);

            // 여행/모험 선택창으로 간다
            panel.SwitchTab(bTravel);

            panel.SwitchMap(argNumber);                    
        }
        

    }

    /// <summary>
    /// True when the quest's complete_trigger string equals the NPC data's Name.
    /// </summary>
    static bool IsCurNPC(Quest quest, Actor actor)
    {
        string triggerName = quest.data.GetString("complete_trigger");
        
        if (triggerName == actor.npcData.Name)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Chooses the dialog to bind in this order of priority. First is a completed, showable camp
    /// build quest whose trigger is this NPC (mode 3). Next is this NPC's main quest, either
    /// completed and showable, or with a Guide of type 6 (mode 1). Then comes a completable branch
    /// quest (mode 2), and last a completable treasure quest (mode 4). Mode 0 means nothing matched
    /// and binds argNumber; any other mode binds nQID.
    /// </summary>
    public static void OnNPCJobQuestInfo(Actor actor, string argString, int argNumber, float argFloat)
    {
        int nMode = 0;
        int nQID = 0;

        Panel_Interaction_Info panel = UI.GetPanel<Panel_Interaction_Info>();
        
        if (QuestManager.campBuildQuest != null && IsCurNPC(QuestManager.campBuildQuest, actor) && QuestManager.campBuildQuest.IsComplete && QuestManager.campBuildQuest.CanShow)
        {
            nMode = 3;
            nQID = QuestManager.campBuildQuest.data.GetInt("dialog_complete");
        } else {
            
            // 메인퀘스트의 주관자와 NPC와 동일한지르 체크해 준다
            if (QuestManager.curMainQuest != null && IsCurNPC(QuestManager.curMainQuest, actor)) 
            {
                if (QuestManager.curMainQuest.IsComplete && QuestManager.curMainQuest.CanShow)
                {
                    nQID = QuestManager.curMainQuest.data.GetInt("dialog_complete");

                    nMode = 1;
                }
                else
                {
                    DataProperty.Data quest = QuestManager.curMainQuest.data;

                    // 가이드 액션에 맞는 NPC라면, 무조건 가이드 페이지를 보여준다
                    string guide = quest.GetString("Guide");
                    if (guide != null && guide != string.Empty)
                    {
                        // Guide is split on ':' into type, step and dialog id; for "6:2:1050", tid
                        // is 6 and nQID becomes 1050. int.Parse throws if a part is not a number.
                        string[] args = guide.Split(':');
                        int tid = int.Parse(args[0]);
                        int step = int.Parse(args[1]);

                        if (tid == 6) // NPC대화의 가이드
                        {
                            nQID = int.Parse(args[2]); 

                            nMode = 1;
                        }
                    }
                }

            }

            if (nMode == 0)
            {
                Quest q = QuestManager.GetCompleteBrunchQuestByNPCName(actor.npcData.Name);

                // 완료할 수 있는 서브퀘스트가 하나라도 있으면
                if (q != null)
                {
                    // Only mode 2 also hands the quest itself to the panel.
                    panel.curBrunchQuest = q;
                    nQID = q.data.GetInt("dialog_complete");
                    nMode = 2;
                }
                else
                {
                    Quest q2 = QuestManager.GetCompleteTreasureQuestByNPCName(actor.npcData.Name);

                    if (q2 != null)
                    {
                        nQID = q2.data.GetInt("dialog_complete");
                        nMode = 4;
                    }
                }
            }
            
        }
               

        if (nMode == 0)
        {
            panel.Bind(actor, argNumber, false);

            panel.SetVisible(true, true, false);
        }
        else
        {
            panel.Bind(actor, nQID, false);

            panel.SetVisible(true, true, false);
        }
    }

    /// <summary>
    /// 잡다한 상태을 물어볼때 대사정보
    /// </summary>
    static void OnQuestInfo(Actor actor, string argString, int argNumber, float argFloat)
    {
        // Checks every row of the jobID list, and a later matching row overwrites id. The last row
        // whose hours cover the current hour wins, and id stays 0 when none does.
        int id = 0;

        if (actor == null) return;

        string jobID = actor.Info.jobID;

        DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList(jobID);

        foreach (KeyValuePair<uint, DataProperty.Data> kvp in list)
        {
            DataProperty.Data row = kvp.Value;

            if (row == null)
            {
                continue;
            }

            if (row.GetInt("StartTime") <= System.DateTime.Now.ToString("HH").ToInt())
            {
                if (row.GetInt("EndTime") > System.DateTime.Now.ToString("HH").ToInt())
                {
                    id = row.ID;
                }
            }
        }

        // 데이터가 없으면 기타로 띄워준다
        if (id != 0)
        {
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData(jobID, id);

            int card = data.GetInt("QuestCard");
            int gold = data.GetInt("RewardGold");
            int exp = data.GetInt("RewardEXP");
            int item = data.GetInt("RewardCard");

            string text = TEXT.LABEL(data.GetString("TextID"));

            // Display time grows with length through integer division: a 45-character text gets 2
            // + 45 / 20 = 4.
            actor.PlayComment(actor.Info.name, text, 2 + text.Length / 20);
        }
        else
        {
            DataProperty.Data npcData = DataProperty.DataListManager.inst.GetData("NPC", jobID);
            string text = TEXT.LABEL(npcData.GetInt("CommentID"));

            actor.PlayComment(actor.Info.name, text, 2 + text.Length / 20);
        }
    }
    
    /// <summary>
    /// argString names the NPC's list, and the same hour scan as OnBroadCast_NPC picks the row.
    /// That row's QuestCard name and QuestItemCount form the green quest line.
    /// </summary>
    static void OnQuestComplete(Actor actor, string argString, int argInt, float argFloat)
    {
        string npcName = DataProperty.DataListManager.inst.GetData("NPC", argString).GetString("NpcName");

        DataProperty.Data data1 = DataProperty.DataListManager.inst.GetData(argString, 1);

        int id = 0;

        for (id = 1; id <= 24; id++)
        {
            data1 = DataProperty.DataListManager.inst.GetData(argString, id);

            if (data1 == null) break;

            if (data1.GetInt("StartTime") <= System.DateTime.Now.ToString("HH").ToInt())
            {
                if (data1.GetInt("EndTime") > System.DateTime.Now.ToString("HH").ToInt())
                {
                    break;
                }
            }
        }

        // 데이터가 없으면 기타로 띄워준다
        if (data1 != null)
        {
            int card = data1.GetInt("QuestCard");
            int item_cnt = data1.GetInt("QuestItemCount");
            int gold = data1.GetInt("RewardGold");
            int exp = data1.GetInt("RewardEXP");
            int item = data1.GetInt("RewardCard");

            DataProperty.Data data2 = DataProperty.DataListManager.inst.GetData("Card", card);

            string quest = data2.GetString("ItemName") + " x " + item_cnt;

            quest = "[33f529][ " + quest + " ][-]\n";
            quest += TEXT.LABEL("itemPass");

            string reward = string.Empty;

            // Reward lines are added only for positive values; with gold 100 and no exp or card,
            // reward holds just the gold line.
            if (gold > 0)
            {
                reward = reward + TEXT.LABEL("rewardGold") + " : " + gold.ToString();
            }

            if (exp > 0)
            {
                reward = reward + "\n " + TEXT.LABEL("rewardEXP") + " : " + exp.ToString();
            }

            if (item > 0)
            {
                reward = reward + "\n " + TEXT.LABEL("rewardCard") + " : " + DataProperty.DataListManager.inst.GetData("Card", item).GetString("ItemName");
            }
        }
    }

    static void OnSelectDlg(Actor actor, string argString, int argInt, float argFloat)
    {

    }

    static void OnReviveNPC(Actor actor, string argString, int argInt, float argFloat)
    {
    }

    static void OnMessageRewardCard(Actor actor, string argString, int argInt, float argFloat)
    {
        // argInt is the Card id, and the item name is wrapped in a colour tag closed by [-] before
        // the GainCard label.
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", argInt);

        string message = "[ [4ee021]" + data.GetString("ItemName") + "[-] ] " + TEXT.LABEL("GainCard");

        UI.MessageLine(message, false);
    }

    /// <summary>
    /// 텔레포트 미니 맵 띄워주는 함수
    /// </summary>
    static void OnWarpList(Actor actor, string argString, int argInt, float argFloat)
    {
        // SetVisiblePanel returns the panel it opened, and Bind is then called on it.
        Panel_Interaction_WarpList wp = UI.SetVisiblePanel<Panel_Interaction_WarpList>(true, false);
        wp.Bind();
    }
    
    static void OnMessage_Test_1(Actor actor, string argString, int argInt, float argFloat)
    {
        UI.MessageLine(argString, false);
    }

    static void OnMessage_Test_2(Actor actor, string argString, int argInt, float argFloat)
    {

    }

    /// <summary>
    /// An argNumber of 0 uses the NPC sheet's CommentID, and any other value is itself the label
    /// id. The text is word-wrapped at 15, and an empty label shows nothing.
    /// </summary>
    static void OnMessage_NPC_Comment(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        string text = string.Empty;

        // 주체가 NPC일때
        if (argNumber == 0)
        {
            string jobID = actor.Info.jobID;

            DataProperty.Data npcData = DataProperty.DataListManager.inst.GetData("NPC", jobID);
            text = TEXT.LABEL(npcData.GetInt("CommentID"));
        }
        // 주체가 유저 & 파티원 일때
        else
        {
            text = TEXT.LABEL(argNumber);
        }

        if (!string.IsNullOrEmpty(text))
        {
            actor.PlayComment(actor.Info.name, UI.WordWrap(text, 15), 2);
        }
    }

    /// <summary>
    /// Shows argString as received in the message line; the actor only has to be non-null.
    /// </summary>
    static void OnMessage_MessageLine(Actor actor, string argString, int argNumber, float argFloat)
    {
        if (actor == null) return;

        UI.MessageLine(argString, false);
    }
}
