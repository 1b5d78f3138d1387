/// <summary>
/// Screen heights of floating messages.
/// </summary>
public static class FloatingPosY
{
    public const int Dungeon = 400;
}
