/*
 * Puts an "SRKongQiP" buff on the target and returns one hit's damage. SRKongQiP_Damage_Value
 * reads atkCAL_DAMAGE and the crit flag from IntegrationManager.SCP_BATTLE_DAMAGE and multiplies
 * the attack by a rate that grows with level. It then takes off the target's percent and flat
 * reductions and stores the floored normal or crit-scaled value under "damage". MakeBuff gives
 * "SRKongQiP" buffs a 2 duration and cast fields.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SRKongQiP : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            // The buff key matches the string tested in MakeBuff.
            target.AddBuff("SRKongQiP", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> _damage = new Dictionary<string, object>();

            _damage = SRKongQiP_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }

        public Dictionary<string, object> SRKongQiP_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int _attacker_atk = (int)_dam_result["atkCAL_DAMAGE"];
            // SkillParam1 9000 and SkillParam2 300 at level 4 give (9000 + 900) / 10000 = 0.99.
            double _damage = (skill.SkillParam1 + (skill.SkillParam2 * (level - 1))) / 10000f;
            double _damage2 = _attacker_atk * _damage;

                // An atkCAL_DAMAGE of 2000 times 0.99 is 1980. With EFF_DDAMAGE_RATIO 1000 and
                // EFF_DDAMAGE_VALUE 2, that becomes 1980 * 0.9 - 2 = 1780.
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
                // At REG_CRIT_MULTIPLE 1500, a crit turns 1780 into 2670.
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
            if (buff.Key == "SRKongQiP")
            {
                // The duration and the cast input are taken from the caster's input for this
                // skill.
                buff.DurationTime = 2.0f;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
