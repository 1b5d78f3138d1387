/// <summary>
/// One scrolling notice of Panel_NoticeAbove / Panel_NoticeBelow: its text and how far the panel
/// has played it.
/// </summary>
public class NoticeInfo
{
    public enum State
    {
        None,
        Process,
        Move,
        Done,
    }

    public string text;
    public State status = State.None;
    // Seconds that Panel_NoticeBelow shows the notice.
    public float duration;
    // Local units that Panel_NoticeAbove scrolls the notice per fixed-update step.
    public float speed;

    public NoticeInfo(string text, float duration, float speed)
    {
        this.text = text;
        this.duration = duration;
        this.speed = speed;
    }
}
