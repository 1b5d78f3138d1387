/// <summary>
/// State of a daily activity quest: not open yet (level, quest or time), open, or done today.
/// </summary>
public enum ActivityState
{
    Not_Open,
    Active,
    Finish,
}
