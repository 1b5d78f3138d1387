/// <summary>
/// Holds one stored-setting key, last_select, as a constant.
/// </summary>
public static class PLAYERPREFSPATH
{
    public const string LASTSELECT = "last_select";
}
