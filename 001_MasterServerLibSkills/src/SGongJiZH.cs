/*
 * Attaches an "SGongJiZH" buff to both attacker and target and reports zero direct damage. The
 * effect lives in the buff, whose Damage MakeBuff derives from the caster's PRO_CRIT.
 */
using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
public class SGongJiZH : DefaultSkill, ISkillWrapper
{
    public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
    {
        // Both sides get the same key, so MakeBuff configures both buffs the same way.
        attacker.AddBuff("SGongJiZH", attacker, target, skill, levelFirst, levelLast, ratio);
        target.AddBuff("SGongJiZH", attacker, target, skill, levelFirst, levelLast, ratio);
        Dictionary<string, object> _damage = new Dictionary<string, object>();

        _damage["is_block"] = false;
        _damage["is_dodge"] = false;
        _damage["is_critical"] = false;
        // The hit itself deals nothing, and every flag is false.
        _damage["damage"] = 0;

        return _damage;
    }

    /* function field - init buff class data (adit-data) */
    public void MakeBuff(IBuff buff)
    {
        if (buff.Key == "SGongJiZH")
        {
            buff.DurationTime = 5;
            // The value is PRO_CRIT times a rate in ten-thousandths. PRO_CRIT 500 at SkillParam1
            // 12000 and LevelFirst 1 gives 500 * 1.2 = 600.
            buff.Damage = buff.Damage = (buff.Caster.Nature.PRO_CRIT * (buff.Skill.SkillParam1 + (buff.Skill.SkillParam2 * (buff.LevelFirst - 1)))) / 10000f;

            buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
            buff.BuffCastSkillTargetID = 0;
            buff.Memory.TargetType = -1;
        }
    }

}

}
