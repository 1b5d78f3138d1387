/// <summary>
/// Five toast states; None is zero and so the default.
/// </summary>
public enum Toast
{
    None,
    RecordAnim,
    ShortTime,
    ReleaseToCancel,
    FinishRecord
}
