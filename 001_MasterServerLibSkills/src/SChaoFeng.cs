/*
 * Puts a "ChaoFeng" buff on the attacker and deals damage based on the attacker's PRO_DEF.
 * SChaoFeng_Damage_Value reads the crit flag from the map given by
 * IntegrationManager.SCP_BATTLE_DAMAGE and multiplies PRO_DEF by a rate that rises with level. It
 * then subtracts the target's percent and flat reductions and writes either the floored value or
 * its crit-scaled form under "damage". MakeBuff only touches buffs keyed "ChaoFeng".
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SChaoFeng : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            // Only the caster receives a buff here. The target gets the damage but no buff.
            attacker.AddBuff("ChaoFeng", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> _damage = new Dictionary<string, object>();

            _damage = SChaoFeng_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }
        public Dictionary<string, object> SChaoFeng_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            // With a multiplier of 1, PRO_DEF alone sets the base. PRO_DEF 1500, SkillParam1
            // 10000, SkillParam2 1000 at level 2 gives 1500 * 11000 / 10000 = 1650.
            int _attacker_atk = 1;
            double _damage = (attacker.Nature.PRO_DEF * (skill.SkillParam1 + (skill.SkillParam2 * (level - 1)))) / 10000f;
            double _damage2 = _attacker_atk * _damage;

            // Taking 1650 with EFF_DDAMAGE_RATIO 1000 and EFF_DDAMAGE_VALUE 15 gives 1650 * 0.9 -
            // 15 = 1470.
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
                // REG_CRIT_MULTIPLE is read as thousandths, so 1470 at 2000 doubles to 2940.
                _dam_result["damage"] =
                    (int)Math.Floor(_damage2 * attacker.Nature.REG_CRIT_MULTIPLE / 1000d);
            }
            else
            {
                _dam_result["damage"] = (int)_damage2;
            }

            return _dam_result;
        }

        /* function field - init buff class data (adit-data) */
        public void MakeBuff(IBuff buff)
        {
            if (buff.Key == "ChaoFeng")
            {
                // The tick and the duration share the value 5.
                buff.Split_Tick = 5.0f;
                buff.DurationTime = 5.0f;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
