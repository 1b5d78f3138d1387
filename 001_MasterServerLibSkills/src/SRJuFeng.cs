/*
 * Special puts a "CastSkill" buff on the caster with no target, and Damage always reports zero.
 * MakeBuff sets up "CastSkill" buffs with a split count and tick, a 9999 duration and a fixed cast
 * skill number.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SRJuFeng : DefaultSkill, ISkillWrapper
    {
        public void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            // The buff goes on the caster with a null target. The input argument is not used in
            // this method.
            attacker.AddBuff("CastSkill", attacker, null, skill, levelFirst, levelLast, ratio);
        }

        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> _damage = new Dictionary<string, object>();

            // The hit itself does nothing. Every flag is false and damage is 0.
            _damage["is_block"] = false;
            _damage["is_dodge"] = false;
            _damage["is_critical"] = false;
            _damage["damage"] = 0;

            return _damage;
        }
        /* function field - init buff class data (adit-data) */
        public void MakeBuff(IBuff buff)
        {
            if (buff.Key == "CastSkill")
            {
                buff.Split_Count = 10;
                buff.Split_Tick = 0.5f;

                buff.DurationTime = 9999.0f;
                // The cast skill number is fixed here rather than taken from buff.Skill.
                buff.BuffCastSkillNum = 59870;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
