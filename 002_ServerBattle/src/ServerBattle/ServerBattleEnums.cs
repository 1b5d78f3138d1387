/*
 * Battle-side enums for dungeons, equipment, items, maps, monster respawn, movement and pets.
 */
namespace ServerBattle
{
    /// <summary>
    /// Starts at 1, so default(DungeonType), which is 0, is not a named member; PetType does the
    /// same.
    /// </summary>
    public enum DungeonType
    {
        Normal = 1,
        Elite = 2,
        Arena = 3,
        Wonderland = 4,
        GroupPVP = 5,
        Coin = 6,
        Exp = 7,
        Treasure = 8
    }

    /// <summary>
    /// Values skip from 5 to 10, leaving 6 to 9 unnamed before the badge slots.
    /// </summary>
    public enum EquipType
    {
        Weapon = 0,
        Necklace = 1,
        Armor = 2,
        Ring = 3,
        Wrister = 4,
        Shoes = 5,
        CampBadge = 10,
        VipBadge = 11,
        ClanBadge = 12
    }

    public enum ItemsType
    {
        NONE,
        FASHION,
        MATERIAL,
        CONSUMABLES,
        EQUIPMENT
    }

    public enum MapState
    {
        CLOSE,
        OPEN
    }

    public enum MonsterRegenType
    {
        Normal,
        Encounter,
        Task
    }

    public enum MoveType
    {
        COMMON,
        KNOCK_FLY,
        CHARGE
    }

    public enum PetType
    {
        Fighting = 1,
        Fragment = 2,
        Mounts = 3
    }
}
