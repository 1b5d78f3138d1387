/*
 * Puts an "SJianTa" buff on the target and returns one hit's damage. SJianTa_Damage_Value starts
 * from IntegrationManager.SCP_BATTLE_DAMAGE and multiplies its atkCAL_DAMAGE entry by a per-level
 * rate from the skill parameters. It then applies the target's percent and flat reductions, floors
 * the result, and stores normal or crit damage under "damage". MakeBuff gives "SJianTa" buffs a 2
 * duration and cast fields.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SRJianTa : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            // The buff key is not the class name. MakeBuff tests this same "SJianTa" string.
            target.AddBuff("SJianTa", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> _damage = new Dictionary<string, object>();

            _damage = SJianTa_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }

        public Dictionary<string, object> SJianTa_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int _attacker_atk = (int)_dam_result["atkCAL_DAMAGE"];
            // The rate is in ten-thousandths. SkillParam1 8000 and SkillParam2 400 at level 2 give
            // 8400 / 10000 = 0.84.
            double _damage = (skill.SkillParam1 + (skill.SkillParam2 * (level - 1))) / 10000f;
            double _damage2 = _attacker_atk * _damage;

            // An atkCAL_DAMAGE of 1000 times 0.84 is 840. With EFF_DDAMAGE_RATIO 500 and
            // EFF_DDAMAGE_VALUE 8, that becomes 840 * 0.95 - 8 = 790.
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
                // At REG_CRIT_MULTIPLE 1500, a crit turns 790 into 1185.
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
            if (buff.Key == "SJianTa")
            {
                // The buff runs for 2 and uses the hit's skill input as its cast input.
                buff.DurationTime = 2.0f;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
