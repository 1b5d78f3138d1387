/*
 * Turns the cast into a "CastSkill" buff on the caster that fires another skill, and gives the
 * direct hit a zero result with all flags false. MakeBuff sets the split count, tick, duration and
 * follow-up skill on that buff.
 */
using System;
using System.Collections.Generic;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class FlameSplitSkill : DefaultSkill, ISkillWrapper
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
            // Only the "CastSkill" key is configured here; a buff with any other key is left as it
            // came.
            if(buff.Key == "CastSkill")
            {
                buff.Split_Count = 5;
                buff.Split_Tick = 0.3;
                buff.DurationTime = 5f;
                buff.BuffCastSkillNum = 21030;
                // The caster's input for this skill is read once, when the buff is built.
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
