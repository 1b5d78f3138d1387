/*
 * Gives the caster an "ImmuneControl" buff, and MakeBuff sets its duration from SkillParam1; buffs
 * with other keys are left as they came.
 */
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class YaoPing : DefaultSkill, ISkillWrapper
    {
        public void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("ImmuneControl", attacker, null, skill, levelFirst, levelLast, ratio);
        }

        public void MakeBuff(IBuff buff)
        {
            if(buff.Key == "ImmuneControl")
            {
                buff.DurationTime = buff.Skill.SkillParam1;
            }
        }
    }
}
