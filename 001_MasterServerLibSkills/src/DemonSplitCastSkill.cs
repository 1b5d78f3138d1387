/*
 * Turns this cast into a timed buff on the caster that fires another skill, while the direct hit
 * does nothing. Special attaches a "CastSkill" buff to the attacker and passes null as the target.
 * MakeBuff sets that buff's schedule when it is built, and Damage returns a zero result with every
 * flag false.
 */
using System;
using System.Collections.Generic;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class DemonSplitCastSkill : DefaultSkill, ISkillWrapper
    {
        public void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("CastSkill", attacker, null, skill, levelFirst, levelLast, ratio);
        }

        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage["is_block"] = false;
            Damage["is_dodge"] = false;
            Damage["is_critical"] = false;
            Damage["damage"] = 0;
            return Damage;
        }

        public void MakeBuff(IBuff buff)
        {
            if(buff.Key == "CastSkill")
            {
                buff.Split_Count = 6;
                buff.Split_Tick = 0.3;
                buff.DurationTime = 3f;
                buff.BuffCastSkillNum = 21050;
                // The follow-up cast takes the caster's input for this skill as it stands when the
                // buff is built.
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
