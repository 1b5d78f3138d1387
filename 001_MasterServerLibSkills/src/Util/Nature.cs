/*
 * Stores a sparse map from NATURE_TYPE index to int, reached through an indexer and through one
 * named property per index. Reads never insert: an unset index reads 0 and can report its absence
 * through an optional callback. Every write path (the indexer setter, SetValue, SetNatureValue and
 * each property setter) goes to the same dictionary entry. Absolute writes replace the stored
 * value, while SetNatureValue adds to it, which lets a bonus be applied and later reversed. The
 * class has no member that removes an index, so once written an index stays set even when its
 * value returns to 0.
 */
using System;
using System.Collections.Generic;

namespace Util
{
    /// <summary>
    /// The stat block of a battle object (and of an actor's info on the client): one int per
    /// NATURE_TYPE index. A value never set reads 0, and ContainKey tells set from unset.
    /// </summary>
    public class Nature
    {
        /// <summary>
        /// Holds only indexes that have been written; a missing key is what the indexer and
        /// ContainKey treat as unset. Keys are plain ints, so any int is accepted, including ones
        /// outside NATURE_TYPE.
        /// </summary>
        private Dictionary<int, int> values = new Dictionary<int, int>();

        /// <summary>
        /// The value at a NATURE_TYPE index; reading an unset index gives 0 and calls onMissing if
        /// one is given.
        /// </summary>
        public int this[int type, Action onMissing = null]
        {
            // The getter never writes to the dictionary, so reading an unset index leaves
            // ContainKey false.
            get
            {
                int value;
                if (values.TryGetValue(type, out value))
                {
                    return value;
                }
                // onMissing runs only for an unset index, before 0 is returned; an index
                // explicitly set to 0 returns 0 without the callback, which is how a caller tells
                // the two apart in one read.
                if (onMissing != null)
                {
                    onMissing();
                }
                // Because an unset index reads 0, a missing stat adds nothing in sums such as the
                // one in SetNatureValue.
                return 0;
            }
            // The setter ignores onMissing, so nature[i, cb] = v does the same as nature[i] = v
            // and SetValue(i, v).
            set
            {
                values[type] = value;
            }
        }

        /// <summary>
        /// True after any write to the index, even one that stores 0 or a SetNatureValue that
        /// brings the value back to 0.
        /// </summary>
        public bool ContainKey(int type)
        {
            return values.ContainsKey(type);
        }

        /// <summary>
        /// Replaces the stored value outright: two bonuses written this way do not stack, and the
        /// second one wins.
        /// </summary>
        public void SetValue(int type, int value)
        {
            values[type] = value;
        }

        /// <summary>
        /// Adds delta to the value at type, so a bonus is given with +v and taken back with -v.
        /// </summary>
        public void SetNatureValue(int type, int delta)
        {
            // Reads through the indexer, so an unset index counts as 0 before the delta is added.
            // Example: with PRO_ATK unset, a delta of 50 stores 50, and a later delta of -50
            // stores 0 while the key stays present. Mixing this with an absolute setter on the
            // same index discards earlier deltas: after +50, setting PRO_ATK = 10 and then
            // applying -50 leaves -40. The addition is plain int arithmetic, so it wraps on
            // overflow unless the build checks arithmetic.
            values[type] = this[type] + delta;
        }

