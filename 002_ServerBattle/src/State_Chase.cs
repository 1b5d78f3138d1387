/*
 * Chases the actor's target. Start begins the chase when a target is known. Update calls OnChase
 * every frame and CheckChase on a 0.5 s tick. A lost target, or OnChase returning true, sends the
 * actor back to IDLE, and End calls OnMoveEnd.
 */
using UnityEngine;
using Util;

public class State_Chase : IFsm
{
    float m_lastCheckTime = 0.0f;
    float m_checkTickTime = 0.5f;

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (this.actor.TargetInfo != null)
            this.actor.OnChaseStart();
        m_lastCheckTime = 0;
    }


    protected override void Update(float deltaTime)
    {
        if (this.actor.TargetInfo == null)
        {
            this.actor.ChangeState(CharacterState.IDLE);
            return;
        }

        // m_lastCheckTime starts at 0, so CheckChase first runs once m_elapsedTime reaches 0.5,
        // then again 0.5 s after each run.
        if(this.m_elapsedTime >= (m_lastCheckTime + m_checkTickTime))
        {
            this.actor.CheckChase();
            m_lastCheckTime = this.m_elapsedTime;
        }

        bool isEnd = this.actor.OnChase(deltaTime);
        if (isEnd)
            this.actor.ChangeState(CharacterState.IDLE);
    }


    protected override void End(CharacterState nextState)
    {
        this.actor.OnMoveEnd();
    }
    #endregion
}
