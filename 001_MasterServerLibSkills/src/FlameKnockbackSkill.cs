/*
 * Uses the same hit formula as the strike skills with the averaged level, and knocks the target
 * back whenever the hit is not dodged. Before fires the attacker's "onCastSkill_Before" buff
 * triggers and the target's "onSkill_Before" triggers ahead of damage. The value method then fills
 * "damage" into the shared roll dictionary and launches the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class FlameKnockbackSkill : DefaultSkill, ISkillWrapper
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
            Damage = HuoYanMCN_Damage_Value(attacker, target, skill, avg_Level);

            return Damage;
        }

        public Dictionary<string, object> HuoYanMCN_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            // The roll has to come first, because its "atkCAL_DAMAGE" and "is_critical" entries
            // drive every step below; the cast assumes that key holds an int.
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double DamageParam = skill.DamageParam;
            double damage_addition = 0f;

            damage_addition = DamageParam * (0.03 * (0.001 * Math.Pow(level, 4.55) + 200 * level) + 2f);
            // Lower bound of level plus DamageParam: at level 1 with DamageParam 1 this is
            // max(8.00003, 2), which keeps 8.00003.
            damage_addition = Math.Max( damage_addition, level + DamageParam );

            double cur_damage = atkCAL_DAMAGE * AtkParam + damage_addition;
            // Reduction comes from the target's own stats and is applied before flooring and
            // before the critical multiple.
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

                // The knockback runs inside the non-dodge branch after damage is stored, and the
                // fly time is set on the target before KnockFly is called with this force.
                float Force = 0.45f;
                target.KnockFlyTime = 0.25f;
                attacker.KnockFly(target, Force);
            }

            return Damage;
        }
    }
}
