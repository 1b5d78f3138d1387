/// <summary>
/// State of an activity chest: its activity value not reached, ready to open, or opened; Finish
/// is a reached chest whose turn has not come (an earlier chest is still to open).
/// </summary>
public enum ActivityBoxState
{
    Lock,
    Active,
    Finish,
    Received,
}
