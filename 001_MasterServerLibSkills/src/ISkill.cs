namespace MasterServerLib
{
    /// <summary>
    /// A skill row as the skill handlers and buffs read it: its id and the damage and
    /// effect parameters of its data.
    /// </summary>
    public interface ISkill
    {
        int Id { get; }
        float AtkParam { get; }
        float PureAtkParam { get; }
        float DamageParam { get; }
        float SkillParam1 { get; }
        float SkillParam2 { get; }
    }
}
