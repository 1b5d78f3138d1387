namespace Share
{
    /// <summary>
    /// Card main types (the Card table's Type, MAINTYPE_CARD values) as an enum.
    /// </summary>
    public enum CardTypes
    {
        Fashion = MAINTYPE_CARD.Fashion,
        Material = MAINTYPE_CARD.Material,
        Consumable = MAINTYPE_CARD.Consumable,
        Equip = MAINTYPE_CARD.Equip,
        Others = MAINTYPE_CARD.Others,
        Box = MAINTYPE_CARD.Box
    }
}
