/// <summary>
/// ItemType of material cards (main type 2).
/// </summary>
public enum MaterialType
{
    herb = SUBTYPE_CARD.Scroll,
    slice = SUBTYPE_CARD.Piece
}
