public partial class DungeonInfo
{
    /// <summary>Stage table Type values of the special dungeon kinds.</summary>
    public enum DUNGEON_TYPE
    {
        WONDERLAND = 3,
        RAID = 4,
        ELEMENT_DUNGEON = 16,
        PRACTICE_DUNGEON = 17,
        CHAOS_DUNGEON = 19
    }
}
