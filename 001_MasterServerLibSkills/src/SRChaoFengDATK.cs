/*
 * Puts "ChaoFeng" on the attacker and "SRChaoFengDATK" on the target, then deals damage based on
 * the attacker's PRO_DEF. SRChaoFeng_Damage_Value takes the crit flag from
 * IntegrationManager.SCP_BATTLE_DAMAGE. It computes the base from fixed coefficients instead of
 * the skill parameters, applies the target's reductions, and stores normal or crit damage under
 * "damage". MakeBuff configures both buff keys, and the target buff's Damage does come from
 * SkillParam1 and SkillParam2.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SRChaoFengDATK : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("ChaoFeng", attacker, target, skill, levelFirst, levelLast, ratio);
            // The target buff is added before the hit is computed, and it does not change the
            // damage calculated below.
            target.AddBuff("SRChaoFengDATK", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> _damage = new Dictionary<string, object>();

            _damage = SRChaoFeng_Damage_Value(attacker, target, skill, levelLast);

            return _damage;
        }
        public Dictionary<string, object> SRChaoFeng_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> _dam_result = new Dictionary<string, object>();

            /* is Critical */
            _dam_result = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int _attacker_atk = 1;
            // The fixed 13700 and 1027 take the place of SkillParam1 and SkillParam2 here. PRO_DEF
            // 2000 at level 1 gives 2000 * 13700 / 10000 = 2740.
            double _damage = (attacker.Nature.PRO_DEF * (13700 + (1027 * (level-1)))) / 10000;
            double _damage2 = _attacker_atk * _damage;

            // Taking 2740 with EFF_DDAMAGE_RATIO 1000 and EFF_DDAMAGE_VALUE 66 gives 2740 * 0.9 -
            // 66 = 2400.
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
                // A crit scales by REG_CRIT_MULTIPLE / 1000, so 2400 at 1500 gives 3600.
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
                buff.Split_Tick = 5.0f;
                buff.DurationTime = 5.0f;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }

            if (buff.Key == "SRChaoFengDATK")
            {
                buff.DurationTime = 5.0f;
                // This is the plain parameter sum, not divided by 10000. SkillParam1 300 and
                // SkillParam2 30 at LevelFirst 3 give 360.
                buff.Damage = buff.Skill.SkillParam1 + (buff.Skill.SkillParam2 * (buff.LevelFirst - 1));
            }
        }
    }
}
