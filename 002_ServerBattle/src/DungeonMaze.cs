/// <summary>
/// DungeonInfo.DungeonType values of each dungeon kind the player can enter.
/// </summary>
public enum DungeonMaze
{
    DUNGEON_NORMAL = 1,
    DUNGEON_ELITE = 2,
    DUNGEON_MONEY = 6,
    DUNGEON_EXP = 7,
    DUNGEON_TREASURE = 8,
    DUNGEON_TEAME_NORMAL = 9,
    DUNGEON_TEAME_ELITE = 10,
    DUNGEON_TEAME_FRUITS = 11,
    DUNGEON_TEAME_GUARD = 14,
    DUNGEON_TEAME_TREASURE = 15
}
