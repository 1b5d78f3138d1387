using System;
using System.Collections.Generic;
using Util;
using MasterServerLib.Interface;

namespace MasterServerLib
{
    /// <summary>
    /// Runs one buff on its owner from the values its skill's MakeBuff set:
    /// - at the start the locks its row asks for (IsNotMove, IsNotAttack, IsNotSkill, IsNotUseItem)
    ///   and those of a stun, immunity to control, and a stat change of Damage;
    /// - every Split_Tick seconds (1 s when unset), up to Split_Count times (no cap when 0), a
    ///   tick: the recast of BuffCastSkillNum, damage or healing of Damage, or a renewed taunt;
    /// - a hook named by the row's KeyWord runs one tick as well;
    /// - after DurationTime seconds (never when 0) the buff is removed and the stat change undone.
    /// </summary>
    public class BuffHandler
    {
        /// <summary>
        /// Buffs that change a stat of their owner by Damage, and the sign of the change.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<NATURE_TYPE, int>> StatBuffs = new Dictionary<string, KeyValuePair<NATURE_TYPE, int>>
        {
            { "DEF", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.PRO_DEF, 1) },
            { "SRFangYuZH", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.PRO_DEF, 1) },
            { "SGongJiZH", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.PRO_ATK, 1) },
            { "ChaoFengDATK", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.EFF_ATK_RATIO, -1) },
            { "SChaoFengDATK", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.EFF_ATK_RATIO, -1) },
            { "SRChaoFengDATK", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.EFF_ATK_RATIO, -1) },
            { "ChaoFengDDEF", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.EFF_DEF_RATIO, -1) },
            { "SChaoFengDDEF", new KeyValuePair<NATURE_TYPE, int>(NATURE_TYPE.EFF_DEF_RATIO, -1) },
        };

        /// <summary>
        /// Damage over time: Damage is the amount per tick, except for ZhuoShao (burn), where it
        /// is a multiple of the caster's attack less the owner's defence.
        /// </summary>
        private static readonly HashSet<string> DamageBuffs = new HashSet<string> { "ZhuoShao", "LiuXue" };

        /// <summary>
        /// Healing over time: Damage is the HP given per tick.
        /// </summary>
        private static readonly HashSet<string> HealBuffs = new HashSet<string> { "HuiXue", "HuiFuTX" };

        /// <summary>
        /// Control buffs that stop their owner moving, attacking and casting.
        /// </summary>
        private static readonly HashSet<string> StunBuffs = new HashSet<string> { "XuanYun", "KongJu" };

        private const string TAUNT = "ChaoFeng";
        private const string IMMUNE_CONTROL = "ImmuneControl";

        private IBuff buff;
        private IFieldObject owner;
        private float keepTime;
        private double tickTime;
        private int tickCount;
        private int statChange;
        private bool removed;

        public BuffHandler(IBuff buff, IFieldObject owner)
        {
            this.buff = buff;
            this.owner = owner;
        }

        public void onFirst()
        {
            if (buff == null)
            {
                return;
            }
            float time = buff.DurationTime;
            bool stun = StunBuffs.Contains(buff.Key);
            if (stun || buff.GetDataInt("IsNotMove") == 1)
            {
                owner.SetNotMove(time);
            }
            if (stun || buff.GetDataInt("IsNotAttack") == 1)
            {
                owner.SetNotAttack(time);
            }
            if (stun || buff.GetDataInt("IsNotSkill") == 1)
            {
                owner.SetNotSkill(time);
            }
            if (buff.GetDataInt("IsNotUseItem") == 1)
            {
                owner.SetNotUseItem(time);
            }
            if (buff.Key == IMMUNE_CONTROL)
            {
                owner.SetImmuneControl(time);
            }

            KeyValuePair<NATURE_TYPE, int> stat;
            if (StatBuffs.TryGetValue(buff.Key, out stat))
            {
                statChange = stat.Value * (int)buff.Damage;
                owner.Nature.SetNatureValue((int)stat.Key, statChange);
            }

            if (buff.Key == TAUNT)
            {
                Taunt();
            }
        }

        public void onUpdate(float deltaTime)
        {
            if (buff == null || removed)
            {
                return;
            }
            keepTime += deltaTime;
            tickTime += deltaTime;

            double interval = buff.Split_Tick > 0 ? buff.Split_Tick : 1;
            while (tickTime >= interval && (buff.Split_Count <= 0 || tickCount < buff.Split_Count))
            {
                tickTime -= interval;
                tickCount++;
                Tick();
            }

            if (buff.DurationTime > 0 && keepTime >= buff.DurationTime)
            {
                owner.BuffRemove(buff);
            }
        }

        public void onApply(string funcName)
        {
            if (buff == null || removed)
            {
                return;
            }
            if (!string.IsNullOrEmpty(buff.KeyWord) && buff.KeyWord == funcName)
            {
                Tick();
            }
        }

        public void onRemove()
        {
            if (buff == null || removed)
            {
                return;
            }
            removed = true;
            KeyValuePair<NATURE_TYPE, int> stat;
            if (statChange != 0 && StatBuffs.TryGetValue(buff.Key, out stat))
            {
                owner.Nature.SetNatureValue((int)stat.Key, -statChange);
            }
        }

        /// <summary>
        /// The buff was put on again: its time and ticks start over.
        /// </summary>
        public void ResetKeepTime()
        {
            keepTime = 0;
            tickTime = 0;
            tickCount = 0;
        }

        private void Tick()
        {
            if (buff.BuffCastSkillNum > 0)
            {
                CastSkill();
            }
            else if (DamageBuffs.Contains(buff.Key))
            {
                DamageOverTime();
            }
            else if (HealBuffs.Contains(buff.Key))
            {
                HealOverTime();
            }
            else if (buff.Key == TAUNT)
            {
                Taunt();
            }
        }

        /// <summary>
        /// Recasts BuffCastSkillNum from the owner at the input captured in MakeBuff (the owner's
        /// position when there was none).
        /// </summary>
        private void CastSkill()
        {
            Vec2 input = buff.BuffCastSkillInput;
            if (object.ReferenceEquals(input, null))
            {
                input = owner.Position;
            }
            buff.Memory.SkillId = buff.BuffCastSkillNum;
            buff.Memory.InputX = input.x;
            buff.Memory.InputY = input.y;
            buff.Memory.CasterId = owner.Instance_id;
            buff.Memory.TargetId = buff.BuffCastSkillTargetID;
            owner.BuffCastSkill(buff);
        }

        private void DamageOverTime()
        {
            IFieldObject caster = buff.Caster;
            if (caster == null || owner.IsState_Dead)
            {
                return;
            }
            double damage = buff.Damage;
            if (buff.Key == "ZhuoShao")
            {
                Nature n = owner.Nature;
                damage = IntegrationManager.AtkDamage(caster, owner) * buff.Damage;
                damage = damage * (1 + n.EFF_DAMAGEOT_RATIO / 10000d) + n.EFF_DAMAGEOT_VALUE;
                damage = damage * (1 - n.EFF_DDAMAGE_RATIO / 10000d) - n.EFF_DDAMAGE_VALUE;
            }
            int amount = (int)Math.Max(0, Math.Floor(damage));
            owner.CreatPKS(SkillId(), caster.type, caster.Instance_id, owner.type, owner.Instance_id, amount, buff.Id);
        }

        private void HealOverTime()
        {
            int amount = (int)buff.Damage;
            if (amount <= 0 || owner.IsState_Dead)
            {
                return;
            }
            owner.AddHP(amount);
            int casterId = buff.Caster != null ? buff.Caster.Instance_id : owner.Instance_id;
            owner.CreatPKSAddHp(SkillId(), casterId, owner.Instance_id, amount, buff.Id);
        }

        /// <summary>
        /// The taunted one, the buff's target, turns on the owner.
        /// </summary>
        private void Taunt()
        {
            IFieldObject target = buff.Target;
            if (target != null && target != owner && !target.IsState_Dead)
            {
                target.SetEnemy(owner.type, owner.Instance_id);
            }
        }

        private int SkillId()
        {
            return buff.Skill != null ? buff.Skill.Id : 0;
        }
    }
}
