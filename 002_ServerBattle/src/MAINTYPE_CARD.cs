/// <summary>
/// Main card types run from 1 to 6, and no constant uses 0.
/// </summary>
public static class MAINTYPE_CARD
{
    /// <summary>
    /// 衣服信
    /// </summary>
    public const int Fashion = 1;
    /// <summary>
    /// 魔石
    /// </summary>
    public const int Material = 2;
    /// <summary>
    /// 消耗品
    /// </summary>
    public const int Consumable = 3;
    /// <summary>
    /// 装备
    /// </summary>
    public const int Equip = 4;
    /// <summary>
    /// 道具
    /// </summary>
    public const int Others = 5;

    public const int Box = 6;// 宝箱
}
