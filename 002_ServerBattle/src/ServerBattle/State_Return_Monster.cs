/*
 * Sends a character back to its begin position at three times speed while healing it. It returns
 * to idle once it is home and at full HP. Leaving the state clears its target and attacker list.
 */
using System;
using MasterServerLib;
using Util;

//시작된 위치로 돌아가는 FSM이다.

namespace ServerBattle
{
    public class State_Return_Monster : IServerFsm
    {
        private float m_elapsed_recovery_time = 0;
        private float m_recovery_tick = 2.0f;
        private float m_recovery_rate = 0.3f; // 체력 회복량. 2초에 한번 Max HP * 0.3만큼 회복한다.
        private float m_speed_scale = 3.0f; // 돌아가는 상황에서의 이동 속도 배율.

        protected override void Start(CharacterState prevState)
        {
            // Starting at half a tick makes the first heal come after 1 s, and then every 2 s.
            m_elapsed_recovery_time = m_recovery_tick / 2.0f;
            character.SetDestination(character.BeginPosition);
            character.OnMoveStart(m_speed_scale);
            character.BroadCastMove();
            if (character.type == TYPE.MONSTER)
            {
                Monster monster = character as Monster;
                monster.AIState = Monster.AI.PROCESS;
            }
        }

        protected override void Update(float deltaTime)
        {
            m_elapsed_recovery_time += deltaTime;

            int maxHp = character.Nature.PRO_MAX_HP;
            int curHp = character.Nature.CAL_HP;

            if (m_elapsed_recovery_time >= m_recovery_tick)
            {
                m_elapsed_recovery_time = 0.0f;
                if (curHp < maxHp)
                {
                    // With max 1000 and current 850, the amount is 300 and the result is capped to
                    // 1000.
                    int amount = (int)(maxHp * m_recovery_rate);
                    int nextHp = Math.Min(maxHp, curHp + amount);
                    character.SetHP(nextHp);
                    character.BroadCastHP();
                }
            }

            bool isIn = character.OnMove(deltaTime);
            // curHp was read before this frame's heal, so a monster healed to full on arrival goes
            // idle one frame later.
            if (isIn && curHp == maxHp)
            {
                character.ChangeState(CharacterState.idle);
            }
        }

        protected override void End(CharacterState nextState)
        {
            character.ReleaseTarget();
            character.AttackerIds.Clear();
        }
    }
}
