/*
 * Maps the client's stat names onto NATURE_TYPE indexes as compile-time ints, so client code can
 * index a Nature without casting. Some names share one index, so reading through either name
 * returns the same stored value.
 */
using Util;

/// <summary>
/// The client's names for Nature indexes (Actor_Info.nature[NatureType.X]), the same numbers as
/// NATURE_TYPE. PRO_HP and PRO_RUN_SPEED, which the simple character info sends, are the current
/// HP and move speed slots.
/// </summary>
public static class NatureType
{
    public const int PRO_MAX_HP = (int)NATURE_TYPE.PRO_MAX_HP;
    public const int PRO_ATK = (int)NATURE_TYPE.PRO_ATK;
    public const int PRO_DEF = (int)NATURE_TYPE.PRO_DEF;
    public const int PRO_HIT = (int)NATURE_TYPE.PRO_HIT;
    public const int PRO_DODGE = (int)NATURE_TYPE.PRO_DODGE;
    public const int PRO_CRIT = (int)NATURE_TYPE.PRO_CRIT;
    public const int PRO_TENACITY = (int)NATURE_TYPE.PRO_TENACITY;
    public const int PRO_MEDICINE_VALUE = (int)NATURE_TYPE.PRO_MEDICINE_VALUE;
    public const int PRO_MEDICINE_CD_NARROW_RATIO = (int)NATURE_TYPE.PRO_MEDICINE_CD_NARROW_RATIO;
    public const int PRO_CRIT_MULTIPLE_LEVEL = (int)NATURE_TYPE.PRO_CRIT_MULTIPLE_LEVEL;
    public const int PRO_PENETRATION_ARMOR_LEVEL = (int)NATURE_TYPE.PRO_PENETRATION_ARMOR_LEVEL;
    public const int PRO_ABSORB_LEVEL = (int)NATURE_TYPE.PRO_ABSORB_LEVEL;
    public const int PRO_REBOUND_LEVEL = (int)NATURE_TYPE.PRO_REBOUND_LEVEL;
    public const int speed = (int)NATURE_TYPE.Speed;
    public const int attackSpeed = (int)NATURE_TYPE.AttackSpeed;
    /// <summary>
    /// PRO_RUN_SPEED and speed are both NATURE_TYPE.Speed, so writing through one is seen by the
    /// other, and a switch cannot list both as case labels because they are equal constants.
    /// </summary>
    public const int PRO_RUN_SPEED = (int)NATURE_TYPE.Speed;
    public const int CAL_HP = (int)NATURE_TYPE.CAL_HP;
    /// <summary>
    /// PRO_HP and CAL_HP share the NATURE_TYPE.CAL_HP index, which is the slot Nature.CAL_HP reads,
    /// so setting PRO_HP on a Nature changes CAL_HP.
    /// </summary>
    public const int PRO_HP = (int)NATURE_TYPE.CAL_HP;
    public const int EFF_SHORTEN_SKILL_CD_RATIO = (int)NATURE_TYPE.EFF_SHORTEN_SKILL_CD_RATIO;
    public const int EFF_CONTROL_RESIST_RATIO = (int)NATURE_TYPE.EFF_CONTROL_RESIST_RATIO;
    public const int EFF_MOVING_SPEED_RATIO = (int)NATURE_TYPE.EFF_MOVING_SPEED_RATIO;
    public const int EFF_DAMAGE_RATIO = (int)NATURE_TYPE.EFF_DAMAGE_RATIO;
    public const int EFF_DDAMAGE_RATIO = (int)NATURE_TYPE.EFF_DDAMAGE_RATIO;
}
