/// <summary>
/// Card table values: PIECE is a main Type, SPEAKER an ItemType of consumables.
/// </summary>
public static class ITEM_TYPE
{
    public const int PIECE = MAINTYPE_CARD.Material;
    public const int SPEAKER = SUBTYPE_CARD.Speaker;
}
