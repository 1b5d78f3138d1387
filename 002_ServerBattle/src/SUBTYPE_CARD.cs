/// <summary>
/// Integer subtype codes for cards and items.
/// </summary>
public static class SUBTYPE_CARD
{
    public const int Scroll = 1;
    public const int Normal = 2;
    public const int Piece = 3;
    public const int Badge = 4;
    /// <summary>
    /// Shares 4 with Badge, so the two compare equal and cannot both be case labels in one switch.
    /// </summary>
    public const int Jewel = 4;
    public const int ScrollPiece = 5;
    public const int OmnipotentPiece = 6;
    /// <summary>
    /// Shares 6 with OmnipotentPiece, with the same effect.
    /// </summary>
    public const int Treasure = 6;
    public const int TreasureSingle = 7;
    public const int TreasureTeam = 8;
    public const int Speaker = 104;
    public const int FamilyPractice = 106;
    public const int BagExpand = 103;
    public const int MountDebris1 = 54002;
    public const int MountDebris2 = 55011;
    /// <summary>
    /// Together with MaxInForgeRange, bounds codes 71000 to 72030, a span of 1030.
    /// </summary>
    public const int MinInForgeRange = 71000;
    public const int MaxInForgeRange = 72030;
}
