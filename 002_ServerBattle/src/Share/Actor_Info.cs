/*
 * Holds one actor's client-side state: identity, appearance, combat stats, position, control flags
 * and the list of active buffs. The buff list is owned here and changes through BuffAdd (single
 * append), BuffUpdateStatus (merge that refreshes times and adds unknown buffs), BuffUpdate (full
 * sync that also drops buffs the message omits) and ProcessBuffTime (per-tick countdown that
 * removes expired buffs). Buffs are destroyed before they leave the list. Job, buff, effect and
 * VIP details come from DataListManager tables keyed by the IDs stored here.
 */
using System;
using System.Collections.Generic;
using Util;
using Message.Server.Game.Protocol.ZC;
using DataProperty;

namespace Share
{
    public class Actor_Info
    {
        /// <summary>
        /// Snapshot filled by SaveBuff, one entry per buff whose IsInterrupt value is 0; created in
        /// the constructor so it is never null.
        /// </summary>
        public List<BuffInfo> SavedBuff;

        public int id;
        public int uid;
        public int titleID;
        public UInt64 pet_uid;
        public Util.CampType Camp;
        public int FamilyID;
        public string name;
        public string jobID;
        public string Job;
        public string Race;
        public string sex = "M";
        public string headName = string.Empty;

        public int hairId;
        public int eyeId;
        public int hairColorId;
        public int headTopId;
        public int headMiddleId;
        public int headBottomId;
        public int weaponBL;
        public int weaponBR;
        public int mountId;
        public int lastMount;

        public int rootId;
        public int petId;

        public List<UInt64> fightMountIDList = new List<ulong>();

        public ActorType type;
        public bool isPc;
        public bool isAPC;
        public bool IsTrigger;
        public bool IsWorldBoss;
        public bool IsGoods;

        public bool IsFlag;
        public bool IsObserver;

        public bool IsBorn = true;
        public bool IsFlying;

        public bool isBoss;
        public bool isCanHit = true;

        public bool isWeddingModel;

        public bool isDerive;
        public double life;
        public double elapsed_life;
        public int owner_instance_id;
        public bool isPet;

        public int hp;
        public int ep;
        public int max_ep;

        public ZooStat stat = new ZooStat();
        public ZooStat value = new ZooStat();
        public int gemId;
        public Nature nature = new Nature();
        public Currencies currencies = new Currencies();

        public int level;
        public int rank;
        public int yesterdayRank;
        public int power;
        public uint exp;

        public Vec2 cPos = new Vec2();
        public Vec2 dPos = new Vec2();
        public int lookAngle;
        public int target_Id;
        public int initAngle; //magticBall Creator angle
        public int pose_id;

        public string atksound = string.Empty;
        
        public float radius = 0.5f;

        public MarkType mark;

