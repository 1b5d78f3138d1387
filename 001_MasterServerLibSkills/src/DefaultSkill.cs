using System;
using System.Collections.Generic;
using Util;
using MasterServerLib.Interface;

namespace MasterServerLib.Skills
{
    /// <summary>
    /// Base of every skill handler and the handler of a skill that has no class of its own. A
    /// skill class replaces the steps it changes; the others run as here: buff hooks around the
    /// hit, the standard skill damage, and the hit landing on the target.
    /// </summary>
    public class DefaultSkill : ISkillWrapper
    {
        /// <summary>
        /// Runs when the skill goes off, before any target is handled: the caster's buffs hear
        /// "onCastSkill".
        /// </summary>
        public void Special(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            attacker.BuffApply("onCastSkill");
        }

        /// <summary>
        /// Runs instead of the hits when the skill finds no live target: the caster's buffs hear
        /// "onCastSkill_NoTarget".
        /// </summary>
        public void StillRun(IFieldObject attacker, ISkill skill, Vec2 input, int levelFirst, int levelLast, double ratio)
        {
            attacker.BuffApply("onCastSkill_NoTarget");
        }

        public void Before(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            attacker.BuffApply("onCastSkill_Before");
            target.BuffApply("onSkill_Before");
        }

        /// <summary>
        /// Standard skill damage: atkCAL_DAMAGE * AtkParam + pureCAL_DAMAGE * PureAtkParam plus the
        /// level bonus DamageParam * (0.31764 * (0.3 * level^2.85 + 50 * level) + 300) / 1000 at
        /// the average level, less the target's damage reduction; a crit scales it by
        /// REG_CRIT_MULTIPLE (thousandths) and a dodge makes it 0.
        /// </summary>
        public Dictionary<string, object> Damage(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            Dictionary<string, object> Damage = IntegrationManager.SCP_BATTLE_DAMAGE(attacker, target, true, true);
            int level = (levelFirst + levelLast) / 2;

            double damage_addition = skill.DamageParam * (0.31764 * (0.3 * Math.Pow(level, 2.85) + 50 * level) + 300f) / 1000f;
            double cur_damage = (int)Damage["atkCAL_DAMAGE"] * skill.AtkParam + (int)Damage["pureCAL_DAMAGE"] * skill.PureAtkParam + damage_addition;
            cur_damage = cur_damage * (1f - target.Nature.EFF_DDAMAGE_RATIO / 10000d) - target.Nature.EFF_DDAMAGE_VALUE;
            cur_damage = Math.Max(0, Math.Floor(cur_damage));

            if ((bool)Damage["is_dodge"])
            {
                Damage["damage"] = 0;
            }
            else if ((bool)Damage["is_critical"])
            {
                Damage["damage"] = (int)Math.Floor(cur_damage * attacker.Nature.REG_CRIT_MULTIPLE / 1000d);
            }
            else
            {
                Damage["damage"] = (int)cur_damage;
            }
            return Damage;
        }

        /// <summary>
        /// Lands the hit: the target's buffs hear "onSkill_Hit" and may rewrite its SKILL_DAMAGE
        /// value (the damage as passed in); what is left is taken off the target's HP.
        /// </summary>
        public void Hit(IFieldObject attacker, IFieldObject target, int damage, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            target.SetInt("SKILL_DAMAGE", damage);
            target.BuffApply("onSkill_Hit");
            int final_damage = target.GetInt("SKILL_DAMAGE");

            target.OnHit(attacker, final_damage, SkillDamageType);
            attacker.DamageCntInDungeon();
        }

        /// <summary>
        /// After the hit the caster keeps the damage dealt as ATK_DAMAGE for its buff hooks.
        /// </summary>
        public void After(IFieldObject attacker, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            attacker.Set("ATK_DAMAGE", target.GetInt("SKILL_DAMAGE"));
            attacker.BuffApply("onCastSkill_After");
            target.BuffApply("onSkill_After");
        }

        /// <summary>
        /// A buff keeps the duration of its data row and carries the skill's level-scaled value,
        /// SkillParam1 + SkillParam2 * (LevelFirst - 1); a repeat cast aims at the caster's input.
        /// </summary>
        public void MakeBuff(IBuff buff)
        {
            buff.Damage = buff.Skill.SkillParam1 + (buff.Skill.SkillParam2 * (buff.LevelFirst - 1));
            buff.BuffCastSkillInput = buff.Caster.GetInput(buff.Skill);
            buff.BuffCastSkillTargetID = 0;
            buff.Memory.TargetType = -1;
        }

        /// <summary>
        /// Hit type that OnHit gets for skill damage (0 is a basic attack, 2 buff damage).
        /// </summary>
        public const int SkillDamageType = 1;
    }
}
