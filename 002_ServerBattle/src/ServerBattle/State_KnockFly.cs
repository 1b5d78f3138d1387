/*
 * Plays a knock-back. After an optional delay, the character is placed at the landing point at
 * once and one move is broadcast to show the flight. After KnockFlyTime it returns to idle. If the
 * knock was a killing one, leaving the state moves it on to dead.
 */
using MasterServerLib;
using Util;

namespace ServerBattle
{
    public class State_KnockFly : IServerFsm
    {
        private float mKeepTime, mWaitTime, mDuration;
        private Vec2 mDest = new Vec2();
        private bool mHasSent;

        protected override void Start(CharacterState prevState)
        {
            if (character.KnockFlyDelayTime > 0.0f)
            {
                       mWaitTime = character.KnockFlyDelayTime;
            }

            mKeepTime = 0;
            mDest.x = character.KnockFlyDestination.x;
            mDest.y = character.KnockFlyDestination.y;
            mDuration = character.KnockFlyTime;
            mHasSent = false;
        }

        protected override void Update(float deltaTime)
        {
            if (mWaitTime > 0)
            {
                mWaitTime -= deltaTime;
                return;
            }

            // mKeepTime is 0 only on the first update after the wait, so the move is sent once.
            if (mKeepTime == 0)
            { mHasSent = true; BroadCastMove(); }

            // With KnockFlyTime 0.5 and 0.25 s frames, frame 1 sends and reaches 0.25, frame 2
            // reaches 0.5, and frame 3 goes idle.
            if (mKeepTime >= character.KnockFlyTime)
            {
                character.ChangeState(CharacterState.idle);
            }
            else
            {
                mKeepTime += deltaTime;
            }
        }

        protected override void End(CharacterState nextState)
        {
            // Leaving during the delay still sends the landing, so it is never skipped.
            if (!mHasSent)
            {
                BroadCastMove();
            }
            character.Movetype = MoveType.COMMON;

            if (character.IsKnockFlyDeath)
            {
                character.ChangeState(CharacterState.dead);
                character.OnDeadBegin();
            }
        }

        void BroadCastMove()
        {
            character.SetDestination(mDest, MoveType.KNOCK_FLY);
            // The server position jumps to the landing point at once; the move duration set next
            // only paces the broadcast move.
            character.Position = mDest;
            character.OnMoveStart(1.0f);
            character.SetMoveDurationTime(mDuration);
            character.BroadCastMove();
        }
    }
}
