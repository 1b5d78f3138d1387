/// <summary>
/// Reward ids below ITEM_CARD_OFFSET are currencies (Currencies table), not item cards.
/// </summary>
public static class ItemConfig
{
    public const int ITEM_CARD_OFFSET = 1000;
}
