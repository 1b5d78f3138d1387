namespace Share
{
    public partial class CardInfo
    {
        /// <summary>Card table main types (MATERIAL, ITEM, EQUIP) and ItemTypes (JEWEL, TASK).</summary>
        public enum ITEM_TYPE
        {
            MATERIAL = MAINTYPE_CARD.Material,
            ITEM = MAINTYPE_CARD.Consumable,
            EXPENDABLE = MAINTYPE_CARD.Consumable,
            EQUIP = MAINTYPE_CARD.Equip,
            JEWEL = SUBTYPE_CARD.Jewel,
            TASK = 9
        }

        /// <summary>ItemType of consumables.</summary>
        public enum EXPENDABLE_ITEM_TYPE
        {
            MOUNT_RATE_UP = 111
        }

        /// <summary>Card ids with a fixed meaning.</summary>
        public enum UID_RELATED
        {
            MONEY_ID = 54001
        }
    }
}
