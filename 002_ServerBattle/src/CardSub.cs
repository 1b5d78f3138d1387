/// <summary>
/// Pet table SubType of a pet soul (a pet piece).
/// </summary>
public enum CardSub
{
    PetSoul = (int)PetInfoNew.SUBTYPE.PIECE
}
