/*
 * Moves an actor each frame until its movement ends, using the same movement, run animation and
 * arrival handling as the run state. Start scales animator speed from the speed nature and starts
 * movement. Update moves and checks for the end, and End restores animator speed and calls
 * OnMoveEnd.
 */
using Util;

public class State_KnockFly : IFsm
{

    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (!this.actor.IsLegacy && this.actor.Info.nature.ContainKey(NatureType.speed))
        {
            int speed = this.actor.Info.nature[NatureType.speed];
            if (speed > 0)
            {
                // At speed 300 the animator runs at 1.0; speed 150 gives 2.0 and speed 600 gives
                // 0.5. Speeds of 0 or less are skipped, which avoids dividing by zero.
                float mul = 300.0f/ speed;
                this.actor.mAnimator.speed = mul;
            }
        }

        if(this.actor.m_is_playingskill != 2)
            this.actor.OnMoveStart();
    }


    protected override void Update(float deltaTime)
    {
        this.actor.OnMove(deltaTime);
        
        if(this.actor.m_is_playingskill != 2)
            this.actor.PlayRunAnim();

        bool isEnd = this.actor.CheckMoveEnd();
        if (!isEnd && this.actor.ChaseTargetID != 0)
            isEnd = this.actor.CheckArriveRange();

        if (isEnd)
        {
            if (this.actor.IsMyActor)
            {
                this.actor.StorePath.Clear();
                PLAYER.IsFindPathInClient = false;
                PLAYER.IsFindPathByJoystick = false;
            }

            PLAYER.DisableSearchMonster(this.actor);

            // In skill mode 3 the actor stays in this state and its mount switches to astd once,
            // guarded by Mount_isStd. Every other mode goes to IDLE.
            if (this.actor.m_is_playingskill == 3)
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
