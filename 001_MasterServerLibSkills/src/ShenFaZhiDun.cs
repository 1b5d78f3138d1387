/*
 * Stuns and drains. Damage puts "XuanYun" on the target and scores a hit from normal plus pure
 * attack and a level curve. After then heals the attacker for half the damage recorded on the
 * target. MakeBuff gives every buff from this skill a SkillParam1 duration. After relies on the
 * target's "SKILL_DAMAGE" value holding this hit's damage when it runs.
 */
using System;
using System.Collections.Generic;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class ShenFaZhiDun : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            // The stun is added before the damage roll, so it lands even if the hit comes out at
            // zero.
            target.AddBuff("XuanYun", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> Damage = new Dictionary<string, object>();
            int avg_Level = (levelFirst + levelLast) / 2;
            Damage = DunJiXiSheng_Damage_Value(attacker, target, skill, avg_Level);
            return Damage;
        }

        public Dictionary<string, object> DunJiXiSheng_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            int pureCAL_DAMAGE = (int)Damage["pureCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double PureAtkParam = skill.PureAtkParam;
            double DamageParam = skill.DamageParam;

            double damage_addition = 0f;
            // At level 10 this is about 0.526 per point of DamageParam.
            damage_addition = DamageParam * (0.31764 * (0.3 * Math.Pow(level, 2.85) + 50 * level) + 300f) / 1000f;

            // The two attack parts are weighted separately, then the curve bonus is added: 500*1.2
            // + 100*0.5 + 316 = 966.
            double cur_damage = atkCAL_DAMAGE * AtkParam + pureCAL_DAMAGE * PureAtkParam + damage_addition;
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
            buff.DurationTime = buff.Skill.SkillParam1;
        }

        public void After(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            int skill_damage = target.GetInt("SKILL_DAMAGE");

            // The damage read from the target is copied to the attacker's "ATK_DAMAGE" before
            // either set of after-triggers fires.
            attacker.Set("ATK_DAMAGE", skill_damage);
            attacker.BuffApply("onCastSkill_After");
            target.BuffApply("onSkill_After");

            // Healing needs positive damage and an attacker below PRO_MAX_HP.
            if (skill_damage > 0)
            {
                int max_hp = attacker.Nature.PRO_MAX_HP;

                if (attacker.Nature.CAL_HP < max_hp)
                {
                    double damage_r = skill_damage * 0.5;
                    // Half the damage, raised by the attacker's curing: 400 damage with a ratio of
                    // 1000 and a value of 10 heals 200*1.1+10 = 230.
                    damage_r = damage_r * (1f + attacker.Nature.EFF_CURING_RATIO / 10000d) + attacker.Nature.EFF_CURING_VALUE;
                    attacker.AddHP((int)damage_r);
                    // The same truncated amount is reported, with the attacker as both source and
                    // receiver of the heal.
                    attacker.CreatPKSAddHp(skill.Id, attacker.Instance_id, attacker.Instance_id, (int)damage_r, 154);
                }
            }
        }
    }
}
