/// <summary>
/// PET_CHIP is the Pet table's SubType of a pet piece, PIECE_TO_EQUIP the Card ItemType of an equipment piece.
/// </summary>
public enum ITEM_SUBTYPE
{
    PET_CHIP = (int)PetInfoNew.SUBTYPE.PIECE,
    PIECE_TO_EQUIP = SUBTYPE_CARD.Piece
}
