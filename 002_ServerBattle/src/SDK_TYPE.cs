/// <summary>
/// Codes are numeric strings "1" to "4", compared as text.
/// </summary>
public static class SDK_TYPE
{
    public const string Enter = "1";
    public const string Create = "2";
    public const string Levelup = "3";
    public const string Quit = "4";
}
