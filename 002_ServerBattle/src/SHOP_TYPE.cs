/// <summary>
/// Shop ids that the shop tips open.
/// </summary>
public enum SHOP_TYPE
{
    // The time-limited gift shop.
    TIME_LIMIT = 15,
}
