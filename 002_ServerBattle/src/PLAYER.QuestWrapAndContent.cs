/*
 * Handles the player's actions on a quest from the quest UI. It reads the quest's table row and
 * then does one of four things: asks the server for a wrap, auto-paths to an NPC, monster or goods
 * trigger, completes the quest outright, or opens a game panel. OnPressQuest clears the auto modes
 * and then calls OnPressDo, which works from the shared curQuestInfo and the one-shot DontWrap
 * flag. OnPressDo uses WrapInSameMap to decide whether a cross-map wrap request is needed, and
 * OpenPanel or OpenContent to show a panel; the returned panel lets camp quests hook a close
 * event. The other helpers map shop ids, check whether a function is open, buy stamina through a
 * message-box callback and expose the revive state held in reviveData.
 */
using System;
using Share;
using UnityEngine;
using Util;
using System.Collections.Generic;

public static partial class PLAYER
{
    /// <summary>
    /// 任务指引
    /// </summary>
    /// <param name="questID"></param>
    public static void OnPressQuestWrap(int questID)
    {
        // The quest row is used without a null check, so questID must exist in the Quest table.
        DataProperty.Data questData = DataProperty.DataListManager.inst.GetData("Quest", questID);
        int wrapType = 1;
        string triggerName = string.Empty;
        bool isCompleted = false;

        if (isCompleted)
        {
            triggerName = questData.GetString("complete_trigger");
        }
        else if (questData.GetString("prog_type1") == "KILL")//先找怪
        {
            //怪 传送
            string guide = questData.GetString("Guide");
            // Guide is read as "type:ID" separated by colons. For example, "1:3005" takes the
            // ZoneMonster branch with ID 3005. A null or empty Guide skips parsing and goes
            // straight to the state change below.
            if (guide != null && guide != string.Empty)
            {
                string[] array = guide.Split(':');
                // Both fields must be numeric and Guide needs at least two colon-separated parts,
                // or int.Parse or the array index throws before any state changes.
                int type = int.Parse(array[0]);
                int ID = int.Parse(array[1]);
                // Type 1 targets a monster row and type 6 targets the quest's completion trigger.
                // Every other type returns below without touching the actor.
                if (type == 1)
                {
                    // The ZoneMonster row is used without a check, so ID must exist in that table.
                    DataProperty.Data info = DataProperty.DataListManager.inst.GetData("ZoneMonster", ID);
                    wrapType = 2;
                    triggerName = info.Name;
                }
                else if (type == 6)
                {
                    //完成任务领取
                    triggerName = questData.GetString("complete_trigger");
                }
                else
                {
                    // Unsupported guide types leave the character state and WrapInfo exactly as
                    // they were.
                    return;
                }
            }
        }
        else if (questData.GetString("prog_type1") == "TRIGGER")//NPC
        {
            // TRIGGER quests aim at the trigger named in the complete_trigger column.
            triggerName = questData.GetString("complete_trigger");
        }
        else
        {
            // Any other progress type falls back to the full quest action, which resets auto modes
            // and runs OnPressDo. The return skips the idle request and the wrap animation below.
            OnPressQuest();
            return;
        }

        // Order matters here: the server is asked to set the character to IDLE first, then
        // WrapInfo is marked Start, and only then does the local actor switch to the WRAP state.
        NET.GAME_REQ.Request_ChangeState(Message.Server.Game.Protocol.CZ.PKS_CZ_CHANGE_STATE.CharacterState.IDLE);
        CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
        CurrentActor.ChangeState(CharacterState.WRAP, true);//这里只播放动作
    }

    /// <summary>
    /// Coroutine that waits delayTime seconds of Unity scaled time and then sends the quest wrap
    /// request with the target and wrap type. The wait only takes effect when this runs through
    /// StartCoroutine.
    /// </summary>
    private static System.Collections.IEnumerator SendQuestWrap(float delayTime, int targetID, int wrapType)
    {
        yield return new WaitForSeconds(delayTime);
        NET.GAME_REQ.Request_QuestWrap(targetID, wrapType);
    }

