/// <summary>
/// Id ranges of rewards: ids above PET_PID and below PASSIVE_SKILL_PID are pets (Pet table, from
/// 40000001), ids above PASSIVE_SKILL_PID and below LIFE_SKILL_PID are item cards.
/// </summary>
public static class CardECardOffset
{
    public const int PET_PID = 40000000;
    public const int PASSIVE_SKILL_PID = 50000000;
    public const int LIFE_SKILL_PID = 60000000;
}
