/*
 * Describes the camp build quest and lets the player take it or travel to it. OnOpen gives the
 * entry button one of three looks (quest already held, quest available, not open) and records
 * whether the player is in the PVP zone. Accepting the quest in that zone fires AcceptDone once
 * and closes the panel; elsewhere a floating message confirms it. The map button walks or warps
 * the player toward QuestManager.campBuildQuest.
 */
using DataProperty;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_CampBuild : IPanel
{
    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private bool InPVPZone = false;

    /// <summary>
    /// Optional callback, run once after a quest is accepted in the PVP zone and then cleared.
    /// </summary>
    public Action AcceptDone;

    private UITexture myTexture;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CampBuild>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        myTexture = transform.Find("Texture").GetComponent<UITexture>();
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Entry"].gameObject).onClick = OnClickEntry;
        UIEventListener.Get(mSprites["Map"].gameObject).onClick = OnClickMap;
    }

    protected override void OnOpen()
    {
        mLabels["Title"].text = TEXT.LABEL("CampBuildTitle");
        mLabels["Detail"].text = TEXT.LABEL("CampBuildDetail");
        mLabels["TimeDetail"].text = TEXT.LABEL("CampBuildTimeDetail");
        mLabels["NoteDetail"].text = TEXT.LABEL("CampBuildNoteDetail");

        // When a quest is already held, the gray button stays clickable; only the not-open case
        // disables its collider.
        if (QuestManager.campBuildQuest != null)
        {
            mSprites["Entry"].spriteName = "btn_take_gray";
            mSprites["Entry"].collider.enabled = true;
            mLabels["Entry"].effectColor = COLOR.EffColor_Gray;
            mSprites["EntryText"].spriteName = "text_taskylq";
        }
        else if (CampManager.CanReceiveBuildMession())
        {
            mSprites["Entry"].spriteName = "greenBtn";
            mSprites["Entry"].collider.enabled = true;
            mLabels["Entry"].effectColor = COLOR.EffColor_Green;
            mSprites["EntryText"].spriteName = "text_lqrw";
        }
        else
        {
            mSprites["Entry"].spriteName = "btn_take_gray";
            mSprites["Entry"].collider.enabled = false;
            mLabels["Entry"].effectColor = COLOR.EffColor_Gray;
            mSprites["EntryText"].spriteName = "text_activeNotOpen";
        }


        if (MapManager.inst.zoneID == DEF_PVP.ZONE1)
        {
            InPVPZone = true;
        }
        else
        {
            InPVPZone = false;
        }

    }

    private void OnClickClose(GameObject go)
    {
        SetVisible(false);
    }

    private void OnClickEntry(GameObject go)
    {

        if (CampManager.ReceiveCampBuildQuest())
        {
            mSprites["Entry"].spriteName = "btn_take_gray";
            mSprites["Entry"].collider.enabled = true;
            mLabels["Entry"].effectColor = COLOR.EffColor_Gray;            
            mLabels["Entry"].text = "任务已领取";

            // AcceptDone is set to null after the call, so a later acceptance does not run it
            // again.
            if (InPVPZone && AcceptDone != null)
            {                
                AcceptDone();
                AcceptDone = null;
                SetVisible(false);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("CampBuildQuestGetOK"), 100, new Color(), 400);
            }
        }
    }

    private void OnClickMap(GameObject go)
    {
        if (CampManager.CanEnterCampBuildMap())
        {
            Quest quest = QuestManager.campBuildQuest;

            // Marks the quest as current and auto-committed before travel, and clears
            // OnCloseEvent.
            PLAYER.AutoCommitQuest = true;
            OnCloseEvent = null;
            PLAYER.curQuestInfo = quest;

            if (quest.IsComplete)
            {
                // If the quest needs transmission and DontWrap is not set, the panel closes and a
                // warp is requested. Otherwise a set DontWrap flag is used up (reset to false),
                // and for a completed quest pathfinding to its complete_trigger is requested.
                if (!PLAYER.DontWrap && quest.NeedTransmit)
                {                    
                    SetVisible(false);
                    NET.GAME_REQ.Request_PlayWrap(PLAYER.CurrentActorInfo.id);
                    return;
                }
                NET.GAME_REQ.Request_AutoPathFinding(quest.data.GetString("complete_trigger"), 1);
                if (PLAYER.DontWrap)
                {
                    PLAYER.DontWrap = false;
                }
            }
            else
            {
                if (!PLAYER.DontWrap && quest.NeedTransmit)
                {
                    SetVisible(false);
                    // For an unfinished quest, the warp also sets AutoCrystalInPVP1 on the battle
                    // assistant.
                    BattleAssistManager.inst.AutoCrystalInPVP1 = true;
                    NET.GAME_REQ.Request_PlayWrap(PLAYER.CurrentActorInfo.id);
                    return;
                }
                if (PLAYER.DontWrap)
                {
                    PLAYER.DontWrap = false;
                }
            }
        }
    }
}
