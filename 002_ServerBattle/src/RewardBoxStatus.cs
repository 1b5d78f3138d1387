/// <summary>
/// Three box states; LOCK is zero and so the default.
/// </summary>
public enum RewardBoxStatus
{
    LOCK,
    OPEN,
    UNOPEN
}
