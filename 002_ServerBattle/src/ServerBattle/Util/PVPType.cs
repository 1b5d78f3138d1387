namespace Util
{
    /// <summary>
    /// A map's "PVPType" column: 0 is a plain map where players cannot hurt players (the client
    /// calls it None, NONE or Normal, the battle server NoPVP); above 0 the map is a PvP map.
    /// </summary>
    public enum PVPType
    {
        None = 0,
        NONE = None,
        Normal = None,
        NoPVP = None,
        Faction = 1,
        Item = 2,
        PK = 3,
        Dual = 4,
        PVP = 5,
        ObersverOrFlag = 6,
        Arena = 7,
        Capture = 8,
    }
}
