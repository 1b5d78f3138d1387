public static class DEF_CHAT
{
    // 各个频道的Index值
    public const int CampChannel = 0;
    public const int TeamChannel = 2;
    public const int FamilyChannel = 3;

    // 标记多人副本地图频道
    public const int MapChannel = 4;

    /// <summary>
    /// Type values do not match the channel indices above. Team is index 2 but Type 4.
    /// </summary>
    public enum Type
    {
        Camp = 1,       // 阵营
        System = 2,     // 系统
        Notice = 3,     // 公告
        Team = 4,       // 队伍
        Family = 5,     // 家族
        Map = 6,        // 地图
        All = 7,        // 世界（全服）
        Personal = 8    // 悄悄话
    }
}
