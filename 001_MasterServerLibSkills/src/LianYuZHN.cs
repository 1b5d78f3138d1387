/*
 * Uses the strike formula at the averaged level, with a lighter knockback on any hit that is not
 * dodged. Before fires the attacker's cast triggers and the target's skill triggers ahead of
 * damage. The value method returns the shared roll dictionary with "damage" filled in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class LianYuZHN : DefaultSkill, ISkillWrapper
    {
        public void Before(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            attacker.BuffApply("onCastSkill_Before");
            target.BuffApply("onSkill_Before");
        }
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            int avg_Level = (levelFirst + levelLast) / 2;
            Damage = LianYuZhiHuoN_Damage_Value(attacker, target, skill, avg_Level);

            return Damage;
        }

        public Dictionary<string, object> LianYuZhiHuoN_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            // The roll dictionary is the result: its "atkCAL_DAMAGE" feeds the formula and its
            // "is_critical" picks the branch.
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double DamageParam = skill.DamageParam;
            double damage_addition = 0f;
            // At level 2 the bracket is 0.03*(0.0234+400)+2, about 14.0, per point of DamageParam.
            damage_addition = DamageParam * (0.03 * (0.001 * Math.Pow(level, 4.55) + 200 * level) + 2f);
            // Lower bound: if the curve gives less than level plus DamageParam, the latter is
            // used.
            damage_addition = Math.Max( damage_addition, level + DamageParam );

            double cur_damage = atkCAL_DAMAGE * AtkParam + damage_addition;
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
                    // Critical: cur_damage times the attacker's multiple divided by 1000, floored;
                    // 750 with 1500 gives 1125.
                    Damage["damage"] = (int)Math.Floor(cur_damage * attacker.Nature.REG_CRIT_MULTIPLE / 1000f);
                }
                else
                {
                    Damage["damage"] = (int)cur_damage;
                }

                // The knockback is smaller and shorter than the 0.45 force and 0.25 time used
                // elsewhere, and only runs in the non-dodge branch.
                float Force = 0.30f;
                target.KnockFlyTime = 0.15f;
                attacker.KnockFly(target, Force);
            }

            return Damage;
        }
    }
}
