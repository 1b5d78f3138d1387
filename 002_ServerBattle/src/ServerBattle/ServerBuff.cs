/*
 * Represents one buff instance built from a Buff data row. Init copies its identity and levels and
 * parses the row's flags, duration and pipe-separated parameters; one of the Bind overloads then
 * attaches it to an owner and, for skill-driven buffs, to a caster, target, skill, level range and
 * ratio. OnUpdate accumulates elapsed time and forwards to the BuffControl handler, as OnFunc,
 * OnRemove and ResetTime also do. Packet and Msg rebuild remaining time and stack count into
 * reused message objects on each read. Init must therefore run before Bind, and an owner must be
 * bound before Msg is read. BuffMemory is a plain holder of caller-set values.
 */
namespace ServerBattle
{
    using DataProperty;
    using Message.Server.Game.Protocol.ZC;
    using MasterServerLib;
    using MasterServerLib.Interface;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Util;

    public class ServerBuff : IBuff
    {
        private uint m_uid;
        private string m_key;
        private int m_id;
        private int m_level;
        private int m_level_base;
        private Data m_data;
        private FieldObject m_owner;
        private int param1;
        private int param2;
        /// <summary>
        /// Sum of every deltaTime passed to OnUpdate since creation or the last ResetTime.
        /// Remaining time is DurationTime minus this value.
        /// </summary>
        private float m_elapsedTime;
        /// <summary>
        /// Set only by the single-owner Bind overload, in the form "Buff_{uid}_{owner instance
        /// id}".
        /// </summary>
        private string m_instanceName;
        private FieldObject caster;
        private FieldObject target;
        private Skill skill;
        private int levelFirst;
        private int levelLast;
        private double ratio;
        public bool IsSpecial;
        public double RatioATK;
        public bool isNotAttack;
        public bool isNotMove;
        public bool isNotUseItem;
        public bool isNotDissipate;
        public bool overlay;
        private string keyWord = string.Empty;
        /// <summary>
        /// Starts at 1 and changes only through the StackCount setter. Packet copies it into Count.
        /// </summary>
        private int stackCount = 1;
        /// <summary>
        /// GetDataInfos appends to this list and never clears it.
        /// </summary>
        private List<float> paramList = new List<float>();
        /// <summary>
        /// Created per buff. OnFunc, OnRemove, OnUpdate and ResetTime all reach the buff's handler
        /// through it.
        /// </summary>
        private MasterServerLib.BuffControl control = new MasterServerLib.BuffControl();
        /// <summary>
        /// The same item object is reused for the buff's whole life. Bind sets Uid and Id, SetUid
        /// keeps Uid current, and Packet refreshes Time and Count on each read.
        /// </summary>
        private Message.Server.Game.Protocol.ZC.PKS_ZC_BUFF_ITEM msg_buff = new Message.Server.Game.Protocol.ZC.PKS_ZC_BUFF_ITEM();
        private PKS_ZC_BUFFS msg = new PKS_ZC_BUFFS();
        private BuffMemory memory = new BuffMemory();
        public int CardBuffLevel;
        public bool isvisible = true;

        /// <summary>
        /// Initialiser for keyed buffs. m_id is taken from the row, so Id and data.ID agree, and
        /// GetDataInfos runs last because it reads that same row.
        /// </summary>
        internal void Init(uint uid, string key, int level_base, int level, Data data)
        {
            this.m_uid = uid;
            this.m_key = key;
            this.m_level_base = level_base;
            this.m_level = level;
            this.m_data = data;
            this.m_id = data.ID;
            this.GetDataInfos(data);
        }

        /// <summary>
        /// Must follow Init because it reads DurationTime. For example, a duration of 10 with 0
        /// elapsed stores a Time of 10, and uid 5 on owner 12 gives the name "Buff_5_12".
        /// </summary>
        internal void Bind(FieldObject owner)
        {
            this.m_owner = owner;
            this.msg_buff.Uid = this.m_uid;
            this.msg_buff.Id = this.m_id;
            this.msg_buff.Time = this.DurationTime - this.m_elapsedTime;
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("Buff_{0}_{1}", this.m_uid, this.m_owner.Instance_id);
            this.m_instanceName = builder.ToString();
        }

        /// <summary>
        /// Unlike the other overload, this leaves msg_buff's Uid and Id and the instance name
        /// untouched. The cast to Skill throws InvalidCastException for any other ISkill
        /// implementation.
        /// </summary>
        internal void Bind(FieldObject caster, FieldObject target, MasterServerLib.ISkill skill, int levelFirst, int levelLast, double ratio, FieldObject owner)
        {
            this.m_owner = owner;
            this.caster = caster;
            this.target = target;
            this.skill = (Skill) skill;
            this.levelFirst = levelFirst;
            this.levelLast = levelLast;
            this.ratio = ratio;
        }

