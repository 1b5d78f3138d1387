/*
 * An empty state that does nothing on entry, update or exit, so the character stays put until
 * another state is set.
 */
using MasterServerLib;
using Util;

namespace ServerBattle
{
    public class State_Idle : IServerFsm
    {
        protected override void Start( CharacterState prevState )
        {
        }

        protected override void Update( float deltaTime )
        {
           
        }

        protected override void End(CharacterState nextState)
        {
        }
    }
}
