/*
 * Base for each state of a field object's state machine. Callers use OnStart, OnUpdate and OnEnd,
 * which keep the elapsed-time counter and then call the protected hooks that each state overrides.
 */
using Util;

namespace ServerBattle
{
    public class IServerFsm
    {
        protected float m_elapsedTime;

        public CharacterState state;
        public FieldObject character;

        public float ElapsedTime
        {
            get
            {
                return m_elapsedTime;
            }
        }

        public void OnStart( CharacterState prevState )
        {
            m_elapsedTime = 0.0f;
            Start(prevState);
        }

        public void OnUpdate( float deltaTime )
        {
            // Time is added before Update runs, so ElapsedTime already includes the current frame.
            m_elapsedTime += deltaTime;
            Update( deltaTime );
        }

        public void OnEnd( CharacterState nextState )
        {
            End( nextState );
        }

        protected virtual void Start( CharacterState prevState )
        {

        }

        protected virtual void Update( float deltaTime )
        {
        }

        protected virtual void End(CharacterState nextState)
        {
        }
    }
}
