/// <summary>
/// Card kinds by main type (ITEM) and by ItemType (RAW_MATERIAL, RING).
/// </summary>
public enum CARD_TYPE
{
    ITEM = MAINTYPE_CARD.Consumable,
    RAW_MATERIAL = SUBTYPE_CARD.Piece,
    RING = EUIP_TYPE.Ring
}