    /// <summary>
    /// 是否是相同的地图
    /// </summary>
    public static bool WrapInSameMap(Quest.TransmitInfo info)
    {
        // The transmit status picks the lookup table: TRANS_TRIGGER uses ZoneNPC, TRANS_MONSTER
        // uses ZoneMonster and TRANS_GOODS uses ZoneGoods.
        DataProperty.Data answer = null;
        if (info.Status == Quest.TRANS_TRIGGER)
        {
            answer = DataProperty.DataListManager.inst.GetData("ZoneNPC", info.TargetID);
        }
        else if (info.Status == Quest.TRANS_MONSTER)
        {
            answer = DataProperty.DataListManager.inst.GetData("ZoneMonster", info.TargetID);
        }
        else if (info.Status == Quest.TRANS_GOODS)
        {
            answer = DataProperty.DataListManager.inst.GetData("ZoneGoods", info.TargetID);
        }
        // An unrecognised status or a missing row counts as the same map, so callers take the
        // local path-finding branch instead of requesting a wrap.
        if (answer == null) return true;
        string zoneName = answer.GetString("zoneName");
        // Compares the target row's zoneName column with the current map's zone name using ordinal
        // string equality, so the spelling must match exactly.
        if (MapManager.inst.zoneName == zoneName)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 不是点任务跳转,而是点击任务跳转后 确认按钮调用的接口
    /// </summary>
    public static void OnPressDo()
    {
        // A completed quest tests the completion target, TransStatus[1]. An unfinished quest tests
        // the progress target, TransStatus[0].
        if (curQuestInfo.IsComplete)
        {
            // Type 12 quests are completed straight away on the server, with no travel and without
            // consuming DontWrap.
            if (curQuestInfo.Type == 12)
            {
                NET.GAME_REQ.QuestComplete(curQuestInfo.ID);
                return;
            }
            // A wrap is requested only when DontWrap is off, the quest needs transmission and the
            // completion target lies on another map. Otherwise the player auto-paths to the
            // complete_trigger in mode 1.
            if (!DontWrap && curQuestInfo.NeedTransmit && !WrapInSameMap(curQuestInfo.TransStatus[1]))
            {
                NET.GAME_REQ.Request_PlayWrap(CurrentActorInfo.id);
            }
            else
            {
                // An empty or null complete_trigger means no request is sent at all.
                if (!string.IsNullOrEmpty(curQuestInfo.data.GetString("complete_trigger")))
                {
                    NET.GAME_REQ.Request_AutoPathFinding(curQuestInfo.data.GetString("complete_trigger"), 1);
                }
            }

            // DontWrap works as a one-shot flag. In the completed branch it is cleared after
            // either path has run.
            if (DontWrap)
            {
                DontWrap = false;
            }
        }
        else
        {
            // The same three-part test as the completed branch, applied to the progress target.
            if (!DontWrap && curQuestInfo.NeedTransmit && !WrapInSameMap(curQuestInfo.TransStatus[0]))
            {
                NET.GAME_REQ.Request_PlayWrap(CurrentActorInfo.id);
            }
            else
            {
                // With DontWrap set, the test above always fails, so control always lands here.
                // The flag is therefore consumed on the first call that sees it.
                if (DontWrap)
                {
                    DontWrap = false;
                }

                string guide = curQuestInfo.data.GetString("Guide");

                // Type 20 quests read Guide as "type:a:b". When CampManager.BlessingCount equals
                // BlessingCntMax the goods id is a, otherwise b. For example, "7:501:502" with
                // count 3 and max 3 auto-paths to ZoneGoods row 501 in mode 3.
                if (curQuestInfo.Type == 20)
                {
                    if (guide != null && guide != string.Empty)
                    {
                        string[] array = guide.Split(':');
                        // The first field is still parsed, so it must be numeric even though the
                        // id comes from the later fields.
                        int type = int.Parse(array[0]);
                        int targetTroggers = -1;
                        if (CampManager.BlessingCount == CampManager.BlessingCntMax)
                        {
                            targetTroggers = ZALVEROUtil.ToInt(array[1]);
                        }
                        else
                        {
                            targetTroggers = ZALVEROUtil.ToInt(array[2]);
                        }
                        // If the goods row is missing nothing is sent. The return below stops the
                        // generic guide handling from also running for type 20.
                        DataProperty.Data info = DataProperty.DataListManager.inst.GetData("ZoneGoods", targetTroggers);
                        if (info != null)
                        {
                            NET.GAME_REQ.Request_AutoPathFinding(info.Name, 3);
                        }
                    }
                    return;
                }

                // The generic guide is "type:ID". Type 1 auto-paths to a monster (mode 2), type 2
                // opens a dungeon entry, type 3 opens a system panel, type 4 shows a text hint,
                // type 5 opens a Wonderland stage, type 6 auto-paths to the completion trigger
                // (mode 1) and type 7 auto-paths to goods (mode 3). Any other type does nothing.
                if (guide != null && guide != string.Empty)
                {
                    string[] array = guide.Split(':');
                    int type = int.Parse(array[0]);
                    int ID = int.Parse(array[1]);
                    // Holds whatever panel a case opened, so a camp quest can hook that panel's
                    // close event after the switch.
                    IPanel panel = null;
                    switch (type)
                    {
                        case 1:
                            {
                                // ID must exist in ZoneMonster, because info.Name is read without
                                // a check.
                                DataProperty.Data info = DataProperty.DataListManager.inst.GetData("ZoneMonster", ID);
                                NET.GAME_REQ.Request_AutoPathFinding(info.Name, 2);
                                break;
                            }
                        case 2:
                            {
                                // The dungeon ID is assigned before Invalidate and SetVisible, so
                                // the entry panel is refreshed with the new ID before it appears.
                                Panel_DungeonEntry dunge = UI.GetPanel<Panel_DungeonEntry>();
                                dunge.ID = ID;
                                dunge.Invalidate();
                                dunge.SetVisible(true);
                                panel = dunge;
                                break;
                            }
                        case 3:
                            panel = OpenPanel(ID);
                            break;
                        case 4:
                            panel = OpenContent(ID);
                            break;
                        case 5:
                            {
                                Panel_WonderLandStage stage = UI.GetPanel<Panel_WonderLandStage>();
                                // The TotalWLInfo entry is keyed by the guide ID. PageIndex is
                                // zero-based, so StageID 1 becomes page 0, and SelectedIndex takes
                                // the dungeon's own ID.
                                WLDungeonInfo dungeon = TotalWLInfo[ID];
                                stage.PageIndex = dungeon.StageID - 1;
                                stage.SelectedIndex = dungeon.ID;
                                stage.SetVisible(true);
                                panel = stage;
                            }
                            break;
                        case 6:

                            // Same path-finding call as the completed branch uses, here reached
                            // through guide type 6 on an unfinished quest.
                            NET.GAME_REQ.Request_AutoPathFinding(curQuestInfo.data.GetString("complete_trigger"), 1);
                            break;
                        case 7:
                            {
                                DataProperty.Data info = DataProperty.DataListManager.inst.GetData("ZoneGoods", ID);
                                NET.GAME_REQ.Request_AutoPathFinding(info.Name, 3);
                                break;
                            }
                    }
                    // Only when a panel was opened for a camp quest does closing it reopen the
                    // quest detail panel. isCampQuest is cleared so the hook is set once.
                    if (panel && curQuestInfo.isCampQuest)
                    {
                        panel.OnCloseEvent = UI.GetPanel<Panel_QuestDetail>().ShowQueslPanel;
                        curQuestInfo.isCampQuest = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 在任务详情里按下任务
    /// </summary>
    public static void OnPressQuest()
    {
        // Auto hunt and auto modes are switched off, AutoCommitQuest is set and isAutoPathfinding
        // is zeroed before OnPressDo, so the travel it starts runs from a cleared auto state.
        DisableAutoHuntMode();
        ResetAuto(false);
        AutoCommitQuest = true;
        isAutoPathfinding = 0;
        OnPressDo();
    }

    public static IPanel OpenContent(int type)
    {
        Panel_Word word = UI.GetPanel<Panel_Word>();
        // Type 1 shows the "QuestUse" message and type 2 shows "QuestKillAll". Other values skip
        // Init and only make the word panel visible. The panel is returned in every case.
        if (type == 1)
        {
            word.Init(TEXT.MESSAGE("QuestUse"));
        }
        else if (type == 2)
        {
            word.Init(TEXT.MESSAGE("QuestKillAll"));
        }
        word.SetVisible(true);
        return word;
    }
    /// <summary>
    /// 跳转到系统面板
    /// </summary>
    /// <param name="panelType"></param>
    public static IPanel OpenPanel(int panelType)
    {
        // ret stays null for cases that only run an action or show a floating message, such as the
        // team dungeon, camp election, diamond luck and family dungeon. Callers then have no panel
        // to hook.
        IPanel ret = null;

        // The int is cast to PanelOpenType. A value that matches no case falls out of the switch
        // and returns null.
        switch ((PanelOpenType)panelType)
        {
            case PanelOpenType.CHANGE_JOB:
                ret = ShowJobChanging();
                break;
            case PanelOpenType.UP_SKILL:
                ret = ShowSkillUp();
                break;
            case PanelOpenType.UP_EQUIP:
                ret = EquipStrength(Panel_EquipOperation.Mode.Refine);
                break;
            case PanelOpenType.UP_STAR:
                ret = EquipStrength(Panel_EquipOperation.Mode.RaiseStar);
                break;
            case PanelOpenType.UP_INLAY:
                ret = EquipStrength(Panel_EquipOperation.Mode.Inlay);
                break;
            case PanelOpenType.EXCHANGE:
                break;
            case PanelOpenType.BACK_BAG:
                ret = ShowPackage();
                break;
            case PanelOpenType.HUNT_PET:
                ret = ShowPetPanel(1);
                break;
            case PanelOpenType.EVOLUTION_PET:
                ret = ShowPetPanel(0);
                break;
            case PanelOpenType.WED_EXCHANGE:
                break;
            case PanelOpenType.VEHICLE:
                ret = ShowMount();
                break;
            case PanelOpenType.CAMP:
                ret = ShowCamp();
                break;
            case PanelOpenType.PLANT:
                break;
            case PanelOpenType.TEAM_DUNGEON:
                // The team dungeon is refused while the player is in a team. Otherwise auto hunt
                // is disabled, and auto is reset only if the simple player-info panel reports auto
                // hunting, before CheckEnableJJC runs. No panel is returned either way.
                if (TeamManager.InTeam)
                {
                    UI.FloatingBox(TEXT.MESSAGE("TeamLeaveDungeon"));
                    return null;
                }
                DisableAutoHuntMode();
                if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
                {
                    ResetAuto(false);
                }
                CheckEnableJJC();
                break;
            case PanelOpenType.NORMALDUNGEON:
                ret = ShowNDungeon();
                break;
            case PanelOpenType.ECHO_DUNGEON:
                ret = ShowEDungeon();
                break;
            case PanelOpenType.GOLD_DUNGEON:
                ret = ShowGoldDungeon();
                break;
            case PanelOpenType.EXP_DUNGEON:
                ret = ShowExpDungeon();
                break;
            case PanelOpenType.CARD_DUNGEON:
                ret = ShowTreasureDungeon();
                break;
            case PanelOpenType.ACTIVITY_DUNGEON:
                ret = ShowActivity();
                break;
            case PanelOpenType.WONDER_LAND:
                ret = ShowWonderland();
                break;
            case PanelOpenType.NETHER_FRACTURE:
                break;
            case PanelOpenType.GOLD_BUY:
                ret = ShowGoldBuy();
                break;
            case PanelOpenType.WARRIOR:
                break;
            case PanelOpenType.HOT_GOLD:
                break;
            case PanelOpenType.DEFEND_FLOOD:
                break;
            case PanelOpenType.ALLIANCE_ACTIVE:
                ret = CampMission();
                break;
            case PanelOpenType.ALLIANCE_DEMEISNE:
                break;
            case PanelOpenType.ALLIANCE_CAPITAL:
                ret = ShowCampBuild();
                break;
            case PanelOpenType.CHAT:
                break;
            case PanelOpenType.PHYSICAL_BUY:
                // The exchange offer is stored in the shared ask field because MessageBoxCallback
                // reads it later. args[2] is taken as the diamond cost and args[3] as the stamina
                // amount.
                ask = Exchanger.Exchange(CurrenciesType.Physical);
                int freq = CurrentActor.Info.VIPData.GetInt("PhysicalBuyFreq");
                int remainFreq = freq - CurrentActor.Info.currencies[CurrenciesType.PhysicalBuyFreq];
                int diamondCost = (int)ask.args[2];
                int physical = (int)ask.args[3];
                // remainFreq is the VIP daily allowance minus purchases already made. For example,
                // an allowance of 5 with 3 bought leaves 2 and shows the buy prompt, while exactly
                // 0 shows the pay prompt. A negative value shows nothing and ret stays null.
                if (remainFreq > 0)
                {
                    string exchangeText = string.Format(TEXT.MESSAGE("PhysicalBuy"), diamondCost, physical);
                    ret = UI.MessageBoxInfo1(exchangeText, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback, null);
                }
                else if (remainFreq == 0)
                {
                    string moneyMessage = string.Format(TEXT.LABEL("WonderLandTimeNotEnough"));
                    ret = UI.MessageBoxInfo1(moneyMessage, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", UI.PayBoxCallBack, null);
                }
                break;
            #region NORMAL DUNGEON SUB PANEL
            // The four team dungeon entries share Panel_TeamDungeonItem and differ only in the id
            // passed to Init: 9, 10, 11 and 23. The panel is made visible before Init runs.
            case PanelOpenType.DUNGEON_TAIRD:
                {
                    Panel_TeamDungeonItem item = UI.GetPanel<Panel_TeamDungeonItem>();
                    item.SetVisible(true);
                    item.Init(9);
                    ret = item;
                }
                break;
            case PanelOpenType.SKILL_TERCEL://怨婴鸟
                {
                    Panel_TeamDungeonItem item = UI.GetPanel<Panel_TeamDungeonItem>();
                    item.SetVisible(true);
                    item.Init(10);
                    ret = item;
                }
                break;
            case PanelOpenType.GUILD_COOPERATE://火龙虎
                {
                    Panel_TeamDungeonItem item = UI.GetPanel<Panel_TeamDungeonItem>();
                    item.SetVisible(true);
                    item.Init(11);
                    ret = item;
                }
                break;
            case PanelOpenType.CHAOS_OUTLAND:
                {
                    Panel_TeamDungeonItem item = UI.GetPanel<Panel_TeamDungeonItem>();
                    item.SetVisible(true);
                    item.Init(23);
                    ret = item;
                }
                break;
            #endregion
            #region Commerce
            case PanelOpenType.EQUIPSHOP:
                {
                    // Every shop case opens the same Panel_ShopSystem with a shop id: equip 10,
                    // stone 1, statue 7, instant 8, mall 9, hero 13, secret 14, sunder 2, worship
                    // 3, hunt 4, shake 5 and promo 6. Init runs before SetVisible.
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(10);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.STONESHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(1);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.STATUE_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(7);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.INSTANT_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(8);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.MALL_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(9);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.HERO_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(13);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.SECRET_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(14);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.SUNDER_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(2);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.WORSHIP_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(3);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.HUNT_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(4);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.SHAKE_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(5);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            case PanelOpenType.PROMO_SHOP:
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(6);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            #endregion
            #region Game Services
            case PanelOpenType.DECOMPOSAL:
                {
                    Panel_ItemOperation panel = UI.GetPanel<Panel_ItemOperation>();
                    // Decompose and combine share Panel_ItemOperation. Each passes the list of
                    // eligible items for its mode plus two null arguments.
                    var list = DecomposableList();
                    panel.Init(Panel_ItemOperation.OptType.Decompose, list, null, null);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.COMBINATION:
                {
                    Panel_ItemOperation panel = UI.GetPanel<Panel_ItemOperation>();
                    List<CardInfo> cardList = ComposableList();
                    panel.Init(Panel_ItemOperation.OptType.Combine, cardList, null, null);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.WORLD_BOSS:
                {
                    Panel_WorldBoss panel = UI.GetPanel<Panel_WorldBoss>();
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.CAMP_WAR:
                {
                    Panel_CampWarEntry panel = UI.GetPanel<Panel_CampWarEntry>();
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.CAMP_ELECTION:
                // The camp election, heroes and bless entries hand off to CampManager and return
                // no panel.
                CampManager.OpenElection(1);
                break;
            case PanelOpenType.CAMP_HEROES:
                CampManager.OpenCelebrity();
                break;
            case PanelOpenType.CAMP_BLESS:
                CampManager.OpenWorship();
                break;
            case PanelOpenType.FAMILY_BLESS:
                // A RealTimeFamilyId of -1 means the player has no family, so family features
                // refuse with the "FamilyFirst" message.
                if (FamilyManager.Inst.RealTimeFamilyId == -1)
                {
                    UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"));
                }
                else
                {
                    FamilyManager.Inst.BlessOpenInQuest = true;//打开祝福界面特效
                    Panel_Camp panel = UI.GetPanel<Panel_Camp>();
                    // The family bless view is Panel_Camp initialised with 1. ShowCamp uses 0 for
                    // the normal camp view.
                    panel.Init(1);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.ACTIVITY_SCRIPT:
                {
                    // Activity entry is gated by verification id 90, the same id
                    // CheckResponseFunctionOpen uses for its response id 20.
                    bool condiOK = Verification.Verify(90, CurrentActor);

                    if (condiOK)
                    {
                        Panel_ActivityEntry entry = UI.GetPanel<Panel_ActivityEntry>();
                        entry.SetVisible(true);
                        ret = entry;
                    }
                    else
                    {
                        UI.FloatingBox(TEXT.MESSAGE("OpenCondiError"));
                    }
                }
                break;
            #endregion
            #region game stronger
            case PanelOpenType.STRONGER_ONE:
                {
                    // The five "stronger" entries open one panel at index 0 to 4, in order from
                    // STRONGER_ONE to STRONGER_FIVE.
                    Panel_Stronger panel = UI.GetPanel<Panel_Stronger>();
                    panel.SetIndex(0);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.STRONGER_TWO:
                {
                    Panel_Stronger panel = UI.GetPanel<Panel_Stronger>();
                    panel.SetIndex(1);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.STRONGER_THREE:
                {
                    Panel_Stronger panel = UI.GetPanel<Panel_Stronger>();
                    panel.SetIndex(2);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.STRONGER_FOUR:
                {
                    Panel_Stronger panel = UI.GetPanel<Panel_Stronger>();
                    panel.SetIndex(3);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.STRONGER_FIVE:
                {
                    Panel_Stronger panel = UI.GetPanel<Panel_Stronger>();
                    panel.SetIndex(4);
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            case PanelOpenType.WELFARE_ACTIVE:
                {
                    Panel_WelfareActivity panel = UI.GetPanel<Panel_WelfareActivity>();
                    panel.SetVisible(true);
                    ret = panel;
                }
                break;
            #region 钻石幸运抽
            case PanelOpenType.DIAMOND_LUCK:
                // When diamond luck is open, this only requests reward list 3 from LuckDraw; any
                // panel comes from that request, not from here.
                if (!LuckDraw.Inst.IsDiamondOpen)
                {
                    UI.FloatingBox(TEXT.MESSAGE("LuckDrawClose"));
                }
                else
                {
                    LuckDraw.Inst.RequestRewardsList(3);
                }
                break;
            #endregion
            #region 礼赠钻石商店的链接
            case PanelOpenType.PROMO_SHOP2:
                // The second promo shop is gated by verification id 121 and uses shop id 15.
                if (!Verification.Verify(121, CurrentActor))
                {
                    UI.FloatingBox(TEXT.MESSAGE("PromotionOpenLimit"));
                }
                else
                {
                    Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
                    shop.Init(15);
                    shop.SetVisible(true);
                    ret = shop;
                }
                break;
            #endregion
            case PanelOpenType.FAMILY_DUNGEON:
                {
                    // The family dungeon runs three checks in order: family membership, then
                    // family level, then actor level. The first failure shows its message and
                    // breaks out. Success sends the dungeon info request, and ret stays null.
                    if (FamilyManager.Inst.RealTimeFamilyId == -1)
                    {
                        UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"));
                        break;
                    }

                    int famliyLevel = 0;
                    // The out value is the required family level used in the message. For example,
                    // an out value of 3 formats "FamilyLevelForbidden" with 3.
                    bool famOpen = FamilyDungeonManager.Inst.IsFamilyLevelUnlock(FamilyManager.Inst.RealTimeLevel, out famliyLevel);
                    if (!famOpen)
                    {
                        UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyLevelForbidden"), famliyLevel));
                        break;
                    }

                    int actorLevel = 0;
                    // Same pattern for the player's own level. actorLevel receives the required
                    // level shown in "LevelForbidden".
                    bool actorOpen = FamilyDungeonManager.Inst.IsActorLevelUnlock(out actorLevel);
                    if (!actorOpen)
                    {
                        UI.FloatingBox(string.Format(TEXT.MESSAGE("LevelForbidden"), actorLevel));
                        break;
                    }

                    FamilyDungeonManager.Inst.RequesetFamilyDungeonInfo();
                }
                break;
            case PanelOpenType.WEDDING_SHOP:
                {
                    // The wedding shop is gated by verification id 154. Its panel is invalidated
                    // after it becomes visible.
                    if (!Verification.Verify(154, CurrentActor))
                    {
                        UI.FloatingBox(TEXT.MESSAGE("WeddingFunctionNotOpen"));
                    }
                    else
                    {
                        var panel = UI.GetPanel<Panel_LoverShop>();
                        panel.SetVisible(true);
                        panel.Invalidate();
                        ret = panel;
                    }
                }
                break;
            #endregion
        }
        return ret;
    }

    /// <summary>
    /// Shop ids 1 to 10 map to open ids 98 to 107 (shop id plus 97), and shop 13 maps to 112. Shops
    /// 11, 12 and any other id return -1.
    /// </summary>
    public static int GetOpenID(int shopID)
    {
        switch (shopID)
        {
            case 1:
                return 98;
            case 2:
                return 99;
            case 3:
                return 100;
            case 4:
                return 101;
            case 5:
                return 102;
            case 6:
                return 103;
            case 7:
                return 104;
            case 8:
                return 105;
            case 9:
                return 106;
            case 10:
                return 107;
            case 13:
                return 112;
            default:
                return -1;
        }
    }
    #region 购买体力
    /// <summary>
    /// Stamina purchase callback. On "no" nothing happens. On "yes" it uses the ask stored by the
    /// PHYSICAL_BUY case. If the offer can be met, the success box is shown first and then
    /// ask.callback runs with true. Otherwise the player is offered a diamond purchase.
    /// </summary>
    static void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            if (ask.CanBeTrue)
            {
                UI.TradeCompleteBox(TRADE_TYPE.BuySuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
                ask.callback(isYes, null);
            }
            else
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
    }
    #endregion
    #region 阵营
    private static IPanel ShowCampBuild()
    {
        Panel_CampBuild panel = UI.GetPanel<Panel_CampBuild>();
        panel.SetVisible(true);
        return panel;
    }
    private static IPanel CampMission()
    {
        // Opens quest detail on tab 1 and raises isActivityCamp, which the rest of PLAYER reads as
        // camp-activity mode.
        Panel_QuestDetail d = UI.GetPanel<Panel_QuestDetail>();
        d.SetTabIndex(1);
        d.SetVisible(true);
        isActivityCamp = true;
        return d;
    }
    #endregion

    private static IPanel ShowGoldBuy()
    {
        Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
        // Init is called before the coin-buy panel is shown.
        panel.Init();
        panel.SetVisible(true);
        return panel;
    }

    private static IPanel ShowActivity()
    {
        Panel_Activity panel = UI.GetPanel<Panel_Activity>();
        panel.SetVisible(true);
        return panel;
    }

    private static IPanel ShowWonderland()
    {
        Panel_WonderLandMap map = UI.GetPanel<Panel_WonderLandMap>();
        // The Wonderland map is shown first and then invalidated.
        map.SetVisible(true);
        map.Invalidate();
        return map;
    }

    private static IPanel ShowGoldDungeon()
    {
        // The gold, exp and treasure dungeons share Panel_BenefitDungeonItem with Init ids 6, 7
        // and 8. The panel is made visible before Init runs.
        Panel_BenefitDungeonItem item = UI.GetPanel<Panel_BenefitDungeonItem>();
        item.SetVisible(true);
        item.Init(6);
        return item;
    }

    private static IPanel ShowExpDungeon()
    {
        Panel_BenefitDungeonItem item = UI.GetPanel<Panel_BenefitDungeonItem>();
        item.SetVisible(true);
        item.Init(7);
        return item;
    }

    private static IPanel ShowTreasureDungeon()
    {
        Panel_BenefitDungeonItem item = UI.GetPanel<Panel_BenefitDungeonItem>();
        item.SetVisible(true);
        item.Init(8);
        return item;
    }

    private static IPanel ShowNDungeon()
    {
        // The normal and echo dungeons share Panel_DungeonStage. SwitchTab(true) selects the
        // normal tab and SwitchTab(false) the echo tab.
        Panel_DungeonStage stage = UI.GetPanel<Panel_DungeonStage>();
        stage.SetVisible(true);
        stage.SwitchTab(true);
        return stage;
    }

    private static IPanel ShowEDungeon()
    {
        Panel_DungeonStage stage = UI.GetPanel<Panel_DungeonStage>();
        stage.SetVisible(true);
        stage.SwitchTab(false);
        return stage;
    }

    private static IPanel ShowPackage()
    {
        Panel_PackageNew package = UI.GetPanel<Panel_PackageNew>();
        package.SetVisible(true);
        return package;
    }

    private static IPanel ShowJobChanging()
    {
        Panel_JobChangingNew c = UI.GetPanel<Panel_JobChangingNew>();
        // The click sound plays before the job-changing panel appears.
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        c.SetVisible(true);
        return c;
    }

    private static IPanel ShowCamp()
    {
        // Players who have already joined a camp get Panel_Camp on view 0. Everyone else gets the
        // camp selection panel.
        if (IsAlreadyJoin)
        {
            var panel = UI.GetPanel<Panel_Camp>();
            panel.Init(0);
            panel.SetVisible(true);
            return panel;
        }
        else
        {
            var panel = UI.GetPanel<Panel_CampSelect>();
            panel.Init(false);
            panel.SetVisible(true);
            return panel;
        }
    }

    /// <summary>
    /// Maps a response id to a Verification id. Returns whether the current actor passes, and
    /// writes the required level and task through the refs. Ids not listed return true and leave
    /// both refs unchanged. Ids 28 and 73 both check verification 97.
    /// </summary>
    public static bool CheckResponseFunctionOpen(int id, ref int levelId, ref int taskId)
    {
        bool ret = true;
        if (id == 29)
        {
            ret = Verification.Verify(23, CurrentActor);
            levelId = Verification.GetLimitLevel(23);
            taskId = Verification.GetLimitTask(23);
        }
        else if (id == 21)//打开世界boss
        {
            ret = Verification.Verify(13, CurrentActor);
            levelId = Verification.GetLimitLevel(13);
            taskId = Verification.GetLimitTask(13);
        }
        else if (id == 14)//打开乱斗场
        {
            ret = Verification.Verify(12, CurrentActor);
            levelId = Verification.GetLimitLevel(12);
            taskId = Verification.GetLimitTask(12);
        }
        else if (id == 15)//世界矿场
        {
            ret = Verification.Verify(59, CurrentActor);
            levelId = Verification.GetLimitLevel(59);
            taskId = Verification.GetLimitTask(59);
        }
        else if (id == 16)//打开世界树
        {
            ret = Verification.Verify(6, CurrentActor);
            levelId = Verification.GetLimitLevel(6);
            taskId = Verification.GetLimitTask(6);
        }
        else if (id == 17)//打开炼金术
        {
            ret = Verification.Verify(69, CurrentActor);
            levelId = Verification.GetLimitLevel(69);
            taskId = Verification.GetLimitTask(69);
        }
        else if (id == 18)//打开奇迹岩
        {
            ret = Verification.Verify(70, CurrentActor);
            levelId = Verification.GetLimitLevel(70);
            taskId = Verification.GetLimitTask(70);
        }
        else if (id == 19)//打开邪恶之塔
        {
            ret = Verification.Verify(71, CurrentActor);
            levelId = Verification.GetLimitLevel(71);
            taskId = Verification.GetLimitTask(71);
        }
        else if (id == 20)//打开活动
        {
            ret = Verification.Verify(90, CurrentActor);
            levelId = Verification.GetLimitLevel(90);
            taskId = Verification.GetLimitTask(90);
        }
        else if (id == 27)//打开日常
        {
            // Daily quests use the minLv column of DailyQuestGroup row 1 instead of Verification,
            // and taskId is not written. For example, minLv 20 at level 18 returns false with
            // levelId 20. The row must exist, because GetInt is called without a check.
            var panelType2 = DataProperty.DataListManager.inst.GetData("DailyQuestGroup", 1);
            int lv = panelType2.GetInt("minLv");
            if (CurrentActorInfo.level < lv)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }
            levelId = lv;
        }
        else if (id == 28)//打开阵营据点
        {
            ret = Verification.Verify(97, CurrentActor);
            levelId = Verification.GetLimitLevel(97);
            taskId = Verification.GetLimitTask(97);
        }
        else if (id == 36)//装备商店
        {
            ret = Verification.Verify(92, CurrentActor);
            levelId = Verification.GetLimitLevel(92);
            taskId = Verification.GetLimitTask(92);
        }
        else if (id == 37)//宝石商店
        {
            ret = Verification.Verify(93, CurrentActor);
            levelId = Verification.GetLimitLevel(93);
            taskId = Verification.GetLimitTask(93);
        }
        else if (id == 38)//神像商店
        {
            ret = Verification.Verify(94, CurrentActor);
            levelId = Verification.GetLimitLevel(94);
            taskId = Verification.GetLimitTask(94);
        }
        else if (id == 24)//炸服福利
        {
            ret = Verification.Verify(22, CurrentActor);
            levelId = Verification.GetLimitLevel(22);
            taskId = Verification.GetLimitTask(22);
        }
        else if (id == 9)//打开氏族
        {
            ret = Verification.Verify(78, CurrentActor);
            levelId = Verification.GetLimitLevel(78);
            taskId = Verification.GetLimitTask(78);
        }
        else if (id == 73)//典藏赐福活动
        {
            ret = Verification.Verify(97, CurrentActor);
            levelId = Verification.GetLimitLevel(97);
            taskId = Verification.GetLimitTask(97);
        }
        else if (id == 41)//神秘商店
        {
            ret = Verification.Verify(107, CurrentActor);
            levelId = Verification.GetLimitLevel(107);
            taskId = Verification.GetLimitTask(107);
        }
        else if (id == 42)//钻石商店
        {
            ret = Verification.Verify(98, CurrentActor);
            levelId = Verification.GetLimitLevel(98);
            taskId = Verification.GetLimitTask(98);
        }
        else if (id == 45)//氏族商店
        {
            ret = Verification.Verify(104, CurrentActor);
            levelId = Verification.GetLimitLevel(104);
            taskId = Verification.GetLimitTask(104);
        }
        else if (id == 46)//商城商店
        {
            ret = Verification.Verify(105, CurrentActor);
            levelId = Verification.GetLimitLevel(105);
            taskId = Verification.GetLimitTask(105);
        }
        else if (id == 47)//勇士商店
        {
            ret = Verification.Verify(106, CurrentActor);
            levelId = Verification.GetLimitLevel(106);
            taskId = Verification.GetLimitTask(106);
        }
        else if (id == 51)//Glorry商店
        {
            ret = Verification.Verify(99, CurrentActor);
            levelId = Verification.GetLimitLevel(99);
            taskId = Verification.GetLimitTask(99);
        }
        else if (id == 52)//Sunder商店
        {
            ret = Verification.Verify(100, CurrentActor);
            levelId = Verification.GetLimitLevel(100);
            taskId = Verification.GetLimitTask(100);
        }
        else if (id == 53)//worship商店
        {
            ret = Verification.Verify(101, CurrentActor);
            levelId = Verification.GetLimitLevel(101);
            taskId = Verification.GetLimitTask(101);
        }
        else if (id == 54)//hunt商店
        {
            ret = Verification.Verify(102, CurrentActor);
            levelId = Verification.GetLimitLevel(102);
            taskId = Verification.GetLimitTask(102);
        }
        else if (id == 55)//Shake商店
        {
            ret = Verification.Verify(103, CurrentActor);
            levelId = Verification.GetLimitLevel(103);
            taskId = Verification.GetLimitTask(103);
        }
        else if (id == 3)//宠物进化
        {
            ret = Verification.Verify(55, CurrentActor);
            levelId = Verification.GetLimitLevel(55);
            taskId = Verification.GetLimitTask(55);
        }
        else if (id == 4)//狩猎宠物
        {
            ret = Verification.Verify(56, CurrentActor);
            levelId = Verification.GetLimitLevel(56);
            taskId = Verification.GetLimitTask(56);
        }
        else if (id == 5)//载具
        {
            ret = Verification.Verify(57, CurrentActor);
            levelId = Verification.GetLimitLevel(57);
            taskId = Verification.GetLimitTask(57);
        }
        else if (id == 6)//Play
        {
            ret = Verification.Verify(58, CurrentActor);
            levelId = Verification.GetLimitLevel(58);
            taskId = Verification.GetLimitTask(58);
        }
        return ret;
    }

    #region 坐骑
    private static IPanel ShowMount()
    {
        Panel_Mount panel = UI.GetPanel<Panel_Mount>();
        panel.Init();
        panel.SetVisible(true);
        return panel;
    }
    #endregion

    #region 宠物
    private static IPanel ShowPetPanel(int index)
    {
        Panel_Pet panel = UI.GetPanel<Panel_Pet>();
        panel.Init(index);
        panel.SetVisible(true);
        return panel;
    }
    #endregion

    #region 装备培养
    private static IPanel EquipStrength(Panel_EquipOperation.Mode mode)
    {
        bool has = false;
        // Scans equipment slots 0 to 8 and stops at the first equipped card. If no card is
        // equipped, the "EquipFir" message is shown and null is returned.
        for (int i = 0; i < 9; i++)
        {
            var Card = GetEquippedCard(i);
            if (Card != null)
            {
                has = true;
                break;
            }
        }

        if (has)
        {
            var panel = UI.GetPanel<Panel_EquipOperation>();
            // The mode is stored as the tab index before Init. Then come entry from the equip UI
            // and the tab unlock check, and the panel is shown last.
            panel.SpecifyTab = (int)mode;
            panel.Init();
            panel.EnterFromEquipUI();
            panel.CheckTabUnlockEvent(false);
            panel.SetVisible(true);
            return panel;
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("EquipFir"));
            return null;
        }
    }
    #endregion

    #region 技能面板
    private static IPanel ShowSkillUp()
    {
        Panel_RoleInfo panel = UI.GetPanel<Panel_RoleInfo>();
        // The skill preview mode is set before the role panel is shown.
        panel.Sepcified = Panel_RoleInfo.Mode.SkillPreview;
        panel.SetVisible(true);
        return panel;
    }

    private static void ShowBookShelf()
    {

    }
    #endregion

    #region 判断新生
    public static bool IsFirBorn()
    {
        // Counts as newly born when there is no current main quest or when that quest's ID is 100.
        return QuestManager.curMainQuest == null || QuestManager.curMainQuest.ID == 100;
    }
    #endregion
    #region 复活
    /// <summary>
    /// 是否有需要复活的数据
    /// </summary>
    public static bool CanRevive
    {
        get
        {
            // True exactly when reviveData has been set.
            return !(reviveData == null);
        }
    }
    /// <summary>
    /// 复活的类型
    /// </summary>
    public static ReviveType ReviveType
    {
        get
        {
            // IsHome takes precedence over IsEntrance. For example, IsHome 0 with IsEntrance 1
            // gives ENTRANCE. Null reviveData, or neither flag equal to 1, falls back to HOME.
            if (reviveData != null)
            {
                if (reviveData.GetInt("IsHome") == 1)
                {
                    return ReviveType.HOME;
                }
                else if (reviveData.GetInt("IsEntrance") == 1)
                {
                    return ReviveType.ENTRANCE;
                }
            }
            return ReviveType.HOME;
        }
    }
    #endregion
}
