using System;
using System.Collections.Generic;
using Util;
using DataProperty;
using MasterServerLib.Interface;

namespace MasterServerLib
{
    /// <summary>
    /// The battle formulas. Stats are read from Nature with their modifiers applied (effective
    /// value = PRO * (1 + EFF_*_RATIO / 10000) + EFF_*_VALUE). Hit, dodge, crit and tenacity are
    /// ratings on a 10000 scale: the chance to dodge is (dodge - hit) / 10000 and to crit
    /// (crit - tenacity) / 10000. REG_CRIT_MULTIPLE is in thousandths (1500 = x1.5). Every roll
    /// goes through Rand, which tests may replace with a seeded Random.
    /// </summary>
    public static class IntegrationManager
    {
        public static Random Rand = new Random();

        /// <summary>
        /// Crit multiplier, in thousandths, of an object whose modifiers add nothing.
        /// </summary>
        public const int BASE_CRIT_MULTIPLE = 1500;

        /// <summary>
        /// What one point of a pet's ferity, agility and survival is worth in the base stats.
        /// </summary>
        private const int PET_FERITY_ATK = 2;
        private const int PET_SURVIVAL_HP = 10;

        #region battle

        /// <summary>
        /// Before a basic attack is worked out, the attacker's buffs hear "onAttack_Before" and
        /// the target's "onBeAttack_Before".
        /// </summary>
        public static void SCP_BATTLE_ATTACK_BEFORE(IFieldObject attacker, IFieldObject target)
        {
            attacker.BuffApply("onAttack_Before");
            target.BuffApply("onBeAttack_Before");
        }

        /// <summary>
        /// One hit of attacker on target. Keys: "atkCAL_DAMAGE" (int, attack less defence, at
        /// least 1), "pureCAL_DAMAGE" (int, attack alone), "is_block" (bool, the target is
        /// invincible), "is_dodge" (bool; skills are never dodged), "is_critical" (bool, rolled
        /// only when rollCritical), "damage" (int: atkCAL_DAMAGE raised by the attacker's
        /// EFF_DAMAGE and lowered by the target's EFF_DDAMAGE, times the crit multiple on a crit,
        /// 0 on a dodge or block).
        /// </summary>
        public static Dictionary<string, object> SCP_BATTLE_DAMAGE(IFieldObject attacker, IFieldObject target, bool isSkill, bool rollCritical)
        {
            Nature a = attacker.Nature;
            Nature t = target.Nature;

            int atk = Effective(a.PRO_ATK, a.EFF_ATK_VALUE, a.EFF_ATK_RATIO);
            int atkDamage = AtkDamage(attacker, target);

            bool is_block = target.isInvincible;
            bool is_dodge = false;
            if (!isSkill && !is_block)
            {
                int hit = Effective(a.PRO_HIT, a.EFF_HIT_VALUE, a.EFF_HIT_RATIO);
                int dodge = Effective(t.PRO_DODGE, t.EFF_DODGE_VALUE, t.EFF_DODGE_RATIO);
                is_dodge = Roll((dodge - hit) / 10000d);
                if (is_dodge)
                {
                    attacker.DodgeCntInDungeon(attacker, target);
                    target.DodgeCntInDungeon(attacker, target);
                }
            }

            bool is_critical = false;
            if (rollCritical && !is_dodge && !is_block)
            {
                int crit = Effective(a.PRO_CRIT, a.EFF_CRIT_VALUE, a.EFF_CRIT_RATIO);
                int tenacity = Effective(t.PRO_TENACITY, t.EFF_TENACITY_VALUE, t.EFF_TENACITY_RATIO);
                is_critical = Roll((crit - tenacity) / 10000d);
            }

            double damage = atkDamage * (1 + a.EFF_DAMAGE_RATIO / 10000d) + a.EFF_DAMAGE_VALUE;
            damage = damage * (1 - t.EFF_DDAMAGE_RATIO / 10000d) - t.EFF_DDAMAGE_VALUE;
            damage = Math.Max(0, Math.Floor(damage));
            if (is_critical)
            {
                damage = Math.Floor(damage * a.REG_CRIT_MULTIPLE / 1000d);
            }
            if (is_dodge || is_block)
            {
                damage = 0;
            }

            Dictionary<string, object> result = new Dictionary<string, object>();
            result["atkCAL_DAMAGE"] = atkDamage;
            result["pureCAL_DAMAGE"] = atk;
            result["is_block"] = is_block;
            result["is_dodge"] = is_dodge;
            result["is_critical"] = is_critical;
            result["damage"] = (int)damage;
            return result;
        }

