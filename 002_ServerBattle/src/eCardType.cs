/// <summary>
/// Card main types the package filters on: worn equipment, and equipment pieces.
/// </summary>
public enum eCardType
{
    EQUIP = MAINTYPE_CARD.Equip,
    EQUIP_PIECE = 8
}
