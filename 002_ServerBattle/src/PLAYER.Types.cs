/*
 * Declares data types nested in the static PLAYER class for chat channels, rewards, dungeon
 * victory and star conditions, pray slots and equipment. It also holds static helpers that send
 * skill-inventory queries and equip requests to either the normal skill set or the PVP set.
 * SkillInventoryMode picks the set: Normal uses the normal calls, and every other mode uses the
 * PVP ones. SetPrayMonsterInfo fills the shared PrayMonsterSlot dictionary from a flag string and
 * can mark the pray panel as already used.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;
using DataProperty;
using Util;
using LitJson;


public static partial class PLAYER
{
    /// <summary>
    /// Reads one character per slot, and the slot index is the character's position. Only '1' marks
    /// a slot as occupied; every other character marks it empty. For "010", slot 1 is occupied,
    /// slots 0 and 2 are empty, and AlreadyPrayed is set. Slots beyond the string's length keep
    /// their old state.
    /// </summary>
    public static void SetPrayMonsterInfo(string str)
    {

        // A null or empty string changes no slot and leaves the panel flag as it was.
        if (str == null || str == string.Empty)
            return;

        var strArr = str.ToArray();

        for (int i = 0; i < strArr.Length; ++i)
        {
            // An existing entry is updated in place, so objects already holding it see the new
            // state.
            if (PrayMonsterSlot.ContainsKey(i))
            {
                PrayMonsterSlot[i].empty = (strArr[i] != '1') ? true : false;
            }
            else
            {
                var info = new PrayMonsterSlotInfo();
                info.empty = (strArr[i] != '1') ? true : false;
                PrayMonsterSlot.Add(i, info);
            }

            // This only ever sets the flag to true; an all-empty string does not clear it.
            if (!PrayMonsterSlot[i].empty)
            {
                UI.GetPanel<Panel_WonderLandPray>().AlreadyPrayed = true;
            }
        }
    }

    public class PrayMonsterSlotInfo
    {
        public bool empty;
    }

    /// <summary>
    /// Values count up from 0, so AccountIn is 0 and AllOut is 10.
    /// </summary>
    public enum ChannelType
    {
        AccountIn = 0,
        AllIn,
        TeamIn,
        TeamOut,
        FamilyIn,
        FamilyOut,
        CampIn,
        CampOut,
        MapIn,
        MapOut,
        AllOut
    }

    /// <summary>
    /// The constructor sets only Type, so Param stays null until a caller assigns it.
    /// </summary>
    public class ChannelMsg
    {
        public ChannelType Type;
        public string Param;

        public ChannelMsg(ChannelType type)
        {
            Type = type;
        }
    }

    public class ChatInfo
    {
        public int Id;
        public int Points;
        public int PointsForMe;

        public ChatInfo(int id, int points, int pointsForMe)
        {
            this.Id = id;
            this.Points = points;
            this.PointsForMe = pointsForMe;
        }
    }

    public class RefreshEvent
    {
        public CurrenciesType Type;
        /// <summary>
        /// The dictionary is created with the object, so callers can add entries without a null
        /// check.
        /// </summary>
        public Dictionary<int, Action<int,int>> TaskDic = new Dictionary<int,Action<int,int>>();
    }

    public class PromotionGoods
    {
        public int Id;
        public int OriginPrice;
        public int NowPrice;
        public DateTime StartTime;
        public DateTime EndTime;
    }

    public class PassDungeonInfo
    {
        public int StageID;
        public int StarNum;

        public PassDungeonInfo(int stageID, int starNum)
        {
            StageID = stageID;
            StarNum = starNum;
        }
    }

    public class ConditionRes
    {
        /// <summary>
        /// Starts at 1 rather than the default 0.
        /// </summary>
        public int Res = 1;
    }


    /// <summary>
    /// Lock is set to -1, which makes Unlock 0 and Got 1.
    /// </summary>
    public enum GiftMountMode
    {
        Lock = -1,
        Unlock,
        Got
    }

    public struct Info
    {
        public bool isPlaying;
        public Share.SkillInfo info;
    }

    public delegate void ReflushBenefitRestCB(int mode);

    public delegate void ReflushBoxEventCB();

    public delegate void ReflushBoxStatusCB();


    #region NewDungeonModule

    public delegate void LevelUpCB();


    public enum DungeonMode
    {
        None = 0,
        Dungeon,
        WonderLand,
        Arena,
        Runfor,
        TeamBoss
    }

    public enum LogChannelState
    {
        Error = 0,
        Processing,
        Done
    }

    private class DungeonPoint
    {
        public Vector3 point;
        public bool isArrived;
    }

    #endregion

    #region Start stage of NewDungeonModule

    /// <summary>
    /// Numbering starts at 1, so an unset field of this type (value 0) matches no named member.
    /// </summary>
    public enum VictoryConditionType
    {
        Damage = 1,
        Killl = 2,
        Survival = 3
    }

    public class VictoryCondition
    {
        public VictoryConditionType Type;
        public string Name;
        public float Param;
        public float Time;
        public bool LimitTime;
        public float CurParam;

        /// <summary>
        /// Type is not set here and stays 0, which is not a named VictoryConditionType.
        /// </summary>
        public VictoryCondition()
        {
            Name = string.Empty;
            Param = 0.0f;
            LimitTime = false;
            Time = 0.0f;
            CurParam = 0.0f;
        }
    }

    /// <summary>
    /// Numbering also starts at 1 here, so 0 names no condition.
    /// </summary>
    public enum StarConditionType
    {
        Time = 1,
        RestBlood = 2,
        CriticalTime = 3,
        Dodge = 4,
        HitRate = 5,
        BeenCriticalTime = 6
    }

    public class StarCondition
    {
        public StarConditionType Type;
        public float Num;
        public string Icon;
        public bool Passed;
        public int IndexInXML;

        public StarCondition()
        {
            // A Num of -1 is the starting value before any value is assigned.
            Num = -1.0f;
            Icon = string.Empty;
            Passed = false;
            IndexInXML = 0;
        }
    }

    #endregion End stage of NewDungeonModule


    #region SearchInfo
    public class SearchInfo
    {
        public bool searchMonster = false;
        public int skillType = -1;
    }
    #endregion

    #region AtkMsg

    public class AtkMsg
    {
        public float TimeStamp;

        /// <summary>
        /// Time.time is the time in seconds at the start of the current frame, so messages created
        /// in the same frame share a timestamp.
        /// </summary>
        public AtkMsg()
        {
            TimeStamp = Time.time;
        }
    }

    #endregion

    #region MoveMsg
    public class MoveMsg
    {
        public float TimeStamp;

        public MoveMsg()
        {
            TimeStamp = Time.time;
        }
    }
    #endregion

    #region AlchemySystem
    public class EquipReInforceStatus
    {
        /// <summary>
        /// Each array holds six flags, all false until set.
        /// </summary>
        public bool[] Active = new bool[6];
        public bool[] EffActive = new bool[6];
        public bool[] EffFireActive = new bool[6];
    }
    #endregion

    #region SkillInventory

    public enum InventoryMode
    {
        Normal,
        JJC
    }

    /// <summary>
    /// Returns the skill in the given slot from the normal equipped set in Normal mode, and from
    /// the PVP set otherwise.
    /// </summary>
    public static Share.SkillInfo GetInventoryEquippedSkill(int slotID)
    {
        Share.SkillInfo info = null;
        if (SkillInventoryMode == InventoryMode.Normal)
        {
            info = GetEquippedSkill(slotID);
        }
        else
        {
            info = GetEquippedSkillPVP(slotID);
        }
        return info;
    }

    /// <summary>
    /// In Normal mode only the one slot is sent. In the other mode all three PVP slots are saved
    /// together, so the current equips are gathered first and only the changed slots are
    /// overwritten.
    /// </summary>
    public static void Request_SkillInventoryEquipSkill(int slotID, int skillID, int slot2ID = -1, int skill2ID = EmptySkill)
    {
        if (SkillInventoryMode == InventoryMode.Normal)
        {
            NET.GAME_REQ.Request_EquipSkillSlot(slotID, skillID);
        }
        else
        {
            int[] aryTemp = new int[3];
            for (int i = 0; i < 3; ++i)
            {
                // Slots with no equipped skill are filled with EmptySkill, so the saved triple
                // always has three entries.
                if (PLAYER.GetEquippedSkillPVP(i) != null)
                {
                    aryTemp[i] = PLAYER.GetEquippedSkillPVP(i).skillID;
                }
                else
                {
                    aryTemp[i] = EmptySkill;
                }
            }

            // In this branch slotID and slot2ID count from 1, so slotID 3 writes aryTemp[2]. If
            // the slots hold A, B and nothing, slotID 3 with skill C saves A, B, C.
            aryTemp[slotID - 1] = skillID;

            // A slot2ID of -1 means there is no second change.
            if (slot2ID != -1)
            {
                aryTemp[slot2ID - 1] = skill2ID;
            }

            NET.GAME_REQ.Request_PVPSaveSkill(aryTemp[0], aryTemp[1], aryTemp[2]);
        }

    }

    public static Share.SkillInfo[] GetInventoryComboSkillsArray()
    {
        Share.SkillInfo[] tmp = null;
        Dictionary<int, Share.SkillInfo> tmpDic = new Dictionary<int, Share.SkillInfo>();
        int n = 0;
        tmp = new Share.SkillInfo[tmpDic.Count];
        foreach (Share.SkillInfo info in tmpDic.Values)
        {
            tmp[n++] = info;
        }
        return tmp;
    }

    /// <summary>
    /// Returns the id of the first basic skill, in slot order, that is not equipped, not locked and
    /// not on cooldown. The normal or PVP list is chosen by mode, and EmptySkill is returned if
    /// none qualifies.
    /// </summary>
    public static int CheckCanUsedSkillID()
    {
        int skillID = EmptySkill;

        Share.SkillInfo info;
        if (SkillInventoryMode == InventoryMode.Normal)
        {
            for (int i = 0; i < GetBasicSkillsCnt(); ++i)
            {
                info = GetBasicSkillInfoBySlot(i);
                if (!info.IsEquipped && !info.IsLocked && !info.IsOnCD)
                {
                    skillID = info.skillID;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < GetBasicSkillsCntPVP(); ++i)
            {
                info = GetBasicSkillInfoBySlotPVP(i);
                if (!info.IsEquipped && !info.IsLocked && !info.IsOnCD)
                {
                    skillID = info.skillID;
                    break;
                }
            }
        }

        return skillID;
    }

    public static bool CheckSubSkillIsOnCD(int id)
    {
        int subSkillID1;
        int subSkillID2;
        bool ret = false;

        // A combo skill id is split into its two basic skill ids.
        Share.SkillInfo.GetBasicIDsFromComboSkillID(id, out subSkillID1, out subSkillID2);
        // Normal mode reports true if either part is on cooldown; the other mode always reports
        // false.
        if (SkillInventoryMode == InventoryMode.Normal)
        {
            if (GetBasicSkillInfoBySkillID(subSkillID1).IsOnCD || GetBasicSkillInfoBySkillID(subSkillID2).IsOnCD)
            {
                ret = true;
            }
        }
        else
        {
            ret = false;
        }

        return ret;
    }

    #endregion

    /// <summary>
    /// Checks the normal or the PVP equipped set, depending on SkillInventoryMode.
    /// </summary>
    public static bool CheckInventorySkillEquipped(int id)
    {
        bool isEquipped = false;
        if (SkillInventoryMode == InventoryMode.Normal)
        {
            isEquipped = CheckSkillEquipped(id);
        }
        else
        {
            isEquipped = CheckSkillEquippedPVP(id);
        }

        return isEquipped;
    }

    /// <summary>
    /// Compares two cards and returns -1, 0 or 1, in the manner of a Comparison delegate.
    /// </summary>
    private static int yn(Share.CardInfo c1, Share.CardInfo c2)
    {
        // The same ID always compares equal, before any type or order check.
        if (c1.ID == c2.ID)
        {
            return 0;
        }
        else
        {
            // When both cards are type 1, equipped cards come first; two equipped or two
            // unequipped cards compare equal.
            if (c1.Type == 1 && c2.Type == 1)
            {
                if (c1.IsEquipped && !c2.IsEquipped)
                {
                    return -1;
                }
                else if (!c1.IsEquipped && c2.IsEquipped)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                // In all other cases, including cards of mixed type, the lower Order comes first.
                // Orders 3 and 5 give -1, placing c1 before c2.
                if (c1.Order > c2.Order)
                {
                    return 1;
                }
                else if (c1.Order < c2.Order)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    public class RewardInfo
    {
        public RewardType Type;
        public string ID;
        public int DropType;
        public string Num;
        public string AtlasName;
        public string Icon;
        public int MinNum;
        public int MaxNum;
        public float Ratio;
        public DataProperty.Data DataInfo;

        public bool isPiece = false;

        /// <summary>
        /// The values are not continuous and not in numeric order: FASHION is 14, and the later
        /// members run from 36 to 41.
        /// </summary>
        public enum RewardType
        {
            NONE = 0,
            EXP = 1,
            PHYSICAL = 2,
            GOLD = 3,
            DIAMOND = 4,
            PRESTIGE = 5,
            VIRTUE = 6,
            WISDOM = 7,
            WONDERLAND_COIN = 36,
            JJC_COIN = 37,
            FASHION = 14,
            CAMP_COIN = 38,
            ITEM = 39,
			EQUIP = 40,
            PET = 41
        }

        /// <summary>
        /// ID starts as an empty string, while Num, AtlasName, Icon and DataInfo start as null, so
        /// callers must handle both.
        /// </summary>
        public RewardInfo()
        {
            Type = RewardType.NONE;
            ID = string.Empty;
            DropType = 0;
            Num = null;
            MinNum = 0;
            MaxNum = 0;
            Ratio = 0.0f;
            AtlasName = null;
            Icon = null;
            DataInfo = null;
        }
    }

    public class EquipInfo
    {
        public int BasicScore;
        public int EquipScore;
		public UInt64 Uid;

		/// <summary>
		/// The uid is kept as an unsigned 64-bit value, next to the two scores.
		/// </summary>
		public EquipInfo(int basicScore, int equipScore, ulong uid)
        {
            BasicScore = basicScore;
            EquipScore = equipScore;
			Uid = uid;
        }
    }
}
