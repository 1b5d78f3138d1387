/// <summary>
/// Consumable kinds (Card ItemType of main type 3) the reward views treat apart.
/// </summary>
public static class Item
{
    public enum TYPE
    {
        RANDOMBOX = 105
    }
}
