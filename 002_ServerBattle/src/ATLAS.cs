/// <summary>
/// Names of the UI layers that floating messages are drawn on.
/// </summary>
public static class ATLAS
{
    public const string UI = "UI";
}