        /// <summary>
        /// These accessors read straight from the bound row, so they throw NullReferenceException
        /// if called before either Init.
        /// </summary>
        public int GetDataInt(string key)
        {
            return this.data.GetInt(key);
        }

        public float GetDataFloat(string key)
        {
            return this.data.GetFloat(key);
        }

        public string GetDataString(string key)
        {
            return this.data.GetString(key);
        }

        /// <summary>
        /// Every flag is true only when its column equals exactly 1. ParamList "0.5|2||3" yields
        /// 0.5, 2 and 3 because empty entries are dropped, and a non-numeric entry makes
        /// float.Parse throw FormatException.
        /// </summary>
        private void GetDataInfos(Data data)
        {
            this.isvisible = data.GetInt("IsVisible") == 1;
            this.BuffType = data.GetInt("Type");
            this.SubType = data.GetInt("SubType");
            this.OverlayType = data.GetInt("OverlayType");
            this.StackLimit = data.GetInt("StackLimit");
            this.DurationTime = data.GetFloat("DurationTime");
            this.IsSpecial = data.GetInt("IsSpecial") == 1;
            this.isNotAttack = data.GetInt("IsNotAttack") == 1;
            this.isNotSkill = data.GetInt("IsNotSkill") == 1;
            this.isNotMove = data.GetInt("IsNotMove") == 1;
            this.isNotUseItem = data.GetInt("IsNotUseItem") == 1;
            this.isNotDissipate = data.GetInt("IsDissipate") == 1;
            this.overlay = data.GetInt("Isoverlay") == 1;
            this.IsDebuff = data.GetInt("isDebuff") == 1;
            this.keyWord = data.GetString("KeyWord");
            string str = data.GetString("ParamList");
            if (!string.IsNullOrEmpty(str))
            {
                foreach (string str2 in str.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    this.ParamList.Add(float.Parse(str2));
                }
            }
        }

        internal void OnCreate()
        {
        }

        internal void OnDestroy()
        {
        }

        /// <summary>
        /// Any exception from the handler's onApply is caught and discarded, so the caller never
        /// sees it. OnRemove and OnUpdate have no such guard.
        /// </summary>
        internal void OnFunc(string funcName)
        {
            try
            {
                this.Control.Handler.onApply(funcName);
            }
            catch (Exception)
            {
            }
        }

        internal void OnRemove()
        {
            this.Control.Handler.onRemove();
        }

        /// <summary>
        /// Elapsed time grows before the handler's own update runs. The method always returns true.
        /// </summary>
        internal bool OnUpdate(float deltaTime)
        {
            this.m_elapsedTime += deltaTime;
            this.Control.Handler.onUpdate(deltaTime);
            return true;
        }

        /// <summary>
        /// After this, the next Packet read reports the full DurationTime again. The handler's keep
        /// time is reset as well.
        /// </summary>
        public void ResetTime()
        {
            this.m_elapsedTime = 0f;
            this.Control.handler.ResetKeepTime();
        }

        /// <summary>
        /// Writes both the packet and the field, because Bind copies the uid into msg_buff only
        /// once.
        /// </summary>
        public void SetUid(uint uid)
        {
            this.msg_buff.Uid = uid;
            this.m_uid = uid;
        }

        /// <summary>
        /// Card-buff initialiser: the uid is the row ID, the key is the row Name, and both levels
        /// are fixed at 1. The level range is stored after GetDataInfos.
        /// </summary>
        internal void Init(Data data, int levelFirst, int levelLast)
        {
            this.m_uid = (uint) data.ID;
            this.m_key = data.Name;
            this.m_level_base = 1;
            this.m_level = 1;
            this.m_data = data;
            this.m_id = data.ID;
            this.GetDataInfos(data);
            this.levelFirst = levelFirst;
            this.levelLast = levelLast;
        }

        /// <summary>
        /// Changes only the current level; the base level and card level range stay as they were.
        /// </summary>
        internal void BindLevel(int level)
        {
            this.m_level = level;
        }

        ~ServerBuff()
        {
        }

        public float Damage { get; set; }

        public int ATK { get; set; }

        public int Parameter { get; set; }

        public int Param1
        {
            get
            {
                return this.param1;
            }
        }

        public int Param2
        {
            get
            {
                return this.param2;
            }
        }

        public IFieldObject Owner
        {
            get
            {
                return this.m_owner;
            }
        }

        public uint uid
        {
            get
            {
                return this.m_uid;
            }
        }

