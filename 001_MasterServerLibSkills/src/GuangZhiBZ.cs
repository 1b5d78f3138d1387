/*
 * Special puts a "DEF" buff on the caster, and Damage scores a hit that mixes normal and pure
 * attack with a gentler level curve. MakeBuff gives any buff from this skill a duration of
 * SkillParam1 and a fixed amount from the same curve, driven by SkillParam2. Both paths use the
 * integer average of the level range.
 */
using System;
using System.Collections.Generic;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class GuangZhiBZ : DefaultSkill, ISkillWrapper
    {
        public void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("DEF", attacker, null, skill, levelFirst, levelLast, ratio);
        }

        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            int avg_Level = (levelFirst + levelLast) / 2;
            Damage = GuangDunShenPan_Damage_Value(attacker, target, skill, avg_Level);

            return Damage;
        }

        public Dictionary<string, object> GuangDunShenPan_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            // The pure damage from the roll is weighted by PureAtkParam and added next to the
            // normal damage.
            int pureCAL_DAMAGE = (int)Damage["pureCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double PureAtkParam = skill.PureAtkParam;
            double DamageParam = skill.DamageParam;

            double damage_addition = 0f;
            // At level 1: 0.31764*(0.3+50)+300 is about 315.98, divided by 1000, so a DamageParam
            // of 1000 adds about 316.
            damage_addition = DamageParam * (0.31764 * (0.3 * Math.Pow(level, 2.85) + 50 * level) + 300f) / 1000f;

            // Example: 500 normal times 1.2, plus 100 pure times 0.5, plus 316 gives 966 before
            // reduction.
            double cur_damage = atkCAL_DAMAGE * AtkParam + pureCAL_DAMAGE * PureAtkParam + damage_addition;
            cur_damage = cur_damage * (1f - target.Nature.EFF_DDAMAGE_RATIO / 10000d) - target.Nature.EFF_DDAMAGE_VALUE;
            cur_damage = Math.Floor(cur_damage);

            Damage["is_dodge"] = false;
            if ((bool)Damage["is_dodge"])
            {
                Damage["damage"] = 0;
            }
            else
            {
                if ((bool)Damage["is_critical"])
                {
                    Damage["damage"] = (int)Math.Floor(cur_damage * attacker.Nature.REG_CRIT_MULTIPLE / 1000f);
                }
                else
                {
                    Damage["damage"] = (int)cur_damage;
                }
            }

            return Damage;
        }

        public void MakeBuff(IBuff buff)
        {
            buff.DurationTime = buff.Skill.SkillParam1;

            buff.Split_Count = 9999;
            // Here the level comes from the range stored on the buff, not from the arguments of a
            // Damage call.
            int level = (buff.LevelFirst + buff.LevelLast) / 2;

            double DamageParam = buff.Skill.SkillParam2;
            // Same curve as the hit bonus, but driven by SkillParam2 and with no target reduction;
            // at level 10 the factor is about 0.526 per point.
            double Damage = DamageParam * ( 0.31764 * (0.3 * Math.Pow(level, 2.85) + 50 * level) + 300f) / 1000f;

            // The amount is floored before it is stored as a float on the buff.
            Damage = Math.Floor(Damage);

            buff.Damage = (float)Damage;
        }
    }
}
