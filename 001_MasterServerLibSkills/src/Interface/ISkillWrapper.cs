using System.Collections.Generic;
using Util;

namespace MasterServerLib.Interface
{
    /// <summary>
    /// The handler of one skill, called by the battle server in this order for each cast:
    /// Special (or StillRun with no live target), then per target Before, Damage, Hit, After.
    /// MakeBuff fills in each buff the skill adds. Damage returns the keys "is_block", "is_dodge",
    /// "is_critical" (bool) and "damage" (int).
    /// </summary>
    public interface ISkillWrapper
    {
        void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio);
        void StillRun(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio);
        void Before(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio);
        Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio);
        void Hit(IFieldObject attacker, IFieldObject target, int damage, ISkill skill, int levelFirst, int levelLast, double ratio);
        void After(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio);
        void MakeBuff(IBuff buff);
    }
}
