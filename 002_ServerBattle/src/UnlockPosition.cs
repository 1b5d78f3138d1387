/// <summary>
/// Limit rows (Verification) that open the dungeon kinds and the equipment functions; the dungeon
/// rows are those DungeonInfo.CanEnter checks for the same dungeon types.
/// </summary>
public enum UnlockPosition
{
    DungeonNormal = 59,
    DungeonElite = 6,
    Gold = 69,
    Exp = 70,
    Treasure = 71,
    TeamDungeon = 92,
    TeamElite = 93,
    TeamFruits = 94,
    TeamGuard = 95,
    TeamTreasure = 96,
    Baptize = Util.Conditions.Baptize,
    Jewel = Util.Conditions.Jewel,
    RefineEquip = Util.Conditions.Refine,
    RaiseStart = Util.Conditions.Promotion
}
