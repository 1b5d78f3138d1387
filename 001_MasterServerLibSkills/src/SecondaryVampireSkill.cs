/*
 * Works out one hit's damage without adding any buff, and the class has no MakeBuff.
 * SYunShi_Damage_Value scales the atkCAL_DAMAGE entry from IntegrationManager.SCP_BATTLE_DAMAGE by
 * a per-level rate, applies the target's percent and flat reductions, and stores the floored
 * normal or crit damage under "damage".
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SecondaryVampireSkill : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> _damage = new Dictionary<string, object>();

            // Only levelLast reaches the calculation. levelFirst and ratio are not used here.
            _damage = SYunShi_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }
        public Dictionary<string, object> SYunShi_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int _attacker_atk = (int)_dam_result["atkCAL_DAMAGE"];
            // SkillParam1 11000 and SkillParam2 1000 at level 3 give 13000 / 10000 = 1.3.
            double _damage = (skill.SkillParam1 + (skill.SkillParam2 * (level - 1))) / 10000f;
            double _damage2 = _attacker_atk * _damage;

            // An atkCAL_DAMAGE of 800 times 1.3 is 1040. With EFF_DDAMAGE_RATIO 2500 and
            // EFF_DDAMAGE_VALUE 10, that becomes 1040 * 0.75 - 10 = 770.
            _damage2 = _damage2 * (1 - (target.Nature.EFF_DDAMAGE_RATIO / 10000d)) - target.Nature.EFF_DDAMAGE_VALUE;
            _damage2 = Math.Floor(_damage2);

            /* is Dodge */
            _dam_result["is_dodge"] = false;

            /* final */
            if ((bool)_dam_result["is_dodge"])
            {
                _dam_result["damage"] = 0;
            }
            else if ((bool)_dam_result["is_critical"])
            {
                // A crit at REG_CRIT_MULTIPLE 2000 doubles 770 to 1540.
                _dam_result["damage"] =
                    (int)Math.Floor(_damage2 * attacker.Nature.REG_CRIT_MULTIPLE / 1000d);
            }
            else
            {
                _dam_result["damage"] = (int)_damage2;
            }

            return _dam_result;
        }
    }
}
