using System.Collections.Generic;
using Util;

/// <summary>
/// PLAYER state of the social features: camp, family, friends, team, chat, VIP and welfare.
/// </summary>
public static partial class PLAYER
{
    /// <summary>The camp of the player's character.</summary>
    public static CampType campType
    {
        get { return CurrentActorInfo == null ? CampType.NONE : CurrentActorInfo.Camp; }
    }

    /// <summary>The team boss dungeons by the lowest level they take.</summary>
    public static Dictionary<int, List<TeamBossDungeon>> teamBossDungeonDic = new Dictionary<int, List<TeamBossDungeon>>();

    /// <summary>The team boss dungeon chosen or entered.</summary>
    public static TeamBossDungeon curTBDInfo;
}
