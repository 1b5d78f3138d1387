using System;
using DataProperty;

namespace Util
{
    /// <summary>
    /// Function-open checks against the Limit table: a row asks for a level, a job level, a main
    /// quest past "task" and a VIP level. A function without a Limit row is open.
    /// </summary>
    public static class Verification
    {
        public enum Function
        {
            RIDE_P = 177,
        }

        public enum LimitType
        {
            TEAM_NORMAL_DUNGEON_EASY = 178,
            TEAM_NORMAL_DUNGEON_NORMAL = 179,
            TEAM_NORMAL_DUNGEON_HELL = 180,
        }

        /// <summary>
        /// onLocked, when given, is told the level the row asks for if the check fails.
        /// </summary>
        public static bool Verify(int limitID, Conditions conditions, Action<int> onLocked = null)
        {
            if (conditions == null)
                return false;

            Data limitData = DataListManager.inst.GetData("Limit", limitID);
            if (limitData == null)
                return true;

            bool isOpen = conditions.Level >= limitData.GetInt("level")
                && conditions.JobLevel >= limitData.GetInt("joblevel")
                && conditions.Task > limitData.GetInt("task")
                && conditions.VipLevel >= limitData.GetInt("vip");

            if (!isOpen && onLocked != null)
                onLocked(limitData.GetInt("level"));

            return isOpen;
        }

        public static bool Verify(Function function, Conditions conditions, Action<int> onLocked = null)
        {
            return Verify((int)function, conditions, onLocked);
        }

        public static int GetLimitLevel(int limitID)
        {
            Data limitData = DataListManager.inst.GetData("Limit", limitID);
            return limitData == null ? 0 : limitData.GetInt("level");
        }

        public static int GetLimitTask(int limitID)
        {
            Data limitData = DataListManager.inst.GetData("Limit", limitID);
            return limitData == null ? 0 : limitData.GetInt("task");
        }
    }
}
