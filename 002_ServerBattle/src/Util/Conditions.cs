namespace Util
{
    /// <summary>
    /// What a function-open check (Verification) reads of a character, and the Limit rows of the
    /// functions that are checked by name.
    /// </summary>
    public interface Conditions
    {
        int Level { get; }
        int JobLevel { get; }
        int Task { get; }
        int VipLevel { get; }

        // Limit row IDs.
        const int PetSlot1 = 160;
        const int PetSlot2 = 161;
        const int PetSlot3 = 162;
        const int FunctionIDPetSkillOpen = 163;
        const int FunctionIDPetTreasureOpen = 164;
        const int Baptize = 165;
        const int Jewel = 166;
        const int Refine = 167;
        const int Promotion = 168;
        const int CampWorship = 169;
        const int CampDiamondWorship = 170;
        const int CampElection = 171;
        const int GoldDungeonTime = 172;
        const int PVEExp = 173;
        const int PVPExp = 174;
        const int TeamBenefitExp = 175;
        const int TeamDungeon = 176;
    }
}
