/// <summary>
/// Limit row IDs of chat functions.
/// </summary>
public static class SystemFuncID
{
    public const int FACTION_CHAT = 186;
}
