namespace MasterServerLib.Interface
{
    /// <summary>
    /// What a buff keeps of the cast it repeats: the skill, aim point, caster and target.
    /// TargetType -1 means no fixed target, so the repeat aims at InputX/InputY.
    /// </summary>
    public interface IBuffMemory
    {
        int SkillId { get; set; }
        int TargetType { get; set; }
        float InputX { get; set; }
        float InputY { get; set; }
        int CasterId { get; set; }
        int TargetId { get; set; }
        int DamageType { get; set; }
    }
}
