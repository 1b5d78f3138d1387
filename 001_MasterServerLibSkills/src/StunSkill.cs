/*
 * Puts a "XuanYun" buff on the target and then works out one hit's damage. SRYunShi_Damage_Value
 * multiplies the atkCAL_DAMAGE entry from IntegrationManager.SCP_BATTLE_DAMAGE by a per-level
 * rate, subtracts the target's reductions, floors the value, and writes normal or crit damage
 * under "damage". MakeBuff sets a 2 duration on any buff it is given, with no key check.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class StunSkill : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> _damage = new Dictionary<string, object>();

            // The buff is added before damage is computed, using levelFirst, while the hit uses
            // levelLast.
            target.AddBuff("XuanYun", attacker, target, skill, levelFirst, levelLast, ratio);

            _damage = SRYunShi_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }
        public Dictionary<string, object> SRYunShi_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int _attacker_atk = (int)_dam_result["atkCAL_DAMAGE"];
            // SkillParam1 10000 and SkillParam2 250 at level 5 give 11000 / 10000 = 1.1.
            double _damage = (skill.SkillParam1 + (skill.SkillParam2 * (level - 1))) / 10000f;
            double _damage2 = _attacker_atk * _damage;

            // An atkCAL_DAMAGE of 1000 times 1.1 is 1100. With EFF_DDAMAGE_RATIO 1000 and
            // EFF_DDAMAGE_VALUE 0, that becomes 990.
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
                _dam_result["damage"] =
                    (int)Math.Floor(_damage2 * attacker.Nature.REG_CRIT_MULTIPLE / 1000d);
            }
            else
            {
                _dam_result["damage"] = (int)_damage2;
            }

            return _dam_result;
        }

        /// <summary>
        /// Only the duration is set, and no cast fields are filled.
        /// </summary>
        public void MakeBuff(IBuff buff)
        {
            buff.DurationTime = 2.0f;
        }
    }
}
