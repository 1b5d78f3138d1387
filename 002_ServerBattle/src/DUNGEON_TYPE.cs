/// <summary>
/// Dungeon kinds as the server names them in dungeon results and box rewards.
/// </summary>
public enum DUNGEON_TYPE
{
    DUNGEON_NORMAL = 1,
    DUNGEON_ELITE = 2,
    DUNGEON_ARENA = 20,
    DUNGEON_RUNFOR = 21,
    DUNGEON_WORLD = 22,
    DUNGEON_FAMILY = 24,
    DUNGEON_TEAM = 9
}
