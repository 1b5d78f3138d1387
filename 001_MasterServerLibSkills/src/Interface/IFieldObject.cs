/*
 * Contract of a fighting object for the battle code: the formulas read its Nature and roll against
 * it, buff handlers lock, heal, damage and recast through it, and attack and skill steps pass
 * damage through its named values for buff hooks to rewrite.
 */
using Util;

namespace MasterServerLib.Interface
{
    /// <summary>
    /// A battle object (player, monster, pet) as the skill handlers, buff handlers and battle
    /// formulas see it: its stats, its named values, its buffs, HP and hit handling.
    /// </summary>
    public interface IFieldObject
    {
        int Uid { get; }
        int Instance_id { get; }
        TYPE type { get; }
        Vec2 Position { get; }
        Nature Nature { get; }
        bool IsState_Dead { get; }
        bool isInvincible { get; }
        float KnockFlyTime { get; set; }

        int GetDataInt(string key);

        /// <summary>
        /// Hit steps write SKILL_DAMAGE or HIT_DAMAGE with SetInt, run BuffApply hooks, then read
        /// the value back here.
        /// </summary>
        int GetInt(string key);
        void Set(string key, object value);
        void SetInt(string key, int value);

        void AddBuff(string key, IFieldObject caster, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio);
        /// <summary>
        /// Callers pass hook names such as "onSkill_Hit" or "onAttack_Before".
        /// </summary>
        void BuffApply(string funcName);
        void BuffRemove(IBuff buff);
        /// <summary>
        /// BuffHandler calls this only after filling the buff's Memory with skill, aim point,
        /// caster and target.
        /// </summary>
        void BuffCastSkill(IBuff buff);
        Vec2 GetInput(ISkill skill);

        /// <summary>
        /// BuffHandler passes the buff's DurationTime in seconds.
        /// </summary>
        void SetNotMove(float time);
        void SetNotAttack(float time);
        void SetNotSkill(float time);
        void SetNotUseItem(float time);
        void SetImmuneControl(float time);

        void SetEnemy(TYPE target_type, int target_instance_id);
        void KnockFly(IFieldObject target, double range);
        /// <summary>
        /// The basic attack passes type 0, skill hits pass 1.
        /// </summary>
        void OnHit(IFieldObject attacker, int final_damage, int type);
        void AddHP(int delta);
        void BroadCastHP();
        void CreatPKS(int skillId, TYPE attackerType, int attackerId, TYPE targetType, int targetId, int damage, int buffId);
        void CreatPKSAddHp(int skillId, int attackerid, int instance_id, int add_hp, int buffId);

        void CritCntInDungeon(IFieldObject attacker, IFieldObject target);
        void DodgeCntInDungeon(IFieldObject attacker, IFieldObject target);
        void DamageCntInDungeon();
    }
}
