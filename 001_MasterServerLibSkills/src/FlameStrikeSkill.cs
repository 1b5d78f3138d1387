/*
 * Scores a hit by adding a level-curve bonus to the shared battle roll, then applying the target's
 * reduction and the roll's critical flag. Unlike the averaging skills, Damage passes only
 * levelLast to the value method.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class FlameStrikeSkill : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            // Uses levelLast directly, so a level range of 3 to 7 scales as level 7.
            Damage = LieYanZDcN_Damage_Value(attacker, target, skill, levelLast);
            return Damage;
        }

        public Dictionary<string, object> LieYanZDcN_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double DamageParam = skill.DamageParam;
            double damage_addition = 0f;
            // At level 1 the bracket is 0.03*(0.001+200)+2, about 8.00003, per point of
            // DamageParam.
            damage_addition = DamageParam * (0.03 * (0.001 * Math.Pow(level, 4.55) + 200 * level) + 2f);
            damage_addition = Math.Max( damage_addition, level + DamageParam );

            double cur_damage = atkCAL_DAMAGE * AtkParam + damage_addition;
            // Example: 1000 against a ratio of 2000 and a value of 50 becomes 750.
            cur_damage = cur_damage * (1f - target.Nature.EFF_DDAMAGE_RATIO / 10000d) - target.Nature.EFF_DDAMAGE_VALUE;
            cur_damage = Math.Floor(cur_damage);

            // The dodge flag is cleared, so this result is never reported as dodged.
            Damage["is_dodge"] = false;
            if ((bool)Damage["is_dodge"])
            {
                Damage["damage"] = 0;
            }
            else
            {
                if ((bool)Damage["is_critical"])
                {
                    // Critical hits scale by the attacker's multiple in thousandths and are
                    // floored again after scaling.
                    Damage["damage"] = (int)Math.Floor(cur_damage * attacker.Nature.REG_CRIT_MULTIPLE / 1000f);
                }
                else
                {
                    Damage["damage"] = (int)cur_damage;
                }
            }

            return Damage;
        }
    }
}
