/// <summary>
/// Socket states with explicit values 0 to 4; Idle is the default.
/// </summary>
public enum SockState
{
    Idle = 0,
    Connecting = 1,
    Connected = 2,
    Listening = 3,
    Failed = 4
}