        /// <summary>
        /// Lands a basic attack: the target's buffs hear "onBeHit" and may rewrite its HIT_DAMAGE
        /// value (the damage as passed in); what is left is taken off the target's HP.
        /// </summary>
        public static void SCP_BATTLE_HIT(IFieldObject attacker, IFieldObject target, int damage)
        {
            target.SetInt("HIT_DAMAGE", damage);
            target.BuffApply("onBeHit");
            int final_damage = target.GetInt("HIT_DAMAGE");

            target.OnHit(attacker, final_damage, 0);
            attacker.DamageCntInDungeon();
        }

        /// <summary>
        /// A critical hit is counted for both sides, and heals the attacker by
        /// EFF_CRIT_SUCK_RATIO ten-thousandths of the damage.
        /// </summary>
        public static void SCP_BATTLE_CRIT(IFieldObject attacker, IFieldObject target, int damage, bool isCritical)
        {
            if (!isCritical)
            {
                return;
            }
            attacker.CritCntInDungeon(attacker, target);
            target.CritCntInDungeon(attacker, target);
            Heal(attacker, damage * attacker.Nature.EFF_CRIT_SUCK_RATIO / 10000);
        }

        /// <summary>
        /// After a basic attack the attacker heals by EFF_SUCK_RATIO ten-thousandths of the
        /// target's HIT_DAMAGE, then the attacker's buffs hear "onAttack_After" and the target's
        /// "onBeAttack_After".
        /// </summary>
        public static void SCP_BATTLE_ATTACK_AFTER(IFieldObject attacker, IFieldObject target)
        {
            Heal(attacker, target.GetInt("HIT_DAMAGE") * attacker.Nature.EFF_SUCK_RATIO / 10000);
            attacker.BuffApply("onAttack_After");
            target.BuffApply("onBeAttack_After");
        }

        /// <summary>
        /// Attack less defence, both with their modifiers, and at least 1.
        /// </summary>
        public static int AtkDamage(IFieldObject attacker, IFieldObject target)
        {
            Nature a = attacker.Nature;
            Nature t = target.Nature;
            int atk = Effective(a.PRO_ATK, a.EFF_ATK_VALUE, a.EFF_ATK_RATIO);
            int def = Effective(t.PRO_DEF, t.EFF_DEF_VALUE, t.EFF_DEF_RATIO);
            return Math.Max(1, atk - def);
        }

        public static int Effective(int pro, int value, int ratio)
        {
            return (int)(pro * (1 + ratio / 10000d)) + value;
        }

        private static bool Roll(double chance)
        {
            return chance > 0 && Rand.NextDouble() < chance;
        }

        private static void Heal(IFieldObject obj, int amount)
        {
            if (amount > 0 && !obj.IsState_Dead)
            {
                obj.AddHP(amount);
                obj.BroadCastHP();
            }
        }

        #endregion

        #region stats

        /// <summary>
        /// A monster's base stats are the PRO_* columns of its row; it starts at full HP.
        /// </summary>
        public static void SCP_MON_BIND_STAT(IMonster monster)
        {
            Nature n = monster.Nature;
            n.PRO_MAX_HP = monster.GetDataInt("PRO_MAX_HP");
            n.PRO_ATK = monster.GetDataInt("PRO_ATK");
            n.PRO_DEF = monster.GetDataInt("PRO_DEF");
            n.PRO_HIT = monster.GetDataInt("PRO_HIT");
            n.PRO_DODGE = monster.GetDataInt("PRO_DODGE");
            n.PRO_CRIT = monster.GetDataInt("PRO_CRIT");
            n.PRO_TENACITY = monster.GetDataInt("PRO_TENACITY");
            BindDerived(n, monster.GetDataInt("BasicSPD"), monster.GetDataInt("BasicASPD"), monster.GetDataInt("AttackRange"));
            n.CAL_HP = n.PRO_MAX_HP;
        }

        /// <summary>
        /// A player's Nature already holds its gear, totem and mount bonuses; consts pins the
        /// given indexes to fixed values, and the speeds, range and crit multiple are worked out
        /// from its job row.
        /// </summary>
        public static void SCP_PC_BINDSTAT(IPlayerChar pc, Dictionary<int, int> consts)
        {
            Nature n = pc.Nature;
            foreach (KeyValuePair<int, int> pair in consts)
            {
                n.SetValue(pair.Key, pair.Value);
            }
            BindDerived(n, pc.GetDataInt("BasicSPD"), pc.GetDataInt("BasicASPD"), pc.GetDataInt("AttackRange"));
        }

