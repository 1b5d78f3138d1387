/*
 * Picks the idle animation for an actor each frame and, for flagged NPCs, turns them toward the
 * player's actor when it comes close. Start caches whether the map is a town and may start the
 * auto-hunt timer. Update walks an ordered chain of cases: mounting, dizzy with a saved mount,
 * dizzy, town or transformer, monster or pet, trigger NPC, and finally any actor not playing a
 * skill.
 */
using UnityEngine;
using Util;

public class State_Idle : IFsm
{
    bool isTown;

    float m_deltaTime;
    /// <summary>
    /// Length returned by PlayAnim for std_1. A value of 0 means the clip has not been started in
    /// the current cycle.
    /// </summary>
    float m_npc_animLength;
    bool isSetForward = false;

    //---------------------------------------------------------------
    #region Procssor
    protected override void Start(CharacterState prevState)
    {
        isSetForward = false;

        m_deltaTime = 0;

        isTown = MapManager.inst.IsTown();

        // Only for the local player's actor, when auto-hunt mode is on but hunting is not running.
        if (this.actor.IsMyActor && PLAYER.auto_hunt_mode && !PLAYER.auto_hunt)
            GameManager.inst.AutoHuntTimer();
    }


    protected override void Update(float deltaTime)
    {
        m_deltaTime += deltaTime;
        if (this.actor.Info.IsMounting)
            return;

        // A dizzy actor with a saved mount is put back on that mount, and Update returns so
        // nothing else plays this frame. The IsMounting check above then skips later frames.
        if (this.actor.Info.IsDizzy && this.actor.Info.SavedMountID != -1)
        {
            this.actor.Info.mountId = this.actor.Info.SavedMountID;
            this.actor.Info.IsMounting = true;
            CharacterManager.inst.StartCoroutine(CharacterManager.inst.GetOnMount(this.actor));
            return;
        }

        if (this.actor.Info.IsDizzy)
        {
            if (this.actor.IsMyActor && UI.IsPanelVisible<Panel_FlagGrab>() == true)
            {
                UI.GetPanel<Panel_FlagGrab>().SetVisible(false);

                this.actor.m_is_playingskill = 0;
                this.actor.IsCollectFlag = false;
            }

            EFF.InterruptEffectFromActor(this.actor, 1);
            this.actor.PlayAnim("swim", false);

            if (FamilyBattleManager.inst.isInFamilyWar && this.actor.IsMyActor && UI.IsPanelVisible<Panel_Collection>() == true)
            {
                this.actor.m_is_playingskill = 0;
                FamilyBattleManager.inst.isScoreLoading = false;
                UI.SetVisiblePanel<Panel_Collection>(false);
            }
        }
        else if ((isTown && !this.actor.Info.IsTrigger) || this.actor.isTransformer)
        {
            if (this.actor.IsMyActor && PLAYER.IsUsingJoystick)
                return;

            if(this.actor.isTransformer)
            {
                this.actor.PlayAnim("astd", false);
            }
            else
            {
                this.actor.PlayAnim("std", false);
            }
        }
        else if (this.actor.Info.IsMonster && this.actor.m_is_playingskill == 0 || this.actor.Info.isPet)
        {
            this.actor.PlayAnim("astd", false);
        }
        else if (this.actor.Info.IsTrigger)
        {
            if (this.actor.isSTD_1 && !this.actor.isTriggerWarp && !this.actor.isTriggerBoss)
            {
                // Example with a 2 s std_1 clip: std_1 starts and m_deltaTime resets, then std_1
                // keeps playing until 2 s. After that std plays (or astd when the controller has
                // no std) until 10 s, when the cycle resets and isSTD_1 is cleared so later frames
                // use the std branches below.
                if (m_npc_animLength > 0.0f && m_deltaTime > m_npc_animLength)
                {
                    if (this.actor.overrideController["std"] != null)
                        this.actor.PlayAnim("std", false);
                    else
                        this.actor.PlayAnim("astd", false);

                    if (m_deltaTime > 10.0f)
                    {
                        m_deltaTime = 0;
                        m_npc_animLength = 0.0f;
                        this.actor.isSTD_1 = false;
                    }
                }
                else if (m_npc_animLength > 0.0f)
                    this.actor.PlayAnim("std_1", false);
                else
                {
                    m_npc_animLength = this.actor.PlayAnim("std_1", true);
                    m_deltaTime = 0;
                }
            }
			else if(this.actor.overrideController["std"] != null)
			{
				this.actor.PlayAnim("std", false);
			}
            else
            {
                if (this.actor.m_current_animID != "astd")
                    this.actor.mAnimator.Update(0.0f);
                this.actor.PlayAnim("astd", false);
            }

            // NPCFlag actors face the player's actor while the GetDistancePower value is at most
            // 9. Once that value is exceeded after having faced the player, lookAngle is restored
            // and NPCFlag is cleared, so the turn happens for one approach only.
            float distance = ZooUtil.GetDistancePower(actor.Pos, PLAYER.CurrentActor.Pos);
            if (this.actor.NPCFlag)
            {
                if (distance <= 9.0f)
                {
                    this.actor.SetForward(PLAYER.CurrentActor);
                    isSetForward = true;
                }
                else
                {
                    this.actor.lookAngle = this.actor.Info.lookAngle;
                    if (isSetForward)
                    {
                        isSetForward = false;
                        this.actor.NPCFlag = false;
                    }
                }
            }
        }
        else if (this.actor.m_is_playingskill == 0)
            this.actor.PlayAnim("astd", false);
    }


    protected override void End(CharacterState nextState)
    {
    }
    #endregion
}
