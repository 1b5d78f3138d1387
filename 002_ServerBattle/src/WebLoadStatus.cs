/// <summary>
/// Load states run 0 to 4; WLS_MAX equals their count, 5.
/// </summary>
public enum WebLoadStatus
{
    WLS_INIT        = 0,
    WLS_WAIT        = 1,
    WLS_SUCCESS     = 2,
    WLS_ERROR       = 3,
    WLS_TIMEOUT     = 4,
    WLS_MAX         = 5
}
