/// <summary>
/// Pet kind codes start at 1, and no constant here uses 0.
/// </summary>
public static class DEF_PET
{
    public const int FIGHT = 1; //战斗
    public const int PIECE = 2; // 碎片
    public const int MOUNT = 3; //坐骑
}
