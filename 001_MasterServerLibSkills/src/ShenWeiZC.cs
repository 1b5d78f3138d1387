/*
 * Puts a "LiuXue" buff on the target, scores a hit from normal plus pure attack and a level curve,
 * and marks the result as critical. MakeBuff gives any buff from this skill a SkillParam1 duration
 * and an amount from the same curve with SkillParam2. That amount is adjusted by the owner's
 * damage-over-time bonus and damage reduction, then floored.
 */
using System;
using System.Collections.Generic;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class ShenWeiZC : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            target.AddBuff("LiuXue", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> Damage = new Dictionary<string, object>();
            int avg_Level = (levelFirst + levelLast) / 2;
            Damage = BanYueGuangDun_Damage_Value(attacker, target, skill, avg_Level);
            // This is set after the value method returns, so it changes the reported flag but not
            // the amount, which already followed the roll's own critical flag.
            Damage["is_critical"] = true;
            return Damage;
        }

        public Dictionary<string, object> BanYueGuangDun_Damage_Value(IFieldObject attacker, IFieldObject target, ISkill skill, int level)
        {
            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage = (Dictionary<string, object>)IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);

            int atkCAL_DAMAGE = (int)Damage["atkCAL_DAMAGE"];
            int pureCAL_DAMAGE = (int)Damage["pureCAL_DAMAGE"];
            double AtkParam = skill.AtkParam;
            double PureAtkParam = skill.PureAtkParam;
            double DamageParam = skill.DamageParam;

            double damage_addition = 0f;
            // At level 1 the factor is about 0.316 per point of DamageParam, so 1000 adds about
            // 316.
            damage_addition = DamageParam * (0.31764 * (0.3 * Math.Pow(level, 2.85) + 50 * level) + 300f) / 1000f;

            double cur_damage = atkCAL_DAMAGE * AtkParam + pureCAL_DAMAGE * PureAtkParam + damage_addition;
            // Reduction example: 1000 with a ratio of 2000 and a value of 50 becomes 750.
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
                    // A roll that was already critical scales by the attacker's multiple in
                    // thousandths.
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

            buff.Split_Count = 9999;
            // Integer average of the range stored on the buff.
            int level = (buff.LevelFirst + buff.LevelLast) / 2;

            double DamageParam = buff.Skill.SkillParam2;
            double Damage = DamageParam * (0.31764 * (0.3 * Math.Pow(level, 2.85) + 50 * level) + 300f) / 1000f;

            // Both adjustments read the buff owner's stats, with the bonus applied before the
            // reduction: 100 with a bonus ratio of 2000 and a reduction ratio of 1000 (values 0)
            // becomes 120, then 108.
            Damage = Damage * (1f + buff.Owner.Nature.EFF_DAMAGEOT_RATIO / 10000d) + buff.Owner.Nature.EFF_DAMAGEOT_VALUE;
            Damage = Damage * (1f - buff.Owner.Nature.EFF_DDAMAGE_RATIO / 10000d) - buff.Owner.Nature.EFF_DDAMAGE_VALUE;
            Damage = Math.Floor(Damage);

            buff.Damage = (float)Damage;
        }
    }
}
