/// <summary>
/// Keys of PLAYER.mTotalDungeonInfo (DungeonInfo.DungeonType) the code looks up by name.
/// </summary>
public enum DungeonCategory
{
    Normal = 1,
    Elite = 2,
    TeamBoss = 12
}