        public int Id
        {
            get
            {
                return this.m_id;
            }
        }

        public Data data
        {
            get
            {
                return this.m_data;
            }
        }

        public int level
        {
            get
            {
                return this.m_level;
            }
        }

        public int baseLevel
        {
            get
            {
                return this.m_level_base;
            }
        }

        public string Key
        {
            get
            {
                return this.m_key;
            }
        }

        public IFieldObject Caster
        {
            get
            {
                return this.caster;
            }
        }

        /// <summary>
        /// The setter casts, so a non-FieldObject value throws InvalidCastException, while null is
        /// stored as-is.
        /// </summary>
        public IFieldObject Target
        {
            set
            {
                this.target = (FieldObject) value;
            }
            get
            {
                return this.target;
            }
        }

        public ISkill Skill
        {
            get
            {
                return this.skill;
            }
        }

        public int LevelFirst
        {
            get
            {
                return this.levelFirst;
            }
        }

        public int LevelLast
        {
            get
            {
                return this.levelLast;
            }
        }

        public double Ratio
        {
            get
            {
                return this.ratio;
            }
        }

        public int DEF { get; set; }

        public float DurationTime { get; set; }

        public int Split_Count { get; set; }

        public double Split_Tick { get; set; }

        public int BuffCastSkillNum { get; set; }

        public Vec2 BuffCastSkillInput { get; set; }

        public int BuffCastSkillTargetID { get; set; }

        public int BuffCastSkillNum2 { get; set; }

        public int BuffType { get; set; }

        public int SubType { get; set; }

        public int OverlayType { get; set; }

        public int StackLimit { get; set; }

        public bool IsDebuff { get; set; }

        public bool isNotSkill { get; set; }

        public bool Switches1 { get; set; }

        public MasterServerLib.BuffControl Control
        {
            get
            {
                return this.control;
            }
            set
            {
                this.control = value;
            }
        }

        public string KeyWord
        {
            get
            {
                return this.keyWord;
            }
        }

        public int StackCount
        {
            get
            {
                return this.stackCount;
            }
            set
            {
                this.stackCount = value;
            }
        }

        public List<float> ParamList
        {
            get
            {
                return this.paramList;
            }
            set
            {
                this.paramList = value;
            }
        }

        /// <summary>
        /// Recomputed on every read and always returns the same object. For example, DurationTime
        /// 10 with 3.5 elapsed gives Time 6.5, and Count equals StackCount.
        /// </summary>
        public PKS_ZC_BUFF_ITEM Packet
        {
            get
            {
                this.msg_buff.Time = this.DurationTime - this.m_elapsedTime;
                this.msg_buff.Count = this.StackCount;
                return this.msg_buff;
            }
        }

        /// <summary>
        /// Each read refills the reused Buffs list with this buff's single item; needs a bound
        /// owner.
        /// </summary>
        public PKS_ZC_BUFFS Msg
        {
            get
            {
                this.msg.OwnerId = this.m_owner.Instance_id;
                this.msg.Buffs.Clear();
                this.msg.Buffs.Add(this.Packet);
                return this.msg;
            }
        }

        /// <summary>
        /// Like Target, the setter casts; any IBuffMemory that is not a BuffMemory throws
        /// InvalidCastException.
        /// </summary>
        public IBuffMemory Memory
        {
            get
            {
                return this.memory;
            }
            set
            {
                this.memory = (BuffMemory) value;
            }
        }
    }

    /// <summary>
    /// TargetType starts at -1, while every other value starts at its type default of 0.
    /// </summary>
    public class BuffMemory : IBuffMemory
    {
        private int skillId;
        private float inputX;
        private float inputY;
        private int casterId;
        private int targetId;
        private int damageType;
        private int targetType = -1;

        public int SkillId
        {
            get
            {
                return this.skillId;
            }
            set
            {
                this.skillId = value;
            }
        }

        public int TargetType
        {
            get
            {
                return this.targetType;
            }
            set
            {
                this.targetType = value;
            }
        }

        public float InputX
        {
            get
            {
                return this.inputX;
            }
            set
            {
                this.inputX = value;
            }
        }

        public float InputY
        {
            get
            {
                return this.inputY;
            }
            set
            {
                this.inputY = value;
            }
        }

        public int CasterId
        {
            get
            {
                return this.casterId;
            }
            set
            {
                this.casterId = value;
            }
        }

        public int TargetId
        {
            get
            {
                return this.targetId;
            }
            set
            {
                this.targetId = value;
            }
        }

        public int DamageType
        {
            get
            {
                return this.damageType;
            }
            set
            {
                this.damageType = value;
            }
        }
    }
}