        /// <summary>
        /// A pet's ferity, agility and survival are its row's values times its level, raised by
        /// addRatio percent (the star bonus). Each point of ferity gives 2 attack and 1 hit, of
        /// agility 1 dodge and 1 crit, of survival 10 max HP, 1 defence and 1 tenacity. It starts
        /// at full HP.
        /// </summary>
        public static Nature SCP_PET_BIND_STAT(Data petData, int level, int addRatio)
        {
            Nature n = new Nature();
            double scale = level * (100 + addRatio) / 100d;
            n.PRO_FERITY = (int)(petData.GetInt("PRO_FERITY") * scale);
            n.PRO_AGILITY = (int)(petData.GetInt("PRO_AGILITY") * scale);
            n.PRO_SURVIVAL = (int)(petData.GetInt("PRO_SURVIVAL") * scale);

            n.PRO_ATK = n.PRO_FERITY * PET_FERITY_ATK;
            n.PRO_HIT = n.PRO_FERITY;
            n.PRO_DODGE = n.PRO_AGILITY;
            n.PRO_CRIT = n.PRO_AGILITY;
            n.PRO_MAX_HP = n.PRO_SURVIVAL * PET_SURVIVAL_HP;
            n.PRO_DEF = n.PRO_SURVIVAL;
            n.PRO_TENACITY = n.PRO_SURVIVAL;
            n.EFF_MOVING_SPEED_RATIO = petData.GetInt("EFF_MOVING_SPEED_RATIO");
            BindDerived(n, petData.GetInt("BasicSPD"), petData.GetInt("BasicASPD"), petData.GetInt("AttackRange"));
            n.CAL_HP = n.PRO_MAX_HP;
            return n;
        }

        /// <summary>
        /// Speed (ms per unit moved) and AttackSpeed (ms per attack) are the row's values made
        /// shorter by the move and attack frequency modifiers; AttackRange is in tenths of a unit.
        /// </summary>
        private static void BindDerived(Nature n, int basicSpeed, int basicAttackSpeed, int basicRange)
        {
            n.Speed = Math.Max(1, (int)((basicSpeed - n.EFF_MOVING_SPEED_VALUE) * 10000d / (10000 + n.EFF_MOVING_SPEED_RATIO)));
            n.AttackSpeed = Math.Max(1, (int)((basicAttackSpeed - n.EFF_ATK_FREQUENCY_VALUE) * 10000d / (10000 + n.EFF_ATK_FREQUENCY_RATIO)));
            n.AttackRange = Effective(basicRange, n.EFF_ATK_RANGE_VALUE, n.EFF_ATK_RANGE_RATIO);
            n.REG_CRIT_MULTIPLE = Effective(BASE_CRIT_MULTIPLE, n.EFF_CRIT_MULTIPLE_VALUE, n.EFF_CRIT_MULTIPLE_RATIO);
        }

        /// <summary>
        /// Regeneration: a living player below max HP gets Hp_gen HP per second of elapsed time.
        /// </summary>
        public static void SCP_PC_TICK(IPlayerChar pc, float elapsed)
        {
            Regen(pc, elapsed);
        }

        public static void SCP_PET_TICK(IPet pet, float elapsed)
        {
            Regen(pet, elapsed);
        }

        private static void Regen(IFieldObject obj, float elapsed)
        {
            if (obj.Nature.CAL_HP < obj.Nature.PRO_MAX_HP)
            {
                Heal(obj, (int)(obj.Nature.Hp_gen * elapsed));
            }
        }

        #endregion

        #region rewards

        /// <summary>
        /// Exp of one pay-out of the family bar party: the "FamilyBarConfig" row's ExpPerLevel is
        /// what a whole party gives per character level, shared out over the party's length, so a
        /// period of 60 s in a 1800 s party gives 1/30 of it.
        /// </summary>
        public static int SCP_FAMILY_BAR_EXP(int level, int period, int partySeconds)
        {
            Data config = DataListManager.inst.GetData("FamilyBarConfig", 1);
            if (config == null || partySeconds <= 0)
            {
                return 0;
            }
            return (int)((long)level * config.GetInt("ExpPerLevel") * period / partySeconds);
        }

        /// <summary>
        /// Offline reward for piece time pieces as [exp, gold, fashion, camp]: the "Offline" row of
        /// the role level gives each per piece. The free reward has no camp part; the paid one
        /// (isVip) is the whole reward times the OfflineRewardRatio percent of the "VIP" row, so a
        /// VIP level without a ratio gets nothing.
        /// </summary>
        public static List<int> Offline(int level, int piece, bool isVip, int vipLevel)
        {
            List<int> reward = new List<int> { 0, 0, 0, 0 };
            Data data = DataListManager.inst.GetData("Offline", level);
            if (data == null)
            {
                return reward;
            }

            int percent = 100;
            if (isVip)
            {
                Data vip = DataListManager.inst.GetData("VIP", vipLevel);
                percent = vip == null ? 0 : vip.GetInt("OfflineRewardRatio");
            }
            reward[0] = (int)((long)data.GetInt("Exp") * piece * percent / 100);
            reward[1] = (int)((long)data.GetInt("Gold") * piece * percent / 100);
            reward[2] = (int)((long)data.GetInt("Fashion") * piece * percent / 100);
            reward[3] = isVip ? (int)((long)data.GetInt("Camp") * piece * percent / 100) : 0;
            return reward;
        }

        #endregion
    }
}
