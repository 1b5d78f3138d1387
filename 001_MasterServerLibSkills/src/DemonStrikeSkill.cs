/*
 * Scores a hit by adding a level-scaled bonus to the shared battle roll, then applying the
 * target's damage reduction and the roll's critical flag. Damage averages the level range and
 * hands off to the value method. That method reuses the dictionary from SCP_BATTLE_DAMAGE, so the
 * roll's other keys come back alongside the final "damage".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class DemonStrikeSkill : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            // Integer division rounds down, so levels 3 and 4 give 3.
            int avg_Level = (levelFirst + levelLast) / 2;
            Damage = YanMoTXDcN_Damage_Value(attacker, target, skill, avg_Level);
            return Damage;
        }

        public Dictionary<string, object> YanMoTXDcN_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double DamageParam = skill.DamageParam;
            double damage_addition = 0f;
            // At level 10 the bracket is 0.03*(35.48+2000)+2, about 63.06, so a DamageParam of 1
            // adds about 63.06.
            damage_addition = DamageParam * (0.03 * (0.001 * Math.Pow(level, 4.55) + 200 * level) + 2f);
            // The bonus never falls below level plus DamageParam: DamageParam 0 at level 5 gives 0
            // from the curve but 5 here.
            damage_addition = Math.Max( damage_addition, level + DamageParam );

            double cur_damage = atkCAL_DAMAGE * AtkParam + damage_addition;
            // The ratio is in ten-thousandths and a flat value is then subtracted: 1000 with ratio
            // 2000 and value 50 becomes 1000*0.8-50 = 750.
            cur_damage = cur_damage * (1f - target.Nature.EFF_DDAMAGE_RATIO / 10000d) - target.Nature.EFF_DDAMAGE_VALUE;
            cur_damage = Math.Floor(cur_damage);

            // The roll's dodge result is cleared here, so a hit from this skill is never reported
            // as dodged.
            Damage["is_dodge"] = false;
            if ((bool)Damage["is_dodge"])
            {
                Damage["damage"] = 0;
            }
            else
            {
                if ((bool)Damage["is_critical"])
                {
                    // REG_CRIT_MULTIPLE is in thousandths: 750 with a multiple of 1500 gives 1125.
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
