namespace Util
{
    /// <summary>
    /// How a dead character asks to come back (sent as PKS_CZ_REVIVE.type): where it stands, raised
    /// at once, at the dungeon entrance, or at home.
    /// </summary>
    public enum ReviveType
    {
        NORMAL = 0,
        RAISE = 1,
        ENTRANCE = 2,
        HOME = 3,
    }
}
