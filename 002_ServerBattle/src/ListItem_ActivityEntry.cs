/*
 * Shows one entry of the activity list, driven by a config Data row. Init sets the icon and name,
 * then OnInvalidate computes curCount and maxCount for the row's Type and writes the count label.
 * It then enables or greys the Join button from OpenLevel and GetOpenTime. OnJoinClick later
 * trusts that collider state and the counts, then starts the activity per Type by opening a panel,
 * warping the actor or sending a request. It finally hides the entry panel, which show reopens
 * when a sub-panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;
using System.Linq;
using System;
using DataProperty;

public class ListItem_ActivityEntry : MonoBehaviour
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Config row read by every later method, so Init must run before OnInvalidate or any click.
    /// </summary>
    DataProperty.Data myData;
    /// <summary>
    /// Meaning depends on Type: remaining uses for types 2, 3, 5, 8 and 9, and a raw held or done
    /// count for 1, 4 and 6. It is compared to maxCount in OnJoinClick and handed to the detail
    /// panel.
    /// </summary>
    int curCount;
    int maxCount;

    public void Init(DataProperty.Data data)
    {
        myData = data;

        UI.UpdateItemIconSprite(mSprites["Icon"], data.GetString("Atlas"), data.GetString("Icon"));
        mLabels["Name"].text = data.GetString("ActivityName");

        OnInvalidate();
    }

    public void OnInvalidate()
    {
        // Reset from CountMax on every call; only type 7 overrides it.
        maxCount = myData.GetInt("CountMax");

        switch (myData.GetInt("Type"))
        {
            case 1:
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.Treasure);
                curCount = PLAYER.Currrencise[CurrenciesType.ActivityTreasureCount];
                break;
            case 2:
                // Remaining is max minus used, e.g. CountMax 3 with 1 used gives 2. There is no
                // clamp, so it drops below zero if usage exceeds CountMax.
                curCount = maxCount - PLAYER.Currrencise[CurrenciesType.TeamBossDungeonCount];
                break;
            case 3:
                curCount = maxCount - CampManager.AcquisitionCount;
                break;
            case 4:
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamGuard);
                curCount = Singleton<CampBattleManager>.inst.CampBattleTimes;
                break;
            case 5:
                curCount = maxCount - PLAYER.Currrencise[CurrenciesType.TeamGuardDungeonCount];
                break;
            case 6:
                // Count held of card 54001, or 0 when the player has none.
                var card = PLAYER.GetCardByID(54001);
                if(card != null)
                {
                    curCount = card.pileNum;
                }else
                {
                    curCount = 0;
                }
                break;
            case 7:
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.PVESeconds);
                var data = DataListManager.inst.GetData("ConstConfig", 1);
                // Type 7 collapses to a 1/0 flag: lastCount at or below zero gives "1/1", anything
                // else "0/1". At "1/1", curCount reaches maxCount, so OnJoinClick rejects the row
                // with the rest-time message.
                int lastCount = data.GetInt("PveExpTime") - PLAYER.Currrencise[CurrenciesType.PveExpTime];
                curCount = lastCount <= 0 ? 1 : 0;
                maxCount = 1;
                break;
            case 8://家族副本
                Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_FAMILY_DUNGEON);
                var familyData = DataListManager.inst.GetData("FamilyDungeonConfig", 1);
                int familymaxCount = familyData.GetInt("Limit");
                // Uses the family dungeon Limit rather than CountMax and clamps at zero. For
                // example, Limit 2 with 3 used gives -1, clamped to 0.
                curCount = familymaxCount - PLAYER.Currrencise[CurrenciesType.FamilyDungeon];
                curCount = curCount >= 0 ? curCount : 0;
                break;
            case 9:
                // Bounded to 0..TotalRewardCnt; e.g. total 5 with 7 used gives 0.
                curCount = Mathf.Clamp(TeamManager.TotalRewardCnt - PLAYER.Currrencise[CurrenciesType.TowerDungeonCount], 0, TeamManager.TotalRewardCnt);
                break;
            default:
                curCount = 0;
                break;

        }
        // Type 6 shows only the ticket count through the PVPExpTicket format. Every other type
        // shows label 5185 followed by cur/max.
        if (myData.GetInt("Type") != 6)
        {
            mLabels["Count"].text = TEXT.LABEL(5185) + curCount + "/" + maxCount;
        }
        else
        {

            mLabels["Count"].text = string.Format(TEXT.LABEL("PVPExpTicket"), curCount);

        }
        // Below OpenLevel the required level is shown in red with NGUI color markup. The join text
        // is hidden and the collider disabled; OnJoinClick reads that collider later.
        if (PLAYER.CurrentActorInfo.level < myData.GetInt("OpenLevel"))
        {
            mLabels["Open"].text = "[ff0000]" + myData.GetInt("OpenLevel") + "[-]" + TEXT.LABEL(5186);
            mSprites["JoinText"].alpha = 0f;
            mSprites["Join"].spriteName = "btn_new_gray";
            mSprites["JoinText"].spriteName = "btn_text_join_gray";
            mSprites["Join"].GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            var time = Singleton<RefreshTimer>.inst.GetSyncTime();
            // A non-empty open-time string means the activity is not open now, so the time is
            // shown and Join is greyed and disabled. An empty string clears the label and
            // re-enables the collider.
            string str = GetOpenTime();
            if (!string.IsNullOrEmpty(str))
            {
                mLabels["Open"].text = str + TEXT.LABEL(4029);
                mLabels["Open"].effectColor = COLOR.EffColor_Gray;
                mSprites["JoinText"].alpha = 0f;
                mSprites["Join"].spriteName = "btn_new_gray";
                mSprites["Join"].GetComponent<BoxCollider>().enabled = false;
                mSprites["JoinText"].spriteName = "btn_text_join_gray";
            }
            else
            {
                mLabels["Open"].text = string.Empty;
                mSprites["JoinText"].alpha = 1f;
                mSprites["Join"].GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Only types 2 to 5 ask a manager for an open time. Every other type returns empty, so time
    /// never blocks joining them.
    /// </summary>
    string GetOpenTime()
    {
        string str = string.Empty;

        switch (myData.GetInt("Type"))
        {
            case 1:
                break;
            case 2:
                str = Singleton<GameManager>.inst.GetWorldBossOpenTime();
                break;
            case 3:
                str = CampManager.BuildOpenTime;
                break;
            case 4:
                str = Singleton<CampBattleManager>.inst.CampBattleOpenTime;
                break;
            case 5:
                str = Singleton<CampBattleManager>.inst.CampBattleDungeonOpenTime;
                break;
            default:
                str = string.Empty;
                break;
        }

        return str;
    }

    /// <summary>
    /// The "Check" and "Bg" sprites both open the detail panel; "Join" starts the activity.
    /// </summary>
    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Check"].gameObject).onClick = OnCheckClick;
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnCheckClick;
        UIEventListener.Get(mSprites["Join"].gameObject).onClick = OnJoinClick;
    }

    void OnCheckClick(GameObject go)
    {
        Panel_ActivityDetail panel = UI.GetPanel<Panel_ActivityDetail>();
        panel.Init(this, myData, curCount);
        panel.SetVisible(true);
    }

    /// <summary>
    /// Checks run in this order: exhausted count (types 6 and 9 exempt), then the collider disabled
    /// by OnInvalidate's level or time lock, then the per-type start. Early returns leave the entry
    /// panel visible.
    /// </summary>
    public void OnJoinClick(GameObject go)
    {
        if (curCount >= maxCount && myData.GetInt("Type") != 6 && myData.GetInt("Type") != 9)
        {
            UI.FloatingBox(TEXT.MESSAGE("DUNGEONFAILED_RESTTIME"), 100, default(Color), 400,
                "UI", "Sound/system/button_click_2");
            return;
        }

        if (!mSprites["Join"].GetComponent<BoxCollider>().enabled)
        {
            UI.FloatingBox(TEXT.MESSAGE("OpenTimeError"), 100, default(Color), 400,
                "UI", "Sound/system/button_click_2");
            return;
        }

        if (myData.GetInt("Type") == 1)
        {
            NET.GAME_REQ.Request_GetActivityTreasureTask();
            PLAYER.AutoCommitQuest = true;
        }
        else if (myData.GetInt("Type") == 2)//世界BOSS
        {
            Panel_WorldBoss panel = UI.GetPanel<Panel_WorldBoss>();
            panel.SetVisible(true);
            // Closing the sub-panel calls show, restoring the entry list hidden at the end of this
            // method.
            panel.OnCloseEvent = show;
        }
        else if (myData.GetInt("Type") == 3)
        {
            Panel_CampBuild panel = UI.GetPanel<Panel_CampBuild>();
            panel.SetVisible(true);
            panel.OnCloseEvent = show;
        }
        else if (myData.GetInt("Type") == 4)//阵营战
        {
            Panel_CampWarEntry panel = UI.GetPanel<Panel_CampWarEntry>();
            panel.SetVisible(true);
            panel.OnCloseEvent = show;
        }
        else if (myData.GetInt("Type") == 5)
        {
            // After check 114 and CanEnterWorldMap both pass, the actor warps to the camp battle
            // map. Auto-pathfinding and the current quest are cleared and the actor enters the
            // WRAP state.
            if (!Verification.Verify(114, PLAYER.CurrentActor))
            {
                UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400,
                "UI", "Sound/system/button_click_2");
                return;
            }

            bool canEnter = Singleton<CampBattleManager>.inst.CanEnterWorldMap(PLAYER.CurrentActor);

            if (!canEnter)
            {
                UI.FloatingBox(TEXT.MESSAGE("CampBattleMapClose"), 100, default(Color), 400,
                "UI", "Sound/system/button_click_2");
                return;
            }

            PLAYER.WrapToWorldMapIndex = Singleton<CampBattleManager>.inst.BattleID;

            PLAYER.isAutoPathfinding = 0;
            PLAYER.autoPFTarget = string.Empty;
            PLAYER.autoPFType = -1;
            PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
            PLAYER.CurrentActor.ChangeState(CharacterState.WRAP, true);
            QuestManager.FindTreasureState = false;
            BattleAssistManager.inst.AutoNPCInPVP2 = true;
            PLAYER.curQuestInfo = null;
        }
        else if(myData.GetInt("Type") == 6)
        {
            if (!Verification.Verify(122, PLAYER.CurrentActor))
            {
                UI.FloatingBox(TEXT.MESSAGE("PVPEnterLimit"), 100, default(Color), 400,
                "UI", "Sound/system/button_click_2");
                return;
            }
            // Needs at least one ticket card. The warp target map is chosen from the actor's
            // level, then the same reset-and-WRAP sequence as type 5 runs.
            var card = PLAYER.GetCardByID(PVPExpManager.Inst.TicketId);
            if(card != null && card.pileNum > 0)
            {
				PLAYER.WrapToWorldMapIndex = PVPExpManager.Inst.GetSuitableMapId (PLAYER.CurrentActorInfo.level);

                PLAYER.isAutoPathfinding = 0;
                PLAYER.autoPFTarget = string.Empty;
                PLAYER.autoPFType = -1;
                PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
                PLAYER.CurrentActor.ChangeState(CharacterState.WRAP, true);
                QuestManager.FindTreasureState = false;
                PLAYER.curQuestInfo = null;
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("PVPExpTicketNotEnough"), 100, default(Color), 400,
                "UI", "Sound/system/button_click_2");
                return;
            }
            
        }else if(myData.GetInt("Type") == 7)
        {
           // Same dungeon entry as type 5 in the quest list: check 123, then the first dungeon
           // under key 19.
           bool b = Verification.Verify(123, PLAYER.CurrentActor);
           if (b)
            {
                var dic = PLAYER.TotalDungeonInfo[19].Values.ToList();
                NET.GAME_REQ.Request_EnterDungeon(dic[0].ID, PLAYER.CurrentActor.Info.uid);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100, default(Color), 400,
            "UI", "Sound/system/button_click_2");
                return;
            }
        }
        else if(myData.GetInt("Type") == 8)//家族副本 => 交给家族副本管理器去申请服务器返回数据
        {
            // A RealTimeFamilyId of -1 is rejected first. The family level and actor level checks
            // each return through their out value the level required for the message. Only after
            // all three pass is the dungeon info requested.
            if(FamilyManager.Inst.RealTimeFamilyId == -1)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"), 100, default(Color), 400,
                    "UI", "Sound/system/button_click_2");
                return;
            }
            
            //家族等级判定
            int openHomeLevel = 0;
            if (!FamilyDungeonManager.Inst.IsFamilyLevelUnlock(FamilyManager.Inst.RealTimeLevel, out openHomeLevel))
            {
                UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyLevelForbidden"), openHomeLevel), 100, default(Color), 400,
                    "UI", "Sound/system/button_click_2");
                return;
            }

            //主角等级判定
            int openActorLevel = 0;
            if (!FamilyDungeonManager.Inst.IsActorLevelUnlock(out openActorLevel))
            {
                UI.FloatingBox(string.Format(TEXT.MESSAGE("LevelForbidden"), openActorLevel), 100, default(Color), 400,
                    "UI", "Sound/system/button_click_2");
                return;
            }
            FamilyDungeonManager.Inst.RequesetFamilyDungeonInfo();
        }else if(myData.GetInt("Type") == 9)
        {
            // Init runs after SetVisible with the fixed value 23.
            Panel_TeamDungeonItem panel = UI.GetPanel<Panel_TeamDungeonItem>();
            panel.SetVisible(true);
            panel.Init(23);
            panel.OnCloseEvent = show;
        }

        // Reached by every path without an early return, including unknown types.
        UI.SetVisiblePanel<Panel_ActivityEntry>(false);
    }

    private void show()
    {
        Panel_ActivityEntry parentPanel = UI.GetPanel<Panel_ActivityEntry>();
        parentPanel.SetVisible(true);
    }
}
