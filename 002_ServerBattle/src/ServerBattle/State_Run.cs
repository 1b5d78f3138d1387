/*
 * Moves a character to its set destination and goes idle on arrival. A charge move runs at
 * ChargeSpeedScale and drops its target; other moves run at speed 1. Start broadcasts at once.
 * Update reapplies the speed whenever CheckDestination reports a change and rebroadcasts at most
 * every 0.2 s.
 */
using MasterServerLib;
using Util;

namespace ServerBattle
{
    public class State_Run : IServerFsm
    {
        private float m_tick = 0.2f;
        private float m_syncElapsedTime = 0;

        protected override void Start(CharacterState prevState)
        {
            if (character.IsMoveCharge)
            {
                character.OnMoveStart(character.ChargeSpeedScale);
                character.ReleaseTarget();
            }
            else
            {
                character.OnMoveStart(1.0f);
            }
            character.BroadCastMove();
            m_syncElapsedTime = 0;
        }

        protected override void Update(float deltaTime)
        {
            m_syncElapsedTime += deltaTime;

            bool update = character.CheckDestination();
            if (update)
            {
                if (character.IsMoveCharge)
                {
                    character.OnMoveStart(character.ChargeSpeedScale);
                }
                else
                {
                    character.OnMoveStart(1.0f);
                }

                // The timer runs on every frame, so once 0.2 s has passed the next destination
                // change is sent and the timer restarts.
                if (m_syncElapsedTime >= m_tick)
                {
                    m_syncElapsedTime = 0.0f;
                    character.BroadCastMove();
                }
            }

            bool isIn = character.OnMove(deltaTime);
            if (isIn)
            {
                character.ChangeState(CharacterState.idle);
            }
        }

        protected override void End(CharacterState nextState)
        {
            character.IsMove = false;
        }
    }
}
