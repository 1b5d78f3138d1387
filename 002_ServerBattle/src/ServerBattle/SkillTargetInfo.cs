using Util;

namespace ServerBattle
{
    /// <summary>
    /// The target a skill was last cast at, kept per skill id by LogTargetId.
    /// </summary>
    public class SkillTargetInfo
    {
        public TYPE TargetType;
        public int TargetId;

        public SkillTargetInfo(TYPE targetType, int targetId)
        {
            this.TargetType = targetType;
            this.TargetId = targetId;
        }
    }
}
