/*
 * Puts a "ChaoFeng" buff on the attacker itself and deals damage based on the attacker's PRO_DEF
 * rather than its attack value. ChaoFeng_Damage_Value takes the flags map from
 * IntegrationManager.SCP_BATTLE_DAMAGE and multiplies PRO_DEF by a per-level rate. It then applies
 * the target's percent and flat reductions, floors the value, and writes the normal or crit damage
 * under "damage". MakeBuff sets the buff's timing and cast fields only for the "ChaoFeng" key.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class ChaoFeng : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            // The buff goes on the attacker, not on the target. It still carries the target so the
            // buff knows both sides.
            attacker.AddBuff("ChaoFeng", attacker, target, skill, levelFirst, levelLast, ratio);
            Dictionary<string, object> _damage = new Dictionary<string, object>();

            _damage = ChaoFeng_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }

        public Dictionary<string, object> ChaoFeng_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            // The multiplier is fixed at 1, so the base comes entirely from PRO_DEF. PRO_DEF 2000
            // at SkillParam1 12000 and level 1 gives 2000 * 12000 / 10000 = 2400 before
            // reductions.
            int _attacker_atk = 1;
            double _damage = (attacker.Nature.PRO_DEF * (skill.SkillParam1 + (skill.SkillParam2 * (level - 1)))) / 10000f;
            double _damage2 = _attacker_atk * _damage;

            // With EFF_DDAMAGE_RATIO 1000 and EFF_DDAMAGE_VALUE 40, 2400 becomes 2400 * 0.9 - 40 =
            // 2120.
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
                // A crit scales the floored value by REG_CRIT_MULTIPLE / 1000. For example, 2120
                // with 1500 gives 3180.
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
            if(buff.Key == "ChaoFeng")
            {
                // Both Split_Tick and DurationTime are 5, so the buff lasts as long as one tick
                // interval.
                buff.Split_Tick = 5.0f;
                buff.DurationTime = 5.0f;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }
        }
    }
}
