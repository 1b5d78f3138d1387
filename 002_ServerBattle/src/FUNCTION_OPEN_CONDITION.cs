/// <summary>
/// Limit row IDs of the functions that GameManager checks on entering a zone.
/// </summary>
public static class FUNCTION_OPEN_CONDITION
{
    public const int FAMILY = 187;
    public const int GIFTPACK_1 = 188;
    public const int POP = 189;
    public const int DIRECTRECHARGEPOP = 190;
}
