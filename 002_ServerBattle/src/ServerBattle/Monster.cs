/*
 * Runs one server-side monster from a row of monster data. Init copies that row into fields,
 * builds the state machine, prepares the packets it reuses, and takes any queued drop list for its
 * monster type from the server's reward queue. Each Update turns the elapsed time into seconds and
 * runs skills, buffs and the state machine, then OnUpdate. OnUpdate chooses between casting the
 * configured skill, attacking the current target, searching for a new one, or idling. OnHit and
 * CheckEncounter retarget the monster when it is struck, and OnDeadBegin sends the drop list to
 * the credited player before OnDead removes the monster from its map. Init must run before Update
 * or any member that reads the data row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MasterServerLib;
using MasterServerLib.Interface;

using Util;
using ServerBattle;
using Message.Server.Game.Protocol.ZC;
using Message.Server.Game.Protocol.CZ;
using Logger;
using DataProperty;

namespace ServerBattle
{
    public class Monster : FieldObject, IFieldObject, IMonster
    {
        /// <summary>
        /// Data row set in Init; most properties and the GetData overrides read straight from it,
        /// so they need Init to have run.
        /// </summary>
        DataProperty.Data monsterData;
        DataProperty.Data dropData;
        /// <summary>
        /// The spawner that created this monster; BindPacketInfo takes the facing angle from it.
        /// </summary>
        MonsterRegen generator;

        /// <summary>
        /// Read from the ActiveWalk column; CheckNeedMove restarts its idle walk timer only when
        /// this is true.
        /// </summary>
        bool ActiveWalk = true;

        /// <summary>
        /// The value -100 marks the radius as not yet read; the radius getter replaces it with the
        /// Radius column on first access and returns the cached value afterwards.
        /// </summary>
        float realRadius = -100f;

        /// <summary>
        /// Built once in Init and reused for every send; SetHP keeps its hp in step and
        /// BindPacketInfo its position.
        /// </summary>
        PKS_ZC_MONSTER_INFO m_msg_info;
        PKS_ZC_CHARACTER_ATTACK m_msg_attack;

        /// <summary>
        /// Seconds an idle monster waits between walk ticks; Init and CheckNeedMove re-roll it with
        /// RAND.RangeFloat(1, 10).
        /// </summary>
        float m_moveTickTime = 30;
        float m_elapsedMoveTickTime;

        /// <summary>
        /// CheckNeedAttack queries the map for a target only after the elapsed search time reaches
        /// this many seconds. The elapsed time is reset only when a target is taken while AIState
        /// is IDLE.
        /// </summary>
        float m_searchTickTime = 1f;
        float m_elapsedSearchTickTime;

        /// <summary>
        /// Radius passed to the map's target search; a value of zero or less turns searching off
        /// and clears the stored target.
        /// </summary>
        float m_searchRange;

        string race = string.Empty;

        public bool NeedReturn = true;

        /// <summary>
        /// OnUpdate runs its decisions at most once per mUpdateDelta seconds of wall-clock time,
        /// counted from mLastUpdateTime; the default DateTime lets the first call through.
        /// </summary>
        float mUpdateDelta = 0.01f;
        DateTime mLastUpdateTime = new DateTime();

        int level = 1;

        /// <summary>
        /// Default patrol radius, also used by Init when the Patrol column is below 1.
        /// </summary>
        float patrolRange = 4;

        /// <summary>
        /// Seconds counted since spawn while Revive is set. When borntime reaches mReviveTime (the
        /// ReviviTime column), OnUpdate clears Revive and stops returning early.
        /// </summary>
        double borntime = 0;

        float mReviveTime = 1;

        /// <summary>
        /// Seconds left of the current cast, set from skill.CastingTime when the monster casts and
        /// counted down in OnUpdate. Searches, hit reactions and most state changes wait until it
        /// is 0 or less.
        /// </summary>
        float PlayingSkillAnimTime = 0;

        /// <summary>
        /// Wall-clock time of the last attack or cast. OnUpdate starts a new attack, cast or search
        /// only after more than mAttackFrequence seconds (the AtkFrequence column) have passed
        /// since then.
        /// </summary>
        DateTime mLastAtkTime = new DateTime();

        float mAttackFrequence = 0;
        /// <summary>
        /// OnUpdate and CheckNeedAttack pick a new enemy only while AIState is IDLE, and they set
        /// it to PROCESS when they do.
        /// </summary>
        public enum AI
        {
            IDLE = 0,
            WAIT = 1,
            PROCESS = 2,
            DONE = 3,
            OFF = 4,
        };
        public AI AIState = AI.WAIT;

        /// <summary>
        /// Set by OnUpdate once the accumulated cool time passes the skill's CoolTime; CanPlaySkill
        /// requires it, and a cast clears it.
        /// </summary>
        public bool NeedPlaySkill = false;

        public bool IsBoss = false;

        public Monster()
        {
        }

        public override Util.TYPE type
        {
            get { return Util.TYPE.MONSTER; }
        }

        public override float radius
        {
            get
            {
                if (realRadius == -100f)
                {
                    realRadius = monsterData.GetFloat("Radius");
                }
                return realRadius;
            }
        }
        /// <summary>
        /// True unless the CanHit column is exactly "TRUE"; any other text makes OnHit skip its
        /// hit-reaction branch.
        /// </summary>
        public override bool IsNotHit
        {
            get { return (monsterData.GetString("CanHit") == "TRUE" ? false : true); }
        }

        /// <summary>
        /// True unless the CanKnockFly column is exactly "TRUE".
        /// </summary>
        public override bool IsNotKnockFly
        {
            get { return (monsterData.GetString("CanKnockFly") == "TRUE" ? false : true); }
        }

        /// <summary>
        /// Looks up the Action row named by this monster's type column and caches its onHitAnimTime
        /// in mHitDelayTime; OnHit adds delays for each kind of attack on top of it.
        /// </summary>
        public override float GetHitDelayTime()
        {
            string type = MonsterData.GetString("type");
            mHitDelayTime = DataListManager.inst.GetData("Action", type).GetFloat("onHitAnimTime");
            return mHitDelayTime;
        }

        public DataProperty.Data MonsterData { get { return monsterData; } }

        public MonsterRegen MonsterGenerator { get { return generator; } }

        public PKS_ZC_CHARACTER_ATTACK Packet_Attack
        {
            get { return m_msg_attack; }
        }

        public PKS_ZC_MONSTER_INFO Packet_Info
        {
            get { return m_msg_info; }
        }

        public float PatrolRange { get { return patrolRange; } }

        /// <summary>
        /// The monster's single configured skill, looked up by the Skill column through
        /// SkillLibrary in Init. OnUpdate and CanPlaySkill skip casting when it is null.
        /// </summary>
        Skill skill;

        /// <summary>
        /// Time accumulated since the last cast, compared with the skill's CoolTime on each
        /// OnUpdate pass. For example, with a CoolTime of 5 and passes every 0.1 s, NeedPlaySkill
        /// becomes true on the first pass after the total goes above 5.
        /// </summary>
        double skillTotalCoolTime = 0;
        double skillCoolTime
        {
            get
            {
                return skill.GetFloat("CoolTime");
            }
        }

        /// <summary>
        /// One drop entry, an item id and an amount, that DropRewards sends when the monster dies.
        /// </summary>
        public class Reward
        {
            public int ID;
            public int Num;

            public Reward(int id, int num)
            {
                ID = id;
                Num = num;
            }
        }

        /// <summary>
        /// Reads the level column directly instead of the level field that Init cached.
        /// </summary>
        public override int GetLevel()
        {
            return MonsterData.GetInt("level");
        }

        /// <summary>
        /// The instance id serves as both uid and instance id. The HP fields of the info packet are
        /// copied from Nature only after BindBuff and SCP_MON_BIND_STAT have run.
        /// </summary>
        internal void Init(int instance_id, ServerFieldMap currentMap, DataProperty.Data data, MonsterRegen generator)
        {
            SetUid(instance_id);
            SetInstanceId(instance_id);

            m_currentMap = currentMap;
            monsterData = data;
            level = data.GetInt("level");
            IsBoss = data.GetInt("IsBoss") == 1;
            this.generator = generator;

            // Every monster takes its property object from MonsterProperty row 1, whatever its own
            // data row is.
            obj = DataProperty.DataListManager.inst.GetData("MonsterProperty", 1).CreateObject();

            InitFSM();

            m_msg_attack = new PKS_ZC_CHARACTER_ATTACK();
            // The attack and skill packets carry this monster's id once; later sends reuse them
            // without resetting it.
            m_msg_attack.attacker_id = Instance_id;

            m_msg_skill = new PKS_ZC_CHARACTER_SKILL();
            m_msg_skill.attacker_id = Instance_id;
            m_msg_skill.skill_id = monsterData.GetInt("Skill");
            skill = SkillLibrary.GetSkill(m_msg_skill.skill_id);
            m_msg_skill.type = PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.SUCCESS;

            m_msg_info = new PKS_ZC_MONSTER_INFO();
            m_msg_info.pos = new PKS_ZC_VEC2();
            m_msg_info.instance_id = Instance_id;
            m_msg_info.type_id = MonsterData.ID;

            BindBuff();

            IntegrationManager.SCP_MON_BIND_STAT(this);

            m_msg_info.hp_max = Nature.PRO_MAX_HP;
            m_msg_info.hp = Nature.CAL_HP;

            // Each monster starts with its own random walk delay instead of the field default of
            // 30.
            m_moveTickTime = RAND.RangeFloat(1, 10);
            m_searchRange = monsterData.GetFloat("SearchRange");

            patrolRange = monsterData.GetFloat("Patrol");
            // Patrol values below 1, including 0, fall back to 4.
            if (patrolRange < 1)
            {
                patrolRange = 4;
            }

            mReviveTime = monsterData.GetFloat("ReviviTime");
            // A positive ReviviTime starts the monster in the Revive phase, during which OnUpdate
            // only counts borntime up and returns early.
            if (mReviveTime > 0)
            {
                Revive = true;
            }

            mAttackFrequence = monsterData.GetFloat("AtkFrequence");

            // ActiveWalk is on only for the exact text TRUE, but NeedReturn is off only for the
            // exact text FALSE. Any other text therefore leaves ActiveWalk off and NeedReturn on.
            ActiveWalk = (monsterData.GetString("ActiveWalk") == "TRUE" ? true : false);
            NeedReturn = (monsterData.GetString("NeedReturn") == "FALSE" ? false : true);
            race = monsterData.GetString("Race");

            // Box-race monsters and those with BasicSPD of 0 or -7 are held in place with a 999
            // no-move timer. The same test on PRO_ATK below turns attacking off.
            if (race == "Box" || monsterData.GetInt("BasicSPD") == 0 || monsterData.GetInt("BasicSPD") == -7)
            {
                isNotMove = true;
                timeNotMove = 999;
            }

            if (race == "Box" || monsterData.GetInt("PRO_ATK") == 0 || monsterData.GetInt("PRO_ATK") == -7)
            {
                isNotAttack = true;
                timeNotAttack = 999;
            }

            // Runs last, after monsterData is set, because the drop lookup matches queued entries
            // against its ID.
            CheckDrop();
        }

        /// <summary>
        /// Registers the nine states the monster can enter and starts it in IDLE.
        /// </summary>
        protected override void InitFSM()
        {
            AddState(Util.CharacterState.IDLE, new State_Idle());
            AddState(Util.CharacterState.RUN, new State_Run());
            AddState(Util.CharacterState.CHASE, new State_Chase());
            AddState(Util.CharacterState.ATTACK, new State_Attack());
            AddState(Util.CharacterState.RETURN, new State_Return_Monster());
            AddState(Util.CharacterState.DEAD, new State_Dead());
            AddState(Util.CharacterState.SKILL, new State_Skill());
            AddState(Util.CharacterState.KNOCKFLY, new State_KnockFly());
            AddState(Util.CharacterState.ONHIT, new State_OnHit());
            ChangeState(Util.CharacterState.IDLE);
        }

        public override void Update(double dt)
        {
            // dt is scaled by 0.001 for every step below, so a dt of 50 becomes 0.05. OnUpdate
            // runs after UpdateFSM, so it sees the state the machine has just left.
            float deltaTime = (float)(dt * 0.001);
            Time_Total += deltaTime;
            OnUpdateSkill(deltaTime);
            OnUpdateBuff(deltaTime);
            UpdateFSM((float)deltaTime);
            OnUpdate(deltaTime);
        }

        /// <summary>
        /// Copies the current position and the spawner's regen angle into the info packet. The
        /// first non-zero position is kept as the begin position.
        /// </summary>
        public override void BindPacketInfo()
        {
            m_msg_info.pos.x = Position.x;
            m_msg_info.pos.y = Position.y;
            m_msg_info.angle = generator.RegenAngle;

            if (m_begin_position == Util.Vec2.zero)
            {
                m_begin_position = new Vec2(Position.x, Position.y);
            }
        }

        protected override void OnUpdate(double deltaTime)
        {
            CheckSarcasmTime(deltaTime);

            // On a map with no players nothing after CheckSarcasmTime runs, so skill cool time,
            // revive time and targeting all stop advancing.
            if (CurrentMap.GetPcCount() == 0)
            {
                return;
            }
            // The counters below add only the deltaTime of calls that pass this throttle; calls
            // that return here add nothing.
            TimeSpan timeDifference = DateTime.Now - mLastUpdateTime;
            if (timeDifference.TotalSeconds > mUpdateDelta)
            {
                mLastUpdateTime = DateTime.Now;
            }
            else
            {
                return;
            }

            // Looks up the current target by its stored type and id; the result can be null when
            // nothing is found.
            FieldObject target = (FieldObject)this.GetNearbyFieldObject((int)TargetType, TargetId);

            if (skill != null)
            {
                if (skillTotalCoolTime > skillCoolTime)
                {
                    NeedPlaySkill = true;
                }
                else
                {
                    skillTotalCoolTime += deltaTime;
                }

                if (PlayingSkillAnimTime > 0)
                {
                    PlayingSkillAnimTime -= (float)deltaTime;
                }
                else
                {
                    PlayingSkillAnimTime = 0;
                }
            }

            // Revive counts up here before the early return, so this is the only work done during
            // the spawn phase.
            if (Revive)
            {
                if (borntime < mReviveTime)
                {
                    borntime += deltaTime;
                }
                else
                {
                    Revive = false;
                }
            }

            if (Revive)
            {
                return;
            }

            TimeSpan diff = DateTime.Now - mLastAtkTime;

            if (State == CharacterState.DEAD)
            {
                return;
            }

            // With a live target, once the attack interval has passed, the monster casts its skill
            // if CanPlaySkill allows. Otherwise it re-engages, but only from AIState IDLE and only
            // when it is not in ATTACK, KNOCKFLY or ONHIT and not casting. Inside the interval, a
            // free monster in any other active state drops back to IDLE.
            if (target != null && !target.IsState_Dead)
            {
                if (diff.TotalSeconds > mAttackFrequence)
                {
                    if (CanPlaySkill())
                    {
                        int targetId = 0;
                        float posX = 0;
                        float posY = 0;
                        Vec2 angle;
                        // Works out the cast's target id, destination and direction from the
                        // skill's start type.
                        GetMonsterKillParam(target, out targetId, out posX, out posY, out angle);
                        MonsterPlaySkill(skill.Id, target.type, targetId, angle, posX, posY);
                        skillTotalCoolTime = 0;
                        // Blocks searches, hit reactions and state changes for the casting time
                        // and restarts both the cool time and the attack interval.
                        PlayingSkillAnimTime = skill.CastingTime;
                        NeedPlaySkill = false;
                        mLastAtkTime = DateTime.Now;
                    }
                    else if (State != CharacterState.ATTACK && State != CharacterState.KNOCKFLY && State != CharacterState.ONHIT && PlayingSkillAnimTime <= 0 && AIState == AI.IDLE)
                    {
                        OnSetEnemy(target.type, target.Instance_id);
                        AIState = AI.PROCESS;
                    }
                }
                else if (State != CharacterState.KNOCKFLY && State != CharacterState.IDLE && State != CharacterState.ONHIT && !IsPlayingAttack && PlayingSkillAnimTime <= 0 && State != CharacterState.ATTACK)
                {
                    ChangeState(Util.CharacterState.IDLE);
                }
            }
            else if (diff.TotalSeconds > mAttackFrequence)
            {
                // Without a live target, the monster searches for one once the interval has
                // passed; otherwise it only advances its idle walk timer.
                if (CheckNeedAttack(deltaTime))
                {

                }
                else
                {
                    CheckNeedMove(deltaTime);
                }
            }
            else
            {
                CheckNeedMove(deltaTime);
            }
        }

        public List<Reward> RewardList = new List<Reward>();

        /// <summary>
        /// Finds the first queued reward entry whose MonsterID matches this monster's data ID and
        /// copies its Ids and Nums lists into RewardList. It then removes that entry from the
        /// shared queue, so the entry goes to one spawned monster only. Ids and Nums are read at
        /// the same index, so Nums needs at least as many items as Ids.
        /// </summary>
        void CheckDrop()
        {
            int remove = -1;
            for (int i = 0; i < ServerEntry.inst.RewardQueue.Count; i++)
            {
                ServerEntry.Rewards reward = ServerEntry.inst.RewardQueue[i];
                if (reward.MonsterID == monsterData.ID)
                {
                    RewardList.Clear();
                    for (int k = 0; k < reward.List.Ids.Count; k++)
                    {
                        Reward r = new Reward(reward.List.Ids[k], reward.List.Nums[k]);
                        RewardList.Add(r);
                    }
                    remove = i;
                    break;
                }
            }
            if (remove != -1)
            {
                ServerEntry.inst.RewardQueue.RemoveAt(remove);
            }
        }

        /// <summary>
        /// Works only in IDLE or RUN, outside casting and Revive. It returns true whenever the map
        /// returns a target, even if AIState was not IDLE and no enemy was set; OnUpdate then skips
        /// the walk timer for that pass.
        /// </summary>
        bool CheckNeedAttack(double deltaTime)
        {
            bool hasTarget = false;
            if (State == CharacterState.IDLE || State == CharacterState.RUN)
            {
                if (PlayingSkillAnimTime <= 0 && !Revive)
                {
                    if (m_searchRange > 0)
                    {
                        //寻找目標
                        m_elapsedSearchTickTime += (float)deltaTime;
                        if (m_elapsedSearchTickTime >= m_searchTickTime)
                        {
                            FieldObject target = CurrentMap.GetMonsterTarget(this.Position, m_searchRange, 5);
                            if (target != null)
                            {
                                if (AIState == AI.IDLE)
                                {
                                    OnSetEnemy(target.type, target.Instance_id);
                                    mLastAtkTime = System.DateTime.Now;
                                    m_elapsedSearchTickTime = 0;
                                    AIState = AI.PROCESS;
                                }
                                hasTarget = true;
                            }
                        }
                    }
                    else
                    {
                        m_target_id = 0;
                        m_target_type = Util.TYPE.NONE;
                    }
                }
            }
            return hasTarget;
        }

        /// <summary>
        /// Advances the idle walk timer and, when ActiveWalk is on, resets it with a new random
        /// period once it runs out. It issues no move itself and returns false on every path.
        /// </summary>
        bool CheckNeedMove(double deltaTime)
        {
            bool hasTarget = false;

            if (State == CharacterState.IDLE && !Revive && PlayingSkillAnimTime <= 0)
            {
                m_elapsedMoveTickTime += (float)deltaTime;
                if (m_elapsedMoveTickTime >= m_moveTickTime && ActiveWalk)
                {
                    m_elapsedMoveTickTime = 0;
                    m_moveTickTime = RAND.RangeFloat(1, 10);
                }
            }

            return hasTarget;
        }

        /// <summary>
        /// Stores the enemy, and enters ATTACK only for monsters that Init did not mark as unable
        /// to attack.
        /// </summary>
        public override void OnSetEnemy(Util.TYPE target_type, int target_instance_id)
        {
            m_target_id = target_instance_id;
            m_target_type = target_type;
            if (!isNotAttack)
            {
                ChangeState(Util.CharacterState.ATTACK);
            }
        }

        /// <summary>
        /// Attack range scaled by 0.1, so an AttackRange of 15 gives 1.5; CanPlaySkill compares
        /// target distance against it.
        /// </summary>
        float GetRange()
        {
            return Nature.AttackRange * 0.1f;
        }

        /// <summary>
        /// Keeps Nature and the info packet in step and fires the onChangeHp buff hook on every
        /// change.
        /// </summary>
        public override void SetHP(int hp)
        {
            Nature.CAL_HP = hp;
            Packet_Info.hp = hp;
            BuffonFunction("damage", "onChangeHp");
        }

        public override void SyncStat()
        {
            BroadCastHP();
        }

        /// <summary>
        /// Applies the attack, stamps the attack time, goes back to IDLE and broadcasts the reused
        /// attack packet.
        /// </summary>
        public override void OnAttack(FieldObject target)
        {
            if (target != null && !target.IsState_Dead)
            {
                AttackTarget(m_msg_attack, target);
                mLastAtkTime = DateTime.Now;
                ChangeState(CharacterState.IDLE);
                this.BroadCastNearby(m_msg_attack);
            }
        }

        /// <summary>
        /// A dead monster, or a hit with zero damage, is ignored entirely and never reaches
        /// CalcHit. A hit delay is worked out only when the monster is IDLE, can be hit, is not
        /// casting and is not in Revive. Otherwise, outside casting and Revive, CheckEncounter may
        /// switch the monster's target. CalcHit runs for every non-zero hit on a living monster.
        /// </summary>
        public override void OnHit(IFieldObject iAttacker, int final_damage, int type)
        {
            FieldObject attacker = (FieldObject)iAttacker;
            if (State != CharacterState.DEAD)
            {
                if (final_damage == 0)
                {
                    return;
                }
                int lastAttackerId = attacker.Instance_id;
                if (State == CharacterState.IDLE && !IsNotHit && PlayingSkillAnimTime <= 0 && !Revive)
                {
                    HitDelayTime = 0;
                    //击
                    if (type == 0)
                    {
                        // For attack type 0 the attacker's Action hitDelay is added: an
                        // onHitAnimTime of 0.5 plus a hitDelay of 0.2 gives 0.7.
                        string st = attacker.GetDataString("type");
                        Data data = DataProperty.DataListManager.inst.GetData("Action", st);
                        float ft = data.GetFloat("hitDelay");
                        HitDelayTime = GetHitDelayTime() + ft;
                    }

                    //击飞
                    else if (type == 2)
                    {
                        HitDelayTime = GetHitDelayTime();
                    }
                    //技能攻击
                    else if (type == 1)
                    {
                        // For type 1 the attacker's current skill HoldTime is added, plus the
                        // SkillSpecial PreAnimTime for charge skills when that row exists.
                        Skill skill = (Skill)attacker.GetSkillInfo(attacker.Packet_Skill.skill_id);
                        HitDelayTime = GetHitDelayTime() + skill.HoldTime;
                        if (skill.MoveType == "charge")
                        {
                            Data data = (Data)DataListManager.inst.GetData("SkillSpecial", skill.SkillData.ID);
                            if (data != null)
                            {
                                HitDelayTime += data.GetFloat("PreAnimTime");
                            }
                        }
                    }
                    m_target_id = attacker.Instance_id;
                    m_target_type = attacker.type;

                    // Only positive damage enters ONHIT; a negative value still sets the target
                    // and reaches CalcHit.
                    if ((final_damage > 0))
                    {
                        ChangeState(Util.CharacterState.ONHIT);
                    }
                }
                else if (PlayingSkillAnimTime <= 0 && !Revive)
                {
                    CheckEncounter(attacker);
                }
                CalcHit(attacker.type, lastAttackerId, final_damage);
            }
        }

        /// <summary>
        /// Needs a skill, NeedPlaySkill, and a target found within the skill's range according to
        /// CheckRange. A cast is then allowed from IDLE, or from ATTACK only while the target is
        /// outside GetRange.
        /// </summary>
        private bool CanPlaySkill()
        {
            if (skill == null)
            {
                return false;
            }
            if (!NeedPlaySkill)
            {
                return false;
            }

            FieldObject target = (FieldObject)this.GetNearbyFieldObject((int)TargetType, TargetId);

            if (target != null && CheckRange(skill, Position, target.Position))
            {
                if (State == Util.CharacterState.IDLE)
                {
                    return true;
                }
                else if (State == Util.CharacterState.ATTACK && !this.IsInRange(target, GetRange()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Target start type aims at the target's id and position, and This aims at the monster's
        /// own position and facing. Position behaves like This when the skill's Buff1 column is
        /// "This" and like Target otherwise. Any other start type leaves id 0, position (0, 0) and
        /// a new Vec2 angle. The Target angle is the raw offset from monster to target.
        /// </summary>
        private void GetMonsterKillParam(FieldObject target, out int targetID, out float posX, out float posY, out Vec2 angle)
        {
            targetID = 0;
            posX = 0;
            posY = 0;
            angle = new Vec2();
            string buff1 = skill.SkillData.GetString("Buff1");
            switch (skill.StartType1)
            {
                case Skill.StartType.Target:
                    targetID = target.Instance_id;
                    angle = target.Position - Position;
                    posX = target.Position.x;
                    posY = target.Position.y;
                    break;
                case Skill.StartType.This:
                    targetID = 0;
                    angle = ObjectAngle;
                    posX = Position.x;
                    posY = Position.y;
                    break;
                case Skill.StartType.Position:
                    if (buff1 == "This")
                    {
                        targetID = 0;
                        angle = ObjectAngle;
                        posX = Position.x;
                        posY = Position.y;
                    }
                    else
                    {
                        targetID = target.Instance_id;
                        angle = target.Position - Position;
                        posX = target.Position.x;
                        posY = target.Position.y;
                    }
                    break;
            }
        }
        /// <summary>
        /// Fetches the skill instance with GetSkillInfo, forces it to level 1, and casts it at
        /// (dstX, dstY) with this monster as caster.
        /// </summary>
        private void MonsterPlaySkill(int skillID, Util.TYPE targetType, int targetID, Util.Vec2 angle, float dstX, float dstY)
        {
            Skill skill = (Skill)GetSkillInfo(skillID);
            skill.SetSkillLevel(1);
            CastSkill(skill, (int)targetType, angle, new Util.Vec2(dstX, dstY), Instance_id, targetID, 0, true);
        }

        /// <summary>
        /// Works only for a living monster that was not killed by knock-fly, and only when
        /// CheckSarcasmTime(0) returns true. Outside ATTACK and RETURN the monster switches to the
        /// attacker at once. In those two states it switches only if the attacker is not its
        /// current target and the attacker's distance power is under four times the target's; for
        /// example, 30 against 10 gives 30 &lt; 40, so it switches.
        /// </summary>
        private void CheckEncounter(FieldObject attacker)
        {
            if (Nature.CAL_HP > 0 && !IsKnockFlyDeath)
            {
                //是时候该反击突然袭击我的敌人了
                bool checkEncounter = false;
                if (CheckSarcasmTime(0))
                {
                    checkEncounter = (State != Util.CharacterState.ATTACK && State != Util.CharacterState.RETURN) && (checkEncounter == false);
                    if (!checkEncounter)
                    {
                        FieldObject defender = (FieldObject)GetTarget();
                        if (defender != null && attacker.Instance_id != defender.Instance_id)
                        {
                            float defende_distance_power = ZooUtil.GetDistancePower(Position, defender.Position);
                            float attacker_distance_power = ZooUtil.GetDistancePower(Position, attacker.Position);
                            if (attacker_distance_power < defende_distance_power * 4f)
                            {
                                checkEncounter = true;
                            }
                        }
                    }
                }
                if (checkEncounter)
                {
                    SetEnemy(attacker.type, attacker.Instance_id);
                }
            }
        }

        /// <summary>
        /// Sends one packet naming the player as owner and this monster as target, with parallel id
        /// and amount lists, broadcast around the player. An empty RewardList still sends a packet,
        /// with empty lists.
        /// </summary>
        public void DropRewards(PlayerChar player)
        {
            PKS_ZC_REWARD p = new PKS_ZC_REWARD();
            p.OwnerId = player.Instance_id;
            p.TargetId = Instance_id;
            foreach (Reward r in RewardList)
            {
                p.RewardId.Add(r.ID);
                p.RewardNum.Add(r.Num);
            }
            player.BroadCastNearby(p);
        }

        /// <summary>
        /// Credits the drop to the killer: a PC killer directly, or the owner of a killing pet,
        /// baby monster or summon. A zero killer id, any other killer type, or a killer that cannot
        /// be found means no drop packet is sent.
        /// </summary>
        public override void OnDeadBegin()
        {
            if (!IsKnockFlyDeath)
            {
                CheckVictCond();
            }
            if (CurrentMap != null)
            {
                PlayerChar tempChar = null;
                {
                    if (Killer_Id != 0)
                    {
                        FieldObject fieldObject = (FieldObject)GetNearbyFieldObject((int)killerType, Killer_Id);
                        switch (killerType)
                        {
                            case TYPE.PC:
                                tempChar = (PlayerChar)fieldObject;
                                break;
                            case TYPE.PET:
                            case TYPE.BABYMON:
                            case TYPE.SUMMON:
                                if (fieldObject != null)
                                {
                                    tempChar = (PlayerChar)fieldObject.Owner;
                                }
                                break;
                        }
                        if (tempChar != null)
                        {
                            DropRewards(tempChar);
                        }
                    }
                    foreach (int attackerId in AttackerIds)
                    {
                        FieldObject attacker = (FieldObject)GetNearbyFieldObject((int)Util.TYPE.PC, attackerId);
                        if (attacker != null)
                        {
                            tempChar = (PlayerChar)attacker;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the monster from its map by instance id.
        /// </summary>
        protected override void OnDead()
        {
            if (CurrentMap != null)
            {
                CurrentMap.RemoveMonster(this.instance_id);
            }
        }

        public void CheckVictCond()
        {

        }

        protected override void OnReleaseTarget()
        {
            m_target_id = 0;
            m_target_type = Util.TYPE.NONE;
        }

        /// <summary>
        /// A single move record reused for every call; each moving call overwrites it and hands out
        /// the same instance. When the monster is not moving, info.moveInfo is left unchanged.
        /// </summary>
        PKS_ZC_MONSTER_SIMPLE_INFO.MOVE_INFO moveInfo = new PKS_ZC_MONSTER_SIMPLE_INFO.MOVE_INFO();
        public void GetSimpleInfo(PKS_ZC_MONSTER_SIMPLE_INFO info)
        {
            if (info == null)
            {
                return;
            }
            info.monsterInfo = this.Packet_Info;

            info.isBorn = false;

            if (IsMove)
            {
                moveInfo.moveType = (int)Movetype;
                moveInfo.destX = (Single)m_move_to.x;
                moveInfo.destY = (Single)m_move_to.y;
                moveInfo.targetId = m_target_id;
                moveInfo.speedScale = m_speed_scale;
                float dis = ZooUtil.GetDistance(m_move_to, m_position);
                // Duration is speed times 0.001 times distance, so a speed of 500 over a distance
                // of 4 gives 2.
                moveInfo.duration = Nature.Speed * 0.001f * dis;
                info.moveInfo = moveInfo;
            }
        }

        /// <summary>
        /// Tries the buff slots Buff_1 to Buff_3 in order; an exception from any slot ends the
        /// loop, so later slots are not added.
        /// </summary>
        protected override void OnBindBuff()
        {
            try
            {
                for (int i = 1; i <= 3; i++)
                {
                    AddBuff_1(i);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Reads the Buff_n name and the BuffLevel_n level and skips the name "None". The level is
        /// passed as both the first and last level, and the buff is bound, created and stored under
        /// its packet Uid.
        /// </summary>
        public void AddBuff_1(int index, string key = null)
        {
            string buffName = "Buff_" + index;
            string buffLevelName = "BuffLevel_" + index;

            string tempBuffName = MonsterData.GetString(buffName);
            if (tempBuffName != string.Empty && tempBuffName != "None")
            {
                int level = (int)MonsterData.GetInt(buffLevelName);
                var buff = BuffManager.CreateBuff(tempBuffName, level, level);
                if (buff != null)
                {
                    buff.Bind(this);
                    buff.OnCreate();
                    this.m_buff_list.Add(buff.Packet.Uid, buff);
                }
            }
        }

        public override void AddBuff(string key, IFieldObject caster, IFieldObject target, ISkill skill, Int32 levelFirst, Int32 levelLast, Double ratio)
        {
            base.AddBuff(key, caster, target, skill, levelFirst, levelLast, ratio);
        }

        public override int GetDataInt(string key)
        {
            return MonsterData.GetInt(key);
        }

        public override float GetDataFloat(string key)
        {
            return MonsterData.GetFloat(key);
        }

        public override string GetDataString(string key)
        {
            return MonsterData.GetString(key);
        }

        /// <summary>
        /// Attack type comes from the Tag column.
        /// </summary>
        public override int AttackType
        {
            get { return monsterData.GetInt("Tag"); }
        }
    }
}
