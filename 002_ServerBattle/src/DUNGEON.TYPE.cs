/// <summary>
/// Dungeon kinds the drops treat apart: the soul rift is the experience dungeon.
/// </summary>
public static class DUNGEON
{
    public enum TYPE
    {
        SOUL_RIFT = (int)PLAYER.DungeonType.WipeTest
    }
}
