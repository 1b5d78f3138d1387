using Message.Server.Game.Protocol.CZ;

namespace ServerBattle
{
    /// <summary>
    /// A queued skill request that waits Time (counted down by OnUpdateSkill) before it expires.
    /// </summary>
    public class TimerSkill
    {
        public double Time;
        public PKS_CZ_CHARACTER_SKILL Msg;

        public TimerSkill(double time, PKS_CZ_CHARACTER_SKILL msg)
        {
            this.Time = time;
            this.Msg = msg;
        }
    }
}
