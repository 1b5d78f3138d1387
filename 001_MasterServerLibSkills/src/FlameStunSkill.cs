/*
 * Puts a "XuanYun" buff on the target, then scores a hit from the shared battle roll plus a level
 * curve at the averaged level. MakeBuff gives every buff this skill creates a duration of
 * SkillParam1, whatever its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class FlameStunSkill : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            // The buff is added before the damage is computed, so it is attached even when the hit
            // works out to zero.
            target.AddBuff("XuanYun", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> Damage = new Dictionary<string, object>();
            // Integer average: levels 4 and 7 give 5.
            int avg_Level = (levelFirst + levelLast) / 2;
            Damage = LieYanYSSN_Damage_Value(attacker, target, skill, avg_Level);
            return Damage;
        }

        public Dictionary<string, object> LieYanYSSN_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double DamageParam = skill.DamageParam;
            double damage_addition = 0f;
            damage_addition = DamageParam * (0.03 * (0.001 * Math.Pow(level, 4.55) + 200 * level) + 2f);
            // The result never falls below level plus DamageParam; with DamageParam 0 at level 5
            // it is 5.
            damage_addition = Math.Max( damage_addition, level + DamageParam );

            double cur_damage = atkCAL_DAMAGE * AtkParam + damage_addition;
            // Example: 1000 with a reduction ratio of 2000 and a value of 50 gives 750.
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
            // No key check, so any buff built for this skill takes SkillParam1 as its duration.
            buff.DurationTime = buff.Skill.SkillParam1;
        }
    }
}
