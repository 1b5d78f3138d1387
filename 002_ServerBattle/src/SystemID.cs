/// <summary>
/// Limit row IDs of the pet panel's slots, tabs and handbook.
/// </summary>
public enum SystemID
{
    PetSlot1 = 160,
    PetSlot2 = 161,
    PetSlot3 = 162,
    PetBtn1 = 182,
    PetBtn2 = 183,
    PetBtn3 = 184,
    Handbook = 185,
}
