/*
 * Stuns a hit character for HitDelayTime, counted down by each update, then returns it to idle. A
 * delay of zero or less goes idle on the first update.
 */
using MasterServerLib;
using Util;

namespace ServerBattle
{
    public class State_OnHit : IServerFsm
    {
        private float mWaitTime;

        protected override void Start(CharacterState prevState)
        {
            mWaitTime = character.HitDelayTime;
        }

        protected override void Update(float deltaTime)
        {
            if (mWaitTime > 0)
            {
                mWaitTime -= deltaTime;
                return;
            }

            character.ChangeState(CharacterState.idle);
        }

        protected override void End(CharacterState nextState)
        {
        }
    }
}
