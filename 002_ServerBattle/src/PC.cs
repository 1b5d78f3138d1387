/// <summary>
/// The parts of a player character's look, in the order of the part list a preview is built from.
/// </summary>
public static class PC
{
    public enum PartPos
    {
        Hair = 0,
        HairColor = 1,
        Eye = 2,
        BottomLevelWeapen = 3,
        TopLevelWeapen = 4,
        HeadTop = 5,
        Middle = 6,
        Wing = 7,
        Mount = 8,
        Root = 9,
    }
}
