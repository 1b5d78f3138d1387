/// <summary>
/// Actor.GetPlayerSex values.
/// </summary>
public enum PlayerSex
{
    MALE = 1,
    FEMALE = 2
}
