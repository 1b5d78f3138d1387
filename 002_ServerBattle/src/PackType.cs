/// <summary>
/// Package tabs by card main type (MAINTYPE_CARD).
/// </summary>
public enum PackType
{
    Fashion = MAINTYPE_CARD.Fashion,
    Material = MAINTYPE_CARD.Material,
    Consumable = MAINTYPE_CARD.Consumable,
    Equip = MAINTYPE_CARD.Equip,
    Others = MAINTYPE_CARD.Others
}
