/*
 * Fixed numbers for the battle server: limits, counts, times and damage type codes. The struct has
 * no instance data, so everything is read through the type name.
 */
namespace ServerBattle
{
    public struct CONST
    {
        /// <summary>
        /// The const values are compiled into every caller, while the static readonly ones are read
        /// at run time. Changing a const therefore needs its users rebuilt.
        /// </summary>
        public const int SEARCH_LIMIT_COUNT = 5;

        readonly public static int CLIENT_ENTER_EXPIRED_TIME = 90;
        readonly public static int CLIENT_ENTER_MAP_EXPIRED_TIME = 60;
        readonly public static int BARRACK_RESTART_TIME = 10;
        readonly public static int BARRACK_RESTART_COUNT = 3;
        readonly public static int RELATION_RESTART_TIME = 30;
        readonly public static int RELATION_RESTART_COUNT = 3;
        readonly public static int ZONE_CONNECT_MANAGER_TIME = 1;
        readonly public static int ZONE_CONNECT_RELATION_TIME = 2;
        readonly public static int ZONE_RESTART_TIME = 30;
        readonly public static int ZONE_RESTART_COUNT = 10;
        readonly public static int ACCEPT_DUNGEON_FRAME = 30;
        readonly public static int ACCEPT_CPU_SLEEP_TIME = 500;
        readonly public static int HEART_PHYSICAL = 1;

        readonly public static int JJC_ROBOT_BEGIN_UID = 9900000;

        /// <summary>
        /// The three damage type codes must stay distinct, since each one selects a different
        /// damage source.
        /// </summary>
        public const int AttackDamageType = 0;
        public const int SkillDamageType = 1;
        public const int BuffDamageType = 2;
        
        public const int SYNC_CURRIENCIES_TIME = 300;

        public const int DB_POOL_COUNT = 4;
    }
}
