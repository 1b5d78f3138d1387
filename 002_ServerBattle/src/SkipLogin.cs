/// <summary>
/// Lets a test login through a closed or maintained server (set by the developer tools).
/// </summary>
public static class SkipLogin
{
    public static bool canSkip = false;
}
