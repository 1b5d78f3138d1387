/*
 * Moves an actor until its movement ends and then idles, first restoring a saved mount if there is
 * one. Start either restores the mount and sets a 0.1 s delay, or skips the delay and calls
 * RunStart to scale animator speed, start movement and set weapon effects. Update moves, plays the
 * run animation and checks arrival. End restores animator speed and calls OnMoveEnd.
 */
using UnityEngine;
using Util;

public class State_Run : IFsm
{
    /// <summary>
    /// Seconds left before Update starts moving. A negative value means there is no delay.
    /// </summary>
    float delayMove = 0.1f;

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (this.actor.Info.SavedMountID != -1)
        {
            // Restoring the saved mount resets the wrap status, copies SavedMountID to mountId,
            // clears SavedMountID so the restore happens only once, and refreshes the actor from
            // its info.
            this.actor.Info.WrapInfo = Share.Actor_Info.QuestWrapStatus.None;
            this.actor.Info.mountId = this.actor.Info.SavedMountID;
            this.actor.Info.SavedMountID = -1;

            CharacterManager.inst.UpdateActorByInfo(this.actor.Info);
            delayMove = 0.1f;

            return;
        }
        else
        {
            delayMove = -1.0f;
            RunStart();
        }
    }

    private void RunStart()
    {
        if (!this.actor.IsLegacy && this.actor.Info.nature.ContainKey(NatureType.speed))
        {
            int speed = this.actor.Info.nature[NatureType.speed];
            if (speed > 0)
            {
                float mul = 300.0f / speed;
                this.actor.mAnimator.speed = mul;
            }
        }

        // Skill mode 2, which the skill state sets for charge skills, does not start normal
        // movement.
        if(this.actor.m_is_playingskill != 2)
            this.actor.OnMoveStart();

        if (this.actor.Info.isPc && this.actor.m_is_playingskill != 3 && !actor.isTransformer)
        {
            this.actor.SetWeaponEffVisible(true);
            // In town, job limit "2" hides the weapon effect again right after it was shown.
            if (this.actor.Info.CheckJobLimit("2") && MapManager.inst.IsTown())
            {
                this.actor.SetWeaponEffVisible(false, true);
            }
        }
    }

    protected override void Update(float deltaTime)
    {
        if (delayMove >= 0.0f)
        {
            delayMove -= deltaTime;
            return;
        }
        this.actor.OnMove(deltaTime);
        
        if(this.actor.m_is_playingskill != 2)
            this.actor.PlayRunAnim();

        bool isEnd = this.actor.CheckMoveEnd();
        // While chasing a target, arriving within range also ends the run.
        if(!isEnd && this.actor.ChaseTargetID != 0)
            isEnd = this.actor.CheckArriveRange();

        if (isEnd)
        {
            if(this.actor.IsMyActor)
            {
                this.actor.StorePath.Clear();
                PLAYER.IsFindPathInClient = false;
                PLAYER.IsFindPathByJoystick = false;
            }

            PLAYER.DisableSearchMonster(this.actor);
            
            if(this.actor.m_is_playingskill == 3)
            {
                if (this.actor.mountAnimator != null && this.actor.Mount_isStd == false)
                {
                    this.actor.mountAnimator.CrossFade("astd", 0.03f);
                    this.actor.Mount_isMove = false;
                    this.actor.Mount_isStd = true;
                }
            }
            else
            {
                this.actor.Mount_isStd = false;
                this.actor.ChangeState(CharacterState.IDLE);
            }
        }
    }


    protected override void End(CharacterState nextState)
    {
        if (!this.actor.IsLegacy)
            this.actor.mAnimator.speed = 1.0f;

        if (this.actor.IsMyActor)
            PLAYER.IsFindPathInClient = false;

        this.actor.OnMoveEnd();
    }
    #endregion
}
