/*
 * Special gives the caster a "DEF" buff and a "HuiXue" buff, and MakeBuff sizes each by key from
 * the averaged level. Both share a SkillParam1 duration and the same level curve. DEF draws on
 * SkillParam2, while HuiXue draws on DamageParam scaled by the caster's curing.
 */
using System;
using System.Linq;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class XinNianZD : DefaultSkill, ISkillWrapper
    {
        public void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("DEF", attacker, null, skill, levelFirst, levelLast, ratio);
            attacker.AddBuff("HuiXue", attacker, null, skill, levelFirst, levelLast, ratio);
        }

        public void MakeBuff(IBuff buff)
        {
            int level = (buff.LevelFirst + buff.LevelLast) / 2;
            double DamageParam;
            double Damage;

            if(buff.Key == "DEF")
            {
                buff.DurationTime = buff.Skill.SkillParam1;
                buff.Split_Count = 9999;

                DamageParam = buff.Skill.SkillParam2;
                Damage = DamageParam * ( 0.31764 * (0.3 * Math.Pow(level,2.85) + 50 * level) + 300f ) / 1000f;
                // Lower bound of level plus SkillParam2; the amount is not floored before being
                // stored.
                Damage = Math.Max( Damage, level + DamageParam );

                buff.Damage = (float) Damage;
            }

            if(buff.Key == "HuiXue")
            {
                buff.DurationTime = buff.Skill.SkillParam1;
                buff.Split_Count = 9999;

                DamageParam = buff.Skill.DamageParam;
                Damage = DamageParam * ( 0.31764 * (0.3 * Math.Pow(level,2.85) + 50 * level) + 300f ) / 1000f;
                // Curing is applied before the lower bound, so when level plus DamageParam wins,
                // the curing bonus does not carry into the result.
                Damage = Damage * (1f + buff.Caster.Nature.EFF_CURING_RATIO / 10000d) + buff.Caster.Nature.EFF_CURING_VALUE;
                Damage = Math.Max( Damage, level + DamageParam );

                buff.Damage = (float)Damage;
            }
        }
    }
}
