namespace Share
{
    /// <summary>
    /// Card main types (the Card table's Type), by the names the package code uses.
    /// </summary>
    public static class CardType
    {
        public const int Outfit = MAINTYPE_CARD.Fashion;
        public const int material = MAINTYPE_CARD.Material;
        public const int Consumable = MAINTYPE_CARD.Consumable;
        public const int Equipment = MAINTYPE_CARD.Equip;
        public const int EQUIP = MAINTYPE_CARD.Equip;
        public const int WEAPON = MAINTYPE_CARD.Equip;
        public const int ARMOR = MAINTYPE_CARD.Equip;
        public const int Treasure = MAINTYPE_CARD.Others;
        public const int Currency = MAINTYPE_CARD.Box + 1;
    }
}
