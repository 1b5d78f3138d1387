/*
 * Puts "ChaoFeng" on the attacker and "SChaoFengDDEF" on the target, then returns a constant
 * result instead of computing damage. MakeBuff configures both keys, each lasting 5.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SChaoFengDDEF : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("ChaoFeng", attacker, target, skill, levelFirst, levelLast, ratio);
            // The target's buff gets its Damage from the skill parameters in MakeBuff.
            target.AddBuff("SChaoFengDDEF", attacker, target, skill, levelFirst, levelLast, ratio);
            Dictionary<string, object> _damage = new Dictionary<string, object>();

            // No call to the battle calculation is made. All flags are false and damage is 1.
            _damage["is_block"] = false;
            _damage["is_dodge"] = false;
            _damage["is_critical"] = false;
            _damage["damage"] = 1;

            return _damage;
        }

        /* function field - init buff class data (adit-data) */
        public void MakeBuff(IBuff buff)
        {
            if (buff.Key == "ChaoFeng")
            {
                buff.Split_Tick = 5.0f;
                buff.DurationTime = 5.0f;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }

            if (buff.Key == "SChaoFengDDEF")
            {
                buff.DurationTime = 5.0f;
                // The undivided sum is stored. SkillParam1 150 and SkillParam2 10 at LevelFirst 4
                // give 180.
                buff.Damage = buff.Skill.SkillParam1 + (buff.Skill.SkillParam2 * (buff.LevelFirst - 1));
            }
        }
    }
}