        /// <summary>
        /// True only when none of the seven role flags is set; a freshly constructed actor, with
        /// all those flags false, counts as a monster.
        /// </summary>
        public bool IsMonster
        {
            get
            {
                if ((IsTrigger) || (isPc) || (isDerive) || (isPet) || (isAPC) || (IsGoods) || isWeddingModel )
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Active buffs; every removal path calls Destroy on a buff before taking it out of this
        /// list.
        /// </summary>
        private List<Buff> m_buff_list = new List<Buff>();

        public string atlasName;
        public string hudIcon = string.Empty;
        public string faceUrl = string.Empty;

        public AttackList AttackInfo;

        public List<int> questList = new List<int>();

        /// <summary>
        /// Linear search of the "VIP" table for the row whose ID equals the current VIP level; when
        /// no row matches, the last row of the table is returned instead.
        /// </summary>
        public DataProperty.Data VIPData
        {
            get
            {
                DataProperty.DataList datalist = DataProperty.DataListManager.inst.GetDataList("VIP");

                for (int i = 0; i < datalist.Count; ++i)
                {
                    DataProperty.Data data = datalist.Get(i);
                    
                    if (data.ID == VIPManager.Inst.VIPLevel)
                    {
                        return data;
                    }
                }

                return datalist.Get(datalist.Count - 1);
            }
        }

        
        /// <summary>
        /// Any single buff with IsNotMove blocks movement; with no buffs the actor can move.
        /// </summary>
        public bool IsCanMove
        {
            get
            {
                bool res = true;
                foreach (Buff buff in m_buff_list)
                {
                    if (buff.Packet.IsNotMove == true)
                    {
                        res = false;
                        break;
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Scratch list reused by ProcessBuffTime so expired buffs are removed after the scan
        /// rather than while m_buff_list is being iterated.
        /// </summary>
        private List<Buff> removeBuffList = new List<Buff>();

        public int SavedMountID = -1;
        public PKS_ZC_CHARACTER_SKILL SavedSkillMsg;
        public bool IsAutoHunt;
        public int PlaySkillStatus = -1;
        public bool IsMounting;

        public enum QuestWrapStatus
        {
            Start,
            Process,
            None
        }
        public QuestWrapStatus WrapInfo = QuestWrapStatus.None;

        public float OringinLookAngle;

        #region Control
        public enum ControlType
        {
            NONE = 0,
            NOTATTACK = 1,
            NOTMOVE = 2,
            NOTSKILL = 3,
            NOTUSEITEM = 4,
        }

        /// <summary>
        /// Built on first access through ControlAction, never directly.
        /// </summary>
        private Dictionary<int, ControlInfo> mControlInfo;

        public class ControlInfo
        {
            public ControlType Type;
            public float Duration;
            public bool Active;

            public ControlInfo(ControlType type)
            {
                Type = type;
                Duration = 0f;
                Active = false;
            }
        }

        /// <summary>
        /// Keys 1 and 2 are NOTATTACK and NOTMOVE, so the actor counts as dizzy only while both of
        /// those controls are active.
        /// </summary>
        public bool IsDizzy
        {
            get
            {
                return ControlAction[1].Active && ControlAction[2].Active;
            }
        }

        /// <summary>
        /// Lazily creates one inactive entry for each of the four restricting control types; NONE
        /// gets no entry, so it must not be used as a key here or in SetControlInfo.
        /// </summary>
        public Dictionary<int, ControlInfo> ControlAction
        {
            get
            {
                if (mControlInfo == null)
                {
                    mControlInfo = new Dictionary<int, ControlInfo>();
                    mControlInfo.Add((int)ControlType.NOTMOVE, new ControlInfo(ControlType.NOTMOVE));
                    mControlInfo.Add((int)ControlType.NOTATTACK, new ControlInfo(ControlType.NOTATTACK));
                    mControlInfo.Add((int)ControlType.NOTSKILL, new ControlInfo(ControlType.NOTSKILL));
                    mControlInfo.Add((int)ControlType.NOTUSEITEM, new ControlInfo(ControlType.NOTUSEITEM));
                }

                return mControlInfo;
            }
        }

        /// <summary>
        /// Overwrites both fields of the existing entry; the duration is only stored here and not
        /// counted down by this method.
        /// </summary>
        public void SetControlInfo(ControlType type, float duration, bool active)
        {
            ControlAction[(int)type].Active = active;
            ControlAction[(int)type].Duration = duration;
        }
        #endregion



        public struct EffInfo
        {
            public int effType; //1:CenterE  2:BottomE
            public float restTime;
            public Data effData;
        }

        public class BuffInfo
        {
            public List<EffInfo> effList = new List<EffInfo>();
        }

        /// <summary>
        /// Returns early without clearing when there are no buffs, so an earlier snapshot is kept
        /// in that case. Effect slot 1 is read before slot 2, and a BuffInfo is added even when
        /// both slots yield no effect, leaving it with an empty effList.
        /// </summary>
        public void SaveBuff()
        {
            int buffCnt = GetBuffCount();

            if (buffCnt <= 0)
                return;

            SavedBuff.Clear();
            for (int i = 0; i < buffCnt; ++i)
            {
                Buff buff = GetBuffByIndex(i);

                if (buff.Info.GetInt("IsInterrupt") == 0)
                {
                    BuffInfo buffInfo = new BuffInfo();
                    
                    EffInfo eff;
                    SetEffect(buff, out eff, 1);
                    if (eff.effData != null)
                        buffInfo.effList.Add(eff);

                    SetEffect(buff, out eff, 2);
                    if (eff.effData != null)
                        buffInfo.effList.Add(eff);

                    SavedBuff.Add(buffInfo);
                }

            }
        }

        /// <summary>
        /// Index selects the column pair, e.g. 2 reads "EffType2" and "EffID2"; callers treat a
        /// null effData as an empty slot. restTime takes the buff's remaining LifeTime at the
        /// moment of saving.
        /// </summary>
        private void SetEffect(Buff buff, out EffInfo eff, int index)
        {
            eff = new EffInfo();
            eff.effType = buff.Info.GetInt("EffType" + index);
            eff.effData = DataListManager.inst.GetData("Effect", buff.Info.GetInt("EffID" + index).ToString());
            eff.restTime = buff.Packet.LifeTime;
        }


        /// <summary>
        /// AttackList receives this instance, so SavedBuff and AttackInfo are ready before any
        /// other member is used.
        /// </summary>
        public Actor_Info()
        {
            SavedBuff = new List<BuffInfo>();
            AttackInfo = new AttackList(this);
        }

        /// <summary>
        /// Uses only the last character of jobID: "2" gives "W" and anything else gives "M", e.g.
        /// "1012" gives "W". jobID must have at least one character.
        /// </summary>
        public string GetSex(string jobID)
        {
            string jobSex = jobID.Substring(jobID.Length - 1, 1);
            string mySex = jobSex == "2" ? "W" : "M";

            return mySex;
        }

        /// <summary>
        /// Same last-character rule as GetSex. E.g. a jobID ending in "1" gives mySex 1, so
        /// sexLimit 0 returns false while 1 or 2 returns true.
        /// </summary>
        public bool CheckGender(string jobID, int sexLimit) //0:female 1:male 2:no limit
        {
            string jobSex = jobID.Substring(jobID.Length - 1, 1);
            int mySex = (jobSex == "2") ? 0 : 1;

            return (sexLimit == 2) || (sexLimit == mySex) ? true : false;
        }

        /// <summary>
        /// Returns the "type" column of the Job row for jobID.
        /// </summary>
        public string GetJob(string jobID)
        {
            DataProperty.Data jobInfo = DataProperty.DataListManager.inst.GetData("Job", jobID);
            string myJob = jobInfo.GetString("type");

            return myJob;
        }

        /// <summary>
        /// Returns the "JobItemId" column of the same Job row; CheckJobLimit compares against this
        /// column.
        /// </summary>
        public string GetJobItem(string jobID)
        {
            DataProperty.Data jobInfo = DataProperty.DataListManager.inst.GetData("Job", jobID);
            string myJob = jobInfo.GetString("JobItemId");

            return myJob;
        }


        /// <summary>
        /// Looks up the live actor by this record's id and passes when its job's JobItemId equals
        /// jobID; a jobID of "0" passes for every job.
        /// </summary>
        public bool CheckJobLimit(string jobID)
        {
            Actor actor = CharacterManager.inst.GetActor(id);
            return (actor.jobData.GetString("JobItemId") == jobID) || (jobID == "0") ? true : false;
        }



        public int GetBuffCount()
        {
            return m_buff_list.Count;
        }

        /// <summary>
        /// Returns null instead of throwing for an out-of-range index.
        /// </summary>
        public Buff GetBuffByIndex(int index)
        {
            if ((index >= 0) && (index < GetBuffCount()))
                return m_buff_list[index];

            return null;
        }

        /// <summary>
        /// Returns the first buff whose packet InstanceID matches, or null.
        /// </summary>
        public Buff GetBuff(UInt32 instanceID)
        {
            foreach (Buff buff in m_buff_list)
            {
                if (buff.Packet.InstanceID == instanceID)
                {
                    return buff;
                }
            }

            return null;
        }

        public void BuffClear()
        {
            foreach (Buff buff in m_buff_list)
            {
                buff.Destroy();
            }

            m_buff_list.Clear();
        }

        /// <summary>
        /// Ignores a null message and buff IDs with no "Buff" table row. It appends without
        /// checking for an existing instance ID, then refreshes the PVP panel's buff display.
        /// </summary>
        public void BuffAdd(PKS_ZC_BUFF buff_msg)
        {
            if (buff_msg != null)
            {
                Data BuffData = DataListManager.inst.GetData("Buff", buff_msg.id);
                if(BuffData != null)
                {
                    Buff buff = new Buff(buff_msg, BuffData);
                    
                    m_buff_list.Add(buff);
                    UI.GetPanel<Panel_PVP>().Invalidate_Buff();
                }
            }
        }

        /// <summary>
        /// Merge that never removes buffs. Entries whose Uid matches an existing InstanceID only
        /// get LifeTime replaced by Time; unmatched entries are turned into PKS_ZC_BUFF packets and
        /// appended after the scan.
        /// </summary>
        public void BuffUpdateStatus(List<PKS_ZC_BUFF_ITEM> buffList, int ownerID, Actor actor)
        {
            List<PKS_ZC_BUFF> newBuff = new List<PKS_ZC_BUFF>();

            for(int i = 0; i < buffList.Count; ++i )
            {
                bool exit = false;                
                for( int j = 0; j < m_buff_list.Count; ++j )
                {
                    if( m_buff_list[j].Packet.InstanceID == buffList[i].Uid )
                    {
                        exit = true;
                        m_buff_list[j].Packet.LifeTime = buffList[i].Time;
                        break;
                    }
                }
                if(!exit)
                {
                    PKS_ZC_BUFF packet = new PKS_ZC_BUFF();
                    packet.buff_instanceid = buffList[i].Uid;
                    packet.owner_instance_id = ownerID;
                    packet.remnanttime = buffList[i].Time;
                    packet.id = buffList[i].Id;
                    packet.hold_time = buffList[i].HoldingTime;                    
                    newBuff.Add(packet);
                }
            }


            foreach (PKS_ZC_BUFF packet in newBuff)
            {
                Data BuffData = DataListManager.inst.GetData("Buff", packet.id);
                Buff buff = new Buff(packet, BuffData);
                m_buff_list.Add(buff);
            }

            // Only the first new buff's hold_time drives the delayed coroutine. The active check
            // matters because Unity cannot start a coroutine on an inactive GameObject.
            if (newBuff.Count > 0 && actor != null && actor.gameObject.activeSelf == true )
                actor.StartCoroutine(actor.DelayAddBuff(newBuff[0].hold_time, actor));
            
        }

        /// <summary>
        /// Treats buffList as the complete set for this actor. E.g. local {A,B} and incoming {B,C}:
        /// B is updated in place, A is destroyed and removed, and C is appended.
        /// </summary>
        public void BuffUpdate(List<PKS_ZC_BUFF> buffList)
        {
            List<Buff> removeList = new List<Buff>();
            List<PKS_ZC_BUFF> addList = new List<PKS_ZC_BUFF>();

            for (int i = 0; i < m_buff_list.Count; ++i)
            {
                bool exit = false;
                for (int j = 0; j < buffList.Count; ++j)
                {
                    if (m_buff_list[i].Packet.InstanceID == buffList[j].buff_instanceid)
                    {
                        exit = true;
                        m_buff_list[i].UpdatePacket(buffList[j]);
                        break;
                    }
                }

                if (!exit)
                    removeList.Add(m_buff_list[i]);
            }

            // Removal happens after the scan so m_buff_list is not modified while it is indexed.
            for (int i = 0; i < removeList.Count; ++i)
            {
                removeList[i].Destroy();
                m_buff_list.Remove(removeList[i]);
            }


            // Checks against the already pruned list, so only packets that matched no surviving
            // buff are queued for creation.
            foreach (PKS_ZC_BUFF packet in buffList)
            {
                bool buffExit = false;
                foreach (Buff buff in m_buff_list)
                {
                    if (buff.Packet.InstanceID == packet.buff_instanceid)
                    {
                        buffExit = true;
                    }
                }

                if (!buffExit)
                {
                    addList.Add(packet);
                }
            }

            foreach (PKS_ZC_BUFF packet in addList)
            {
                Data BuffData = DataListManager.inst.GetData("Buff", packet.id);
                Buff buff = new Buff(packet, BuffData);
                m_buff_list.Add(buff);
            }
        }

        /// <summary>
        /// Buff.Process advances each buff by deltaTime and returns true once it should go; expired
        /// buffs are collected first and removed afterwards.
        /// </summary>
        public void ProcessBuffTime(float deltaTime, int instance_id)
        {
            removeBuffList.Clear();
            for (int i = 0; i < m_buff_list.Count; ++i)
            {
                Buff buff = m_buff_list[i];
                bool isRemoved = buff.Process(deltaTime);
                if (isRemoved)
                {
                    removeBuffList.Add(buff);
                }
            }


            // The actor is looked up by instance_id and is only used when at least one buff
            // expired.
            Actor actor = CharacterManager.inst.GetActor(instance_id);
            if (removeBuffList.Count > 0)
            {
                foreach (Buff rmBuff in removeBuffList)
                {
                    rmBuff.Destroy();
                    m_buff_list.Remove(rmBuff);
                }

                // While the arena result panel is shown, the player info panel is not refreshed
                // and the actor is not flagged for a buff redraw.
                if (!UI.IsPanelVisible<Panel_ArenaResult>())
                {
                    UI.GetPanel<Panel_PlayerInfoSimple>().Invalidate_Buff();
                    actor.isInvalidateBuff = true;
                }

                removeBuffList.Clear();
            }


        }

    }
}
