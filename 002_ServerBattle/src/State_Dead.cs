/*
 * Plays a character's death and later removes it. Start fires monster death effects and sounds,
 * reports a treasure-monster death to the quest system, disables the collider, clears the player's
 * target when it was this actor, and resets Killer. Update then waits for the dead animation or a
 * 5 s cap, and removes non-player actors once, guarded by m_isPlayingDead.
 */
using System.Text;
using Util;

using UnityEngine;

public class State_Dead : IFsm
{
    /// <summary>
    /// Set to true once the death has finished, so that removal is requested only once and later
    /// Updates return early.
    /// </summary>
    bool m_isPlayingDead;
    float max_DeadTime = 5.0f;

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (this.actor.Info.IsMonster)
        {
            string effID = this.actor.monsterData.GetString("DeadEffect");
            if (effID != null && effID != string.Empty)
                EFF.Effect2(this.actor, effID, 0.0f, false, false);

            string soundID = this.actor.monsterData.GetString("DeadSound");
            if (soundID != null && soundID != string.Empty)
                SOUND.PlaySound("Sound/" + soundID, false, null, 1.0f);
        }

        // For the treasure monster, the quest check runs when the local player's actor was the
        // killer, or, when no killer is recorded, when the player had it targeted.
        if ( this.actor.Info.IsMonster && 
            (this.actor.monsterData.ID == QuestManager.TreasureMonsterID) )
        {
            if (this.actor.Killer != null)
            {
                if (this.actor.Killer.IsMyActor)
                {
                    QuestManager.CheckTreasureType3Finish();
                }
            }
            else
            {
                if (this.actor == PLAYER.CurrentActor.TargetActor)
                {
                    QuestManager.CheckTreasureType3Finish();
                }
            }
        }

        if (this.actor.Info.IsMonster && this.actor.Info.Race == "Box")
        {
            GameObject obj = OBJ.CreateObject("Effect/UI/effect/UI_effect/ui_effect_003baoxiangbaozha", this.actor.transform, true);
            GameObject.Destroy(obj, 0.8f);
        }

        this.actor.PlayAnim("dead", false);
        
		if (this.actor.gameObject.collider) 
		{
            this.actor.gameObject.collider.enabled = false;
		}
        // Other states such as run, knock-fly and skill change animator speed, so it is reset to 1
        // and the dead clip plays at normal speed.
        if (!this.actor.IsLegacy)
            this.actor.mAnimator.speed = 1.0f;

        m_isPlayingDead = false;

        if (this.actor.Info.isDerive)
        {
            EFF.Effect2(this.actor, this.actor.deriveData.GetString("DeadEffect"), 0.0f, false, false);
        }

        // When the dying actor is the player's target, a pack-full message may be shown for
        // monsters outside dungeon mode. The target and last selection are then cleared and the
        // target HUD is updated.
        if (this.actor == PLAYER.CurrentActor.TargetActor)
        {
            if (this.actor.Info.IsMonster && !PLAYER.IsInDungeonMode() && PLAYER.GetPackgeItemCnt() >= PLAYER.PackCntMax && MapManager.inst.clearPackTip == false)
            {
                UI.MessageLine(TEXT.MESSAGE("PackFullMap"));
                MapManager.inst.StartTipTimer();
            }
            
            PLAYER.CurrentActor.SetTarget(null);
            PLAYER.lastSelectedActor = null;


            UI.GetPanel<Panel_PlayerInfoSimple>().notInvalidate_TargetHud();
        }

        if (this.actor.Info.IsMonster && this.actor.Info.isBoss && PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 19)
        {
            Panel_PlayerInfoSimple playerInfoSimple = UI.GetPanel<Panel_PlayerInfoSimple>();
            playerInfoSimple.LeaveDungeon.OnHookEnable(true);
        }

        // Killer is cleared only after the treasure check above has read it.
        this.actor.Killer = null;
    }


    protected override void Update(float deltaTime)
    {
        if (m_isPlayingDead)
            return;

        bool isEnd = false;

        if (!this.actor.IsLegacy)
        {
            if (this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Actor.animDeadState)
            {
                float normalTime = this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                // normalizedTime counts loops of the clip, so 1.25 means the dead clip has run a
                // quarter of its length past its end.
                isEnd = normalTime >= 1.25f;
            }
        }

        // Legacy actors skip the animator check, so for them only this 5 s cap ends the death.
        if (this.ElapsedTime > max_DeadTime)
            isEnd = true;

        if (isEnd)
        {
            m_isPlayingDead = true;

            if (!this.actor.Info.isPc)
                CharacterManager.inst.RemoveActor(this.actor.Info.id);
        }
    }


    protected override void End(CharacterState nextState)
    {
    }
    #endregion
}
