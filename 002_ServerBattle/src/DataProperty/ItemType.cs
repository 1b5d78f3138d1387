namespace DataProperty
{
    /// <summary>
    /// Which table DataListManager.QueryName reads a reward's name from. The callers spell the
    /// same three kinds three ways (NET.Items.cs: Card/Pet/Item, NET.Social.cs: item/pet/pet00,
    /// GAME_RES.WeddingWelfareAndWorld.cs: CARD/PET/GOLD).
    /// </summary>
    public enum ItemType
    {
        CARD,
        PET,
        GOLD,
        item = CARD,
        pet = PET,
        pet00 = GOLD,
        Card = CARD,
        Pet = PET,
        Item = GOLD
    }
}