        /// <summary>
        /// Each named property below is a shortcut for one NATURE_TYPE index. Its getter is
        /// this[index] with no callback, so an unset stat reads 0. Its setter is SetValue, which
        /// replaces rather than adds, so use SetNatureValue with the same index to stack changes.
        /// </summary>
        public int PRO_MAX_HP { get { return this[(int)NATURE_TYPE.PRO_MAX_HP]; } set { SetValue((int)NATURE_TYPE.PRO_MAX_HP, value); } }
        public int PRO_ATK { get { return this[(int)NATURE_TYPE.PRO_ATK]; } set { SetValue((int)NATURE_TYPE.PRO_ATK, value); } }
        public int PRO_DEF { get { return this[(int)NATURE_TYPE.PRO_DEF]; } set { SetValue((int)NATURE_TYPE.PRO_DEF, value); } }
        public int PRO_HIT { get { return this[(int)NATURE_TYPE.PRO_HIT]; } set { SetValue((int)NATURE_TYPE.PRO_HIT, value); } }
        public int PRO_DODGE { get { return this[(int)NATURE_TYPE.PRO_DODGE]; } set { SetValue((int)NATURE_TYPE.PRO_DODGE, value); } }
        public int PRO_CRIT { get { return this[(int)NATURE_TYPE.PRO_CRIT]; } set { SetValue((int)NATURE_TYPE.PRO_CRIT, value); } }
        public int PRO_TENACITY { get { return this[(int)NATURE_TYPE.PRO_TENACITY]; } set { SetValue((int)NATURE_TYPE.PRO_TENACITY, value); } }
        /// <summary>
        /// PRO_FERITY, PRO_SURVIVAL and PRO_AGILITY have no NatureType name; other code reaches
        /// them through these properties or through NATURE_TYPE directly.
        /// </summary>
        public int PRO_FERITY { get { return this[(int)NATURE_TYPE.PRO_FERITY]; } set { SetValue((int)NATURE_TYPE.PRO_FERITY, value); } }
        public int PRO_SURVIVAL { get { return this[(int)NATURE_TYPE.PRO_SURVIVAL]; } set { SetValue((int)NATURE_TYPE.PRO_SURVIVAL, value); } }
        public int PRO_AGILITY { get { return this[(int)NATURE_TYPE.PRO_AGILITY]; } set { SetValue((int)NATURE_TYPE.PRO_AGILITY, value); } }
        public int PRO_MEDICINE_VALUE { get { return this[(int)NATURE_TYPE.PRO_MEDICINE_VALUE]; } set { SetValue((int)NATURE_TYPE.PRO_MEDICINE_VALUE, value); } }
        public int PRO_MEDICINE_CD_NARROW_RATIO { get { return this[(int)NATURE_TYPE.PRO_MEDICINE_CD_NARROW_RATIO]; } set { SetValue((int)NATURE_TYPE.PRO_MEDICINE_CD_NARROW_RATIO, value); } }
        public int PRO_CRIT_MULTIPLE_LEVEL { get { return this[(int)NATURE_TYPE.PRO_CRIT_MULTIPLE_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_CRIT_MULTIPLE_LEVEL, value); } }
        public int PRO_PENETRATION_ARMOR_LEVEL { get { return this[(int)NATURE_TYPE.PRO_PENETRATION_ARMOR_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_PENETRATION_ARMOR_LEVEL, value); } }
        public int PRO_ABSORB_LEVEL { get { return this[(int)NATURE_TYPE.PRO_ABSORB_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_ABSORB_LEVEL, value); } }
        public int PRO_REBOUND_LEVEL { get { return this[(int)NATURE_TYPE.PRO_REBOUND_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_REBOUND_LEVEL, value); } }
        /// <summary>
        /// These three *_LEVEL stats also have no NatureType name, while the EFF_*_RATIO stats for
        /// moving speed, skill cooldown and control resist do.
        /// </summary>
        public int PRO_MOVING_SPEED_LEVEL { get { return this[(int)NATURE_TYPE.PRO_MOVING_SPEED_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_MOVING_SPEED_LEVEL, value); } }
        public int PRO_SHORTEN_SKILL_CD_LEVEL { get { return this[(int)NATURE_TYPE.PRO_SHORTEN_SKILL_CD_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_SHORTEN_SKILL_CD_LEVEL, value); } }
        public int PRO_CONTROL_RESIST_LEVEL { get { return this[(int)NATURE_TYPE.PRO_CONTROL_RESIST_LEVEL]; } set { SetValue((int)NATURE_TYPE.PRO_CONTROL_RESIST_LEVEL, value); } }
        /// <summary>
        /// REG_* stats are raw stored ints like the rest; nothing here links them to the PRO_ or
        /// EFF_ entry with a similar name.
        /// </summary>
        public int REG_CRIT_MULTIPLE { get { return this[(int)NATURE_TYPE.REG_CRIT_MULTIPLE]; } set { SetValue((int)NATURE_TYPE.REG_CRIT_MULTIPLE, value); } }
        public int Hp_gen { get { return this[(int)NATURE_TYPE.Hp_gen]; } set { SetValue((int)NATURE_TYPE.Hp_gen, value); } }
        /// <summary>
        /// Speed is the index that NatureType exposes as both speed and PRO_RUN_SPEED, so code
        /// using either constant and code using this property read the same entry. AttackSpeed
        /// likewise matches NatureType.attackSpeed.
        /// </summary>
        public int Speed { get { return this[(int)NATURE_TYPE.Speed]; } set { SetValue((int)NATURE_TYPE.Speed, value); } }
        public int AttackSpeed { get { return this[(int)NATURE_TYPE.AttackSpeed]; } set { SetValue((int)NATURE_TYPE.AttackSpeed, value); } }
        /// <summary>
        /// AttackRange has no NatureType name.
        /// </summary>
        public int AttackRange { get { return this[(int)NATURE_TYPE.AttackRange]; } set { SetValue((int)NATURE_TYPE.AttackRange, value); } }
        public int REG_MEDICINE { get { return this[(int)NATURE_TYPE.REG_MEDICINE]; } set { SetValue((int)NATURE_TYPE.REG_MEDICINE, value); } }
        public int REG_MEDICINE_CD_NARROW { get { return this[(int)NATURE_TYPE.REG_MEDICINE_CD_NARROW]; } set { SetValue((int)NATURE_TYPE.REG_MEDICINE_CD_NARROW, value); } }
        public int REG_ABSORB { get { return this[(int)NATURE_TYPE.REG_ABSORB]; } set { SetValue((int)NATURE_TYPE.REG_ABSORB, value); } }
        public int REG_REBOUND { get { return this[(int)NATURE_TYPE.REG_REBOUND]; } set { SetValue((int)NATURE_TYPE.REG_REBOUND, value); } }
        /// <summary>
        /// CAL_* properties are stored like any other stat: nothing in this class computes them,
        /// and they hold whatever was last written.
        /// </summary>
        public int CAL_HIT_RESULT { get { return this[(int)NATURE_TYPE.CAL_HIT_RESULT]; } set { SetValue((int)NATURE_TYPE.CAL_HIT_RESULT, value); } }
        public int CAL_CRIT_RESULT { get { return this[(int)NATURE_TYPE.CAL_CRIT_RESULT]; } set { SetValue((int)NATURE_TYPE.CAL_CRIT_RESULT, value); } }
        public int CAL_DAMAGE { get { return this[(int)NATURE_TYPE.CAL_DAMAGE]; } set { SetValue((int)NATURE_TYPE.CAL_DAMAGE, value); } }
        /// <summary>
        /// CAL_HP is the index that NatureType also names PRO_HP, so the client's current-HP slot
        /// and this property are one entry.
        /// </summary>
        public int CAL_HP { get { return this[(int)NATURE_TYPE.CAL_HP]; } set { SetValue((int)NATURE_TYPE.CAL_HP, value); } }
        /// <summary>
        /// Most EFF_* stats come in _VALUE and _RATIO pairs on separate indexes. This class keeps
        /// the two independent and never combines either one with the matching PRO_ stat, so how a
        /// pair is applied is up to the code that reads it.
        /// </summary>
        public int EFF_HP_VALUE { get { return this[(int)NATURE_TYPE.EFF_HP_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_HP_VALUE, value); } }
        public int EFF_HP_RATIO { get { return this[(int)NATURE_TYPE.EFF_HP_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_HP_RATIO, value); } }
        public int EFF_MAX_HP_VALUE { get { return this[(int)NATURE_TYPE.EFF_MAX_HP_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_MAX_HP_VALUE, value); } }
        public int EFF_MAX_HP_RATIO { get { return this[(int)NATURE_TYPE.EFF_MAX_HP_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_MAX_HP_RATIO, value); } }
        public int EFF_ATK_VALUE { get { return this[(int)NATURE_TYPE.EFF_ATK_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_ATK_VALUE, value); } }
        public int EFF_ATK_RATIO { get { return this[(int)NATURE_TYPE.EFF_ATK_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_ATK_RATIO, value); } }
        public int EFF_DEF_VALUE { get { return this[(int)NATURE_TYPE.EFF_DEF_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_DEF_VALUE, value); } }
        public int EFF_DEF_RATIO { get { return this[(int)NATURE_TYPE.EFF_DEF_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_DEF_RATIO, value); } }
        public int EFF_HIT_VALUE { get { return this[(int)NATURE_TYPE.EFF_HIT_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_HIT_VALUE, value); } }
        public int EFF_HIT_RATIO { get { return this[(int)NATURE_TYPE.EFF_HIT_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_HIT_RATIO, value); } }
        public int EFF_DODGE_VALUE { get { return this[(int)NATURE_TYPE.EFF_DODGE_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_DODGE_VALUE, value); } }
        public int EFF_DODGE_RATIO { get { return this[(int)NATURE_TYPE.EFF_DODGE_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_DODGE_RATIO, value); } }
        public int EFF_CRIT_VALUE { get { return this[(int)NATURE_TYPE.EFF_CRIT_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_VALUE, value); } }
        public int EFF_CRIT_RATIO { get { return this[(int)NATURE_TYPE.EFF_CRIT_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_RATIO, value); } }
        public int EFF_TENACITY_VALUE { get { return this[(int)NATURE_TYPE.EFF_TENACITY_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_TENACITY_VALUE, value); } }
        public int EFF_TENACITY_RATIO { get { return this[(int)NATURE_TYPE.EFF_TENACITY_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_TENACITY_RATIO, value); } }
        public int EFF_FERITY_VALUE { get { return this[(int)NATURE_TYPE.EFF_FERITY_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_FERITY_VALUE, value); } }
        public int EFF_FERITY_RATIO { get { return this[(int)NATURE_TYPE.EFF_FERITY_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_FERITY_RATIO, value); } }
        public int EFF_SURVIVAL_VALUE { get { return this[(int)NATURE_TYPE.EFF_SURVIVAL_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_SURVIVAL_VALUE, value); } }
        public int EFF_SURVIVAL_RATIO { get { return this[(int)NATURE_TYPE.EFF_SURVIVAL_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_SURVIVAL_RATIO, value); } }
        public int EFF_AGILITY_VALUE { get { return this[(int)NATURE_TYPE.EFF_AGILITY_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_AGILITY_VALUE, value); } }
        public int EFF_AGILITY_RATIO { get { return this[(int)NATURE_TYPE.EFF_AGILITY_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_AGILITY_RATIO, value); } }
        /// <summary>
        /// EFF_ABSORB_VALUE and EFF_REBOUND_VALUE have no _RATIO partner here, and the two ratios
        /// that follow have no _VALUE partner.
        /// </summary>
        public int EFF_ABSORB_VALUE { get { return this[(int)NATURE_TYPE.EFF_ABSORB_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_ABSORB_VALUE, value); } }
        public int EFF_REBOUND_VALUE { get { return this[(int)NATURE_TYPE.EFF_REBOUND_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_REBOUND_VALUE, value); } }
        public int EFF_SHORTEN_SKILL_CD_RATIO { get { return this[(int)NATURE_TYPE.EFF_SHORTEN_SKILL_CD_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_SHORTEN_SKILL_CD_RATIO, value); } }
        public int EFF_CONTROL_RESIST_RATIO { get { return this[(int)NATURE_TYPE.EFF_CONTROL_RESIST_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CONTROL_RESIST_RATIO, value); } }
        public int EFF_CRIT_MULTIPLE_VALUE { get { return this[(int)NATURE_TYPE.EFF_CRIT_MULTIPLE_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_MULTIPLE_VALUE, value); } }
        public int EFF_CRIT_MULTIPLE_RATIO { get { return this[(int)NATURE_TYPE.EFF_CRIT_MULTIPLE_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_MULTIPLE_RATIO, value); } }
        /// <summary>
        /// Of the moving speed entries, only EFF_MOVING_SPEED_RATIO has a NatureType name.
        /// </summary>
        public int EFF_MOVING_SPEED_VALUE { get { return this[(int)NATURE_TYPE.EFF_MOVING_SPEED_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_MOVING_SPEED_VALUE, value); } }
        public int EFF_MOVING_SPEED_RATIO { get { return this[(int)NATURE_TYPE.EFF_MOVING_SPEED_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_MOVING_SPEED_RATIO, value); } }
        public int EFF_ATK_FREQUENCY_VALUE { get { return this[(int)NATURE_TYPE.EFF_ATK_FREQUENCY_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_ATK_FREQUENCY_VALUE, value); } }
        public int EFF_ATK_FREQUENCY_RATIO { get { return this[(int)NATURE_TYPE.EFF_ATK_FREQUENCY_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_ATK_FREQUENCY_RATIO, value); } }
        public int EFF_ATK_RANGE_VALUE { get { return this[(int)NATURE_TYPE.EFF_ATK_RANGE_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_ATK_RANGE_VALUE, value); } }
        public int EFF_ATK_RANGE_RATIO { get { return this[(int)NATURE_TYPE.EFF_ATK_RANGE_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_ATK_RANGE_RATIO, value); } }
        public int EFF_HIT_RESULT_VALUE { get { return this[(int)NATURE_TYPE.EFF_HIT_RESULT_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_HIT_RESULT_VALUE, value); } }
        public int EFF_HIT_RESULT_RATIO { get { return this[(int)NATURE_TYPE.EFF_HIT_RESULT_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_HIT_RESULT_RATIO, value); } }
        public int EFF_CRIT_RESULT_VALUE { get { return this[(int)NATURE_TYPE.EFF_CRIT_RESULT_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_RESULT_VALUE, value); } }
        public int EFF_CRIT_RESULT_RATIO { get { return this[(int)NATURE_TYPE.EFF_CRIT_RESULT_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_RESULT_RATIO, value); } }
        /// <summary>
        /// EFF_DAMAGE_RATIO and EFF_DDAMAGE_RATIO have NatureType names, but their _VALUE partners
        /// do not.
        /// </summary>
        public int EFF_DAMAGE_VALUE { get { return this[(int)NATURE_TYPE.EFF_DAMAGE_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_DAMAGE_VALUE, value); } }
        public int EFF_DAMAGE_RATIO { get { return this[(int)NATURE_TYPE.EFF_DAMAGE_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_DAMAGE_RATIO, value); } }
        public int EFF_DDAMAGE_VALUE { get { return this[(int)NATURE_TYPE.EFF_DDAMAGE_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_DDAMAGE_VALUE, value); } }
        public int EFF_DDAMAGE_RATIO { get { return this[(int)NATURE_TYPE.EFF_DDAMAGE_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_DDAMAGE_RATIO, value); } }
        public int EFF_CURING_VALUE { get { return this[(int)NATURE_TYPE.EFF_CURING_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_CURING_VALUE, value); } }
        public int EFF_CURING_RATIO { get { return this[(int)NATURE_TYPE.EFF_CURING_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CURING_RATIO, value); } }
        public int EFF_DAMAGEOT_VALUE { get { return this[(int)NATURE_TYPE.EFF_DAMAGEOT_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_DAMAGEOT_VALUE, value); } }
        public int EFF_DAMAGEOT_RATIO { get { return this[(int)NATURE_TYPE.EFF_DAMAGEOT_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_DAMAGEOT_RATIO, value); } }
        public int EFF_CUREBK_VALUE { get { return this[(int)NATURE_TYPE.EFF_CUREBK_VALUE]; } set { SetValue((int)NATURE_TYPE.EFF_CUREBK_VALUE, value); } }
        public int EFF_CUREBK_RATIO { get { return this[(int)NATURE_TYPE.EFF_CUREBK_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CUREBK_RATIO, value); } }
        /// <summary>
        /// The two suck stats exist only as ratios.
        /// </summary>
        public int EFF_SUCK_RATIO { get { return this[(int)NATURE_TYPE.EFF_SUCK_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_SUCK_RATIO, value); } }
        public int EFF_CRIT_SUCK_RATIO { get { return this[(int)NATURE_TYPE.EFF_CRIT_SUCK_RATIO]; } set { SetValue((int)NATURE_TYPE.EFF_CRIT_SUCK_RATIO, value); } }
        /// <summary>
        /// EFF_SKILL1_LEVEL through EFF_SKILL16_LEVEL are sixteen separate indexes with one
        /// property each. Nothing here maps a skill slot number to its index, so code that picks
        /// one by number must choose the property or the NATURE_TYPE member itself.
        /// </summary>
        public int EFF_SKILL1_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL1_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL1_LEVEL, value); } }
        public int EFF_SKILL2_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL2_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL2_LEVEL, value); } }
        public int EFF_SKILL3_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL3_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL3_LEVEL, value); } }
        public int EFF_SKILL4_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL4_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL4_LEVEL, value); } }
        public int EFF_SKILL5_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL5_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL5_LEVEL, value); } }
        public int EFF_SKILL6_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL6_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL6_LEVEL, value); } }
        public int EFF_SKILL7_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL7_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL7_LEVEL, value); } }
        public int EFF_SKILL8_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL8_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL8_LEVEL, value); } }
        public int EFF_SKILL9_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL9_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL9_LEVEL, value); } }
        public int EFF_SKILL10_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL10_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL10_LEVEL, value); } }
        public int EFF_SKILL11_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL11_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL11_LEVEL, value); } }
        public int EFF_SKILL12_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL12_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL12_LEVEL, value); } }
        public int EFF_SKILL13_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL13_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL13_LEVEL, value); } }
        public int EFF_SKILL14_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL14_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL14_LEVEL, value); } }
        public int EFF_SKILL15_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL15_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL15_LEVEL, value); } }
        public int EFF_SKILL16_LEVEL { get { return this[(int)NATURE_TYPE.EFF_SKILL16_LEVEL]; } set { SetValue((int)NATURE_TYPE.EFF_SKILL16_LEVEL, value); } }
    }
}
