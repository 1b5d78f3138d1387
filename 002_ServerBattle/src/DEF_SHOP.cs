/// <summary>
/// Two shop ID constants, numbered 16 and 17.
/// </summary>
public static class DEF_SHOP
{
    public const int LOVERSHOP1 = 16;
    public const int LOVERSHOP2 = 17;
}
