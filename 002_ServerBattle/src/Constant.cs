/// <summary>
/// Limit rows (Verification) of functions the skill screens check: combining two skills opens
/// after the rows of the three skill slots (1 to 3).
/// </summary>
public static class Constant
{
    public enum FunctionIDs
    {
        SKILL_COMBIN = 4
    }
}
