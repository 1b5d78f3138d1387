/*
 * Holds a dying character for 2 seconds of state time, then calls Dead exactly once. The flag is
 * cleared on each entry, so every death gets its own call.
 */
using MasterServerLib;
using Util;

namespace ServerBattle
{
    public class State_Dead : IServerFsm
    {
        private bool m_is_process_dead = false;
        private float m_delay_time = 2.0f;

        protected override void Start(CharacterState prevState)
        {
            m_is_process_dead = false;
        }

        protected override void Update(float deltaTime)
        {
            if (ElapsedTime >= m_delay_time && m_is_process_dead == false)
            {
                m_is_process_dead = true;
                character.Dead();
            }
        }

        protected override void End(CharacterState nextState)
        {

        }
    }
}
