/*
 * Models a player character on the battle server, built from a character-info packet and its Job
 * table row, then given stats, skills, items and pets. EnterZone takes an instance id from the
 * map, which is copied into the reusable outgoing packets; those packets are filled in place and
 * broadcast to nearby objects. Equipment, jewels, stars, totems and the mount add their values
 * into the shared Nature, and each change is undone by an equal -1 call. Jewel and star set
 * bonuses are counted per tier into the inventory, and only the best qualifying tier is applied.
 * Per-frame updates run a script tick every three seconds and drain the bound client's protocol
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Message.Server.Game.Protocol.ZC;

using DataProperty;
using Logger;
using MasterServerLib;
using MasterServerLib.Interface;
using Util;

namespace ServerBattle
{
	public class PlayerChar : FieldObject, IFieldObject, IPlayerChar
	{
        /// <summary>
        /// Kinds of target that auto path-finding can aim at; the numbers are fixed explicitly so
        /// they stay stable as ints.
        /// </summary>
        public enum FindPathType : int
        {
            Npc = 1,
            Monster = 2,
            Goods = 3,
        };

		/// <summary>
		/// Cache for radius; -100 marks "not loaded yet", so a Job row whose Radius is exactly -100
		/// is read again on every call.
		/// </summary>
		float realRadius = -100.0f;
        public int DBIndex = 0;
		public override TYPE type { get { return TYPE.PLAYER; } }
		/// <summary>
		/// Read lazily from the job row, so it needs Init(PKS_ZC_CHARACTER_INFO) to have set
		/// jobData before first use.
		/// </summary>
		public override float radius
		{
			get
			{
				if (realRadius == -100.0f)
				{
					realRadius = jobData.GetFloat("Radius");
				}
				
				return realRadius;
			}
		}
		
		protected Client client = null;
		protected Data jobData = null;
        protected DataList playerProperty = null;
        protected string jobItemId;
		public bool IsFlying;

        // 최근 로그인 시간
        DateTime lastLoginTime = DateTime.MinValue;

        protected bool isleave = false;
        protected Inventory inven = null;

        bool isInDungeon = false;
        List<int> title = new List<int>();
        bool isLoadingDone = false;

        public int isAutoPathFinding = 0;
        public string autoPFTarget="";
        public int autoPFType = 0;

        //为了评价功能添加的变量
        public int CritCnt = 0;
        /// <summary>
        /// These counters only move while InDungeonMap is true, and ResetDungeonData zeroes all
        /// five together.
        /// </summary>
        public int BeenCritCnt = 0;
        public int DodgeCnt = 0;
        public int TotalDamageCnt = 0;
        public int MissCnt = 0;

        /// <summary>
        /// Plain flag exposed through TurnBack; nothing in this class reads it.
        /// </summary>
        bool turnBack = false;

        /// <summary>
        /// Map left most recently; LeaveZone keeps it after clearing the current map.
        /// </summary>
        ServerFieldMap oldmap;
        /// <summary>
        /// Seconds gathered since the last script tick; OnUpdate compares it with m_tick (3
        /// seconds).
        /// </summary>
        float m_elasped_tick_time;
        float m_tick = 3.0f;

        public Util.CampType Camp { get; set; }

        /// <summary>
        /// Looks up the Action row named by the job's "type" field and caches its onHitAnimTime in
        /// mHitDelayTime before returning it, so every call reads the table again.
        /// </summary>
        public override float GetHitDelayTime()
		{
			string actionType = JobData.GetString("type");
			DataProperty.Data actionData = DataProperty.DataListManager.inst.GetData("Action", actionType);
			mHitDelayTime = actionData.GetFloat("onHitAnimTime");
			return mHitDelayTime;
		}

        public DataProperty.Data JobData { get { return jobData; } }
        public string JobID { get { return jobData.Name; } }
        public string JobItemId { get { return jobItemId; } }
        public DataProperty.DataList PlayerProperty { get { return playerProperty; } }
        public DateTime LastLoginTime { get { return lastLoginTime; } set { lastLoginTime = value; } }
        public Client Client { get { return client; } }
        public bool Isleave { get { return isleave; } set { isleave = value; } }
        public Inventory Inven { get { return inven; } }

        public bool IsInDungeon
        {
            get { return isInDungeon; }
            set { isInDungeon = value; }
        }
        public List<int> Title { get { return title; } set { title = value; } }
        public bool IsLoadingDone { get { return isLoadingDone; } set { isLoadingDone = value; } }

        //判断是否在当前副本地图中
        protected override bool InDungeonMap()
        {
            return IsInDungeon;
        }

        public bool TurnBack
        {
            get { return turnBack; }
            set { turnBack = value; }
        }

        /// <summary>
        /// Clears the crit, been-crit, dodge, miss and total-damage counters, for example before a
        /// new dungeon run.
        /// </summary>
        public void ResetDungeonData()
        {
            CritCnt = 0;
            BeenCritCnt = 0;
            DodgeCnt = 0;
            MissCnt = 0;
            TotalDamageCnt = 0;
        }

        //以下函数功能是统计暴击次数和躲闪次数，最后副本通关评价时用到
        public override void CritCntInDungeon(IFieldObject attacker, IFieldObject target)
        {
            // When this player is both attacker and target, only CritCnt grows, because the
            // attacker test comes first.
            if (InDungeonMap())
            {
                //当前玩家发起的暴击
                if (attacker.Instance_id == Instance_id)
                {
                    CritCnt++;
                }
                else if (target.Instance_id == Instance_id)
                {
                    BeenCritCnt++;
                }
            }
        }

        /// <summary>
        /// Counts one hit per call, but only while the player is inside a dungeon map.
        /// </summary>
        public override void DamageCntInDungeon()
        {
            if (InDungeonMap())
            {
                TotalDamageCnt++;
            }
        }

        /// <summary>
        /// A miss by this player raises MissCnt; a miss against this player raises DodgeCnt; the
        /// attacker case wins if both match.
        /// </summary>
        public override void DodgeCntInDungeon(IFieldObject attacker, IFieldObject target)
        {
            if (InDungeonMap())
            {
                //自己发起的miss
                if (attacker.Instance_id == Instance_id)
                {
                    MissCnt++;
                }
                //自己躲闪成功
                else if (target.Instance_id == Instance_id)
                {
                    DodgeCnt++;
                }
            }
        }

		
		public PKS_ZC_CHARACTER_INFO Packet_Info { get { return m_msg_info; } }
		public PKS_ZC_CHARACTER_STAT Packet_Stat { get { return m_msg_stat; } }
		public PKS_ZC_CHARACTER_ATTACK Packet_Attack { get { return m_msg_attack; } }
		
		protected PKS_ZC_CHARACTER_INFO m_msg_info = null;
		protected PKS_ZC_CHARACTER_STAT m_msg_stat = null;
		protected PKS_ZC_CHARACTER_ATTACK m_msg_attack = null;

        PKS_ZC_CHAR_SIMPLE_INFO.MOVE_INFO moveInfo = new PKS_ZC_CHAR_SIMPLE_INFO.MOVE_INFO();

        PKS_ZC_WONDERLAND_STATE wonderLandStateInfos = new PKS_ZC_WONDERLAND_STATE();
        public PKS_ZC_WONDERLAND_STATE WonderLandStateInfos
        {
            get { return wonderLandStateInfos; }
            set { wonderLandStateInfos = value; }
        }

		/// <summary>
		/// Comes from the info packet, so it is only valid after Init(PKS_ZC_CHARACTER_INFO).
		/// </summary>
		public override int GetLevel() { return Packet_Info.level; }
		
        internal void BindClient(Client client)
		{
			this.client = client;
		}

        /// <summary>
        /// Registers the learned skills with their saved cooldown text parsed by DateTime.Parse,
        /// which throws if Cd is not a readable date.
        /// </summary>
        public void BindSkill(List<PKS_ZC_SKILL_EW> skillList)
        {
            foreach (PKS_ZC_SKILL_EW pksSkill in skillList)
            {
                DateTime skillCdTime = DateTime.Parse(pksSkill.Cd);
                SkillsManager.BingSkillList(pksSkill.Id, pksSkill.Level, skillCdTime);
            }
            // Job attack skills come as ids joined by "-", e.g. "1001-1002" gives 1001 and 1002,
            // each bound at level 1 with the current time; empty pieces such as in "1001--1002"
            // are dropped.
            string attackSkillIds = JobData.GetString("ATTACK");
            string[] skillIdStrs = attackSkillIds.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string skillId in skillIdStrs)
            {
                SkillsManager.BingSkillList(int.Parse(skillId), 1, DateTime.Now);
            }
        }

        /// <summary>
        /// Builds a fresh property object, an empty inventory and the state machine; it must run
        /// before any Get/Set on obj or inventory use.
        /// </summary>
        internal void Init(DataProperty.Data data)
		{
			obj = new DataProperty.DataObject();
			obj.Init(data);

            inven = new Inventory();

			InitFSM();

			//임시 보정
			Nature.CAL_HP = 500;
			Nature.PRO_MAX_HP = 1000;
		}

		/// <summary>
		/// Must run before SetInstanceId, EnterZone or BindPacketStat, since it creates the stat,
		/// attack and skill packets those methods write into.
		/// </summary>
		public virtual void Init(PKS_ZC_CHARACTER_INFO info)
		{
            m_msg_info = info;
			SetUid(Packet_Info.uid);
			m_msg_stat = new PKS_ZC_CHARACTER_STAT();
			m_msg_attack = new PKS_ZC_CHARACTER_ATTACK();
            m_msg_skill = new PKS_ZC_CHARACTER_SKILL();

            jobData = DataProperty.DataListManager.inst.GetData("Job", m_msg_info.jobID);

            // Pads single-digit ids to two characters: 7 becomes "07", 12 stays "12"; a negative
            // id such as -3 becomes "0-3".
            int jobItemIdInt = jobData.GetInt("JobItemId");
            if (jobItemIdInt < 10)
                jobItemId = "0" + jobItemIdInt;
            else
                jobItemId = jobItemIdInt.ToString();

            string jobTypeChar = jobData.Name.Substring(jobData.Name.Length - 1, 1);

			playerProperty = DataProperty.DataListManager.inst.GetDataList("PlayerProperty");
			
			// 버프
			var buffName = JobData.GetString("Buff");
            // A job buff is created at level 1 only when the Buff field is neither empty nor
            // "None"; it is kept in m_buff_base, and BindBaseBuff later enters it into the buff
            // list.
            if (buffName != string.Empty && buffName != "None")
			{
				int level = 1;
				
				m_buff_base = BuffManager.CreateBuff(buffName, level, level);
				if (m_buff_base != null)
				{
					m_buff_base.Bind(this);
					m_buff_base.OnCreate();
				}
			}
		}

        /// <summary>
        /// Runs the stat script with an empty constants map, rebuilds the stat packet from the
        /// result, then clamps current HP to max HP, e.g. HP 1200 with max 1000 becomes 1000.
        /// </summary>
        public void BindStat()
        {
            Dictionary<int, int> consts = new Dictionary<int, int>();
            IntegrationManager.SCP_PC_BINDSTAT(this, consts);

            BindPacketStat();

            if (Nature.CAL_HP > Nature.PRO_MAX_HP) SetHP(Nature.PRO_MAX_HP);
        }

		/// <summary>
		/// Rebuilds the stat packet from scratch: the list is cleared first so keys are not
		/// duplicated across calls.
		/// </summary>
		public void BindPacketStat()
		{
			m_msg_stat.instance_id = Packet_Info.id;
			m_msg_stat.property_list.Clear();
			
			obj.Foreach((DataProperty.Property prop) => {
				PKS_ZC_PROPERTY p = new PKS_ZC_PROPERTY();
				p.key = prop.Key;
                // Float properties are cast to int, which drops the fraction toward zero: 12.7
                // sends 12 and -1.5 sends -1.
                if (prop.Type == DataProperty.ValueType.FLOAT)
                    p.value = (int)prop.GetFloat();
                else
                    p.value = prop.GetInt();
				m_msg_stat.property_list.Add(p);
			} );
		}

        /// <summary>
        /// Refreshes the stat packet before broadcasting so nearby objects get the current values,
        /// not the ones from the last bind.
        /// </summary>
        public override void SyncStat()
        {
            
            BindPacketStat();
            
            this.BroadCastNearby(Packet_Stat);
        }
		
		/// <summary>
		/// Copies only the current position into the info packet; other fields keep whatever Init
		/// set.
		/// </summary>
		public override void BindPacketInfo()
		{
			Packet_Info.posX = Position.x;
			Packet_Info.posY = Position.y;
		}

        //从当前场景离开
		public void LeaveZone()
		{
			// Does nothing when there is no current map, so a second call is harmless and oldmap
			// keeps the earlier map.
			if (CurrentMap != null)
			{
				CurrentMap.RemovePc(Instance_id);

				// Saved before clearing so the map just left is still reachable after m_currentMap
				// becomes null.
				oldmap = m_currentMap;
				
				m_currentMap = null;
			}
		}


		/// <summary>
		/// Keeps the id in the info, attack, stat and skill packets the same as instance_id, so
		/// broadcasts carry the id the map assigned.
		/// </summary>
		public override void SetInstanceId(int id)
		{
			instance_id = id;
			m_msg_info.id = Instance_id;
			m_msg_attack.attacker_id = Instance_id;
			m_msg_stat.instance_id = Instance_id;
            m_msg_skill.attacker_id = Instance_id;
		}

		/// <summary>
		/// The map is stored first; when it is null nothing else happens and the player stays
		/// without an instance id from a map.
		/// </summary>
		public void EnterZone(ServerFieldMap map)
		{
			m_currentMap = map;
			
			if (CurrentMap != null)
			{
				// The token is read before AddPc and then used as this player's instance id, after
				// which ZONE is recorded and equipped pets are spawned.
				int newId = CurrentMap.Token;
				CurrentMap.AddPc(this);
				SetInstanceId(newId);

				SetInt("ZONE", Packet_Info.zoneID);
                LoadingPets();
			}
		}
		
		/// <summary>
		/// Ignored while dead or while attacking is blocked; otherwise the target becomes both
		/// target and trigger and the AI state takes over.
		/// </summary>
		public override void OnSetEnemy(TYPE target_type, int target_instance_id)
		{
			if (State == CharacterState.DEAD) return;
			
			// 패링되거나 공격 취소
			if (isNotAttack == true)	return;
			
			m_target_id = target_instance_id;
			m_trigger_id = target_instance_id;
			m_target_type = target_type;
			ChangeState(CharacterState.UNIT_AI, false);
		}
		
		/// <summary>
		/// Sets an NPC target and walks toward its current position; if GetTarget finds nothing,
		/// the ids stay set but the state does not change.
		/// </summary>
		protected override void OnSetTrigger(int target_instance_id)
		{
			if (State == CharacterState.DEAD) return;
			
			m_target_id = target_instance_id;
			m_trigger_id = target_instance_id;
			m_target_type = TYPE.NPC;
			
			var target = GetTarget();
			if (target != null)
			{
				SetDestination(target.Position);
				ChangeState(CharacterState.UNIT_MOVETO, false);
			}
		}

		/// <summary>
		/// Same flow as OnSetTrigger, but marks the target as a collectable object.
		/// </summary>
		protected override void OnSetCollect(int target_instance_id)
		{
			if (State == CharacterState.DEAD) return;
			
			m_target_id = target_instance_id;
			m_trigger_id = target_instance_id;
			m_target_type = TYPE.COLLECT;
			
			var target = GetTarget();
			if (target != null)
			{
				SetDestination(target.Position);
				ChangeState(CharacterState.UNIT_MOVETO, false);
			}
		}
		
		/// <summary>
		/// Clears the target id and type; the trigger id is left as it was.
		/// </summary>
		protected override void OnReleaseTarget()
		{
			m_target_id = 0;
			m_target_type = TYPE.MAX;
		}
		
		/// <summary>
		/// Collects frame time and fires the script tick once it reaches 3 seconds; the leftover is
		/// dropped, e.g. 1.2 + 1.2 + 1.2 passes 3.6 and restarts at 0.
		/// </summary>
		protected override void OnUpdate(double deltaTime)
		{
			m_elasped_tick_time += (float)deltaTime;
			if (m_elasped_tick_time >= m_tick)
			{
				IntegrationManager.SCP_PC_TICK(this, m_elasped_tick_time);
				m_elasped_tick_time = 0.0f;
			}

        }

        /// <summary>
        /// Client messages are only processed while a client is bound through BindClient.
        /// </summary>
        protected override void OnUpdateClientMsg()
		{
			if (client != null)
				client.OnProcessProtocol();
		}

		/// <summary>
		/// Fills the one shared attack packet and broadcasts it at once, so the packet holds only
		/// the latest attack.
		/// </summary>
		public override void OnAttack(FieldObject target)
		{
			if (target != null && !target.IsState_Dead)
			{
				this.AttackTarget(this.m_msg_attack, target);
				this.BroadCastNearby(this.m_msg_attack);
			}
		}
		
		/// <summary>
		/// Records who hit last, and if the player was idle, works out how long the hit reaction
		/// lasts before maybe switching to ONHIT.
		/// </summary>
		public override void OnHit(IFieldObject iAttacker, int final_damage, int type)
		{
			FieldObject attacker = iAttacker as FieldObject;
			if (attacker != null)
			{
				attacker_id = attacker.Instance_id;
				attackerType = attacker.type;
			}

			// Hit delay is only recomputed from idle; a hit in any other state keeps the old
			// HitDelayTime but still goes to CalcHit.
			if (State == CharacterState.IDLE)
			{
				HitDelayTime = 0;
				// Type 0 adds the attacker's Action hitDelay to this job's onHitAnimTime, e.g. 0.3
				// + 0.2 gives 0.5.
				if (type == 0)
				{
					string actionType = ((FieldObject)attacker).GetDataString("type");
					DataProperty.Data actionData = DataProperty.DataListManager.inst.GetData("Action", actionType);
					float hitDelay = actionData.GetFloat("hitDelay");
					HitDelayTime = GetHitDelayTime() + hitDelay;
				}
				else if (type == 2)
				{
					HitDelayTime = GetHitDelayTime();
				}
				else if (type == 1)
				{
					// Type 1 adds the attacker's current skill HoldTime; a charge skill also adds
					// PreAnimTime from SkillSpecial when that row exists, e.g. 0.3 + 1.0 + 0.4
					// gives 1.7.
					Skill skill = (Skill)attacker.GetSkillInfo(attacker.Packet_Skill.skill_id);
					HitDelayTime = GetHitDelayTime();
					if (skill.MoveType == "charge")
					{
						DataProperty.Data skillSpecialData = DataProperty.DataListManager.inst.GetData("SkillSpecial",skill.SkillData.ID);
						if (skillSpecialData != null)
						{
							HitDelayTime = HitDelayTime+skill.HoldTime+skillSpecialData.GetFloat("PreAnimTime");
						}
						else
						{
							HitDelayTime = HitDelayTime+skill.HoldTime; 
						}
					}
					else
						HitDelayTime = HitDelayTime+skill.HoldTime;  //怪物目前没有配置PreAnimTime，防止出错，暂时只对pc进行判断赋值处理
				}
				
				// A zero-damage hit leaves the state alone even though the delay was set.
				if (final_damage > 0)
					ChangeState(CharacterState.ONHIT, false);
			}
			// Runs for every hit, whatever the state or damage.
			CalcHit(attacker.type, attacker_id, final_damage);
		}
		
		protected override void OnDead()
		{
		}


		/// <summary>
		/// Moves the point by a random amount in [-offset, offset] on each axis and keeps it only
		/// if the rounded cell is walkable, e.g. (10,10) with offset 2 may try (11.6, 9.6), checked
		/// at cell (12,10); otherwise the input point is returned and a warning logged.
		/// </summary>
		void GetRandFlyPos(ServerFieldMap map, float inputX, float inputY, out float x, out float y, float offset)
		{
			x = inputX;
			y = inputY;

			float offsetX = Util.RAND.RangeFloat(-offset, offset);
			float offsetY = Util.RAND.RangeFloat(-offset, offset);

			float randX = x + offsetX;
			float randY = y + offsetY;

			if (map.IsWalkableAt((int)Math.Round(randX), (int)Math.Round(randY)))
			{
				x = randX;
				y = randY;
			}
			else
			{
				Log.Warn("rand fly position can't move");
			}
		}
		
		// implements
		public int Level { get { return GetLevel(); } }
		/// <summary>
		/// Read from the job row on every call, unlike Level, which comes from the info packet.
		/// </summary>
		public int JobLevel { get { return jobData.GetInt("Level"); } }



		/// <summary>
		/// Each broadcast packet below is created once per player and handed out by reference, so
		/// callers fill and send the same instance each time.
		/// </summary>
		public PKS_ZC_SKILLPROCESS_BROADCAST SkillProcessBroadcast
		{
			get { return skillProcessBroadcast; }
		}
        PKS_ZC_SKILLPROCESS_BROADCAST skillProcessBroadcast = new PKS_ZC_SKILLPROCESS_BROADCAST();


        public PKS_ZC_CHAR_SIMPLE_INFO_BROADCAST SimpleInfoBroadcast
        {
            get { return simpleInfoBroadcast; }
        }
        PKS_ZC_CHAR_SIMPLE_INFO_BROADCAST simpleInfoBroadcast = new PKS_ZC_CHAR_SIMPLE_INFO_BROADCAST();

        public PKS_ZC_BUFFS_BROADCAST BuffsBroadcast
        {
            get { return buffsBroadcast; }
        }
        PKS_ZC_BUFFS_BROADCAST buffsBroadcast = new PKS_ZC_BUFFS_BROADCAST();

        public PKS_ZC_CHARACTER_SKILL_BROADCAST SkillBroadcast
        {
            get { return skillBroadcast; }
        }
        PKS_ZC_CHARACTER_SKILL_BROADCAST skillBroadcast = new PKS_ZC_CHARACTER_SKILL_BROADCAST();

        public PKS_ZC_CHARACTER_HP_BROADCAST HPBroadcast
        {
            get { return hpBroadcast; }
        }
        PKS_ZC_CHARACTER_HP_BROADCAST hpBroadcast = new PKS_ZC_CHARACTER_HP_BROADCAST();

        public PKS_ZC_CHARACTER_ATTACK_BROADCAST AttackBroadcast
        {
            get { return attackBroadcast; }
        }
        PKS_ZC_CHARACTER_ATTACK_BROADCAST attackBroadcast = new PKS_ZC_CHARACTER_ATTACK_BROADCAST();

        public PKS_ZC_CHARACTER_BUFFDAMAGE_BROADCAST BuffDamageBroadcast
        {
            get { return buffDamageBroadcast; }
        }
        PKS_ZC_CHARACTER_BUFFDAMAGE_BROADCAST buffDamageBroadcast = new PKS_ZC_CHARACTER_BUFFDAMAGE_BROADCAST();

        public PKS_ZC_FieldObject_MOVE_BROADCAST FieldObjectMoveBroadcast
        {
            get { return fieldObjectMoveBroadcast; }
        }
        PKS_ZC_FieldObject_MOVE_BROADCAST fieldObjectMoveBroadcast = new PKS_ZC_FieldObject_MOVE_BROADCAST();

        public PKS_ZC_CHARACTER_STOP_BROADCAST StopBroadcast
        {
            get { return stopBroadcast; }
        }
        PKS_ZC_CHARACTER_STOP_BROADCAST stopBroadcast = new PKS_ZC_CHARACTER_STOP_BROADCAST();


        public PKS_ZC_MONSTER_SIMPLE_INFO_BROADCAST MonsterSimpleInfoBroadcast
        {
            get { return monsterSimpleInfoBroadcast; }
        }
        PKS_ZC_MONSTER_SIMPLE_INFO_BROADCAST monsterSimpleInfoBroadcast
            = new PKS_ZC_MONSTER_SIMPLE_INFO_BROADCAST();


        public PKS_ZC_PET_SIMPLE_INFO_BROADCAST PetSimpleInfoBroadcast
        {
            get { return petSimpleInfoBroadcast; }
        }
        PKS_ZC_PET_SIMPLE_INFO_BROADCAST petSimpleInfoBroadcast
            = new PKS_ZC_PET_SIMPLE_INFO_BROADCAST();

        public PKS_ZC_DERIVE_SIMPLE_INFO_BROADCAST DeriveSimpleInfoBroadcast
        {
            get { return deriveSimpleInfoBroadcast; }
        }
        PKS_ZC_DERIVE_SIMPLE_INFO_BROADCAST deriveSimpleInfoBroadcast
            = new PKS_ZC_DERIVE_SIMPLE_INFO_BROADCAST();

        public PKS_ZC_CHARACTER_LEAVE_BROADCAST LeaveBroadcast
        {
            get { return leaveBroadcast; }
        }
        PKS_ZC_CHARACTER_LEAVE_BROADCAST leaveBroadcast
            = new PKS_ZC_CHARACTER_LEAVE_BROADCAST();

        public PKS_ZC_MONSTER_REMOVE_BROADCAST MonsterRemoveBroadcast
        {
            get { return monsterRemoveBroadcast; }
        }
        PKS_ZC_MONSTER_REMOVE_BROADCAST monsterRemoveBroadcast
             = new PKS_ZC_MONSTER_REMOVE_BROADCAST();
        public PKS_ZC_PET_REMOVE_BROADCAST PetRemoveBroadcast
        {
            get { return petRemoveBroadcast; }
        }
        PKS_ZC_PET_REMOVE_BROADCAST petRemoveBroadcast
             = new PKS_ZC_PET_REMOVE_BROADCAST();
        public PKS_ZC_DERIVE_REMOVE_BROADCAST DeriveRemoveBroadcast
        {
            get { return deriveRemoveBroadcast; }
        }
        PKS_ZC_DERIVE_REMOVE_BROADCAST deriveRemoveBroadcast
             = new PKS_ZC_DERIVE_REMOVE_BROADCAST();

        ///////////////////////////////////////////////////////////////////////////////////

        private enum WaitStreamState : int
        {
            Normal = 0, Half = 1, Quarter = 2, IGNORE = 3
        };

        WaitStreamState waitStreamState = WaitStreamState.Normal;
        int waitStreamIndex = 0;



        ///////////////////////////////////////////////////////////////////////////////////
        ///버프 후속

        protected ServerBuff m_buff_base = null;
        /// <summary>
        /// Adds the job buff under its packet Uid; Dictionary.Add throws if that Uid is already in
        /// the list, so this should run once per buff.
        /// </summary>
        private void BindBaseBuff()
        {
            if (m_buff_base != null)
            {
                m_buff_list.Add(m_buff_base.Packet.Uid, m_buff_base);
            }
        }

        /// <summary>
        /// Linear scan for the first buff whose Key matches; returns null when none does.
        /// </summary>
        private ServerBuff GetBuff(string key)
        {
            ServerBuff buff = null;
            foreach (KeyValuePair<UInt32, ServerBuff> kv in m_buff_list)
            {
                ServerBuff temp = kv.Value;
                if (temp.Key == key)
                {
                    buff = temp;
                    break;
                }
            }
            return buff;
        }

        /// <summary>
        /// A new buff is created and entered at the given level; an existing one stacks instead,
        /// e.g. level 2 plus 3 becomes 5 through BindLevel.
        /// </summary>
        public void AddBuff_1(string key, int level)
        {
            ServerBuff buff = GetBuff(key);
            if (buff == null)
            {
                buff = BuffManager.CreateBuff(key, level, level);
                if (buff != null)
                {
                    buff.Bind(this);
                    m_buff_list.Add(buff.Packet.Uid, buff);
                }
            }
            else
            {
                // Stacking goes through BindLevel only; the buff is not created or rebound.
                int nextLevel = buff.level + level;
                buff.BindLevel(nextLevel);
            }
        }

        /// <summary>
        /// Passes straight through to the base class.
        /// </summary>
        public override void AddBuff(string key, IFieldObject caster,
            IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            base.AddBuff(key, caster, target, skill, levelFirst, levelLast, ratio);
        }

        ///////////////////////////////////////////////////////////////////////////////////

        public override bool CheckJob(Skill skill)
        {
            // Every skill passes the job check for players.
            return true;
        }

        /// <summary>
        /// Replaces the whole inventory with the packet's items; items the factory cannot build are
        /// skipped.
        /// </summary>
        public void BindItemList(List<PKS_ZC_ITEM> list)
        {
            Inven.Clear();

            foreach (PKS_ZC_ITEM msg in list)
            {
                Items item = ItemsFactory.BindItem(msg);

                if (item != null)
                {
                    if (item.ItemsType == ItemsType.EQUIPMENT && item.IsEquipped)
                    {
                        // Equipped gear without strengthen data gets it created, sized by the VIP
                        // jewel count, and written back into the packet; gear that has it gets
                        // strengthen, star and jewel values rebuilt before BindNature.
                        if (!item.HasStrengthen)
                        {
                            int vipJewelNum = GetVipJewelNum(VipLevel);
                            item.InitStrengthenMsg(vipJewelNum);
                            msg.Strengthen = item.Msg.Strengthen;
                        }
                        else
                        {
                            SetStrengthenNature(item);
                            SetStarPercentage(item);
                            SetJewelNature(item);
                        }

                        item.BindNature();
                    }
                    else if (item.ItemsType == ItemsType.FASHION && item.IsEquipped)
                    {
                        item.BindNature();
                    }

                    // Items not equipped are stored without binding any nature.
                    Inven.AddItem(item.Uid, item);
                }
            }
        }

        //绑定玩家Nature属性
        public void BindPcItemNatures()
        {
            // Adds every equipped item's rebuilt nature into the player's Nature, then the set
            // bonuses, fashion, totems and mount, all with +1.
            List<Items> itemlst = GetAllEquipItems();
            
            foreach (Items item in itemlst)
            {
                SetStrengthenNature(item);
                SetStarPercentage(item);
                SetJewelNature(item);
                item.BindNature();

                ChangeNatures(item.Nature, 1);
            }

            // Bonus bookkeeping is reset to tier 0 with empty values first, so the following Add
            // calls remove nothing old and only add the tier they find.
            Inven.SetStarExtMatures(0, new Dictionary<int, int>());
            AddItemStarExtNature();

            Inven.SetJewelExtMatures(0, new Dictionary<int, int>());
            AddItemJewelExtNature();

            List<Items> fashionLst = GetAllFashionItems();
            foreach (Items item in fashionLst)
            {
                item.BindNature();
                ChangeNatures(item.Nature, 1);
            }

            // Totem values only count when the player has a camp.
            BindTotemNature();

            //是否装备坐骑
            BindMounts();
        }

        /// <summary>
        /// Clears and refills the four totem slots from the info packet, then adds them all into
        /// Nature.
        /// </summary>
        public void BindTotemNature()
        {
            if (Packet_Info.camp != 0)
            {
                Inven.ToTemNatures.Clear();
                Inven.SetTotemNature(1,Packet_Info.Totem1);
                Inven.SetTotemNature(2,Packet_Info.Totem2);
                Inven.SetTotemNature(3,Packet_Info.Totem3);
                Inven.SetTotemNature(4,Packet_Info.Totem4);

                ChangeNatures(Inven.ToTemNatures, 1);
            }
        }

        /// <summary>
        /// Same walk as GetAllEquipItems, keeping only fashion items; slots whose uid is not in the
        /// inventory are skipped.
        /// </summary>
        public List<Items> GetAllFashionItems()
        {
            List<Items> lst = new List<Items>();
            foreach (KeyValuePair<int, ulong> kvp in Inven.EquipList)
            {
                Items eItem = Inven.GetItem(kvp.Value);
                if (eItem != null && eItem.ItemsType == ItemsType.FASHION)
                {
                    lst.Add(eItem);
                }
            }

            return lst;
        }

        /// <summary>
        /// Clears the item's jewel values and rebuilds them from both the normal and the VIP jewel
        /// lists.
        /// </summary>
        public void SetJewelNature(Items item)
        {

            item.ClearJewelNature();


            if (item.Msg.Strengthen.Mosaics.Count > 0)
            {
                BindJewelNature(item, item.Msg.Strengthen.Mosaics);
            }
            if (item.Msg.Strengthen.VipMosaics.Count > 0)
            {
                BindJewelNature(item, item.Msg.Strengthen.VipMosaics);
            }
            
        }

        /// <summary>
        /// Ids of 0 or below are skipped, and ids missing from JewelInfos add nothing; each nature
        /// pair is [key, value].
        /// </summary>
        private void BindJewelNature(Items item, List<int> mosaics)
        {
            foreach (int jewelId in mosaics)
            {
                // Empty holes hold 0 and the VIP list may hold -1, so both are passed over here.
                if (jewelId > 0)
                {
                    Message.Server.Master.Db.Model.JewelInfoModel jewelInfo;
                    if (ServerDataManager.inst.JewelInfos.TryGetValue(jewelId, out jewelInfo))
                    {
                        foreach (int[] nature in jewelInfo.JewelNature)
                        {
                            item.SetJewelNature(nature[0], nature[1]);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Level 0 or below leaves the item's strengthen values untouched; otherwise the refine row
        /// for that level gives values for this item's type index.
        /// </summary>
        public void SetStrengthenNature(Items item)
        {
            Message.Server.Master.Db.Model.EquipRefineModel equipRefineModel;
            if (item.Msg.Strengthen.StrengthenLevel > 0)
            {
                if (ServerDataManager.inst.EquipRefines.TryGetValue(item.Msg.Strengthen.StrengthenLevel, out equipRefineModel))
                {
                    List<int[]> natureList = equipRefineModel.GetNatures(item.ItemTypeIndex);
                    item.BindStrengthenNature(natureList);
                }
            }
        }

        /// <summary>
        /// Only star levels above 1 get a ratio; level 0 or 1 leaves the item's star percentage as
        /// it was.
        /// </summary>
        public void SetStarPercentage(Items item)
        {
            Message.Server.Master.Db.Model.EquipRefineModel equipRefineModel;
            if (item.Msg.Strengthen.StarLevel > 1)
            {
                if (ServerDataManager.inst.EquipRaiseStars.TryGetValue(item.Msg.Strengthen.StarLevel, out equipRefineModel))
                {
                    int ratio = equipRefineModel.Ratio;
                    item.BindStarPercentage(ratio);
                }
            }
        }

        //镶宝石
        public void MosaicJewelNature(Items item, int jewelIndex,int jewelId,bool isVip)
        {
            // Stores the jewel in the chosen slot, adds its values to both item and player, then
            // rebinds the item's totals.
            if (isVip)
            {
                item.Msg.Strengthen.VipMosaics[jewelIndex] = jewelId;
            }
            else
            {
                item.Msg.Strengthen.Mosaics[jewelIndex] = jewelId;
            }

            SetItemJewelNature(item, jewelId,1);

            item.BindNature();
        }

        //摘宝石
        public void ExciseJewelNature(Items item, int jewelIndex, int jewelId, bool isVip)
        {
            // The slot is set to 0 before the lookup, so jewelId must be the id that was in the
            // slot, or the wrong values are taken off.
            if (isVip)
            {
                item.Msg.Strengthen.VipMosaics[jewelIndex] = 0;
            }
            else
            {
                item.Msg.Strengthen.Mosaics[jewelIndex] = 0;
            }
            
            // -1 takes off exactly what MosaicJewelNature added for the same jewel id.
            SetItemJewelNature(item, jewelId,-1);
            item.BindNature();
        }

        /// <summary>
        /// isAdd is 1 to add or -1 to remove; the same signed values go to the item and to the
        /// player's Nature, and an unknown jewel id changes neither.
        /// </summary>
        public void SetItemJewelNature(Items item,int jewelId, int isAdd = 1)
        {
            Message.Server.Master.Db.Model.JewelInfoModel jewelInfo;

            if (ServerDataManager.inst.JewelInfos.TryGetValue(jewelId, out jewelInfo))
            {
                foreach (int[] nature in jewelInfo.JewelNature)
                {
                    item.SetJewelNature(nature[0], nature[1]*isAdd);
                }
                // The player's Nature changes at once, unlike the item, which still needs
                // BindNature.
                ChangeNatures(jewelInfo.JewelNature, isAdd);
            }
        }

        //升星
        public void AddStarPercentage(Items item, int level)
        {
            // Takes the item's old totals off the player, changes the star level, rebuilds, and
            // adds the new totals back; e.g. 100 attack before and 130 after nets +30.
            ChangeNatures(item.Nature, -1);
            item.Msg.Strengthen.StarLevel = level;
            SetStarPercentage(item);
            item.BindNature();
            ChangeNatures(item.Nature, 1);
        }

        //强化
        public void AddStrengthenLevel(Items item, int level)
        {
            // Same remove, rebuild, re-add order as AddStarPercentage, so the player only gains
            // the difference between the old and new strengthen level.
            ChangeNatures(item.Nature, -1);
            item.Msg.Strengthen.StrengthenLevel = level;
            SetStrengthenNature(item);
            item.BindNature();
            ChangeNatures(item.Nature, 1);
        }

        //修改Nature属性值
        public void ChangeNatures(List<int[]> changeNatures, int isAdd = 1)
        {
            // Each entry is [key, value]; isAdd -1 sends each value negated, which is how the
            // paired remove calls undo an earlier add.
            foreach (int[] nature in changeNatures)
            {
                Nature.SetNatureValue(nature[0], nature[1] * isAdd);
            }
        }

        /// <summary>
        /// Dictionary form of the same signed change, used for item, totem and bonus totals.
        /// </summary>
        public void ChangeNatures(Dictionary<int,int> itemNature,int isAdd = 1)
        {
            foreach (KeyValuePair<int, int> nature in itemNature)
            {
                Nature.SetNatureValue(nature.Key, nature.Value * isAdd);
            }
        }

        /// <summary>
        /// Moves the item into the bag and takes its current totals off the player.
        /// </summary>
        public void UnequipItem(Items unequipItem)
        {
            Inven.ItemIntoInventory(unequipItem);
            ChangeNatures(unequipItem.Nature, -1);
        }

        /// <summary>
        /// Walks PunchExchangeRate rows and keeps the ID of the last row whose VipLevel the player
        /// meets, stopping at the first it does not; rows must be in ascending VipLevel order. E.g.
        /// rows (1,0),(2,3),(3,6) with VIP 4 give 2, and VIP below every row gives 0.
        /// </summary>
        public int GetVipJewelNum(int vipLevel)
        {
            DataList dl = DataListManager.inst.GetDataList("PunchExchangeRate");
            int returnValue = 0;
            foreach (var kv in dl)
            {
                int tempVipLevel = kv.Value.GetInt("VipLevel");
                if (vipLevel >= tempVipLevel)
                {
                    returnValue = kv.Value.ID;
                }
                else
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Adds one card slot's value; i picks the columns, e.g. 3 reads "attributeslot3" and
        /// "attrNumslot3". A uid not in the inventory changes nothing.
        /// </summary>
        public void BindItemStat(ulong item_uid, int i)
        {
            Items nItem = Inven.GetItem(item_uid);
            if (nItem != null)
            {
                int typeId = nItem.TypeId;
                DataProperty.Data cardData = DataProperty.DataListManager.inst.GetData("CardReinforce", typeId);
                int natureName = cardData.GetInt("attributeslot" + i.ToString());

                int natureValue = cardData.GetInt("attrNumslot" + i.ToString());
                Nature.SetNatureValue(natureName, natureValue);
            }
        }
        
        /// <summary>
        /// Takes all six card slots (1 to 6) of the item's CardReinforce row off Nature, mirroring
        /// BindItemStat.
        /// </summary>
        public void SetItemReinforceState(ulong oldItemUid)
        {
            for (int i = 1; i < 7; i++)
            {
                int typeId = Inven.GetItem(oldItemUid).TypeId;
                DataProperty.Data cardData = DataProperty.DataListManager.inst.GetData("CardReinforce", typeId);
                int natureName = cardData.GetInt("attributeslot" + i.ToString());
                int natureValue = cardData.GetInt("attrNumslot" + i.ToString());
                Nature.SetNatureValue(natureName, -natureValue);
            }
        }

        /// <summary>
        /// Counts, per jewel tier, how many equipped items qualify, then applies the single tier
        /// found first from the end.
        /// </summary>
        public void AddItemJewelExtNature()
        {
            Inven.JewelExtNums = new Dictionary<int, int>();
            List<Items> items = GetAllEquipItems();

            foreach (Items item in items)
            {
                SetItemJewelExtNum(item);
            }

            Message.Server.Master.Db.Model.StrengthenExtModel strengthenExt = new Message.Server.Master.Db.Model.StrengthenExtModel();
            // Walks the counts from the last enumerated entry back, and the first tier whose count
            // reaches its EquipNum wins; e.g. {1:5, 2:3} with EquipNum 4 each picks tier 1.
            for (int i = Inven.JewelExtNums.Count - 1; i >= 0; i--)
            {
                int key = Inven.JewelExtNums.ElementAt(i).Key;
                int value = Inven.JewelExtNums.ElementAt(i).Value;

                strengthenExt = ServerDataManager.inst.MosaicJewelExts[key];


                if (value >= strengthenExt.EquipNum)
                {
                    // The bonus is only swapped when the winning tier differs from the one
                    // applied; the same tier returns with nothing changed.
                    if (key != Inven.JewelExtNum)
                    {
                        ChangeNatures(Inven.JewelExtMature, -1);
                        Inven.SetJewelExtMatures(key, strengthenExt.ExtMature);
                        ChangeNatures(strengthenExt.ExtMature, 1);
                    }

                    return;
                }
            }

            // No tier qualified, so any applied bonus is taken off and the record returns to tier
            // 0.
            ChangeNatures(Inven.JewelExtMature, -1);
            Inven.SetJewelExtMatures(0, new Dictionary<int, int>());
        }

        /// <summary>
        /// For each tier, an item counts once if every normal jewel and every VIP jewel other than
        /// -1 reaches that tier's CheckLevel.
        /// </summary>
        public void SetItemJewelExtNum(Items equip)
        {
            if (equip.HasStrengthen)
            {
                foreach (KeyValuePair<int, Message.Server.Master.Db.Model.StrengthenExtModel> jewelExt
                    in ServerDataManager.inst.MosaicJewelExts)
                {//若装备上全为打孔并且为宝石
                    bool isCheckLevel = true;
                    foreach (int jewId in equip.Msg.Strengthen.Mosaics)
                    {
                        // An empty hole ends the whole method, so tiers not yet checked for this
                        // item are not counted.
                        if (jewId == 0)
                        {
                            return;
                        }
                        else
                        {
                            if (!CheckJewelLevel(jewelExt.Value.CheckLevel, jewId))
                            {
                                isCheckLevel = false;
                                break;
                            }
                        }
                    }
                    if (isCheckLevel)
                    {
                        foreach (int jewId in equip.Msg.Strengthen.VipMosaics)
                        {
                            if (jewId == 0)
                            {
                                return;
                            }
                            // -1 in the VIP list is skipped rather than treated as an empty hole.
                            if (jewId == -1)
                            {
                                continue;
                            }
                            else
                            {
                                if ( !CheckJewelLevel(jewelExt.Value.CheckLevel, jewId ))
                                {
                                    isCheckLevel = false;
                                    break;
                                }
                            }
                        }
                    }
                    if (isCheckLevel)
                    {
                        int num;

                        if (Inven.JewelExtNums.TryGetValue(jewelExt.Key, out num))
                        {
                            Inven.JewelExtNums[jewelExt.Key]++;
                        }
                        else
                        {
                            Inven.JewelExtNums.Add(jewelExt.Key, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unknown jewels count as level 0, so they only pass a CheckLevel of 0 or below.
        /// </summary>
        private bool CheckJewelLevel(int checkLevel, int jewelId)
        {
            int jewLevel = GetJewelLevel(jewelId);
            if (jewLevel >= checkLevel)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when the jewel id is not in JewelInfos.
        /// </summary>
        private int GetJewelLevel( int jewelId)
        {
            Message.Server.Master.Db.Model.JewelInfoModel jewelInfo;
            if (ServerDataManager.inst.JewelInfos.TryGetValue(jewelId, out jewelInfo))
            {
                return jewelInfo.JewelLevel;
            }
            return 0;
        }


        /// <summary>
        /// Same tier selection as AddItemJewelExtNature, using star counts and the RaiseStarExts
        /// table.
        /// </summary>
        public void AddItemStarExtNature()
        {
            Inven.StarExtNums = new Dictionary<int, int>();
            List<Items> items = GetAllEquipItems();
            foreach (Items item in items)
            {
                SetItemStarExtNum(item);
            }

            Message.Server.Master.Db.Model.StrengthenExtModel strengthenExt = new Message.Server.Master.Db.Model.StrengthenExtModel();
            for (int i = Inven.StarExtNums.Count - 1; i >= 0; i--)
            {
                int key = Inven.StarExtNums.ElementAt(i).Key;
                int value = Inven.StarExtNums.ElementAt(i).Value;

                strengthenExt = ServerDataManager.inst.RaiseStarExts[key];

                // The first tier from the end whose count reaches EquipNum is applied, swapping
                // out the old bonus only if the tier changed.
                if (value >= strengthenExt.EquipNum)
                {
                    if (key != Inven.StarExtNum)
                    {
                        ChangeNatures(Inven.StarExtMature, -1);
                        Inven.SetStarExtMatures(key, strengthenExt.ExtMature);
                        ChangeNatures(strengthenExt.ExtMature, 1);
                    }

                    return;
                }
            }

            ChangeNatures(Inven.StarExtMature, -1);
            Inven.SetStarExtMatures(0, new Dictionary<int, int>());
        }

        /// <summary>
        /// Counts the item toward each star tier whose CheckLevel its star level reaches, stopping
        /// at the first tier above it; e.g. star 5 with CheckLevels 3, 5, 7 counts tiers 1 and 2.
        /// </summary>
        public void SetItemStarExtNum(Items equip)
        {
            if (equip.HasStrengthen)
            {
                int paoStarLevel = equip.Msg.Strengthen.StarLevel;

                foreach (KeyValuePair<int, Message.Server.Master.Db.Model.StrengthenExtModel> starExt
                    in ServerDataManager.inst.RaiseStarExts)
                {
                    // The break relies on RaiseStarExts being enumerated in ascending CheckLevel
                    // order.
                    if (paoStarLevel >= starExt.Value.CheckLevel)
                    {
                        int num;

                        if (Inven.StarExtNums.TryGetValue(starExt.Key, out num))
                        {
                            Inven.StarExtNums[starExt.Key]++;
                        }
                        else
                        {
                            Inven.StarExtNums.Add(starExt.Key, 1);
                        }
                    }
                    else
                    {
                        break;
                    }
                }


            }
        }

        //获取人物随身装备
        public List<Items> GetAllEquipItems()
        {
            // Resolves each equip slot's uid in the inventory and keeps only equipment; missing
            // uids are skipped.
            List<Items> lst = new List<Items>();
            foreach (KeyValuePair<int,ulong> kvp in Inven.EquipList)
            {
                Items eItem = Inven.GetItem(kvp.Value);
                if (eItem != null && eItem.ItemsType == ItemsType.EQUIPMENT)
                {
                    lst.Add(eItem);
                }
            }

            return lst;
        }

        /// <summary>
        /// Looks the item up by equip slot through the inventory.
        /// </summary>
        public Items GetEquipItem(int equip_index)
        {
            return Inven.GetItemEquip(equip_index);
        }

        /// <summary>
        /// Stores each pet by Uid, replacing any with the same Uid, and records its slot when
        /// EquipIndex is above 0.
        /// </summary>
        public void BindPet(PKS_ZC_PET_LIST petInfos)
        {
            foreach (PKS_ZC_PET pet in petInfos.Pets)
            {
                Pet petItem = new Pet();
                petItem.Init(pet, this);
                
                Inven.PetList[pet.Uid] = petItem;
                // Slot 0 and negative slots are not recorded as equipped.
                if (pet.EquipIndex > 0)
                {
                    Inven.EquipPetList[pet.EquipIndex] = pet.Uid;
                }

            }

            //MOUNTS
            foreach (PKS_ZC_MOUNT_PET mounts in petInfos.Mounts)
            {
                Inven.MountsList[mounts.TypeId] = mounts;

                // Mounts are stored by TypeId, and one with EquipIndex 0 becomes the current
                // mount; if several have 0, the last one wins.
                if (mounts.EquipIndex == 0)
                {
                    Pet petItem = new Pet();
                    petItem.Init(mounts, this);

                    Inven.CurrentMounts = petItem;
                }
            }
        }

        //绑定坐骑属性
        public void BindMounts()
        {
            // Adds the current mount's moving-speed ratio under nature key 62, and only when that
            // ratio is positive.
            if (Inven.CurrentMounts != null)
            {
                Pet mounts = Inven.CurrentMounts;
                if (mounts.Nature.EFF_MOVING_SPEED_RATIO > 0)
                {
                    Dictionary<int, int> mountsMove = new Dictionary<int, int>();
                    mountsMove.Add(62, mounts.Nature.EFF_MOVING_SPEED_RATIO);
                    ChangeNatures(mountsMove, 1);
                }
            }
        }

        /// <summary>
        /// Clears this player's pets from the map, then spawns those in slots 1 to 3; other slots
        /// and uids missing from PetList are skipped. CurrentMap must be set, as EnterZone ensures.
        /// </summary>
        public void LoadingPets()
        {
            //载入宠物进地图
            if (Inven.EquipPetList.Count > 0)
            {
                CurrentMap.RemovePcPet(Uid);
                foreach (KeyValuePair<int, ulong> equipPet in Inven.EquipPetList)
                {
                    Pet petItem;
                    // Only slots 1, 2 and 3 spawn a pet.
                    switch (equipPet.Key)
                    {
                        case 0:
                            break;
                        case 1:
                        case 2:
                        case 3:
                            if (Inven.PetList.TryGetValue(equipPet.Value, out petItem))
                            {
                                CurrentMap.CreatePet(petItem);
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Returns null when the uid is not in PetList.
        /// </summary>
        public Pet GetPetByUid(ulong uid)
        {
            Pet pet;
            Inven.PetList.TryGetValue(uid, out pet);
            return pet;
        }

        /// <summary>
        /// Returns the first pet of that type whose EquipIndex is below 0, or null.
        /// </summary>
        public Pet GetPetByTypeId(int typeId)
        {
            foreach (KeyValuePair<ulong, Pet> item in Inven.PetList)
            {
                if (typeId == item.Value.TypeId && item.Value.EquipIndex < 0)
                {
                    return item.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取注入技能TagTypeId
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public int GetPetTagByTypeId(int typeId)
        {
            // Reads TypeID from the "pet" row; a missing row gives -7.
            Data data = DataListManager.inst.GetData("pet", typeId);

            if (data != null)
            {
                int skillTagTypeId = data.GetInt("TypeID");
                return skillTagTypeId;
            }
            else
            {
                return -7;
            }
        }

        /// <summary>
        /// Starts the pet's death sequence; inventory removal is handled by RemovePets.
        /// </summary>
        public void MapRemovePet(Pet pet)
        {
            pet.OnDeadBegin();
        }

        /// <summary>
        /// 删除过期宠物
        /// </summary>
        /// <param name="removePets"></param>
        public void RemovePets(List<Pet> removePets)
        {
            // Removes each pet from the inventory and lists its uid in one message, sent even when
            // the list is empty; client must be bound.
            PKS_ZC_REMOVE_PET removesMsg = new PKS_ZC_REMOVE_PET();
            foreach (Pet pet in removePets)
            {
                Inven.RemovePet(pet);
                removesMsg.PetUids.Add(pet.PetUid);

            }
            client.Write(removesMsg);
        }

        public List<PKS_ZC_PET_INFO> PetList
        {
            get { return petList; }
            set { petList = value; }
        }

        public void AddPet(ulong pet_uid, Pet pet)
        {
        }

        public void RemovePet(int pet_uid)
        {
        }

        public Pet GetPet(int pet_uid)
        {
            Pet pet = null;
            return pet;
        }


        /// <summary>
        /// Linear scan of petList for the first entry with that type id; null if none.
        /// </summary>
        public PKS_ZC_PET_INFO FindPet(int petId)
        {
            PKS_ZC_PET_INFO pet_info = null;
            foreach (PKS_ZC_PET_INFO p in petList)
            {
                if (p.type_id == petId)
                {
                    pet_info = p;
                    break;
                }
            }
            return pet_info;
        }
        /// <summary>
        /// Same scan keyed by pet uid; null if none.
        /// </summary>
        public PKS_ZC_PET_INFO GetPetMsg(ulong petUid)
        {
            PKS_ZC_PET_INFO pet_info = null;
            foreach (PKS_ZC_PET_INFO p in petList)
            {
                if (p.pet_uid == petUid)
                {
                    return p;
                }
            }
            return null;
        }

        protected List<PKS_ZC_PET_INFO> petList = new List<PKS_ZC_PET_INFO>();

        /// <summary>
        /// The three data getters read the player's Job row, so Init(PKS_ZC_CHARACTER_INFO) must
        /// have run.
        /// </summary>
        public override int GetDataInt(string key)
        {
            return JobData.GetInt(key);
        }

        public override float GetDataFloat(string key)
        {
            return JobData.GetFloat(key);
        }

        public override string GetDataString(string key)
        {
            return JobData.GetString(key);
        }

        /// <summary>
        /// Attack type is the job's "Tag" value.
        /// </summary>
        public override int AttackType
        {
            get { return jobData.GetInt("Tag"); }
        }

        public int NextAngle { get; set; }

        protected string sex = "m";
        public string Sex
        {
            get { return sex; }
        }
        public int NewSex { get; set; }

        /// <summary>
        /// After the base stores the value, the matching stat-packet entry is updated, or added if
        /// missing, so later broadcasts carry it without a full BindPacketStat.
        /// </summary>
        public override void Set(string key, object value)
        {
            base.Set(key, value);

            //stat 패킷 갱신 필요
            DataProperty.Property p = Get(key);
            // Float values are cut to int the same way as in BindPacketStat, e.g. 3.9 becomes 3.
            PKS_ZC_PROPERTY zp = m_msg_stat.property_list.Find((PKS_ZC_PROPERTY zc_p) => { return (zc_p.key == key); });
            if (zp != null)
            {
                if (p.Type == DataProperty.ValueType.FLOAT)
                    zp.value = (int)p.GetFloat();
                else
                    zp.value = p.GetInt();
            }
            else
            {
                zp = new PKS_ZC_PROPERTY();
                zp.key = key;
                if (p.Type == DataProperty.ValueType.FLOAT)
                    zp.value = (int)p.GetFloat();
                else
                    zp.value = p.GetInt();
                m_msg_stat.property_list.Add(zp);
            }
        }
        
        public int VipLevel { get; set; }

        public int GetDiamond() { return 0; }
        public int GetGold() { return 0; }

        public void Interact(IFieldObject sender, string message, string argString, int argInt, float argFloat)
        {
        }

        public void Interact(string message, string argString, int argInt, float argFloat)
        {
        }

        public void InteractResponser(string instance_name, string funcName, IFieldObject responser)
        {
        }

        public List<int[]> AddRewards(List<int[]> rewards, int infoType = 1, bool isSendEmail = true)
        {
            return null;
        }

    }
}
