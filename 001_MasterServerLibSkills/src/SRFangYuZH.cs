/*
 * Damage gives both the attacker and the target a "SRFangYuZH" buff and a "HuiFuTX" buff, four
 * AddBuff calls in all, and returns a zero result. MakeBuff then sizes each buff by its key from
 * the caster's PRO_CRIT stat.
 */
using System;
using System.Collections.Generic;

using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    public class SRFangYuZH : DefaultSkill, ISkillWrapper
    {
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            attacker.AddBuff("SRFangYuZH", attacker, target, skill, levelFirst, levelLast, ratio);
            target.AddBuff("SRFangYuZH", attacker, target, skill, levelFirst, levelLast, ratio);

            attacker.AddBuff("HuiFuTX", attacker, target, skill, levelFirst, levelLast, ratio);
            target.AddBuff("HuiFuTX", attacker, target, skill, levelFirst, levelLast, ratio);

            Dictionary<string, object> Damage = new Dictionary<string, object>();
            Damage["is_block"] = false;
            Damage["is_dodge"] = false;
            Damage["is_critical"] = false;
            Damage["damage"] = 0;
            return Damage;
        }

        public void MakeBuff(IBuff buff)
        {
            if(buff.Key == "SRFangYuZH")
            {
                buff.DurationTime = 5f;
                // Scales with LevelFirst only: at level 1 the factor is SkillParam1/10000 of the
                // caster's PRO_CRIT, and each further level adds SkillParam2/10000.
                buff.Damage = buff.Caster.Nature.PRO_CRIT * (buff.Skill.SkillParam1 + buff.Skill.SkillParam2 * (buff.LevelFirst - 1)) / 10000f ;
                buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
                buff.BuffCastSkillTargetID = 0;
                buff.Memory.TargetType = -1;
            }

            if(buff.Key == "HuiFuTX")
            {
                buff.DurationTime = 1f;
                buff.Split_Count = 9999;
                // At LevelFirst 1 the factor is 14400/10000, or 1.44, and each further level adds
                // 0.108.
                buff.Damage = buff.Caster.Nature.PRO_CRIT * (14400 + 1080 * (buff.LevelFirst - 1)) / 10000 ;

                double Damage = buff.Damage;
                // Curing comes from the caster: 1000 with a ratio of 500 and a value of 20 becomes
                // 1000*1.05+20 = 1070.
                Damage = Damage * (1f + buff.Caster.Nature.EFF_CURING_RATIO / 10000d) + buff.Caster.Nature.EFF_CURING_VALUE;

                buff.Damage = (float) Damage;
            }
        }
    }
}
