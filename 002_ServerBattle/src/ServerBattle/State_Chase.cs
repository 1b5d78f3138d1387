/*
 * Moves a character toward its current target until it is within m_range (1.3), then drops back to
 * idle. Start sets a route only if the target is out of range. Update refreshes the destination
 * whenever CheckDestination asks and broadcasts moves at most every 0.2 seconds. End keeps the
 * target only when the next state is aboutAttack or attack.
 */
using MasterServerLib;
using Util;



//타겟을 추적하는 FSM이다.

namespace ServerBattle
{
    public class State_Chase : IServerFsm
    {
        private float m_tick = 0.2f;
        private float m_range = 1.3f;

        private float m_syncElapsedTime;
        private bool m_useSmallPath;

        private float m_totalDuringTime;
        private float m_switchSmallPathTime = 1.0f;

        protected override void Start( CharacterState prevState )
        {
            FieldObject target = (FieldObject)character.GetTarget();
            if( target != null && character.IsInRange(target, m_range) == false )
            {
                UpdateDestination(target);
                character.BroadCastMove();
            }
            // Whether the small grid is used is fixed on entry; Update may switch to it later but
            // never back.
            if (!character.IsInSmallGrid())
            {
                m_useSmallPath = false;
            }
            else
            {
                m_useSmallPath = true;
            }

            m_totalDuringTime = 0;
        }

		// 계속해서 target을 쫓아간다.
        protected override void Update( float deltaTime )
        {
            bool isIn = true;

            FieldObject target = (FieldObject)character.GetTarget();
            if (target == null)
            {
                // 추적 대상을 잃었다.
                character.ChangeState(CharacterState.idle);
                return;
            }

			// Target과 Character의 사이 유효 거리값 안에 있는가?
			isIn = character.IsInRange(target, m_range) == isIn;
            if( !isIn )
            {
                m_syncElapsedTime += deltaTime;
                m_totalDuringTime += deltaTime;
                bool update = character.CheckDestination();
                if( update )
                {
                    UpdateDestination(target);
                    // Time builds up on every out-of-range frame but is checked only when the
                    // destination is refreshed. At 0.1 s frames, the first refresh after 0.2 s
                    // broadcasts and resets the timer.
                    if(m_syncElapsedTime >= m_tick)
                    {
                        m_syncElapsedTime = 0.0f;
                        character.BroadCastMove();
                    }
                }

                // After 1 s out of range in total, once the character stands on the small grid, it
                // is aimed straight at the target's position one time.
                if (!m_useSmallPath && m_totalDuringTime >= m_switchSmallPathTime)
                {
                    if(character.IsInSmallGrid())
                    {
                        character.SetDestination(target.Position);
                        m_useSmallPath = true;
                    }
                }

                // OnMove's arrival result decides the switch to idle below.
                isIn = character.OnMove(deltaTime);
            }

            if (isIn)
            {
                character.ChangeState(CharacterState.idle);
            }
        }

		// Target을 향해 이동.
        void UpdateDestination(FieldObject target)
        {
			// Target을 이동 목적지로 설정.
            character.SetDestination(target.Position);
			// Speed=1로 이동.
            character.OnMoveStart(1.0f);
        }

        bool IsInRange()
        {
            FieldObject target = (FieldObject)character.GetTarget();
            if( target == null )
            {
                character.ChangeState(CharacterState.idle);
                return true;
            }

            return character.IsInRange(target, m_range);
        }

        protected override void End(CharacterState nextState)
        {
            // 공격 준비나 공격 상태로 넘어가는 것이 아니라면 Target을 해제 한다.
            if (nextState != CharacterState.aboutAttack && nextState != CharacterState.attack)
            {
                character.ReleaseTarget();
            }

            character.IsMove = false;
        }
    }
}
