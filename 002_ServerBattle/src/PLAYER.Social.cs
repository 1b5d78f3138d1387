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
}
