using Util;

namespace MasterServerLib.Interface
{
    /// <summary>
    /// One live buff as the skill handlers fill it in MakeBuff and the buff handler runs it.
    /// DurationTime and Split_Tick are in seconds; Split_Count caps the ticks (0 = no cap).
    /// </summary>
    public interface IBuff
    {
        uint uid { get; }
        int Id { get; }
        string Key { get; }
        string KeyWord { get; }
        IFieldObject Owner { get; }
        IFieldObject Caster { get; }
        IFieldObject Target { get; }
        ISkill Skill { get; }
        int LevelFirst { get; }
        int LevelLast { get; }
        float Damage { get; set; }
        float DurationTime { get; set; }
        int Split_Count { get; set; }
        double Split_Tick { get; set; }
        int BuffCastSkillNum { get; set; }
        Vec2 BuffCastSkillInput { get; set; }
        int BuffCastSkillTargetID { get; set; }
        IBuffMemory Memory { get; }

        int GetDataInt(string key);
    }
}
