/// <summary>
/// Limit rows (Verification) that open the pet functions.
/// </summary>
public enum ActivityID
{
    PetRefine = 83,
    PetLevelUp = 84,
    PetRaiseLevel = 84,
    PetRevive = 85,
    PetRaiseStar = 86
}
