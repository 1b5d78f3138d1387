/*
 * Server-side base for each battle entity on a field map: it keeps position, target and attacker
 * records, buffs and timed status locks, a state machine, movement along paths, stats and skill
 * casting, and it sends packets to every player on its map. Update takes milliseconds, converts
 * them to seconds and runs the frame in order: client messages, pending state switch and state
 * tick, skill timers, buffs and status countdowns, then the subclass hook. ChangeState only
 * records a request that the next UpdateFSM applies, so states must be registered (InitFSM) before
 * the first Update. Attacks and skills build damage packets through CalcDamage, which predicts HP
 * without applying it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;

using DataProperty;
using MasterServerLib;
using MasterServerLib.Interface;
using Message.Server.Game.Protocol.ZC;

using Logger;

using UnityEngine;

using Message.Server.Game.Protocol.CZ;

using Util;

namespace ServerBattle
{
/// <summary>
/// The constructor is internal, so instances are made only inside this assembly; subclasses supply
/// type, radius, the state table and the On* hooks, while the bookkeeping below is shared by all of
/// them.
/// </summary>
public class FieldObject : IFieldObject
{
    protected int uid;
    protected int instance_id;
    protected DataObject obj;
    //Position
    protected Vec2 m_position;
    protected ServerFieldMap m_currentMap;
    //Path Finding
    protected Vec2 m_destination;
    /// <summary>
    /// Set to true by SetDestination and cleared by InitPath; CheckDestination() reports it so a
    /// movement state can tell that a new path has to be built before moving.
    /// </summary>
    protected bool requireInitPath;
    //Targeting
    protected Vec2 m_begin_position;
    protected int m_target_id;
    protected TYPE m_target_type;
    protected int m_trigger_id;
    protected int attacker_id;
    protected TYPE attackerType;
    protected int m_killer_id;
    /// <summary>
    /// Distinct FIELDPLAYER instance ids that have hit this object, oldest first; SetAttackerIds
    /// caps the list at attackerIdMaxCount by dropping the oldest entry.
    /// </summary>
    protected List<int> attackerIds;
    private int attackerIdMaxCount = 50;
    protected TYPE killerType;
    /// <summary>
    /// Instance ids of attackers whose hits left HP above zero, added without duplicates by
    /// CalcHit; this class never trims the list.
    /// </summary>
    public List<int> part_id; //파트 아이디

    // SPD
    private float m_time_token = 0f;

    // HP
    private float m_time_token1 = 0f;

    // Pet State
    private int petState = 0;

    //Owner by Pet
    protected FieldObject owner;
 
    /// <summary>
    /// Every collection is allocated here so the buff, skill and logging methods can use them
    /// without null checks. m_buff_tick of 1 makes normal buffs tick once per second. m_msg_skill
    /// is not allocated here, so Packet_Skill is null until it is assigned, and CastSkill and
    /// KnockFly(IFieldObject, double) dereference it.
    /// </summary>
    internal FieldObject()
    {
        m_buff_list = new Dictionary<uint, ServerBuff>();
        m_special_buff_list = new Dictionary<uint, ServerBuff>();
        cardBuffList = new Dictionary<uint, ServerBuff>();
        buffDamage = new Dictionary<string, float>();
        m_buff_tick = 1f;
        m_states = new Dictionary<CharacterState, IServerFsm>();
        m_move_from = new Vec2();
        m_move_to = new Vec2();
        objectAngle = new Vec2(0,0);
        m_speed_scale = 1;
        m_msg_hp = new PKS_ZC_CHARACTER_HP();

        KnockFlyDestination = new Vec2(0,0);
        nature = new Nature();
        myNature = new PKS_ZC_NATURELIST();

        skillsManager = new SkillManager();
        logV2 = new Dictionary<int, Vec2>();
        logTargetId = new Dictionary<int, SkillTargetInfo>();
        skillDamageList = new List<int>();
        skillList = new List<TimerSkill>();
        removeList = new List<TimerSkill>();

        //FieldObject
        m_position = Vec2.zero;
        m_destination = Vec2.zero;
        //Targeting
        m_begin_position = Vec2.zero;
        m_target_type = TYPE.BASE_OBJECT;
        attackerIds = new List<int>();
        part_id = new List<int>();

        rewardString = String.Empty;

        mHitDelayTime = -1;

        m_msg_buff = new PKS_ZC_BUFFS();

        questSkillStreamList = new List<Message.Server.Game.Protocol.CZ.PKS_CZ_CHARACTER_SKILL>();
        isNotSkill = false;
        isFollow = false;
        isInvincible = false;
        isAutoAttack = false;

        KnockFlyTime = 0.1f;
        ChargeSpeedScale = 3f;

        timeNotMove = 0f;
        isNotMove = false;
        isInvincible = false;

    }


    // static
    public virtual TYPE type
    {
        get
        {
            return TYPE.BASE_OBJECT;
        }
    }

    /// <summary>
    /// Added, for both this object and the target, to the reach in IsInRange, so two default
    /// objects touch when their centres are 1 unit apart.
    /// </summary>
    public virtual float radius
    {
        get
        {
            return 0.5f;
        }
    }

    /// <summary> 고유 Uid </summary>
    public int Uid { get { return uid; } }
    /// <summary> InstanceId </summary>
    public int Instance_id { get { return instance_id; } }
 
    /// <summary> 데이타 오브젝트 </summary>
    public DataObject Obj { get { return obj; } }
    /// <summary> 위치 </summary>
    public Vec2 Position
    {
        get
        {
            return this.m_position;
        }
        set
        {
            this.m_position = value;
        }
    }

    /// <summary> 현재 위치한 맵 </summary>
    public ServerFieldMap CurrentMap
    {
        get
        {
            return this.m_currentMap;
        }
    }

    /// <summary> 목적지 </summary>
    public Vec2 Destination
    {
        get
        {
            return this.m_destination;
        }
    }

    /// <summary> 이동 시작 위치 </summary>
    public Vec2 BeginPosition
    {
        get
        {
            return this.m_begin_position;
        }
    }

    /// <summary> 타겟 Instance_id </summary>
    public int TargetId
    {
        get
        {
            return this.m_target_id;
        }
    }

    /// <summary> 타겟 Type </summary>
    public TYPE TargetType
    {
        get
        {
            return this.m_target_type;
        }
    }

    /// <summary> Trigger Instance_id </summary>
    public int TriggerId
    {
        get
        {
            return this.m_trigger_id;
        }
    }

    /// <summary> 어택커 Instance_id </summary>
    public int Attacker_Id
    {
        get
        {
            return this.attacker_id;
        }
    }

    /// <summary> 어택커 Type </summary>
    public TYPE AttackerType
    {
        get
        {
            return this.attackerType;
        }
    }

    /// <summary> 맨 마지막에 때린 사람 </summary>
    public int Killer_Id
    {
        get
        {
            return this.m_killer_id;
        }
    }

    public List<int> AttackerIds
    {
        get
        {
            return this.attackerIds;
        }
        set
        {
            attackerIds = value;
        }
    }

    /// <summary> 어택커 Type </summary>
    public TYPE KillerType
    {
        get
        {
            return this.killerType;
        }
    }

    public float Time_Token
    {
        get
        {
            return m_time_token;
        }
        set
        {
            m_time_token = value;
        }
    }

    public float Time_Token1
    {
        get
        {
            return m_time_token1;
        }
        set
        {
            m_time_token1 = value;
        }
    }

    // Pet State
    public int PetState
    {
        get
        {
            return this.petState;
        }
        set
        {
            this.petState = value;
        }
    }

    #region BindObject

    public IFieldObject Owner
    {
        get
        {
            return this.owner;
        }
    }

    #endregion

    public virtual int GetUID() 
    {
        return 0;
    }

    protected void SetUid(int uid)
    {
        this.uid = uid;
    }

    public virtual void SetInstanceId(int id)
    {
        this.instance_id = id;
    }

    private double life = 0;
    public double Life
    {
        get
        {
            return this.life;
        }
        set
        {
            this.life = value;
        }
    }
    public void SetLife(double life)
    {
        this.life = life;
    }

    private FieldObject tempTarget;
    /// <summary>
    /// The setter casts to FieldObject, so an IFieldObject of any other class throws
    /// InvalidCastException; null is stored as null.
    /// </summary>
    public IFieldObject TempTarget
    {
        get
        {
            return this.tempTarget;
        }
        set
        {
            this.tempTarget = (FieldObject)value;
        }
    }

    private bool isKnockFlyDeath = false;
    public bool IsKnockFlyDeath
    { 
        get
        {
            return isKnockFlyDeath;
        }
    }

    private string rewardString;
    protected float mHitDelayTime = -1;
    public virtual float HitDelayTime 
    {
        get
        {
            return mHitDelayTime;
        }
        set
        {
            mHitDelayTime = value;
        }
    }

    public virtual float GetHitDelayTime()
    {        
        return 0;
    }

    protected PKS_ZC_BUFFS m_msg_buff;
    protected PKS_ZC_CHARACTER_SKILL m_msg_skill;

    /// <summary> 보이는 버프 목록 패킷 </summary>
    public PKS_ZC_BUFFS Packet_Buff
    {
        get
        {
            // The packet is one reused instance rebuilt on each read: visible normal buffs first,
            // then visible special buffs, while card buffs are never included. A caller that keeps
            // the returned object sees its contents change on the next read.
            m_msg_buff.Buffs.Clear();

            foreach (KeyValuePair<uint, ServerBuff> ele in m_buff_list)
            {
                if (ele.Value.isvisible)
                {
                    m_msg_buff.Buffs.Add(ele.Value.Packet);
                }
            }

            foreach (KeyValuePair<uint, ServerBuff> ele in m_special_buff_list)
            {
                if (ele.Value.isvisible)
                {
                    m_msg_buff.Buffs.Add(ele.Value.Packet);
                }
            }

            return m_msg_buff;
        }
    }

    public PKS_ZC_CHARACTER_SKILL Packet_Skill
    {
        get
        {
            return m_msg_skill;
        }
    }

    /// <summary>
    /// These read the active state object, not the pending request, so right after ChangeState they
    /// still report the old state until the next UpdateFSM.
    /// </summary>
    public bool IsState_Idle
    {
        get { return State == CharacterState.Idle; }
    }

    public bool IsState_Move
    {
        get { return State == CharacterState.Run; }
    }

    public bool IsState_Attack
    {
        get { return State == CharacterState.Attack; }
    }

    public bool IsState_Dead
    {
        get { return State == CharacterState.Dead; }
    }

    public bool IsState_Skill
    {
        get { return State == CharacterState.Skill; }
    }

    /// <summary>
    /// Overridden by subclasses; KnockFly(IFieldObject, double) consults IsNotKnockFly on the
    /// target before pushing it.
    /// </summary>
    public virtual bool IsNotHit
    {
        get { return false; }
    }

    public virtual bool IsNotKnockFly
    {
        get { return false; }
    }

    /// <summary> 업데이트 </summary>
    public virtual void Update(double dt)
    {
        // dt arrives in milliseconds, so 16 gives 0.016 seconds; everything after this point,
        // including buff ticks and status countdowns, works in seconds.
        float deltaTime = (float)(dt * 0.001f);
        m_time_total += deltaTime;

        OnUpdateClientMsg();

        // UpdateFSM applies any state change queued during the previous frame before ticking, so a
        // state entered here gets its OnStart before its first OnUpdate.
        UpdateFSM(deltaTime);
        OnUpdateSkill(deltaTime);
        OnUpdateBuff(deltaTime);

        OnUpdate(deltaTime);
    }

    public virtual void SetEnemy(TYPE target_type, int target_instance_id)
    {
        OnSetEnemy(target_type, target_instance_id);
    }

    public void SetTrigger(int target_instance_id)
    {
        OnSetTrigger(target_instance_id);
    }

    /// <summary>
    /// m_msg_move exists only after InitMoveValue has run, hence the null check; m_target_id itself
    /// is left for OnReleaseTarget to clear.
    /// </summary>
    public void ReleaseTarget()
    {
        if( m_msg_move != null )  m_msg_move.target_id = 0;
        OnReleaseTarget();
    }

    /// <summary> 타겟을 얻어온다  </summary>
    public virtual IFieldObject GetTarget()
    {
        // Returns null when no target is set or the object is not on a map; the lookup is by
        // instance id only, because GetNearbyFieldObject ignores the type argument.
        FieldObject target = null;
        if (this.TargetId != 0 && this.CurrentMap != null)
        {
            target = (FieldObject)this.GetNearbyFieldObject((int)this.TargetType, this.TargetId);
        }
        return target;
    }

    /// <summary>
    /// Copies the map's FieldObject list into an interface list; unlike GetEnemyInRange it needs
    /// CurrentMap to be set. With the defaults, instance_id -1 and limit 5 are passed to the map as
    /// they are.
    /// </summary>
    public List<IFieldObject> GetFieldObjectInRange(Vec2 center, float range, TYPE type, int instance_id = -1, int limit = 5)
    {
        List<IFieldObject> fieldObjectList = new List<IFieldObject>();
        List<FieldObject> objectList = this.CurrentMap.GetFieldObjectInRange(center, range, type, instance_id, limit);
        foreach (FieldObject o in objectList)
        {
            fieldObjectList.Add(o);
        }
        return fieldObjectList;
    }

    /// <summary> range 내에 있는지 확인 </summary>
    public bool IsInRange(FieldObject target, float range)
    {
        // Compares the squared distance with the squared reach to avoid a square root: with range
        // 2 and both radii 0.5 the reach is 3, so the target counts as in range while its centre
        // is within 3 units (squared limit 9).
        if (target != null)
        {
            float distance = ZooUtil.GetDistancePower(target.Position, this.Position);
            return distance <= (float)Math.Pow(range + this.radius + target.radius, 2);
        }
        return false;
    }

    public IFieldObject GetNearestFieldObjectInRange(Vec2 center, float range, TYPE type)
    {
        return this.CurrentMap.GetNearestFieldObjectInRange(center, range, type);
    }

    /// <summary>
    /// An id of 0 means no object and returns null without a map lookup; target_type is not used,
    /// and CurrentMap must be set.
    /// </summary>
    public IFieldObject GetNearbyFieldObject(int target_type, int instance_id)
    {
        if (instance_id == 0)
        {
            return null;
        }

        FieldObject fo = null;

        fo = this.CurrentMap.GetFieldObject(instance_id);

        return fo;
    }

    //공격자와 죽인 사람을 기록
    public void SetKillerId(TYPE attacker_type, int attacker_instance_id)
    {
        // Each call overwrites the previous killer; CalcHit calls this once HP reaches zero, so
        // the last hit that finishes the object wins.
        this.m_killer_id = attacker_instance_id;
        this.killerType = attacker_type;
    }

    public void SetAttackerId(TYPE type, int id)
    {
        this.attacker_id = id;
        this.attackerType = type;
    }

    /// <summary>
    /// Only player attackers are recorded, each once. With 50 ids already stored, a new id removes
    /// the entry at index 0 before being appended, so the list stays at 50 and keeps the most
    /// recent attackers.
    /// </summary>
    public void SetAttackerIds(TYPE type, int id)
    {
        if (type == TYPE.FIELDPLAYER && !attackerIds.Contains(id))
        {
            if (attackerIds.Count >= attackerIdMaxCount)
            {
                attackerIds.RemoveAt(0);
            }
            attackerIds.Add(id);
        }
    }

    protected virtual bool InDungeonMap()
    {
        return false;
    }

    public virtual void CritCntInDungeon(IFieldObject attacker, IFieldObject target)
    {
    }

    public virtual void DamageCntInDungeon()
    {
    }

    public virtual void DodgeCntInDungeon(IFieldObject attacker, IFieldObject target)
    {
    }

    public virtual void BindPacketInfo()
    {

    }

    // Event들 for 상태처리
    public virtual void OnSetEnemy(TYPE target_type, int target_instance_id)
    {
    }

    // sleep에 있는 무언가를 타겟으로 잡을 경우
    protected virtual void OnSetTrigger(int target_instance_id)
    {
    }

    protected virtual void OnSetCollect(int target_instance_id)
    {
    }

    protected virtual void OnReleaseTarget()
    {
    }

    public virtual void OnAttack(FieldObject target)
    {
    }

    public virtual void CheckActivateSkill()
    {
    }

    public virtual void OnHit(IFieldObject attacker, int final_damage, int type = 0)
    {
    }

    /// <summary>
    /// Public entry that runs the OnDead hook; it changes no state itself.
    /// </summary>
    public void Dead()
    {
        OnDead();
    }

    public virtual void OnDeadBegin()
    {
    }

    protected virtual void OnDead()
    {
    }

    protected virtual void OnUpdate(double dt)
    {
    }

    protected virtual void OnUpdateClientMsg()
    {
    }

    public virtual int CurrentMapId
    {
        get
        {
            return 0;
        }
    }

    /// <summary> similar function: GetFieldObjectInRange </summary>
    public List<IFieldObject> GetEnemyInRange(Vec2 center, float range, int instance_id = -1, int limit = 5, bool alive = true)
    {
        // With no map the result is an empty list; passing this object lets the map decide which
        // objects count as enemies.
        List<IFieldObject> fieldobjectList = new List<IFieldObject>();

        if (this.CurrentMap != null)
        {
            List<FieldObject> objectList = this.CurrentMap.GetEnemyInRange(this, center, range, instance_id, limit, alive);
            foreach (FieldObject o in objectList)
            {
                fieldobjectList.Add(o);
            }
        }
        return fieldobjectList;
    }

    private bool revive;
    public bool Revive
    {
        get { return this.revive; }
        set { this.revive = value; }
    }

    private double sarcasmTckTime;
    private double sarcasmUpdatedTime;

    //if sarcasmTckTime
    public bool CheckSarcasmTime(double deltaTime)
    {
        // Throttles an action to once per sarcasmTckTime. With a period of 2 and calls every 0.5,
        // the first three calls return false and the fourth returns true and restarts the count;
        // any overshoot past the period is discarded. A period of zero or less always returns
        // true.
        if (sarcasmTckTime > 0)
        {
            sarcasmUpdatedTime += (float)deltaTime;
            if (sarcasmUpdatedTime < sarcasmTckTime)
            {
                return false;
            }
            else
            {
                sarcasmUpdatedTime = 0;
                return true;
            }
        }

        return true;
    }

    /// <summary>
    /// Sets a new period and restarts the accumulation; passing 0 turns the throttle off.
    /// </summary>
    public void SetSarcasmTime(double deltaTime)
    {
        this.sarcasmTckTime = deltaTime;
        this.sarcasmUpdatedTime = 0;
    }

    /// <summary>
    /// Reuses the caller's packet: clears its damage list, fills attacker and speed, turns this
    /// object toward the target (ObjectAngle becomes the unnormalised offset to the target) and
    /// appends one damage entry.
    /// </summary>
    public virtual void AttackTarget(PKS_ZC_CHARACTER_ATTACK msg, FieldObject target)
    {
        msg.damage_list.Clear();
        msg.attacker_id = this.Instance_id;
        msg.attack_speed = Nature.AttackSpeed;
        ObjectAngle = target.Position - Position;
        msg.damage_list.Add(this.GetFinalDamagePacket(target, "SCP_BATTLE_ATTACK_BEFORE", "SCP_BATTLE_DAMAGE", "SCP_BATTLE_HIT", "SCP_BATTLE_ATTACK_AFTER", null));
    }

    /// <summary>
    /// Runs the attack scripts in a fixed order: BEFORE, DAMAGE (a dictionary whose four entries
    /// are cast directly, so a missing key or wrong type throws), CalcDamage, HIT and CRIT with the
    /// computed damage, then AFTER. The damage is also stored on the target as HIT_DAMAGE before
    /// the hit scripts run.
    /// </summary>
    private PKS_ZC_DAMAGE GetFinalDamagePacket(FieldObject target, string beforeScript, string damageScript, string hitScript, string afterScript, Skill skill = null)
    {
        IntegrationManager.SCP_BATTLE_ATTACK_BEFORE(this, target);

        bool is_block = false;
        bool is_dodge = false;
        bool is_critical = false;
        int damage = 0;
        {
            var damageValues = IntegrationManager.SCP_BATTLE_DAMAGE(this, target, false, true);

            is_block = (bool)damageValues["is_block"];
            is_dodge = (bool)damageValues["is_dodge"];
            is_critical = (bool)damageValues["is_critical"];
            damage = (int)damageValues["damage"];
        }

        // A dodge outranks a block: when the script reports both, the packet shows DODGE.
        PKS_ZC_DAMAGE.RESULT_TYPE damageResultType = PKS_ZC_DAMAGE.RESULT_TYPE.NONE;
        if (is_dodge)
        {
            damageResultType = PKS_ZC_DAMAGE.RESULT_TYPE.DODGE;
        }
        else if (is_block)
        {
            damageResultType = PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED;
        }

        PKS_ZC_DAMAGE dmg = this.CalcDamage(target, damageResultType, damage, is_critical);

        target.SetInt("HIT_DAMAGE", dmg.damage);
        IntegrationManager.SCP_BATTLE_HIT(this, target, dmg.damage);
        IntegrationManager.SCP_BATTLE_CRIT(this, target, dmg.damage, is_critical);

        // CalcDamage only projected the HP; this reads the target's HP again after the hit scripts
        // so the packet carries the value as it now stands.
        dmg.hp_result = target.Nature.CAL_HP;

        IntegrationManager.SCP_BATTLE_ATTACK_AFTER(this, target);

        return dmg;
    }




    /// <summary> HP 정보를 준다. </summary>
    protected PKS_ZC_DAMAGE CalcDamage(FieldObject target, PKS_ZC_DAMAGE.RESULT_TYPE type, int damage, bool is_critical)
    {
        // Predicts the outcome without changing the target's HP. Unless blocked or dodged, HP is
        // reduced and floored at 0: CAL_HP 30 with damage 50 gives hp_result 0 and type DEAD,
        // while the packet still reports damage 50. Blocked or dodged hits keep the current HP but
        // still report the damage value.
        PKS_ZC_DAMAGE dmg_msg = new PKS_ZC_DAMAGE();
        int hp = target.Nature.CAL_HP;
        if (type != PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED && type != PKS_ZC_DAMAGE.RESULT_TYPE.DODGE)
        {
            hp = Math.Max(0, hp - damage);
            if (hp == 0)
            {
                type = PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;
            }
        }
        dmg_msg.target_id = target.Instance_id;

        dmg_msg.type = type;
        dmg_msg.damage = damage;
        dmg_msg.damage_fixed = 0;
        dmg_msg.is_critical = is_critical;
        dmg_msg.hp_result = hp;

        // When the hit is fatal, this object drops its own target if the target is already gone or
        // is the one just killed, so it does not keep chasing a dead object.
        if (type
         == PKS_ZC_DAMAGE.RESULT_TYPE.DEAD)
        {
            FieldObject targetFieldObj = (FieldObject)this.GetTarget();
            if (targetFieldObj == null)
            {
                this.ReleaseTarget();
            }
            else if (targetFieldObj != null && target != null && targetFieldObj.instance_id == target.instance_id)
            {
                this.ReleaseTarget();
            }
        }
        return dmg_msg;
    }

    /// <summary>
    /// Applies a hit to this object: ignored when the active state is Dead or while invincible. HP
    /// is lowered through AddHP, which clamps to the 0..max range and fires onChangeHp on the
    /// buffs, and player attackers are recorded. A surviving hit adds the attacker to part_id; a
    /// fatal one records the killer and starts death handling.
    /// </summary>
    protected virtual void CalcHit(TYPE attacker_type, int attacker_instance_id, int final_damage)
    {
        if (this.IsState_Dead || this.isInvincible)
        {
            return;
        }

        this.AddHP(-final_damage);
        this.BindPacketInfo();
        this.SetAttackerIds(attacker_type, attacker_instance_id);
        if (this.Nature.CAL_HP <= 0)
        {
            this.SetKillerId(attacker_type, attacker_instance_id);            
            if (m_fsm != null)
            {
                // Death is queued only when neither the pending nor the active state is KnockFly;
                // during a knock-fly the death is recorded in isKnockFlyDeath instead of
                // interrupting the flight.
                if (m_currentState != CharacterState.KnockFly && m_fsm.state != CharacterState.KnockFly)
                {
                    this.ChangeState(CharacterState.Dead);
                    this.OnDeadBegin();
                }
                else
                {
                    isKnockFlyDeath = true;

                    if (this.type == TYPE.FIELDMONSTER)
                    {
                        // Relies on FIELDMONSTER being reported only by Monster instances; any
                        // other class with that type would throw InvalidCastException here.
                        Monster m = (Monster)this;
                        m.CheckVictCond();                      
                    }
                }
            }
            else
            {
                // Without a state object the request is still only recorded; the Dead state is
                // entered at the next UpdateFSM.
                this.ChangeState(CharacterState.Dead);
                this.OnDeadBegin();
            }
        }
        else
        {
            if (!part_id.Contains(attacker_instance_id))
            {
                part_id.Add(attacker_instance_id);
            }           
        }
    }

    /// <summary> 방송 </summary>
    public void BroadCast<T>(T msg)
    {
        // Sends nothing when the object is not on a map; otherwise the message goes to the client
        // of every player character on the current map.
        if (this.CurrentMap == null) return;

        foreach (PlayerChar pc in CurrentMap.PcList.Values)
        {
            pc.Client.Write<T>(msg);
        }
    }

    /// <summary> NearBy에 방송 </summary>
    public void BroadCastNearby<T>(T msg)
    {
        // Reaches the same audience as BroadCast: every player on the map, with no distance
        // filter.
        this.BroadCast<T>(msg);
    }

    public void BroadCastNearbyLimit<T>(T msg, List<int> includeList, int limit = 0)
    {

    }


    #region Base_Buff
    /// <summary>
    /// Normal buffs, keyed by the buff packet's Uid and ticked once per m_buff_tick seconds;
    /// m_special_buff_list is ticked every frame; cardBuffList is keyed by buff.uid, ticked with
    /// the normal buffs and left out of Packet_Buff, GetBuff and BuffRemove(uint).
    /// </summary>
    protected Dictionary<uint, ServerBuff> m_buff_list;
    protected Dictionary<uint, ServerBuff> m_special_buff_list;
    protected Dictionary<uint, ServerBuff> cardBuffList;
    protected Dictionary<string, float> buffDamage;
    /// <summary>
    /// Incremented before each buff is created in AddBuff, so the first buff gets uid 1.
    /// </summary>
    protected uint buffuid;
    private float m_move_distance;
    /// <summary>
    /// Seconds accumulated since the last normal-buff tick; OnUpdateBuff compares it with
    /// m_buff_tick and resets it after each tick.
    /// </summary>
    private float m_buff_elasped_tick_time;
    private float m_buff_tick;

    /// <summary>
    /// Resets the visible buff packet and the normal buff list before OnBindBuff runs; special and
    /// card buffs are kept.
    /// </summary>
    protected void BindBuff()
    {
        this.Packet_Buff.OwnerId = this.Instance_id;
        this.Packet_Buff.Buffs.Clear();
        this.m_buff_list.Clear();

        this.OnBindBuff();
    }

    protected virtual void OnBindBuff()
    {
    }

    /// <summary> 해당 스킬의 해당 버프 추가 </summary>
    virtual public void AddBuff(string key, IFieldObject iCaster, IFieldObject iTarget, ISkill iSkill, int levelFirst, int levelLast, double ratio)
    {
        // The casts mean every argument must be a FieldObject or Skill (or null). An empty key
        // returns before the uid counter moves. CheckAdd may reject the buff (null), hand back an
        // existing buff it refreshed or stacked, or return the new one unchanged.
        FieldObject caster = (FieldObject)iCaster;
        FieldObject target = (FieldObject)iTarget;
        Skill skill = (Skill)iSkill;

        if (string.IsNullOrEmpty(key)) return;

        buffuid++;

        // 버프 생성 
        ServerBuff buff = BuffManager.CreateBuff(key, buffuid);
        if (buff != null)
        {
            buff.Bind(caster, target, skill, levelFirst, levelLast, ratio, this);
            buff = CheckAdd(buff);

            if (buff != null)
            {
                // Only a buff not yet in either list is set up and stored: handler, control,
                // binding, HoldingTime from the skill, then onFirst. skill is dereferenced here,
                // so a new buff needs a non-null skill; a refreshed existing buff skips all of
                // this.
                if (!m_buff_list.ContainsKey(buff.Packet.Uid) && !m_special_buff_list.ContainsKey(buff.Packet.Uid))
                {
                    skill.Control.Handler.MakeBuff(buff);
                    buff.Control.Init(buff.data.ID, buff, this);

                    buff.Bind(this);
                    buff.Packet.HoldingTime = skill.HoldTime;

                    buff.Control.Handler.onFirst();

                    if (!buff.IsSpecial)
                        m_buff_list.Add(buff.Packet.Uid, buff);
                    else
                        m_special_buff_list.Add(buff.Packet.Uid, buff);
                }

                // Visible buffs are broadcast whether they are new or refreshed, so clients also
                // learn about a reset timer or a higher stack count.
                if (buff.isvisible)
                {
                    this.BroadCastNearby(buff.Msg);
                }
            }
        }
    }

    /// <summary>
    /// Card buffs are cast by this object on itself with no skill and ratio 1. The control is
    /// initialised before the overlap check, so a rejected card buff is initialised but neither
    /// stored nor started; an accepted one gets onFirst. A uid already in cardBuffList makes the
    /// Add throw.
    /// </summary>
    public virtual void AddCardBuff(ServerBuff buff)
    {
        if (buff != null)
        {
            buff.Bind(this, this, null, buff.LevelFirst, buff.LevelLast, 1, this);
            buff.Control.Init(buff.data.ID, buff, this);

            buff.Bind(this);

            if (CheckCardBuffAdd(buff))
            {
                buff.Control.Handler.onFirst();
                cardBuffList.Add(buff.uid, buff);
            }            
        }
    }

    /// <summary>
    /// 중첩 조건 확인 후 부여할지, 리셋할지 판단
    /// 활성화된 버프 중 동일조건 있으면 타임리셋
    /// 특수버프의 경우 활성화된 특수버프리스트 대상으로 움직임
    /// 일반버프는 활성화된 버프리스트 대상으로 움직임
    /// </summary>
    public ServerBuff CheckAdd(ServerBuff buff)
    {
        // The immunity checks read the flags of buff.Owner, not of this object. Control immunity
        // rejects the two keys listed; debuff immunity rejects any debuff.
        if (((FieldObject)buff.Owner).isImmuneControl)
        {
            if (buff.Key == "XuanYun" || buff.Key == "KongJu")
            { 
                return null;
            }
        }

        if (((FieldObject)buff.Owner).isImmunityDebuff)
        {
            if (buff.IsDebuff)
            {
                return null;
            }
        }

        // OverlayType below 1 always creates a separate buff. Types 1 to 3 refresh the first
        // existing buff with the same BuffType, SubType or Key. Type 4 rejects a repeat from the
        // same skill, caster and key. Type 5 stacks on such a repeat. Normal buffs are searched
        // before special ones and the first match wins; types above 5 fall through and add a new
        // buff.
        if (buff.OverlayType < 1)
        {
            return buff;
        }

        foreach (uint key in new List<uint>(m_buff_list.Keys))
        {
            if (buff.OverlayType == 1)
            {
                if (m_buff_list[key].BuffType == buff.BuffType)
                {
                    m_buff_list[key].ResetTime();
                    return m_buff_list[key];
                }
            }
            else if (buff.OverlayType == 2)
            {
                if (m_buff_list[key].SubType == buff.SubType)
                {
                    m_buff_list[key].ResetTime();
                    return m_buff_list[key];
                }
            }
            else if (buff.OverlayType == 3)
            {
                if (m_buff_list[key].Key == buff.Key)
                {
                    m_buff_list[key].ResetTime();
                    return m_buff_list[key];
                }
            }
            else if (buff.OverlayType == 4)
            {
                if (m_buff_list[key].Skill.Id == buff.Skill.Id && m_buff_list[key].Caster.Instance_id == buff.Caster.Instance_id && m_buff_list[key].Key == buff.Key)
                {
                    return null;
                    // 버프 시간 초기화? 이거하면 버프의 duration 이 해당 스킬이 반복할때마다 갱신된다.
                    // 만약 5초짜리 버프 일 경우 1초마다 발동하는 스킬이면 그 5초의 duration은 의미가 없다.
                }
            }
            else if (buff.OverlayType == 5)
            {
                // Stacking needs a positive StackLimit; with 0 or less no match is made and a
                // separate buff is added. With StackLimit 3 the count goes 1, 2, 3, and further
                // applications only reset the timer.
                if (buff.StackLimit > 0)
                {
                    if (m_buff_list[key].Skill.Id == buff.Skill.Id && m_buff_list[key].Caster.Instance_id == buff.Caster.Instance_id && m_buff_list[key].Key == buff.Key)
                    {
                        if (m_buff_list[key].StackCount < buff.StackLimit)
                        {
                            m_buff_list[key].StackCount += 1;
                            m_buff_list[key].ResetTime();
                            return m_buff_list[key];
                        }
                        else
                        {
                            m_buff_list[key].ResetTime();
                            return m_buff_list[key];
                        }
                    }
                }
            }

        }

        foreach (uint key in new List<uint>(m_special_buff_list.Keys))
        {
            if (buff.OverlayType == 1)
            {
                if (m_special_buff_list[key].BuffType == buff.BuffType)
                {
                    m_special_buff_list[key].ResetTime();
                    return m_special_buff_list[key];
                }
            }
            else if (buff.OverlayType == 2)
            {
                if (m_special_buff_list[key].SubType == buff.SubType)
                {
                    m_special_buff_list[key].ResetTime();
                    return m_special_buff_list[key];
                }
            }
            else if (buff.OverlayType == 3)
            {
                if (m_special_buff_list[key].Key == buff.Key)
                {
                    m_special_buff_list[key].ResetTime();
                    return m_special_buff_list[key];
                }
            }
            else if (buff.OverlayType == 4)
            {
                if (m_special_buff_list[key].Skill.Id == buff.Skill.Id && m_special_buff_list[key].Caster.Instance_id == buff.Caster.Instance_id && m_special_buff_list[key].Key == buff.Key)
                {
                    return null;
                    // 버프 시간 초기화? 이거하면 버프의 duration 이 해당 스킬이 반복할때마다 갱신된다.
                    // 만약 5초짜리 버프 일 경우 1초마다 발동하는 스킬이면 그 5초의 duration은 의미가 없다.
                }
            }
            else if (buff.OverlayType == 5)
            {
                if (buff.StackLimit > 0)
                {
                    if (m_special_buff_list[key].Skill.Id == buff.Skill.Id && m_special_buff_list[key].Caster.Instance_id == buff.Caster.Instance_id && m_special_buff_list[key].Key == buff.Key)
                    {
                        if (m_special_buff_list[key].StackCount < buff.StackLimit)
                        {
                            m_special_buff_list[key].StackCount += 1;
                            m_special_buff_list[key].ResetTime();
                            return m_special_buff_list[key];
                        }
                        else
                        {
                            m_special_buff_list[key].ResetTime();
                            return m_special_buff_list[key];
                        }
                    }
                }
            }
        }

        // 리턴된 버프가 상태채팅에 추가되는 버프이다.
        return buff;
    }

    /// <summary>
    /// Unlike CheckAdd, a matching card buff is never refreshed: the new one is refused. Types 3
    /// and 4 both match on Key; type 5, types below 1 and any other value are always accepted.
    /// </summary>
    protected bool CheckCardBuffAdd(ServerBuff buff)
    {
        foreach (uint key in new List<uint>(cardBuffList.Keys))
        {
            switch (buff.OverlayType)
            {
                case 1:
                    {
                        if (cardBuffList[key].BuffType == buff.BuffType)
                        {
                            return false;
                        }

                        break;
                    }

                case 2:
                    {
                        if (cardBuffList[key].SubType == buff.SubType)
                        {
                            return false;
                        }

                        break;
                    }

                case 3:
                case 4:
                    {
                        if (cardBuffList[key].Key == buff.Key)
                        {
                            return false;
                        }

                        break;
                    }
            }
        }

        return true;
    }

    /// <summary>
    /// Normal buffs come first in the result, then special ones; card buffs are not searched.
    /// </summary>
    public List<ServerBuff> GetBuffs(string key)
    {
        List<ServerBuff> buffList = new List<ServerBuff>(m_buff_list.Values).FindAll(p => p.Key == key);

        foreach (ServerBuff buff in new List<ServerBuff>(m_special_buff_list.Values).FindAll(p => p.Key == key))
        {
            buffList.Add(buff);
        }

        return buffList;
    }

    /// <summary>
    /// Looks only in the normal buff list, so a special buff's uid returns null; BuffActivate
    /// therefore broadcasts only normal buffs.
    /// </summary>
    public ServerBuff GetBuff(uint uid)
    {
        if (m_buff_list.ContainsKey(uid))
        {
            return m_buff_list[uid];
        }

        return null;
    }

    /// <summary>
    /// HP 변경 등하는 곳에서 호출 (몬스터 => Monster, PC => NPC 에 존재합니다)
    /// 활성화된 버프만 이벤트 가능
    /// </summary>
    public void BuffApply(string funcName)
    {
        // Calls OnFunc on every normal, special and card buff. Each group has its own try block,
        // so an exception ends the rest of that group's loop but the other groups still run, and
        // the exception is discarded.
        try
        {
            foreach (KeyValuePair<uint, ServerBuff> ele in m_buff_list)
            {
                ServerBuff buff = ele.Value;
                buff.OnFunc(funcName);
            }
        }
        catch (Exception)
        {

        }

        if (m_special_buff_list.Count > 0)
        {
            try
            {
                foreach (KeyValuePair<uint, ServerBuff> ele in m_special_buff_list)
                {
                    ServerBuff buff = ele.Value;
                    buff.OnFunc(funcName);
                }
            }
            catch (Exception)
            {

            }
        }

        if (cardBuffList.Count > 0)
        {
            try
            {
                foreach (ServerBuff buff in new List<ServerBuff>(cardBuffList.Values))
                {
                    buff.OnFunc(funcName);
                }
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary> OnDead, OnHit (몬스터 : FieldObject => Monster, NPC : PlayerChar => Npc ) , OnAttack(NPC에 존재합니다.)  </summary>
    public void BuffonFunction(string keyWord, string functionName)
    {
        // Same calls as BuffApply without any exception handling, so a failing buff stops the loop
        // and the exception reaches the caller, for example SetHP. keyWord is not used.
        foreach (KeyValuePair<uint, ServerBuff> ele in m_buff_list)
        {
            ServerBuff buff = ele.Value;
            buff.OnFunc(functionName);
        }

        foreach (KeyValuePair<uint, ServerBuff> ele in m_special_buff_list)
        {
            ServerBuff buff = ele.Value;
            buff.OnFunc(functionName);
        }

        foreach (ServerBuff buff in new List<ServerBuff>(cardBuffList.Values))
        {
            buff.OnFunc(functionName);
        }
    }

    /// <summary> 하나만 제거 </summary>
    public virtual void BuffRemove(uint uid)
    {
        // OnRemove runs before the entry is removed, and both lists are checked for the uid. No
        // packet is sent; card buffs are not touched.
        ServerBuff buff;

        if (m_buff_list.TryGetValue(uid, out buff))
        {
            buff.OnRemove();
            m_buff_list.Remove(uid);
        }

        if (m_special_buff_list.TryGetValue(uid, out buff))
        {
            buff.OnRemove();
            m_special_buff_list.Remove(uid);
        }
    }

    /// <summary>
    /// Removes every normal and special buff with the same key and caster as the given one, not
    /// just that instance.
    /// </summary>
    public virtual void BuffStop(ServerBuff buff)
    {
        CheckRemoveBuffList(buff, m_buff_list);
        CheckRemoveBuffList(buff, m_special_buff_list);
    }

    /// <summary>
    /// Each match gets OnRemove, a packet time of 0 and a broadcast so clients drop it too, then
    /// leaves the list; the key snapshot keeps the loop valid while entries are removed.
    /// </summary>
    void CheckRemoveBuffList(ServerBuff buff, Dictionary<uint, ServerBuff> buffList)
    {
        foreach (uint key in new List<uint>(buffList.Keys))
        {
            if (buffList[key].Key == buff.Key && buffList[key].Caster == buff.Caster)
            {
                buffList[key].OnRemove();
                buffList[key].Packet.Time = 0;

                this.BroadCastNearby(buffList[key].Msg);

                buffList.Remove(key);
            }
        }
    }

    /// <summary> 다 제거 </summary>
    public void RemoveAllBuffs()
    {
        // Keeps buffs whose caster has this object's Uid and drops all others without calling
        // OnRemove or sending packets; card buffs stay.
        foreach (uint key in new List<uint>(m_buff_list.Keys))
        {
            if (m_buff_list[key].Caster.Uid == this.Uid)
                continue;

            m_buff_list.Remove(key);
        }

        foreach (uint key in new List<uint>(m_special_buff_list.Keys))
        {
            if (m_special_buff_list[key].Caster.Uid == this.Uid)
                continue;

            m_special_buff_list.Remove(key);
        }
    }

    /// <summary> 버프 해제  IBuff </summary>
    public virtual void BuffRemove(IBuff buff)
    {
        this.BuffRemove(buff.uid);
    }

    /// <summary>
    /// Removes every normal and special buff with this key and caster through BuffRemove(uint), so
    /// each gets OnRemove.
    /// </summary>
    public virtual void BuffRemove(string buffName, IFieldObject buffCaster)
    {
        foreach (uint uid in new List<uint>(m_buff_list.Keys))
        {
            if (m_buff_list[uid].Key == buffName && m_buff_list[uid].Caster == buffCaster)
                this.BuffRemove(uid);
        }

        foreach (uint uid in new List<uint>(m_special_buff_list.Keys))
        {
            if (m_special_buff_list[uid].Key == buffName && m_special_buff_list[uid].Caster == buffCaster)
                this.BuffRemove(uid);
        }
    }

    /// <summary> 카드 버프 해제 </summary>
    public void RemoveCardBuff(uint uid)
    {
        // The uid must be present: an unknown uid throws KeyNotFoundException.
        cardBuffList[uid].OnRemove();
        cardBuffList.Remove(uid);
    }

    /// <summary> 카드 버프 전부 해제 </summary>
    public void RemoveAllCardBuff()
    {
        foreach (uint key in new List<uint>(cardBuffList.Keys))
        {
            RemoveCardBuff(key);
        }
    }

    /// <summary>
    /// Removes at most num dispellable buffs whose IsDebuff equals isDebuff, taking normal buffs
    /// before special ones in dictionary order; num of 0 or less removes nothing. Keys are gathered
    /// first and removed afterwards through BuffRemove(uint), so OnRemove runs; any exception is
    /// discarded.
    /// </summary>
    public void Dissipate(int num, bool isDebuff)
    {
        try
        {
            int count = 0;
            List<uint> removeList = new List<uint>();

            foreach (uint key in new List<uint>(m_buff_list.Keys))
            {
                ServerBuff buff = m_buff_list[key];

                if (!buff.isNotDissipate && buff.IsDebuff == isDebuff && count < num)
                {
                    count += 1;
                    removeList.Add(key);
                }
            }

            foreach (uint key in new List<uint>(m_special_buff_list.Keys))
            {
                ServerBuff buff = m_special_buff_list[key];

                if (!buff.isNotDissipate && buff.IsDebuff == isDebuff && count < num)
                {
                    count += 1;
                    removeList.Add(key);
                }
            }

            foreach (uint key in removeList)
            {
                BuffRemove(key);
            }
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Only resolves a normal buff and broadcasts its packet; is_activate and duration do not
    /// affect the result.
    /// </summary>
    public void BuffActivate(bool is_activate, uint buff_uid, float duration)
    {
        ServerBuff buff = GetBuff(buff_uid);

        if (buff != null)
        {
            this.BroadCastNearby(buff.Packet);
        }
    }

    /// <summary>
    /// Distance moved since the last normal-buff tick, because OnUpdateBuff resets it whenever that
    /// tick fires.
    /// </summary>
    public float GetMoveDistance()
    {
        return m_move_distance;
    }

    /// <summary>
    /// Normal and card buffs get one OnUpdate per tick with the whole accumulated time: with 0.4 s
    /// frames the third frame reaches 1.2 s and passes 1.2, and the overshoot is not carried over.
    /// Special buffs get every frame's delta. Status countdowns run last.
    /// </summary>
    public void OnUpdateBuff(float deltaTime)
    {
        m_buff_elasped_tick_time += deltaTime;
        if (m_buff_elasped_tick_time >= m_buff_tick)
        {
            List<ServerBuff> buffList = new List<ServerBuff>(m_buff_list.Values);

            for (int i = 0; i < buffList.Count; i++)
            {
                ServerBuff buff = buffList[i];
                buff.OnUpdate(m_buff_elasped_tick_time);
            }

            if (cardBuffList.Count > 0)
            {
                foreach (ServerBuff buff in new List<ServerBuff>(cardBuffList.Values))
                {
                    buff.OnUpdate(m_buff_elasped_tick_time);
                }
            }
            m_buff_elasped_tick_time = 0;
            m_move_distance = 0;
        }

        if (m_special_buff_list.Count > 0)
        {
            List<ServerBuff> buff_List = new List<ServerBuff>(m_special_buff_list.Values);

            for (int i = 0; i < buff_List.Count; i++)
            {
                ServerBuff buff = buff_List[i];
                buff.OnUpdate(deltaTime);
            }
        }

        SpecialStatusTime(deltaTime);
    }

    public bool isNotAttack;
    public bool isNotUseItem;
    public bool isImmunityDebuff;
    public float timeNotAttack;
    public float timeNotSkill;
    public float timeNotUseItem;
    public float timeInvincible;
    public float timeImmunityDebuff;
    public float timeImmuneControl;
    public bool IsMove;

    /// <summary>
    /// Counts each status timer down by deltaTime and clears its flag once the timer drops below
    /// zero. A flag set directly while its timer is 0 is therefore cleared on the next update with
    /// a positive delta.
    /// </summary>
    public void SpecialStatusTime(float deltaTime)
    {
        // A timer of exactly 999 is not counted down for the attack and move locks, so those two
        // last until something else changes them; the other timers count down from 999 like any
        // value.
        this.timeNotAttack = timeNotAttack == 999f ? 999f : timeNotAttack - deltaTime;
        if (this.timeNotAttack < 0)
        {
            this.timeNotAttack = 0;
            this.isNotAttack = false;      
        }

        this.timeNotSkill -= deltaTime;
        if (this.timeNotSkill < 0)
        {
            this.timeNotSkill = 0;
            this.isNotSkill = false;                  
        }
        
        this.timeNotMove = timeNotMove == 999f ? 999f : timeNotMove - deltaTime;
        if (this.timeNotMove < 0)
        {
            this.timeNotMove = 0;
            this.isNotMove = false;           
        }

        this.timeNotUseItem -= deltaTime;
        if (this.timeNotUseItem < 0)
        {
            this.timeNotUseItem = 0;
            this.isNotUseItem = false;
        }

        this.timeInvincible -= deltaTime;
        if (this.timeInvincible < 0)
        {
            this.timeInvincible = 0;
            this.isInvincible = false;      
        }

        this.timeImmuneControl -= deltaTime;
        if (this.timeImmuneControl < 0)
        {
            this.timeImmuneControl = 0;
            this.isImmuneControl = false;
        }
    }

    /// <summary>
    /// The Set methods only extend a lock: with 2 s left, SetImmuneControl(1) is ignored and
    /// SetImmuneControl(3) sets 3 s.
    /// </summary>
    public virtual void SetImmuneControl(float time)
    {
        if (time > timeImmuneControl)
        {
            timeImmuneControl = time;
            isImmuneControl = true;
        }
    }

    /// <summary>
    /// Passing 999 makes the move lock permanent (SpecialStatusTime skips it); SetDestination and
    /// KnockFly(IFieldObject, double) also test for that exact value.
    /// </summary>
    public virtual void SetNotMove(float time)
    {
        if (time > timeNotMove)
        {
            timeNotMove = time;
            isNotMove = true;
        }
    }

    public virtual void SetNotAttack(float time)
    {
        if (time > timeNotAttack)
        {
            timeNotAttack = time;
            isNotAttack = true;
        }
    }

    public virtual void SetNotSkill(float time)
    {
        if (time > timeNotSkill)
        {
            timeNotSkill = time;
            isNotSkill = true;
        }
    }

    public virtual void SetNotUseItem(float time)
    {
        if (time > timeNotUseItem)
        {
            timeNotUseItem = time;
            isNotUseItem = true;
        }
    }

    public virtual void SetInvincible(float time)
    {
        if (time > timeInvincible)
        {
            timeInvincible = time;
            isInvincible = true;
        }
    }

    public virtual void SetImmunityDebuff(float time)
    {
        if (time > timeImmunityDebuff)
        {
            timeImmunityDebuff = time;
            isImmunityDebuff = true;
        }
    }

    /// <summary>
    /// Blocks ChangeState to Skill and makes CastSkill return early; cleared by SpecialStatusTime
    /// when timeNotSkill runs out.
    /// </summary>
    public bool isNotSkill
    {
        get;
        set;
    }

    public bool isNotMove
    {
        get;
        set;
    }

    public bool isInvincible
    {
        get;
        set;
    }

    public bool isImmuneControl
    {
        get;
        set;
    }

    public bool isFollow
    {
        get;
        set;
    }

    public bool isAutoAttack
    {
        get;
        set;
    }

    /// <summary>
    /// Besides the countdown, the exact value 999 marks a permanent lock that SetDestination lets
    /// through and KnockFly(IFieldObject, double) refuses to push.
    /// </summary>
    public float timeNotMove
    {
        get;
        set;
    }

    //********** DOT,HOT Buff
    public virtual void CreatPKS(int skillId, TYPE attackerType, int attackerId, TYPE targetType, int targetId, int damage, int buffId)
    {
        // Any exception while building or sending is discarded, so a failed damage tick sends
        // nothing.
        try
        {
            PKS_ZC_CHARACTER_BUFFDAMAGE dmg_msg = new PKS_ZC_CHARACTER_BUFFDAMAGE();
            dmg_msg.skill_id = skillId;
            dmg_msg.buff_id = buffId;
            this.CreateBuffDamage(attackerType, attackerId, targetType, targetId, damage, dmg_msg);
        }
        catch (Exception)
        {
            return;
        }
    }

    //우선 버프 중 DOT 만 사용중       
    private void CreateBuffDamage(TYPE attackerType, int attackerId, TYPE targetType, int targetId, int damege, PKS_ZC_CHARACTER_BUFFDAMAGE msg)
    {
        // Both ids are resolved on this object's map; if either object is missing, nothing is
        // sent.
        FieldObject attacker = (FieldObject)this.GetNearbyFieldObject((int)attackerType, attackerId);
        if (attacker == null) return;

        FieldObject target = (FieldObject)this.GetNearbyFieldObject((int)targetType, targetId);
        if (target == null) return;
        
        msg.attacker_id = attackerId;
        PKS_ZC_DAMAGE dmg = new PKS_ZC_DAMAGE();
        PKS_ZC_CHARACTER_HP hpMsg = new PKS_ZC_CHARACTER_HP();
        // The result type is chosen before OnHit runs: an invincible target shows BLOCKED. OnHit
        // is empty in this class, so applying the damage is left to the subclass.
        if (!target.isInvincible)
        {
            dmg.type = PKS_ZC_DAMAGE.RESULT_TYPE.NONE;
        }
        else
        {
            dmg.type = PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED;
        }

        // The type argument 2 is passed to OnHit; the HP packet and the DEAD check below read the
        // target's HP after OnHit has run.
        target.OnHit(attacker, damege, 2);

        dmg.target_id = this.instance_id;

        dmg.damage = damege;
        dmg.damage_fixed = 0;
        dmg.is_critical = false;
        if (this.Instance_id == this.instance_id)
        {
            dmg.hp_result = this.Nature.CAL_HP;
        }
        else
        {
            dmg.hp_result = target.Nature.CAL_HP;
        }
        hpMsg.instance_id = targetId;
        hpMsg.max_hp = target.Nature.PRO_MAX_HP;
        hpMsg.hp = target.Nature.CAL_HP;
        this.BroadCastNearby(hpMsg);
        // A fatal tick overrides BLOCKED or NONE with DEAD.
        if (target.Nature.CAL_HP <= 0)
        {
            dmg.type = PKS_ZC_DAMAGE.RESULT_TYPE.DEAD;
        }
        msg.damage_list.Add(dmg);
        
        
        this.BroadCastNearby(msg);
    }

    /// <summary>
    /// Only reports a heal as an ADDHP entry with add_hp in the damage field; it does not change
    /// HP, and hp_result is this object's HP whatever instance_id names.
    /// </summary>
    public virtual void CreatPKSAddHp(int skillId, int attackerid, int instance_id, int add_hp, int buffId)
    {
        try
        {
            PKS_ZC_CHARACTER_BUFFDAMAGE dmg_msg = new PKS_ZC_CHARACTER_BUFFDAMAGE();
            dmg_msg.skill_id = skillId;
            dmg_msg.attacker_id = attackerid;
            dmg_msg.buff_id = buffId;

            PKS_ZC_DAMAGE dmg = new PKS_ZC_DAMAGE();
            dmg.type = PKS_ZC_DAMAGE.RESULT_TYPE.ADDHP;

            dmg.target_id = instance_id;

            dmg.damage = add_hp;
            dmg.damage_fixed = 0;
            dmg.is_critical = false;

            dmg.hp_result = this.Nature.CAL_HP;



            dmg_msg.damage_list.Add(dmg);
            this.BroadCastNearby(dmg_msg);
        }
        catch (Exception)
        {
            return;
        }
    }

    //********** DOT,HOP Buff

    public virtual string GetInformation()
    {
        string str = String.Empty;

        str += "\nUid: " + this.Uid;

        str += "\nNoFound more information!";

        return str;
    }
    #endregion

    #region FSM

    /// <summary>
    /// The active state object; null until the first CheckChangeState swaps one in.
    /// </summary>
    protected IServerFsm m_fsm;

    /// <summary>
    /// Without a state object the entity reports Idle.
    /// </summary>
    public CharacterState State
    {
        get
        {
            if (m_fsm != null)
            {
                return m_fsm.state;
            }

            return CharacterState.Idle;
        }
    }

    public float StateElapsedTime
    {
        get
        {
            if (m_fsm != null)
            {
                return this.m_fsm.ElapsedTime;
            }
            return 0;
        }
    }

    /// <summary>
    /// The requested state, which can differ from State until the next UpdateFSM applies it.
    /// </summary>
    public CharacterState CurrentState
    {
        get { return m_currentState; }
    }

    /// <summary>
    /// Registering a state a second time replaces the earlier state object; each one is bound to
    /// this character and its key.
    /// </summary>
    protected void AddState(CharacterState state, IServerFsm fsm)
    {
        if (m_states.ContainsKey(state))
        {
            m_states.Remove(state);
        }

        fsm.character = this;
        fsm.state = state;
        m_states.Add(state, fsm);
    }

    /// <summary>
    /// Registers the nine base states and requests Idle; Idle's OnStart runs only at the first
    /// UpdateFSM.
    /// </summary>
    protected virtual void InitFSM()
    {
        AddState(CharacterState.Idle, new State_Idle());
        AddState(CharacterState.Run, new State_Run());
        AddState(CharacterState.Chase, new State_Chase());
        AddState(CharacterState.Attack, new State_Attack());
        AddState(CharacterState.Dead, new State_Dead());
        AddState(CharacterState.Skill, new State_Skill());
        AddState(CharacterState.KnockFly, new State_KnockFly());
        AddState(CharacterState.Wait, new State_Wait());
        AddState(CharacterState.OnHit, new State_OnHit());

        ChangeState(CharacterState.Idle);
    }

    protected CharacterState m_currentState;
    protected Dictionary<CharacterState, IServerFsm> m_states;

    /// <summary>
    /// The pending change is applied before ticking, so a state requested during this frame's hooks
    /// starts next frame.
    /// </summary>
    public void UpdateFSM(float deltaTime)
    {
        CheckChangeState();

        if (m_fsm != null)
        {
            m_fsm.OnUpdate(deltaTime);
        }
    }

    private bool m_isForced_ChangeState = false;
    /// <summary>
    /// Refuses Attack, Run or Skill while the matching lock is set, and any state not registered,
    /// without signalling the caller. Otherwise it only records the request; a later call in the
    /// same frame overwrites it.
    /// </summary>
    public void ChangeState(CharacterState newState, bool isForced = false)
    {
        if (newState == CharacterState.Attack && isNotAttack)
        {
            return;
        }

        if (newState == CharacterState.Run && isNotMove)
        {
            return;
        }

        if (newState == CharacterState.Skill && isNotSkill)
        {
            return;
        }

        if (!m_states.ContainsKey(newState))
        {
            return;
        }

        // A knock-fly waits for the next UpdateFSM; a plain request made meanwhile, such as the hit
        // reaction that follows the knock-back of the same hit, does not replace it (CalcHit reads
        // the waiting knock-fly).
        if (m_currentState == CharacterState.KnockFly && m_isForced_ChangeState && !isForced)
        {
            return;
        }

        // A request for the active state is ignored unless forced: in Run, ChangeState(Run) does
        // nothing, while ChangeState(Run, true) makes Run end and start again.
        if (m_fsm == null || m_fsm.state != newState || isForced)
        {
            m_isForced_ChangeState = isForced;
            m_currentState = newState;
        }
    }
    /// <summary>
    /// Swaps states when none is active, the request differs, or it was forced: the old state gets
    /// OnEnd with the new state, the new one gets OnStart with the old (Idle if none). The
    /// requested state must be registered, so InitFSM has to run before the first update.
    /// </summary>
    public void CheckChangeState()
    {
        if (m_fsm == null || m_fsm.state != m_currentState || m_isForced_ChangeState)
        {
            CharacterState prevState = CharacterState.Idle;

            if (m_fsm != null)
            {
                prevState = m_fsm.state;
                m_fsm.OnEnd(m_currentState);
            }

            m_fsm = m_states[m_currentState];

            if (m_fsm != null)
            {
                m_fsm.OnStart(prevState);
            }

            m_isForced_ChangeState = false;
        }
    }
    #endregion FSM

    #region Rotation
    /// <summary>
    /// Holds a direction vector, not an angle: AttackTarget stores the offset to the target and
    /// CastSkill copies it into the skill packet.
    /// </summary>
    private Vec2 objectAngle;
    public Vec2 ObjectAngle
    {
        get { return objectAngle; }
        set { objectAngle = value; }
    }
    #endregion

    #region  MOVEMENT

    /// <summary>
    /// m_move_from and m_move_to bound the current path segment; m_move_path_index is the index of
    /// m_move_to in m_move_path.
    /// </summary>
    public Vec2 m_move_from;
    public Vec2 m_move_to;
    private Vec2[] m_move_path;
    private int m_move_path_index;
    private float m_move_factorSpeed;
    /// <summary>
    /// Progress along the current segment, from 0 at m_move_from to 1 at m_move_to;
    /// m_move_factorSpeed is the progress gained per second.
    /// </summary>
    private float m_move_factor;
    private MoveType movetype;
    protected float m_speed_scale;
    /// <summary>
    /// Created lazily by InitMoveValue; only its duration is read when BroadCastMove builds its
    /// packet.
    /// </summary>
    private PKS_ZC_FieldObject_MOVE m_msg_move;
    private PKS_ZC_CHARACTER_HP m_msg_hp;
    private PKS_ZC_CHARACTER_STOP m_msg_stop;
    /// <summary>
    /// When true, InitPath skips server pathfinding and uses a straight segment; InitPath resets
    /// it, so it applies to a single path.
    /// </summary>
    public bool FindPathInClient;
    public Vec2 ChargeDestination;
    public Vec2 KnockFlyDestination;
    public float KnockFlyDelayTime;

    public MoveType Movetype
    {
        get { return movetype; }
        set { movetype = value; }
    }

    public bool IsMoveCharge
    {
        get { return movetype == MoveType.CHARGE; }
    }

    public bool IsMoveCommon
    {
        get { return movetype == MoveType.COMMON; }
    }

    public float ChargeSpeedScale
    {
        get;
        set;
    }

    public float KnockFlyTime
    {
        get;
        set;
    }

    // Destination position
    public void SetDestination(Vec2 dest)
    {
        // A timed move lock rejects the new destination unless a knock-fly is pending or active;
        // the permanent 999 lock does not reject it here. An accepted call sets COMMON movement
        // and marks the path for rebuilding.
        if (isNotMove && timeNotMove != 999f && m_currentState != CharacterState.KnockFly  && m_fsm.state != CharacterState.KnockFly)
        {
            return;
        }

        movetype = MoveType.COMMON;
        m_destination = dest;
        requireInitPath = true;
    }

    /// <summary>
    /// Same guard and effect, with the move type chosen by the caller; KnockFly passes KNOCK_FLY.
    /// </summary>
    public void SetDestination(Vec2 dest, MoveType move_type)
    {
        if (isNotMove && timeNotMove != 999f && m_currentState != CharacterState.KnockFly && m_fsm.state != CharacterState.KnockFly)
        {
            return;
        }

        movetype = move_type;
        m_destination = dest;
        requireInitPath = true;
    }

    //Authentication position
    public void SetPosition(Vec2 pos)
    {
        // Sets the position directly, outside the segment interpolation, and sends nothing.
        m_position = pos;
    }

    /// <summary> 경로 생성 </summary>
    public void InitPath(Vec2 _from, Vec2 _to)
    {
        // Builds the path on the map unless client pathfinding is requested or there is no map,
        // retrying with the last argument true when NeedFindPath flags the first result. The path
        // must hold at least two points; the destination becomes its last point, which may differ
        // from the requested one.
        if (this.CurrentMap != null && !FindPathInClient)
        {
            m_move_path = this.CurrentMap.GetPath(_from, _to, false);
            if (NeedFindPath(m_move_path))
            {
                m_move_path = this.CurrentMap.GetPath(_from, _to, true);
            }
            FindPathInClient = false;
        }
        else
        {
            m_move_path = new Vec2[2];
            m_move_path[0] = _from;
            m_move_path[1] = _to;
            FindPathInClient = false;
        }

        // Movement starts on the first segment, so m_move_path_index is 1, the index of m_move_to.
        m_move_from = m_move_path[0];
        m_move_to = m_move_path[1];
        m_move_path_index = 1;
        m_destination = m_move_path[m_move_path.Length - 1];
        requireInitPath = false;
    }

    /// <summary>
    /// Rounds the position to the nearest cell: (3.6, 2.4) checks cell (4, 2).
    /// </summary>
    public bool IsInSmallGrid()
    {
        return this.CurrentMap.IsWalkableAt((int)Math.Round(m_position.x), (int)Math.Round(m_position.y), false);
    }

    /// <summary>
    /// Asks for a second search only for monsters with a target or in Return, players with a
    /// target, and pets, and only when the path is two identical points, meaning no movement was
    /// found.
    /// </summary>
    private bool NeedFindPath(Vec2[] path)
    {
        FieldObject target = (FieldObject)this.GetTarget();

        if ((this is Monster && (target != null || CurrentState == CharacterState.Return)) || (this is PlayerChar && target != null) || this is Pet)
        {
            if (path.Length == 2 && path[0].x == path[1].x && path[0].y == path[1].y)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Resets progress and sets the segment's timing. Speed comes from the SPD data value for NPCs,
    /// a constant for pets and Nature.Speed otherwise.
    /// </summary>
    private void InitMoveValue(float speed_scale)
    {
        if (m_msg_move == null)
        {
            m_msg_move = new PKS_ZC_FieldObject_MOVE();
            m_msg_move.destination = new PKS_ZC_VEC2();
            m_msg_move.position = new PKS_ZC_VEC2();
        }

        m_speed_scale = speed_scale;
        m_move_factor = 0f;

        int speed;
        switch (this.type)
        {
            case TYPE.FIELDNPC:
                speed = GetInt("SPD");
                break;
            case TYPE.FIELDPET:
                speed = 320;
                break;
            default:
                speed = this.Nature.Speed;
                break;
        }

        float distance = ZooUtil.GetDistance(m_move_to, m_move_from);
        // speed acts as milliseconds per unit of distance: speed 500 over 4 units gives 2 s, so
        // m_move_factorSpeed becomes 0.5 per second.
        float duration = speed * 0.001f * distance;
        m_msg_move.duration = duration;

        // A zero-length segment or zero speed completes at once with progress 1;
        // m_move_factorSpeed keeps its previous value in that case.
        if (duration > 0f)
        {
            m_move_factorSpeed = 1f / duration;
        }
        else
        {
            m_move_factor = 1f;
        }
    }

    /// <summary>
    /// Advances progress by the scaled delta and interpolates: from (0,0) to (4,0) at 0.5 per
    /// second, a 0.5 s step at scale 1 gives progress 0.25 and position (1,0). Clamping at 1 puts
    /// the position exactly on m_move_to, which CheckMoveEnd's equality test relies on.
    /// </summary>
    public void Move(float deltaTime)
    {
        IsMove = true;
        deltaTime *= m_speed_scale;
        m_move_factor += m_move_factorSpeed * deltaTime;
        float factor = MATH.Clamp01(m_move_factor);
        Vec2 prevPosition = m_position;
        m_position = m_move_from * (1f - factor) + m_move_to * factor;
        m_move_distance += ZooUtil.GetDistance(m_position, prevPosition);
    }

    /// <summary>
    /// Returns the computed direction without storing it in ObjectAngle.
    /// </summary>
    public Vec2 SetObjectAngle(float inputX, float inputY)
    {
        return Position.GetAngle(inputX, inputY);
    }

    /// <summary>
    /// m_msg_move must already exist, meaning InitMoveValue has run at least once.
    /// </summary>
    public void SetMoveDurationTime(float duration)
    {
        m_msg_move.duration = duration;
    }

    public void Chaos()
    {
        m_move_factor += m_move_factorSpeed * m_speed_scale;
        float factor = MATH.Clamp01(m_move_factor);
        System.Random random = new System.Random();
        m_move_to.x = m_position.x + random.Next((int)m_move_factor);
        Vec2 prevPosition = m_position;
        m_position = m_move_from * (1f - factor) + m_move_to * factor;
        m_move_distance += ZooUtil.GetDistance(m_position, prevPosition);
    }

    public void KnockBack(Vec2 pivot, Vec2 position, float range)
    {
        position = m_position;
        double radian = Vec2.GetRadian(position, pivot);
        if (radian >= 180)
        {
            radian -= 180;
        }
        else
        {
            radian += 180;
        }

        double sin = Math.Sin(radian);
        double cos = Math.Cos(radian);
        m_position.x += (float)(sin * range);
        m_position.y += (float)(cos * range);
    }

    /// <summary>
    /// Picks a random offset on each axis around the current position and returns it if the map
    /// reports a clear path; otherwise the overload below pulls the point back.
    /// </summary>
    public Vec2 RandomDes()
    {
        Vec2 des = new Vec2();
        des.X = Position.X + RAND.Range(-10, 10);
        des.Y = Position.Y + RAND.Range(-10, 10);

        if (this.CurrentMap.CheckPath(Position, des, false))
        {
            return des;
        }
        return RandomDes(des);
    }

    /// <summary>
    /// Steps each coordinate one unit toward the current position and retries until the path is
    /// clear: from (0,0), (7,-3) becomes (6,-2) and so on. A coordinate equal to the current one is
    /// moved by +1.
    /// </summary>
    public Vec2 RandomDes(Vec2 des)
    {
        if (des.X > Position.X)
        {
            des.X = des.X - 1f;
        }
        else
        {
            des.X = des.X + 1f;
        }

        if (des.Y > Position.Y)
        {
            des.Y = des.Y - 1f;
        }
        else
        {
            des.Y = des.Y + 1f;
        }

        if (this.CurrentMap.CheckPath(Position, des, false))
        {
            return des;
        }
        return RandomDes(des);
    }

    /// <summary>
    /// Pushes the target to a point from KnockBack2, built from the input this caster logged for
    /// the skill; the forced Run restarts movement even if the target was already running, and the
    /// move type is set to KNOCK_FLY again afterwards.
    /// </summary>
    public virtual void KnockFly(FieldObject caster, Skill skill, FieldObject target, float range)
    {
        target.SetDestination(KnockBack2(caster.Position, caster.GetInput(skill), target.Position, range), MoveType.KNOCK_FLY);
        target.ChangeState(CharacterState.Run, true);
        target.movetype = MoveType.KNOCK_FLY;
    }

    /// <summary>
    /// Rotates the caster-to-input direction by plus or minus 60 degrees (PI/3) toward the side of
    /// that line where the target stands, then scales it to length range from the caster. The
    /// result is range units from the caster, not from the target.
    /// </summary>
    public Vec2 KnockBack2(Vec2 oVector, Vec2 iVector, Vec2 mVector, float range)
    {
        double angle = Math.PI / 3;
        Vec2 direction = iVector - oVector;
        Vec2 offset = mVector - oVector;
        Vec2 rotated;

        // For nonzero direction.Y, the test compares the target's x with the line's x at the
        // target's y; a horizontal direction always uses the positive rotation.
        if (direction.Y > 0f)
        {
            if (offset.X > direction.X * offset.Y / direction.Y)
            {
                rotated = direction.Rotate(angle);
            }
            else
            {
                rotated = direction.Rotate(-angle);
            }
        }
        else if (direction.Y < 0f)
        {
            if (offset.X < direction.X * offset.Y / direction.Y)
            {
                rotated = direction.Rotate(angle);
            }
            else
            {
                rotated = direction.Rotate(-angle);
            }
        }
        else
        {
            rotated = direction.Rotate(angle);
        }

        // Scales the rotated vector to length range: range 3 and rotated (0,2) give a scale of
        // 1.5, so the point is the caster plus (0,3).
        double scale = Math.Sqrt(range * range / (rotated.X * rotated.X + rotated.Y * rotated.Y));
        Vec2 result = oVector + rotated.Change(scale);
        return result;
    }

    /// <summary>
    /// Skips targets with the permanent 999 move lock or that refuse knock-fly. The skill is the
    /// one named in the last skill packet, so Packet_Skill must hold a skill id that SkillLibrary
    /// resolves.
    /// </summary>
    public virtual void KnockFly(IFieldObject iTarget, double range)
    {
        FieldObject target = (FieldObject)iTarget;

        if (target.timeNotMove == 999f || target.IsNotKnockFly)
        {
            return;
        }

        // A short push below 0.4 is ignored for an idle target.
        if (target.State == CharacterState.Idle && range < 0.4)
        {
            return;
        }

        Skill skill = (Skill)this.GetSkillInfo(Packet_Skill.skill_id);
        target.KnockFlyDestination = GetKnockFlyPoint(target, range);
        target.KnockFlyDelayTime = skill.HoldTime;

        // For charge skills the delay also waits for the skill's PreAnimTime from the SkillSpecial
        // data, when that row exists.
        if (skill.MoveType == "charge")
        {
            Data data = DataListManager.inst.GetData("SkillSpecial", skill.SkillData.ID);
            if (data != null)
            {
                float preAnimTime = data.GetFloat("PreAnimTime");
                target.KnockFlyDelayTime = target.KnockFlyDelayTime + preAnimTime;
            }
        }

        // Forced, so it replaces any pending plain request and keeps later plain requests from
        // replacing it, per the guard in ChangeState.
        target.ChangeState(CharacterState.KnockFly, true);
    }

    /// <summary>
    /// Pushes the target range units further along the line from this object to the target: self
    /// (0,0), target (3,4), range 2 gives distance 5, unit direction (0.6,0.8) and point (4.2,5.6),
    /// checked at cell (4,6). An unwalkable cell returns this object's position.
    /// </summary>
    public virtual Vec2 GetKnockFlyPoint(FieldObject target, double range)
    {
        Vec2 origin = Position;
        Vec2 targetPos = target.Position;
        double destX = -1;
        double destY = -1;

        // A target exactly on this object is nudged by 0.1 on each axis so the distance below is
        // not zero.
        if (targetPos == origin)
        {
            targetPos.x = targetPos.x + 0.1f;
            targetPos.y = targetPos.y + 0.1f;
        }

        Vec2 direction = targetPos - origin;
        float distance = (float)Vec2.GetRange(origin, targetPos);
        direction.x = direction.x / distance;
        direction.y = direction.y / distance;

        double x = range * direction.x + targetPos.X;
        double y = range * direction.y + targetPos.Y;

        if (m_currentMap.IsWalkableAt((int)Math.Round(x), (int)Math.Round(y), false))
        {
            destX = x;
            destY = y;
        }

        if (destX != -1 && destY != -1)
        {
            return new Vec2((float)destX, (float)destY);
        }

        return Position;
    }

    public bool CheckRun()
    {
        if (Position != Destination)
        {
            return true;
        }
        return false;
    }

    public bool CheckDestination()
    {
        return requireInitPath;
    }

    public bool CheckDestination(FieldObject target)
    {
        if (Destination != target.Position)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing until the position equals the current segment's end exactly. At the last
    /// waypoint movement ends and the destination snaps to the position; otherwise the next segment
    /// is timed and broadcast. An exception, for example with no path built, is logged and ends the
    /// movement.
    /// </summary>
    public bool CheckMoveEnd()
    {
        bool isEnd = false;

        if (Position == m_move_to)
        {
            try
            {
                if (m_move_path_index == m_move_path.Length - 1)
                {
                    m_destination = Position;
                    isEnd = true;
                    IsMove = false;
                }
                else
                {
                    m_move_path_index = m_move_path_index + 1;
                    m_move_from = m_move_to;
                    m_move_to = m_move_path[m_move_path_index];
                    InitMoveValue(m_speed_scale);
                    BroadCastMove();
                    isEnd = false;
                }
            }
            catch (Exception)
            {
                Debug.LogError("Check move end error ");
                isEnd = true;
                IsMove = false;
            }
        }

        return isEnd;
    }

    /// <summary>
    /// Chasing stops after more than 10 seconds.
    /// </summary>
    public bool CheckChaseStop(float elapsedChaseTime)
    {
        bool isStop = false;
        if (elapsedChaseTime > 10f)
        {
            isStop = true;
        }
        return isStop;
    }

    /// <summary>
    /// Always false in this class, so OnChase ends only through CheckMoveEnd.
    /// </summary>
    public bool CheckArriveRange()
    {
        bool isArrived = false;
        return isArrived;
    }

    /// <summary>
    /// The path has to be built before InitMoveValue, which times the segment InitPath just set.
    /// </summary>
    public void OnMoveStart(float speed_scale = 1f)
    {
        IsMove = true;
        InitPath(Position, Destination);
        InitMoveValue(speed_scale);
    }

    /// <summary>
    /// Keeps the current segment and only retimes it; no new path is built.
    /// </summary>
    public void OnChaseStart(float speed_scale = 1f)
    {
        InitMoveValue(speed_scale);
    }

    /// <summary>
    /// Returns true (movement over) at once while a move lock is set, even during a knock-fly,
    /// unlike OnChase and BroadCastMove.
    /// </summary>
    public bool OnMove(float deltaTime)
    {
        if (isNotMove)
        {
            return true;
        }

        Move(deltaTime);
        BindPacketInfo();
        return CheckMoveEnd();
    }

    /// <summary>
    /// The move lock is ignored while a knock-fly is pending or active, so a rooted target can
    /// still be thrown.
    /// </summary>
    public bool OnChase(float deltaTime)
    {
        bool isEnd = false;

        if (isNotMove && m_currentState != CharacterState.KnockFly && m_fsm.state != CharacterState.KnockFly)
        {
            return true;
        }

        Move(deltaTime);
        isEnd = CheckArriveRange();
        if (!isEnd)
        {
            isEnd = CheckMoveEnd();
        }
        return isEnd;
    }

    public void OnChaseEnd()
    {
        m_destination = Position;
    }

    /// <summary>
    /// Reuses one HP packet, filled with current and maximum HP before each send.
    /// </summary>
    public void BroadCastHP()
    {
        m_msg_hp.instance_id = Instance_id;
        m_msg_hp.max_hp = this.Nature.PRO_MAX_HP;
        m_msg_hp.hp = this.Nature.CAL_HP;
        this.BroadCastNearby(m_msg_hp);
    }

    /// <summary>
    /// Skipped while movement is locked outside a knock-fly. Builds a fresh packet each time; its
    /// destination is the current segment's end, not the final destination, and its duration comes
    /// from m_msg_move, so InitMoveValue must have run.
    /// </summary>
    public void BroadCastMove()
    {
        if (isNotMove && m_currentState != CharacterState.KnockFly && m_fsm.state != CharacterState.KnockFly)
        {
            return;
        }

        PKS_ZC_FieldObject_MOVE msg = new PKS_ZC_FieldObject_MOVE();
        msg.destination = new PKS_ZC_VEC2();
        msg.position = new PKS_ZC_VEC2();

        switch (movetype)
        {
            case MoveType.COMMON:
                msg.movetype = PKS_ZC_FieldObject_MOVE.MoveType.COMMON;
                break;
            case MoveType.KNOCK_FLY:
                msg.movetype = PKS_ZC_FieldObject_MOVE.MoveType.KnockFly;
                break;
            case MoveType.CHARGE:
                msg.movetype = PKS_ZC_FieldObject_MOVE.MoveType.Charge;
                break;
        }

        msg.instance_id = Instance_id;
        msg.destination.x = m_move_to.x;
        msg.destination.y = m_move_to.y;
        msg.position.x = Position.x;
        msg.position.y = Position.y;
        msg.speed_scale = m_speed_scale;
        msg.target_id = m_target_id;
        msg.duration = m_msg_move.duration;
        this.BroadCastNearby(msg);
    }

    /// <summary>
    /// Created on first use and then reused for every stop broadcast.
    /// </summary>
    public void BroadCastStop()
    {
        if (m_msg_stop == null)
        {
            m_msg_stop = new PKS_ZC_CHARACTER_STOP();
            m_msg_stop.position = new PKS_ZC_VEC2();
        }

        m_msg_stop.instance_id = Instance_id;
        m_msg_stop.position.x = Position.x;
        m_msg_stop.position.y = Position.y;
        this.BroadCastNearby(m_msg_stop);
    }

    #endregion

    #region Stat

    /// <summary>
    /// Seconds accumulated by Update; the attack timers measure against it.
    /// </summary>
    private float m_time_total;
    public float Time_Total
    {
        get { return m_time_total; }
        set { m_time_total = value; }
    }

    // Attack Timer
    private float m_time_last_attack = 0;
    /// <summary> Attack 시간갱신 </summary>
    public float Time_LastAttack
    {
        get { return m_time_last_attack; }
        set { m_time_last_attack = value; }
    }
    /// <summary> 시간이 흐른 시간 </summary>
    public float Time_ElapsedAttack
    {
        get { return m_time_total - m_time_last_attack; }
    }

    /// <summary> 현재 Attack 이 진행 중인지 판단 </summary>
    public bool IsPlayingAttack
    {
        // True once at least AttackSpeed milliseconds have passed since Time_LastAttack: with
        // AttackSpeed 800, 0.8 s after the last attack.
        get { return this.Time_ElapsedAttack >= this.Nature.AttackSpeed * 0.001f; }
    }

    #endregion


    #region NATURE AND STATUS

    private Nature nature = new Nature();
    public Nature Nature
    {
        get { return this.nature; }
        set { this.nature = value; }
    }

    private PKS_ZC_NATURELIST myNature = new PKS_ZC_NATURELIST();
    public PKS_ZC_NATURELIST Packet_Nature
    {
        get
        {
            // The packet is reused: its list is cleared and refilled with fresh key/value entries
            // on every read, so a kept reference changes on the next read.
            myNature.list.Clear();
            myNature.InstanceId = Instance_id;

            MsgAddNature((int)NATURE_TYPE.PRO_MAX_HP, this.nature.PRO_MAX_HP);
            MsgAddNature((int)NATURE_TYPE.PRO_ATK, this.nature.PRO_ATK);
            MsgAddNature((int)NATURE_TYPE.PRO_DEF, this.nature.PRO_DEF);
            MsgAddNature((int)NATURE_TYPE.PRO_HIT, this.nature.PRO_HIT);
            MsgAddNature((int)NATURE_TYPE.PRO_DODGE, this.nature.PRO_DODGE);
            MsgAddNature((int)NATURE_TYPE.PRO_CRIT, this.nature.PRO_CRIT);
            MsgAddNature((int)NATURE_TYPE.PRO_TENACITY, this.nature.PRO_TENACITY);
            MsgAddNature((int)NATURE_TYPE.PRO_FERITY, this.nature.PRO_FERITY);
            MsgAddNature((int)NATURE_TYPE.PRO_SURVIVAL, this.nature.PRO_SURVIVAL);
            MsgAddNature((int)NATURE_TYPE.PRO_AGILITY, this.nature.PRO_AGILITY);
            MsgAddNature((int)NATURE_TYPE.PRO_MEDICINE_VALUE, this.nature.PRO_MEDICINE_VALUE);
            MsgAddNature((int)NATURE_TYPE.PRO_MEDICINE_CD_NARROW_RATIO, this.nature.PRO_MEDICINE_CD_NARROW_RATIO);
            MsgAddNature((int)NATURE_TYPE.PRO_CRIT_MULTIPLE_LEVEL, this.nature.PRO_CRIT_MULTIPLE_LEVEL);
            MsgAddNature((int)NATURE_TYPE.PRO_PENETRATION_ARMOR_LEVEL, this.nature.PRO_PENETRATION_ARMOR_LEVEL);
            MsgAddNature((int)NATURE_TYPE.PRO_ABSORB_LEVEL, this.nature.PRO_ABSORB_LEVEL);
            MsgAddNature((int)NATURE_TYPE.PRO_REBOUND_LEVEL, this.nature.PRO_REBOUND_LEVEL);
            MsgAddNature((int)NATURE_TYPE.PRO_MOVING_SPEED_LEVEL, this.nature.PRO_MOVING_SPEED_LEVEL);
            MsgAddNature((int)NATURE_TYPE.PRO_SHORTEN_SKILL_CD_LEVEL, this.nature.PRO_SHORTEN_SKILL_CD_LEVEL);
            MsgAddNature((int)NATURE_TYPE.PRO_CONTROL_RESIST_LEVEL, this.nature.PRO_CONTROL_RESIST_LEVEL);
            MsgAddNature((int)NATURE_TYPE.REG_CRIT_MULTIPLE, this.nature.REG_CRIT_MULTIPLE);

            MsgAddNature((int)NATURE_TYPE.Hp_gen, this.nature.Hp_gen);
            MsgAddNature((int)NATURE_TYPE.Speed, this.nature.Speed);
            MsgAddNature((int)NATURE_TYPE.AttackSpeed, this.nature.AttackSpeed);
            MsgAddNature((int)NATURE_TYPE.AttackRange, this.nature.AttackRange);
            MsgAddNature((int)NATURE_TYPE.REG_MEDICINE, this.nature.REG_MEDICINE);
            MsgAddNature((int)NATURE_TYPE.REG_MEDICINE_CD_NARROW, this.nature.REG_MEDICINE_CD_NARROW);
            MsgAddNature((int)NATURE_TYPE.REG_ABSORB, this.nature.REG_ABSORB);
            MsgAddNature((int)NATURE_TYPE.REG_REBOUND, this.nature.REG_REBOUND);
            MsgAddNature((int)NATURE_TYPE.CAL_HIT_RESULT, this.nature.CAL_HIT_RESULT);
            MsgAddNature((int)NATURE_TYPE.CAL_CRIT_RESULT, this.nature.CAL_CRIT_RESULT);
            MsgAddNature((int)NATURE_TYPE.CAL_DAMAGE, this.nature.CAL_DAMAGE);
            MsgAddNature((int)NATURE_TYPE.CAL_HP, this.nature.CAL_HP);
            MsgAddNature((int)NATURE_TYPE.EFF_HP_VALUE, this.nature.EFF_HP_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_HP_RATIO, this.nature.EFF_HP_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_MAX_HP_VALUE, this.nature.EFF_MAX_HP_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_MAX_HP_RATIO, this.nature.EFF_MAX_HP_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_ATK_VALUE, this.nature.EFF_ATK_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_ATK_RATIO, this.nature.EFF_ATK_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_DEF_VALUE, this.nature.EFF_DEF_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_DEF_RATIO, this.nature.EFF_DEF_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_HIT_VALUE, this.nature.EFF_HIT_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_HIT_RATIO, this.nature.EFF_HIT_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_DODGE_VALUE, this.nature.EFF_DODGE_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_DODGE_RATIO, this.nature.EFF_DODGE_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_VALUE, this.nature.EFF_CRIT_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_RATIO, this.nature.EFF_CRIT_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_TENACITY_VALUE, this.nature.EFF_TENACITY_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_TENACITY_RATIO, this.nature.EFF_TENACITY_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_FERITY_VALUE, this.nature.EFF_FERITY_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_FERITY_RATIO, this.nature.EFF_FERITY_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_SURVIVAL_VALUE, this.nature.EFF_SURVIVAL_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_SURVIVAL_RATIO, this.nature.EFF_SURVIVAL_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_AGILITY_VALUE, this.nature.EFF_AGILITY_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_AGILITY_RATIO, this.nature.EFF_AGILITY_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_ABSORB_VALUE, this.nature.EFF_ABSORB_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_REBOUND_VALUE, this.nature.EFF_REBOUND_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_SHORTEN_SKILL_CD_RATIO, this.nature.EFF_SHORTEN_SKILL_CD_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CONTROL_RESIST_RATIO, this.nature.EFF_CONTROL_RESIST_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_MULTIPLE_VALUE, this.nature.EFF_CRIT_MULTIPLE_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_MULTIPLE_RATIO, this.nature.EFF_CRIT_MULTIPLE_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_MOVING_SPEED_VALUE, this.nature.EFF_MOVING_SPEED_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_MOVING_SPEED_RATIO, this.nature.EFF_MOVING_SPEED_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_ATK_FREQUENCY_VALUE, this.nature.EFF_ATK_FREQUENCY_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_ATK_FREQUENCY_RATIO, this.nature.EFF_ATK_FREQUENCY_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_ATK_RANGE_VALUE, this.nature.EFF_ATK_RANGE_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_ATK_RANGE_RATIO, this.nature.EFF_ATK_RANGE_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_HIT_RESULT_VALUE, this.nature.EFF_HIT_RESULT_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_HIT_RESULT_RATIO, this.nature.EFF_HIT_RESULT_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_RESULT_VALUE, this.nature.EFF_CRIT_RESULT_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_RESULT_RATIO, this.nature.EFF_CRIT_RESULT_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_DAMAGE_VALUE, this.nature.EFF_DAMAGE_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_DAMAGE_RATIO, this.nature.EFF_DAMAGE_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_DDAMAGE_VALUE, this.nature.EFF_DDAMAGE_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_DDAMAGE_RATIO, this.nature.EFF_DDAMAGE_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CURING_VALUE, this.nature.EFF_CURING_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_CURING_RATIO, this.nature.EFF_CURING_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_DAMAGEOT_VALUE, this.nature.EFF_DAMAGEOT_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_DAMAGEOT_RATIO, this.nature.EFF_DAMAGEOT_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CUREBK_VALUE, this.nature.EFF_CUREBK_VALUE);
            MsgAddNature((int)NATURE_TYPE.EFF_CUREBK_RATIO, this.nature.EFF_CUREBK_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_SUCK_RATIO, this.nature.EFF_SUCK_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_CRIT_SUCK_RATIO, this.nature.EFF_CRIT_SUCK_RATIO);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL1_LEVEL, this.nature.EFF_SKILL1_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL2_LEVEL, this.nature.EFF_SKILL2_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL3_LEVEL, this.nature.EFF_SKILL3_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL4_LEVEL, this.nature.EFF_SKILL4_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL5_LEVEL, this.nature.EFF_SKILL5_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL6_LEVEL, this.nature.EFF_SKILL6_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL7_LEVEL, this.nature.EFF_SKILL7_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL8_LEVEL, this.nature.EFF_SKILL8_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL9_LEVEL, this.nature.EFF_SKILL9_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL10_LEVEL, this.nature.EFF_SKILL10_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL11_LEVEL, this.nature.EFF_SKILL11_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL12_LEVEL, this.nature.EFF_SKILL12_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL13_LEVEL, this.nature.EFF_SKILL13_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL14_LEVEL, this.nature.EFF_SKILL14_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL15_LEVEL, this.nature.EFF_SKILL15_LEVEL);
            MsgAddNature((int)NATURE_TYPE.EFF_SKILL16_LEVEL, this.nature.EFF_SKILL16_LEVEL);

            return myNature;
        }
    }

    /// <summary>
    /// Appends to the reused packet, so it is meant to be called only while Packet_Nature is
    /// rebuilding it.
    /// </summary>
    private void MsgAddNature(int key, int value)
    {
        PKS_ZC_NATURE nature = new PKS_ZC_NATURE();
        nature.key = key;
        nature.value = value;
        myNature.list.Add(nature);
    }

    public virtual int AttackType
    {
        get
        {
            return 1;
        }
    }

    /// <summary> FieldObject => Monster </summary>
    public virtual int GetLevel()
    {
        return 1;
    }

    public virtual int GetDataInt(string key)
    {
        return 0;
    }

    public virtual float GetDataFloat(string key)
    {
        return 0;
    }

    public virtual string GetDataString(string key)
    {
        return String.Empty;
    }

    /// <summary>
    /// Always sends the new maximum; current HP is lowered to it, and sent as well, only when it
    /// exceeds the maximum. HP is assigned directly rather than through SetHP, so the buffs'
    /// onChangeHp does not fire.
    /// </summary>
    public void UpdateMaxHP()
    {
        PKS_ZC_NATURELIST msg = new PKS_ZC_NATURELIST();
        msg.InstanceId = Instance_id;


        PKS_ZC_NATURE nature = new PKS_ZC_NATURE();
        nature.key = (int)NATURE_TYPE.PRO_MAX_HP;
        nature.value = this.nature.PRO_MAX_HP;
        msg.list.Add(nature);

        if (this.nature.CAL_HP > this.nature.PRO_MAX_HP)
        {
            this.nature.CAL_HP = this.nature.PRO_MAX_HP;
            PKS_ZC_NATURE nature2 = new PKS_ZC_NATURE();
            nature2.key = (int)NATURE_TYPE.CAL_HP;
            nature2.value = this.nature.CAL_HP;
            msg.list.Add(nature2);
        }

        this.BroadCastNearby(msg);
    }

    /// <summary>
    /// A maximum HP of 0 yields infinity or NaN under float division.
    /// </summary>
    public virtual float GetHPRatio()
    {
        return (float)this.nature.CAL_HP / (float)this.nature.PRO_MAX_HP;
    }

    /// <summary>
    /// Assigns without clamping and then fires onChangeHp on every buff; AddHP is the clamped
    /// route.
    /// </summary>
    public virtual void SetHP(int hp)
    {
        nature.CAL_HP = hp;

        BuffonFunction("damage", "onChangeHp");
    }

    /// <summary>
    /// Clamps to the 0..max range: with max 100, 90 + 30 gives 100 and 10 - 25 gives 0.
    /// </summary>
    public virtual void AddHP(int delta)
    {
        int hp = Math.Min(nature.PRO_MAX_HP, Math.Max(0, nature.CAL_HP + delta));
        SetHP(hp);
    }

    public virtual void SyncStat()
    {

    }
    #endregion


    #region Data Control

    /// <summary>
    /// The data accessors forward to obj, which this class never assigns, so it must be set before
    /// any of them run.
    /// </summary>
    public Property Get(string key)
    {
        return this.obj.Get(key);
    }

    public int GetInt(string key)
    {
        return this.obj.GetInt(key);
    }

    public float GetFloat(string key)
    {
        return this.obj.GetFloat(key);
    }

    public string GetString(string key)
    {
        return this.obj.GetString(key);
    }

    public void SetProp(Property prop)
    {
        this.obj.Set(prop);
    }

    /// <summary>
    /// Stores the value under the narrowest type its string form parses to: "12" as int 12, "1.5"
    /// as float, anything else as string. A null value throws on ToString; float parsing follows
    /// the current culture.
    /// </summary>
    public virtual void Set(string key, object value)
    {
        string val = value.ToString();
        int ret_int = 0;
        float ret_float = 0;
        if (int.TryParse(val, out ret_int))
        {
            this.obj.Set(key, ret_int);
        }
        else if (float.TryParse(val, out ret_float))
        {
            this.obj.Set(key, ret_float);
        }
        else
        {
            this.obj.Set(key, val);
        }
    }

    public void Set(string key, float value)
    {
        this.obj.Set(key, value);
    }

    public void Set(string key, string value)
    {
        this.obj.Set(key, value);
    }

    public void SetInt(string key, int value)
    {
        this.obj.Set(key, value);
    }

    public void SetFloat(string key, float value)
    {
        this.obj.Set(key, value);
    }

    public void SetString(string key, string value)
    {
        this.obj.Set(key, value);
    }

    #endregion

    #region Skill Functions

    public SkillManager SkillsManager
    {
        get { return skillsManager; }
    }

    protected Dictionary<int, Vec2> LogV2
    {
        get { return logV2; }
    }

	/// <summary>
	/// A skill that never logged a target returns null; the dictionary lookup's exception is
	/// caught.
	/// </summary>
	public SkillTargetInfo GetSkillTargetId(Skill skill)
	{
		SkillTargetInfo inPut;
		try
		{
		    inPut = logTargetId[skill.Id];
		}
		catch (Exception)
		{
			inPut = null;			
		}
		return inPut;
	}
		
    /// <summary>
    /// Returns the position last logged by LogInput for this skill, or null when none was logged.
    /// </summary>
    public Vec2 GetInput(ISkill skill)
    {
        Vec2 inPut;
        try
        {
            inPut = logV2[skill.Id];
        }
        catch (Exception)
        {
            inPut = null;
        }
        return inPut;
    }

    /// <summary>
    /// Clears the packet's damage list so it only carries the entries Deal adds for this cast.
    /// </summary>
    public void ActivateSkill(PKS_ZC_CHARACTER_SKILL msg, Vec2 target_pos, TYPE target_type, int target_id, Skill skill)
    {
        msg.damage_list.Clear();
        this.Deal(msg, skill, target_pos, target_type, target_id);
    }

    /// <summary>
    /// With no targets a skill that needs one does nothing; otherwise StillRun and Special run
    /// once. With targets, Special runs once, dead targets get StillRun instead of damage, and each
    /// living one appends a damage entry, which can be null or blank.
    /// </summary>
    protected void Deal(PKS_ZC_CHARACTER_SKILL msg, Skill skill, Vec2 target_pos, TYPE target_type, int target_id)
    {
        List<FieldObject> targets = skill.GetTargetList(this, target_pos, target_type, target_id, skill.DamageLimitCnt);

        if (targets.Count == 0)
        {
            // 타겟이 요구되는 스킬인 경우에는 강제로 btn발동 시키기 않는다.
            if (skill.IsNeedTarget)
            {
                return;
            }

            skill.Control.Handler.StillRun(this, skill, target_pos, skill.Level, skill.Level, 1);
            skill.Control.Handler.Special(this, skill, target_pos, skill.Level, skill.Level, 1);
            return;
        }

        skill.Control.Handler.Special(this, skill, target_pos, skill.Level, skill.Level, 1);

        for (int i = 0; i < targets.Count; i++)
        {
            FieldObject target = targets[i];

            if (target.State == CharacterState.Dead)
            {
                skill.Control.Handler.StillRun(this, skill, target_pos, skill.Level, skill.Level, 1);
                continue;
            }

            //HP 다끝난 후 타겟 지정해야 된다면 누군가가 요선 때리도록함.
            if (m_target_id == 0)
            {
                // A caster without a target adopts the first living target other than itself.
                if (target.Instance_id != Instance_id)
                {
                    m_target_id = target.Instance_id;
                    m_target_type = target.type;
                }
            }

            PKS_ZC_DAMAGE dmg = this.GetSkillDamagePacket(target, skill);
            msg.damage_list.Add(dmg);
        }
    }

    /// <summary>
    /// Recasts the skill remembered by the buff with damage type 1 and without switching this
    /// object into the Skill state.
    /// </summary>
    public virtual void BuffCastSkill(IBuff buff)
    {
        CastSkill(
                    buff.Memory.SkillId,
                    buff.LevelFirst,
                    buff.Memory.TargetType,
                    buff.Memory.InputX,
                    buff.Memory.InputY,
                    buff.Memory.CasterId,
                    buff.Memory.TargetId,
                    1,
                    false
                );
    }
    /// <summary>
    /// An unknown skill id is ignored. The level is applied to the skill object SkillLibrary
    /// returns before the cast, and no facing angle is passed.
    /// </summary>
    public void CastSkill(int skillId, int level, int targetType, float posX, float posY, int casterId, int targetId, int damageType = 1, bool stateToSkill = true)
    {
        Skill skill = (Skill)this.GetSkillInfo(skillId);

        if (skill == null)
        {
            // 스킬 못 찾았을 때 Fail 처리
            return;
        }

        skill.SetSkillLevel(level);

        Vec2 target_pos = new Vec2(posX, posY);

        this.CastSkill(skill, targetType, null, target_pos, casterId, targetId, damageType, stateToSkill);
    }

    /// <summary>
    /// Does nothing while the active state is Dead or skills are locked. The start type decides the
    /// aim point: a Target cast aborts if the target is missing, and a Position cast aborts beyond
    /// CastRange + 2, so CastRange 5 allows up to 7 units (squared limit 49).
    /// </summary>
    public void CastSkill(ISkill iSkill, int targetType, Vec2 angle, Vec2 destPos, int casterId, int targetId, int damageType, bool stateToSkill = true)
    {
        Skill skill = (Skill)iSkill;

        if (this.State == CharacterState.Dead || isNotSkill)
        {
            return;
        }

        Vec2 targetPos = null;

        switch (skill.StartType1)
        {
            case Skill.StartType.Target:
                {
                    FieldObject TargetObj = (FieldObject)this.GetNearbyFieldObject(targetType, targetId);
                    if (TargetObj != null)
                    {
                        targetPos = TargetObj.Position;
                    }
                    else
                    {
                        return;
                    }
                    break;
                }

            case Skill.StartType.This:
                targetPos = this.Position;
                break;

            case Skill.StartType.Position:
                if (Vec2.GetRangePower(Position, destPos) > Math.Pow(skill.CastRange + 2, 2))
                {
                    return;
                }

                targetPos = destPos;
                break;

            default:
                break;
        }

        if (!object.ReferenceEquals(angle, null))
        {
            this.ObjectAngle = angle;
        }

        // Only a request: the Skill state is entered at the next UpdateFSM.
        if (stateToSkill)
        {
            this.ChangeState(CharacterState.Skill);
        }

        Packet_Skill.attacker_id = casterId;
        Packet_Skill.skill_id = skill.Id;
        Packet_Skill.HoldTime = skill.HoldTime;
        Packet_Skill.PosX = targetPos.X;
        Packet_Skill.PosY = targetPos.Y;
        Packet_Skill.angleX = this.ObjectAngle.X;
        Packet_Skill.angleY = this.ObjectAngle.Y;

        m_target_id = targetId;
        m_target_type = (TYPE)targetType;

        // 일반, 타입 스킬
        if (damageType == 0)
        {
            //  타겟,타입 스킬
            BroadCastSkillAnimation(Packet_Skill, skill, targetPos, targetType, targetId);
            
        }
        else
        {
            // 지속 도트 스킬
            Packet_Skill.type = PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.SUCCESS;      
        }

        // The target and aim point are logged per skill id, overwriting any earlier cast, for
        // GetSkillTargetId, GetInput and KnockFly to read later.
        this.LogTargetId(skill.Id, (TYPE)targetType, targetId);
        this.LogInput(skill.Id, targetPos);

        Packet_Skill.HoldTime = skill.HoldTime;

        this.ActivateSkill(Packet_Skill, targetPos, (TYPE)targetType, targetId, skill);

        this.BroadCastNearby(Packet_Skill);
    }

    /// <summary>
    /// Charge skills become NEEDCHARGE. A skill needing a target stops 1 unit short of it: at
    /// distance 4 the charge covers 3, and at 1 or less the caster stays put. A missing target
    /// returns early, leaving PosX and PosY as the caller set them. Other charges drop the target
    /// and use the skill's own destination; non-charge skills become COOLDOWN_SKILL aimed at sPos.
    /// </summary>
    private void BroadCastSkillAnimation(PKS_ZC_CHARACTER_SKILL msg, Skill skill, Vec2 sPos, int targetType, int target_id)
    {
        //차지 일 경우 클라에서 위치 이동으로 처리해줌
        if (skill.MoveType == "charge")
        {
            msg.type = PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.NEEDCHARGE;
            if (skill.GetInt("IsNeedTarget") > 1)
            {
                FieldObject target = (FieldObject)this.GetNearbyFieldObject(targetType, target_id);
                int distance = 1;
                if (target == null)
                {
                    return;
                }
                //가까운 타겟으로 이동할 경우
                double range = Vec2.GetRange(Position, target.Position) - distance;

                if (range > 0)
                {
                    //현재 캐릭터의 위치에서 target까지의 direction구하기, 거진 타겟 = distance
                    // 목적지로 보내는 패킷을 변경
                    Vec2 des = skill.GetSkillTargetDestination2(this, target.Position, range);
                    msg.PosX = des.x;
                    msg.PosY = des.y;
                }
                else
                {
                    msg.PosX = Position.x;
                    msg.PosY = Position.y;
                }
            }
            //정해진 거리로 이동할 경우
            else
            {
                //target 타겟이 필요하지않은 차지(곧장 다른 기능 수행)
                this.ReleaseTarget();
                Vec2 des = skill.GetSkillDestination(this, sPos);
                msg.PosX = des.x;
                msg.PosY = des.y;
            }
        }
        else
        {
            //일반타입도 쿨타임 있으면 처리해줌 쿨 없으면 일반타입으로 동작 
            //charge 의 경우 패킷을 보낸 후 다시 이동을 하지만 여기서는 이동을 하지 않기 때문
            msg.type = PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.COOLDOWN_SKILL;
            msg.PosX = sPos.X;
            msg.PosY = sPos.Y;
        }
    }

    /// <summary>
    /// Looks the skill up in SkillLibrary, not in this object's own skill list.
    /// </summary>
    public ISkill GetSkillInfo(int skillId)
    {
        Skill skill = SkillLibrary.GetSkill(skillId);

        return skill;
    }

    /// <summary>
    /// Returns null when this object's skill list lacks the id.
    /// </summary>
    public Skill GetPcSkill(int skillId)
    {
        Skill skill;

        this.SkillsManager.SkillList.TryGetValue(skillId, out skill);

        return skill;
    }

    public SkillExpandModel GetPcSkillExpand(int skillId)
    {
        SkillExpandModel model;

        SkillLibrary.SkillExpands.TryGetValue(skillId, out model);

        return model;
    }

    /// <summary>
    /// Returns the 1-based position of the id among the list's keys in enumeration order, or 0 when
    /// it is not there.
    /// </summary>
    public int GetPcSkillIndex(int skillId)
    {
        //  순서 보장 안 됨
        List<int> list = new List<int>(this.SkillsManager.SkillList.Keys);

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == skillId)
            {
                return i + 1;
            }
        }

        return 0;
    }

    public virtual void ChangeSkillIcon(int skillId, int pc_uid)
    {
    }

    protected Dictionary<int, Vec2> logV2;
    protected Dictionary<int, SkillTargetInfo> logTargetId;
    private SkillManager skillsManager;

    /// <summary>
    /// direction is input minus pivot (up when they coincide) and is not normalised; pan is
    /// converted from degrees to radians and the left result uses the negative rotation.
    /// </summary>
    public Vec2 GetPanLeft(Vec2 pivot, Vec2 input, float range, float pan)
    {
        Vec2 direction = input == pivot? Vec2.up : input - pivot;

        double degree = (Math.PI * pan) / 180;

        Vec2 a = ((direction * range) - pivot).Rotate(degree * -1);

        Vec2 b = ((direction * range) - pivot).Rotate(degree);

        return a;
    }

    public Vec2 GetPanRight(Vec2 pivot, Vec2 input, float range, float pan)
    {
        Vec2 direction = input == pivot ? Vec2.up : input - pivot;

        double degree = (Math.PI * pan) / 180;

        Vec2 a = ((direction * range) - pivot).Rotate(degree * -1);

        Vec2 b = ((direction * range) - pivot).Rotate(degree);

        return b;
    }

    /// <summary>
    /// Mirrors GetFinalDamagePacket with the skill handler: Before, Damage (dictionary entries cast
    /// directly), dodge over block, CalcDamage, Hit, After. Any exception returns null, which Deal
    /// still adds to the damage list.
    /// </summary>
    protected virtual PKS_ZC_DAMAGE GetSkillDamagePacket(FieldObject target, Skill skill)
    {
        int level = skill.Level;
        int level2 = skill.Level;
        try
        {
            skill.Control.Handler.Before(this, target, skill, level, level2, 1);

            bool is_block = false;
            bool is_dodge = false;
            bool is_critical = false;
            int skill_damage = 0;

            var damageValues = skill.Control.Handler.Damage(this, target, skill, level, level2, 1);

            is_block = (bool)damageValues["is_block"];
            is_dodge = (bool)damageValues["is_dodge"];
            is_critical = (bool)damageValues["is_critical"];
            skill_damage = (int)damageValues["damage"];

            PKS_ZC_DAMAGE.RESULT_TYPE damageResultType = PKS_ZC_DAMAGE.RESULT_TYPE.NONE;
            if (is_dodge)
            {
                damageResultType = PKS_ZC_DAMAGE.RESULT_TYPE.DODGE;
            }
            else if (is_block)
            {
                damageResultType = PKS_ZC_DAMAGE.RESULT_TYPE.BLOCKED;
            }

            PKS_ZC_DAMAGE dmg = this.CalcDamage(target, damageResultType, skill_damage, is_critical);

            target.SetInt("SKILL_DAMAGE", dmg.damage);

            skill.Control.Handler.Hit(this, target, dmg.damage, skill, level, level2, 1);
            
            // The damage is stored on the target before Hit and read back afterwards, so the Hit
            // handler can change the reported damage through SKILL_DAMAGE.
            dmg.damage = target.GetInt("SKILL_DAMAGE");

            dmg.hp_result = target.nature.CAL_HP;

            skill.Control.Handler.After(this, target, skill, level, level2, 1);

            // A hit on the caster itself returns an empty packet instead of its damage entry.
            if (dmg.target_id == this.instance_id)
            {
                return new PKS_ZC_DAMAGE();
            }
            return dmg;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// This-type skills always pass; Target and Position need the distance to be strictly below
    /// CastRange (no +2 allowance as in CastSkill); any other start type fails.
    /// </summary>
    public bool CheckRange(Skill skill, Vec2 input, Vec2 pos)
    {
        switch (skill.StartType1)
        {
            case Skill.StartType.This:
                return true;

            case Skill.StartType.Target:
            case Skill.StartType.Position:
                {
                    return Vec2.GetRangePower(input, pos) < Math.Pow(skill.CastRange, 2);
                }
        }

        return false;
    }

    public virtual bool CheckJob(Skill skill)
    {
        return true;
    }

    /// <summary>
    /// Keeps only the latest input per skill id.
    /// </summary>
    public void LogInput(int skillid, Vec2 input)
    {
        this.logV2[skillid] = input;
    }

    public void LogTargetId(int skillid, TYPE target_type, int target_id)
    {
        this.logTargetId[skillid] = new SkillTargetInfo(target_type, target_id);
    }

    /// <summary>
    /// Reads the third and fourth digits of the decimal skill id: 2321001 gives [2, 1]. If that
    /// fails, for example with an id shorter than four digits, the result is [1, 1].
    /// </summary>
    public List<int> GetSkillLevel(Skill skill)
    {
        List<int> skillLevel = new List<int>();

        try
        {
            // 스킬 ID의 y값 ( skillId 2321001) 
            int level_One = ZALVEROUtil.ToInt(skill.Id.ToString().Substring(2, 1));
            skillLevel.Add(level_One);
            // 스킬 ID의 z값 ( skillId 2211001) 
            int level_Two = ZALVEROUtil.ToInt(skill.Id.ToString().Substring(3, 1));
            skillLevel.Add(level_Two);
        }
        catch (Exception)
        {
            skillLevel.Add(1);
            skillLevel.Add(1);
        }

        return skillLevel;
    }

    private List<int> skillDamageList;

    private List<TimerSkill> skillList;
    private List<TimerSkill> removeList;

    #endregion

    #region Queue
    //add Tree Skill
    public List<PKS_CZ_CHARACTER_SKILL> questSkillStreamList;

    //Iterator
    public virtual void IteratorDeal()
    {
        // Turns each queued request into a TimerSkill lasting its skill's HoldTime, then empties
        // the queue.
        for (int i = 0; i < questSkillStreamList.Count; ++i)
        {
            PKS_CZ_CHARACTER_SKILL skill_msg = this.questSkillStreamList[i];
            int id = skill_msg.skill_id;
            Skill skill = SkillLibrary.GetSkill(id);
            double time = skill.HoldTime;
            TimerSkill ts = new TimerSkill(time, skill_msg);
            this.skillList.Add(ts);
        }
        this.questSkillStreamList.Clear();
    }

    //Timer
    public virtual void OnUpdateSkill(double dt)
    {
        // Counts each timer down by dt: a HoldTime of 1.5 with 0.5 steps expires on the third
        // update.
        for (int i = 0; i < skillList.Count; ++i)
        {
            TimerSkill ts = skillList[i];
            ts.Time -= (double)dt;
            if (ts.Time <= 0.0)
            {
                removeList.Add(ts);
            }
        }
        // Expired timers are collected first and removed after the loop, so skillList is not
        // changed while it is being indexed.
        foreach (TimerSkill ts in removeList)
        {
            this.skillList.Remove(ts);
        }
        removeList.Clear();
    }
    #endregion



    #region Test
    public void Test(FieldObject e, double t1, double t2)
    {

    }

    public void Test(FieldObject e, double t1, double t2, double t3)
    {


    }
    #endregion

    #region 신규 스킬 혹은 보류
    public IFieldObject GetDeriveByOwnerId(int owner_id)
    {
        return null;
    }

    public Vec2 GetNewInputPosition(Vec2 input, IFieldObject caster, float range, bool isPositiveDirection, bool isJjc = false)
    {
        return new Vec2(0,0);
    }

    public IFieldObject CreateDerive(string deriveName, Vec2 input, IFieldObject caster, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio)
    {
        return null;
    }

    public IFieldObject CreateDerive(string deriveName, Vec2 input, IFieldObject caster, IFieldObject target, ISkill skill, int levelFirst, int levelLast, double ratio, int range, bool isPositiveDirection)
    {
        return null;
    }
    #endregion
}
}
