/*
 * Runs a server-side companion that follows its owner and fights monsters, built either as a pet
 * or as a mount from static data tables. Init binds the table data chosen by the packet's Type,
 * which also sets up the state machine and, for pets, the skill and stats. InitMapPet then places
 * it on a map and prepares the packets it broadcasts. Each OnUpdate removes the pet if its owner
 * left the map or channel, teleports it back when too far, and otherwise walks it after the owner
 * or hunts monsters, casting skills on a throttled tick. Pets of the same owner share targets and
 * destinations through the owner's inventory list, so they spread over different monsters and
 * spots.
 */
namespace ServerBattle
{
    using DataProperty;
    using Message.Server.Game.Protocol.ZC;
    using Logger;
    using MasterServerLib;
    using MasterServerLib.Interface;
    using System;
    using System.Collections.Generic;
    using Util;

    public class Pet : FieldObject, IFieldObject, IPet
    {
        /// <summary>
        /// Static table row for this pet or mount; stat, skill, buff and GetData* lookups read from
        /// it, so Init must bind it before they run.
        /// </summary>
        protected Data petData;
        protected int typeId;
        protected string name;
        private bool isDead;

        /// <summary>
        /// Network record of the owned pet; Uid, Level, EquipIndex and PileNum are read straight
        /// from it, so replacing it through PetInfo or Init changes those values.
        /// </summary>
        private PKS_ZC_PET petInfo = new PKS_ZC_PET();
        private PKS_ZC_MOUNT_PET mountInfo = new PKS_ZC_MOUNT_PET();

        private int tag;
        private int grade;
        private int upgradeNext;
        private int revivalNext;
        private int revivalType;

        /// <summary>
        /// Interval for TickAddHp: the per-tick pet routine runs once accumulated delta time
        /// reaches 3.
        /// </summary>
        private float m_tick = 3f;
        private float m_elasped_tick_time;
        /// <summary>
        /// Throttle for MoveToOwner: a new destination is picked at most once per 0.3 of
        /// accumulated delta time.
        /// </summary>
        private float m_moveTick = 0.3f;
        private float m_moveElapsedTime;
        /// <summary>
        /// Owner position at the end of the previous OnUpdate, compared by CheckOwnerMoved to
        /// detect owner movement.
        /// </summary>
        private Vec2 m_ownerLastPos = new Vec2();

        /// <summary>
        /// Spot this pet is heading for near the owner; sibling pets read it in GetWalkablePoint so
        /// they avoid picking a point close to it.
        /// </summary>
        public Vec2 DestPos = new Vec2();

        protected PKS_ZC_PET_INFO m_msg_info;
        protected PKS_ZC_CHARACTER_ATTACK m_msg_attack;

        /// <summary>
        /// Minimum accumulated delta time between skill-cast attempts while in the attack state.
        /// </summary>
        double castSkillTickTime = 0.5;
        double castSkillUpdatedTime;

        private FieldObject mTarget;
        /// <summary>
        /// Skill and its in-range monsters chosen by CanPlaySkill, used right after by the cast
        /// code in OnUpdate and by GetMonsterKillParam.
        /// </summary>
        private Skill tempSkill;
        private List<FieldObject> tempTargets = new List<FieldObject>();

        /// <summary>
        /// Owner bonus slots filled by GetPropertyForOwner from the table's Property column; each
        /// value is either a plain integer or a decimal scaled by ten.
        /// </summary>
        public int PropertyType1 = 0;
        public int PropertyType2 = 0;
        public int PropertyValue1 = 0;
        public int PropertyValue2 = 0;

        internal Pet()
        {
        }

        public override TYPE type
        {
            get
            {
                return TYPE.PET;
            }
        }

        public Data PetData
        {
            get { return petData; }
        }
        public int TypeId
        {
            get { return typeId; }
        }
        public string Name
        {
            get { return name; }
        }
        public ulong PetUid
        {
            get { return petInfo.Uid; }
        }
        public bool IsDead
        {
            get { return isDead; }
            set { isDead = value; }
        }

        public int EquipIndex
        {
            get { return petInfo.EquipIndex; }
        }

        public int PileNum
        {
            get { return petInfo.PileNum; }
            set { petInfo.PileNum = value; }
        }

        public int Level
        {
            get { return petInfo.Level; }
        }

        public int Tag
        {
            get { return tag; }
        }

        public int Grade
        {
            get { return grade; }
        }

        public int UpgradeNext
        {
            get { return upgradeNext; }
        }

        public int RevivalNext
        {
            get { return revivalNext; }
        }
        public int RevivalType
        {
            get { return revivalType; }
        }

        public Message.Server.Game.Protocol.ZC.PKS_ZC_PET PetInfo
        {
            get
            {
                return petInfo;
            }
            set
            {
                petInfo = value;
            }
        }

        public PKS_ZC_MOUNT_PET MountInfo
        {
            get
            {
                return mountInfo;
            }
            set
            {
                mountInfo = value;
            }
        }

        /// <summary>
        /// Registers the single skill id from the table's Skill column at level 1, stamped with the
        /// current time.
        /// </summary>
        public void BindSkill()
        {
            int skillId = petData.GetInt("Skill");
            SkillsManager.BingSkillList(skillId, 1, DateTime.Now);
        }
        
        /// <summary>
        /// Type selects the binding: 1 binds the Pet table and computes stats from level and star
        /// rank, 2 binds the Pet table without computing stats, and 3 binds the PetMounts table.
        /// Any other Type returns true without binding data. False is returned only when the table
        /// row is missing.
        /// </summary>
        public bool Init(PKS_ZC_PET petInfo, FieldObject owner = null)
        {
            this.petInfo = petInfo;
            this.owner = owner;

            switch (petInfo.Type)
            {
                case 1:
                    if (!BindPetData(petInfo.TypeId)) { return false; }
                    UpdatePetNature(petInfo);
                    break;
                case 2:
                    if (!BindPetData(petInfo.TypeId)) { return false; }
                    break;
                case 3:
                    if (!BindMountsData(petInfo)) { return false; }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Mount-only overload: keeps the record in mountInfo rather than petInfo and binds from
        /// PetMounts.
        /// </summary>
        public bool Init(PKS_ZC_MOUNT_PET petInfo, FieldObject owner = null)
        {
            this.owner = owner;
            if (!BindMountsData(petInfo)) { return false; }
            return true;
        }

        /// <summary>
        /// Recomputes Nature from the Pet table row, the level and a star bonus. The bonus is the
        /// Ratio of the PetRaiseStar row keyed by StarLevel and applies only above star 1. For
        /// example, star 1 gives 0, while star 3 with a loaded Ratio of 20 passes 20. A star level
        /// with no loaded row also gives 0.
        /// </summary>
        public void UpdatePetNature(PKS_ZC_PET petInfo)
        {
            this.petInfo = petInfo;
            petData = DataListManager.inst.GetData("Pet", petInfo.TypeId);
            int addRatio = 0;
            PetRaiseStarModel model;
            if (petInfo.Strengthen.StarLevel > 1 && PetLibrary.RaiseStarDatas.TryGetValue(petInfo.Strengthen.StarLevel, out model))
            {
                addRatio = model.Ratio;
            }
            Nature = IntegrationManager.SCP_PET_BIND_STAT(petData, Level, addRatio);
        }

        /// <summary>
        /// Copies the Pet row's identity and progression columns, then builds the state machine and
        /// binds the skill; mounts go through BindMountsData, which binds no skill.
        /// </summary>
        private bool BindPetData(int typeId)
        {
            petData = DataListManager.inst.GetData("Pet", typeId);
            if (petData != null)
            {
                this.typeId = petData.ID;
                name = petData.Name;
                tag = petData.GetInt("SubType");
                grade = petData.GetInt("Grade");
                upgradeNext = petData.GetInt("UpgradeNext");
                revivalNext = petData.GetInt("RevivalNext");
                revivalType = petData.GetInt("RevivalType");
                InitFSM();

                // Property object built from the PetProperty row with id 1, the same row used by
                // every pet and mount binding.
                obj = DataListManager.inst.GetData("PetProperty", 1).CreateObject();

                BindSkill();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Mount binding from a pet record: reads the same columns as BindPetData but from
        /// PetMounts, keeps the record in petInfo, and takes the movement speed ratio straight from
        /// the row instead of computing stats.
        /// </summary>
        private bool BindMountsData(PKS_ZC_PET petInfo)
        {
            petData = DataListManager.inst.GetData("PetMounts", petInfo.TypeId);
            if(petData != null)
            {
                this.typeId = petData.ID;
                name = petData.Name;
                tag = petData.GetInt("SubType");
                grade = petData.GetInt("Grade");
                upgradeNext = petData.GetInt("UpgradeNext");
                revivalNext = petData.GetInt("RevivalNext");
                revivalType = petData.GetInt("RevivalType");
                InitFSM();

                obj = DataListManager.inst.GetData("PetProperty", 1).CreateObject();
                this.petInfo = petInfo;

                this.Nature.EFF_MOVING_SPEED_RATIO = petData.GetInt("EFF_MOVING_SPEED_RATIO");

                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the other BindMountsData, except that the record goes to mountInfo and petInfo
        /// keeps its previous value.
        /// </summary>
        private bool BindMountsData(PKS_ZC_MOUNT_PET petInfo)
        {
            petData = DataListManager.inst.GetData("PetMounts", petInfo.TypeId);
            if(petData != null)
            {
                this.typeId = petData.ID;
                name = petData.Name;
                tag = petData.GetInt("SubType");
                grade = petData.GetInt("Grade");
                upgradeNext = petData.GetInt("UpgradeNext");
                revivalNext = petData.GetInt("RevivalNext");
                revivalType = petData.GetInt("RevivalType");
                InitFSM();

                obj = DataListManager.inst.GetData("PetProperty", 1).CreateObject();
                this.mountInfo = petInfo;

                this.Nature.EFF_MOVING_SPEED_RATIO = petData.GetInt("EFF_MOVING_SPEED_RATIO");

                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs owner set first, because the spawn position is copied from owner.Position. The
        /// attack, skill and info packets are cached with this instance id and reused for every
        /// broadcast. The hp values are a snapshot of Nature at this call; hp is later updated
        /// through SetHP.
        /// </summary>
        public void InitMapPet(int instanceId, ServerFieldMap currentMap)
        {
            this.SetInstanceId(instanceId);
            this.m_currentMap = currentMap;
            // Pos Set
            this.m_position = this.owner.Position;
            // Packet Set
            m_msg_attack = new PKS_ZC_CHARACTER_ATTACK();
            m_msg_attack.attacker_id = Instance_id;

            m_msg_skill = new PKS_ZC_CHARACTER_SKILL();
            m_msg_skill.attacker_id = Instance_id;

            this.m_msg_info = new PKS_ZC_PET_INFO();
            this.m_msg_info.pos = new PKS_ZC_VEC2();
            this.m_msg_info.pet_uid = PetUid;
            this.m_msg_info.type_id = TypeId;
            this.m_msg_info.instance_id = Instance_id;
            this.m_msg_info.hp_max = Nature.PRO_MAX_HP;
            this.m_msg_info.hp = Nature.CAL_HP;
        }

        /// <summary>
        /// Accumulates delta time and, once it reaches m_tick, passes the whole accumulated amount
        /// to the pet tick and restarts from zero. For example, deltas of 1.2, 1.2 and 1.2 fire
        /// once with 3.6, and the overshoot is not carried over.
        /// </summary>
        private void TickAddHp(double deltaTime)
        {
            m_elasped_tick_time += (float)deltaTime;

            if (m_elasped_tick_time >= this.m_tick)
            {
                IntegrationManager.SCP_PET_TICK(this, m_elasped_tick_time);
                m_elasped_tick_time = 0.0f;
            }
        }

        /// <summary>
        /// Per-frame logic whose order matters. The owner check removes the pet before anything
        /// else reads owner. A dead pet or a pending animation lock stops the frame. TickAddHp and
        /// the owner position snapshot run only when no earlier return was taken.
        /// </summary>
        protected override void OnUpdate(double deltaTime)
        {
            // Losing the owner, or the owner leaving this map or channel, removes the pet from its
            // map.
            if (owner == null || owner.CurrentMap == null || owner.CurrentMap.MapID != CurrentMap.MapID || owner.CurrentMap.Channel != CurrentMap.Channel)
            {
                CurrentMap.RemovePet(Instance_id);
                return;
            }  

            if(this.State == CharacterState.ST_DEAD)
            {
                return;
            }

            // Skips the frame while CheckPlayAnimTime returns false; SetLastAnimTime below feeds
            // it the interval of each cast.
            if(!SkillsManager.CheckPlayAnimTime())
            {
                return;
            }

            Vec2 sub = owner.Position - this.Position;
            float flyRange = 8.0f;
            float moveRange = 1.5f;
            // Beyond 8 units the pet teleports, and beyond 1.5 it walks. For example, an owner 5
            // units away makes an idle pet walk, while 9 units away makes it jump beside the
            // owner.
            float range = (float)Vec2.GetRange(owner.Position, Position);

            //range initialize when owner move fast like a mount.
            if (range > flyRange)
            {
                FlyToOwner();
            }
            else if (IsState_Idle)
            {
                // In dungeons an idle pet hunts on its own and walks back only when no monster was
                // found; elsewhere it joins in only while the owner attacks or casts.
                if (CurrentMap.IsDungeon)
                {
                    bool isAttack = SearchMonster();
                    if(!isAttack && range > moveRange)
                    {
                        MoveToOwner(deltaTime);
                    }
                }
                else if (owner.IsState_Attack || owner.IsState_Skill)
                {
                    SearchMonster();
                }
                else if (range > moveRange)
                { 
                    MoveToOwner(deltaTime);
                }
            }
            else if (IsState_Move)
            {
                // A moving pet in a dungeon keeps looking for monsters each frame; outside a
                // dungeon it keeps re-aiming its walk at the owner.
                if (CurrentMap.IsDungeon)
                {
                    SearchMonster();
                }
                else if(range > moveRange)
                {
                    MoveToOwner(deltaTime);
                }
            }
            else if (!isNotAttack && IsState_Attack)
            {
                // Casting is attempted at most once per castSkillTickTime.
                if(!CheckCastSkillTickTime(deltaTime))
                {
                    return;
                }

                if (CanPlaySkill())
                {
                    int targetID = 0;
                    float posX = 0f;
                    float posY = 0f;
                    Vec2 angle;
                    // Prefers the current target and falls back to the first monster CanPlaySkill
                    // found in cast range.
                    var mTarget = (FieldObject)GetNearbyFieldObject((int)TargetType, TargetId);
                    if(mTarget == null && tempTargets.Count > 0)
                    {
                        mTarget = tempTargets[0];
                    }
                    GetMonsterKillParam(mTarget, out targetID, out posX, out posY, out angle);
                    CastSkill(tempSkill, (int)(mTarget.type), angle, new Vec2(posX, posY), Instance_id, targetID, 0, true);
                    // The longer of the break time and the casting time becomes the animation lock
                    // checked at the top of OnUpdate.
                    var interval = Math.Max(tempSkill.AnimBreakTime, tempSkill.CastingTime);
                    SkillsManager.SetLastAnimTime(interval);
                    SkillsManager.SetLastCastTime(tempSkill.Id);
                }
            }

            TickAddHp(deltaTime);
            // Snapshot used by CheckOwnerMoved on the next frame.
            m_ownerLastPos = new Vec2(owner.Position.x, owner.Position.y);
        }

        /// <summary>
        /// Returns true once per 0.5 of accumulated delta time and resets to zero, so any overshoot
        /// is dropped.
        /// </summary>
        bool CheckCastSkillTickTime(double deltaTime)
        {
            castSkillUpdatedTime += (float)deltaTime;
            if (castSkillUpdatedTime < castSkillTickTime)
            {
                return false;
            }

            castSkillUpdatedTime = 0;
            return true;
        }

        /// <summary>
        /// Fills the cast parameters from the skill's start type. Target aims from this pet toward
        /// the target and sends its id and position. This uses the pet's own facing and position
        /// with target id 0. Position picks between those two by whether the skill's Buff1 column
        /// reads This. Other start types leave the zeroed defaults. The target must be non-null
        /// whenever a target branch is taken.
        /// </summary>
        private void GetMonsterKillParam(FieldObject target, out int targetID, out float posX, out float posY, out Vec2 angle)
        {
            targetID = 0;
            posX = 0f;
            posY = 0f;
            angle = new Vec2();

            String executeType = tempSkill.SkillData.GetString("Buff1");
            Skill.StartType startType = tempSkill.StartType1;
            switch (startType)
            {
                case Skill.StartType.Target:
                    targetID = target.Instance_id;
                    angle = (target.Position - Position);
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
                    {
                        if (executeType == "This")
                        {
                            targetID = 0;
                            angle = ObjectAngle;
                            posX = Position.x;
                            posY = Position.y;
                        }
                        else
                        {
                            targetID = target.Instance_id;
                            angle = (target.Position - Position);
                            posX = target.Position.x;
                            posY = target.Position.y;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks a monster within 10 units, preferring one that no other equipped, living pet of
        /// the same owner is already targeting and skipping ones flagged Revive. The owner must be
        /// a PlayerChar. Returns whether a target was set.
        /// </summary>
        bool SearchMonster()
        {
            var owner = this.owner as PlayerChar;

            Dictionary<int, int> allPetTargets = new Dictionary<int, int>();

            foreach (Pet d in owner.Inven.PetList.Values)
            {
                if (d.EquipIndex > 0 && !d.IsDead && d.Instance_id != this.Instance_id)
                {
                    if (d.TargetId > 0)
                    {
                        allPetTargets.Add(d.instance_id, d.TargetId);
                    }
                }
            }

            bool result = false;
            List<FieldObject> enemys = this.CurrentMap.GetEnemyInRange(this, Position, 10, -1, (int)TYPE.MONSTER, true);
            if (enemys != null && enemys.Count > 0)
            {
                for (int i = 0; i < enemys.Count; i++)
                {
                    if (allPetTargets.ContainsValue(enemys[i].Instance_id) == false)
                    {
                        if (!enemys[i].Revive)
                        {
                            result = true;
                            OnSetEnemy(enemys[i].type, enemys[i].Instance_id);
                            break;
                        }
                    }
                }

                // Fallback when every monster is claimed by a sibling pet or flagged Revive: the
                // first monster is reused only if it is not itself Revive, so two pets may share a
                // target.
                if (result == false && !enemys[0].Revive)
                {
                    result = true;
                    OnSetEnemy(enemys[0].type, enemys[0].Instance_id);
                }
            }
            return result;
        }

        /// <summary>
        /// True when the owner moved more than 0.001 on either axis since the last frame. If the
        /// owner stood still, it is also true when the pet is more than 1.5 units away (squared
        /// distance above 2.25). For example, a still owner 1.6 units away gives 2.56 and still
        /// counts as moved, so the pet closes in.
        /// </summary>
        bool CheckOwnerMoved(Vec2 origin, Vec2 now)
        {
            bool result = true;

            float r = 0.001f;                // error range
            if (Math.Abs(origin.x - now.x) < r && Math.Abs(origin.y - now.y) < r)
            {
                result = false;
            }

            if (result == false)
            {
                float diffMaxRange = 2.25f;         // 1.5 * 1.5

                float pow = Vec2.GetRangePower(owner.Position, Position);

                if (pow > diffMaxRange)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Offsets each axis independently by a random amount within the range, so the point lies
        /// in a square around pos rather than a circle.
        /// </summary>
        Vec2 GetRandomPos(Vec2 pos, float range = 1f)
        {
            Vec2 result = new Vec2();
            result.x = pos.x + RAND.RangeFloat(-range, range);
            result.y = pos.y + RAND.RangeFloat(-range, range);
            return result;
        }

        /// <summary>
        /// Tries three random points within one unit of the owner on each axis. It accepts the
        /// first whose squared distance to every other equipped, living pet's DestPos is at least
        /// 1.2, about 1.1 units apart. If all three fail, it falls back to an offset from
        /// RAND.Range(-1, 1) with no spacing check. The choice is stored in DestPos so later calls
        /// by sibling pets avoid it. The owner must be a PlayerChar.
        /// </summary>
        private Vec2 GetWalkablePoint()
        {
            Vec2 ownerPos = owner.Position;
            Vec2 result = new Vec2();

            PlayerChar mPlayer = owner as PlayerChar;
            Dictionary<int, Vec2> pets = new Dictionary<int, Vec2>();
            foreach (Pet d in mPlayer.Inven.PetList.Values)
            {
                if (d.EquipIndex > 0 && !d.IsDead && d.Instance_id != this.Instance_id && d.Instance_id != 0)
                {
                    pets.Add(d.Instance_id, d.DestPos);
                }
            }

            bool find = false;
            int count = 3;
            for (int i = 0; i < count; ++i)
            {
                Vec2 dest = GetRandomPos(ownerPos, 1f);
                float range = 1.2f;

                bool suitable = true;
                foreach (var key in pets.Keys)
                {
                    Vec2 mPos = pets[key];
                    Vec2 diff = mPos - dest;
                    float pow = (diff.x * diff.x + diff.y * diff.y);
                    if (pow < range)
                    {
                        suitable = false;
                        break;
                    }
                }

                if (suitable)
                {
                    find = true;
                    result.x = dest.x;
                    result.y = dest.y;
                    break;
                }
            }

            if (find == false)
            {
                result.x = owner.Position.x + RAND.Range(-1, 1);
                result.y = owner.Position.y + RAND.Range(-1, 1);  
            }

            DestPos = result;
            return DestPos;
        }

        /// <summary>
        /// Picks a new spread-out destination only when the owner moved or the pet drifted too far,
        /// and at most once per m_moveTick. The timer resets only when a destination is set, so it
        /// keeps accumulating while the owner stands close.
        /// </summary>
        void MoveToOwner(double delta)
        {
            this.m_moveElapsedTime = m_moveElapsedTime + (float)delta;
            if (CheckOwnerMoved(m_ownerLastPos, owner.Position) && m_moveElapsedTime >= m_moveTick)
            {
                Vec2 dest = GetWalkablePoint();
                SetDestination(dest);

                // isNotMove blocks the run state, but the destination is still set.
                if (this.isNotMove == false)
                {
                    ChangeState(CharacterState.ST_RUN, true);
                }
                m_moveElapsedTime = 0;
            }
        }

        /// <summary>
        /// Teleports next to the owner and resets to idle; OnUpdate uses this when the gap exceeds
        /// the fly range.
        /// </summary>
        private void FlyToOwner()
        {
            Vec2 dest = GetWalkablePoint();
            SetPosition(dest);
            ChangeState(CharacterState.ST_IDLE, false);
        }

        /// <summary>
        /// Picks the first skill, in SkillList order, that is off cooldown and has at least one
        /// monster in its cast range while the pet is idle or attacking. tempTargets is overwritten
        /// for each off-cooldown skill checked, so after a false return it holds the last such
        /// search.
        /// </summary>
        bool CanPlaySkill()
        {
            foreach (var skill in SkillsManager.SkillList)
            {
                if (SkillsManager.CheckCoolTime(skill.Value.Id))
                {
                    tempTargets = this.CurrentMap.GetEnemyInRange(this, Position, skill.Value.CastRange, -1, (int)TYPE.MONSTER, true);
                    if (tempTargets.Count > 0)
                    {
                        if (State == CharacterState.ST_IDLE || State == CharacterState.ST_ATTACK)
                        {
                            tempSkill = skill.Value;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Attack range scaled down by ten; for example, an AttackRange of 15 gives 1.5.
        /// </summary>
        float GetRange()
        {
            return (this.Nature.AttackRange * 0.1f);
        }

        public override int GetLevel()
        {
            return Level;
        }

        public void SetPetUid(ulong petUid)
        {
            petInfo.Uid = petUid;
        }

        public void SetPetOwner(FieldObject owner)
        {
            this.owner = owner;
        }


        /// <summary>
        /// property
        /// </summary>
        public override float radius
        {
            get { return 0.9f; }
        }
        public PKS_ZC_PET_INFO Packet_Info
        {
            get { return m_msg_info; }
        }

        public int IsEquip
        {
            get { return m_msg_info.isEquip; }
        }

        public PKS_ZC_CHARACTER_ATTACK Packet_Attack
        {
            get { return m_msg_attack; }
        }

        /// <summary>
        /// Registers the states the pet can enter and starts it idle; each of the bind methods
        /// calls this.
        /// </summary>
        protected override void InitFSM()
        {
            AddState(CharacterState.ST_IDLE, new State_Idle());
            AddState(CharacterState.ST_RUN, new State_Run());
            AddState(CharacterState.ST_CHASE, new State_Chase());
            AddState(CharacterState.ST_ATTACK, new State_Attack());
            AddState(CharacterState.ST_SKILL, new State_Skill());
            AddState(CharacterState.ST_DEAD, new State_Dead());

            this.ChangeState(CharacterState.ST_IDLE, false); 
        }

        /// <summary>
        /// Sets the owner link and picks a spawn point near the owner, which also claims that point
        /// as DestPos. m_msg_info must already exist, so InitMapPet has to run first.
        /// </summary>
        public override void BindPacketInfo()
        {
            m_msg_info.owner_instance_id = owner.Instance_id;
            Vec2 pos = GetWalkablePoint();
            m_msg_info.pos.x = pos.x;
            m_msg_info.pos.y = pos.y;
        }

        /// <summary>
        /// Function
        /// </summary>
        public override void OnSetEnemy(TYPE target_type, int target_instance_id)
        {
            this.m_target_id = target_instance_id;
            this.m_target_type = target_type;

            if(!isNotAttack)
                ChangeState(CharacterState.ST_ATTACK, false);
        }

        /// <summary>
        /// Dead or missing targets are ignored; otherwise the cached attack packet is filled and
        /// broadcast to nearby clients.
        /// </summary>
        public override void OnAttack(FieldObject target)
        {
            if (target != null && !target.IsState_Dead)
            {
                AttackTarget(m_msg_attack, target);
                this.BroadCastNearby<PKS_ZC_CHARACTER_ATTACK>(m_msg_attack);
            }
        }

        public override void OnDeadBegin()
        {
            return;
        }

        /// <summary>
        /// Marks the pet dead so sibling pets skip it when sharing targets and positions, then
        /// takes it off the map if it is still registered there.
        /// </summary>
        protected override void OnDead()
        {
            IsDead = true;

            if (CurrentMap != null && CurrentMap.GetPet(Instance_id) != null)
            {
                CurrentMap.RemovePet(Instance_id);
            }
        }

        protected override void OnReleaseTarget()
        {
            this.m_target_id = 0;
            this.m_target_type = TYPE.NONE;
        }

        /// <summary>
        /// Parses Property as up to two Type:Value pairs separated by a bar. A value that is not an
        /// integer is read as a float and scaled by ten. For example, 4:2.5 gives type 4 and value
        /// 25, while 4:25 gives 25 directly. Entries after the second are ignored.
        /// </summary>
        void GetPropertyForOwner()
        {
            string _propertys = petData.GetString("Property");
            string[] propertys = _propertys.Split('|');
            if (propertys.Length > 0)           // First
            {
                string[] propertyInfo = propertys[0].Split(':');
                PropertyType1 = int.Parse(propertyInfo[0]);
                try
                {
                    PropertyValue1 = int.Parse(propertyInfo[1]);
                }
                catch(Exception)
                {
                    float atk = float.Parse(propertyInfo[1]);
                    PropertyValue1 = (int)(atk * 10);
                }
            }

            if (propertys.Length > 1)           // Second
            {
                string[] propertyInfo = propertys[1].Split(':');
                PropertyType2 = int.Parse(propertyInfo[0]);
                try
                {
                    PropertyValue2 = int.Parse(propertyInfo[1]);
                }
                catch(Exception)
                {
                    float atk = float.Parse(propertyInfo[1]);
                    PropertyValue2 = (int)(atk * 10);
                }
            }
        }

        /// <summary>
        /// Does nothing for a null info. Movement data is added only while the pet is moving. Its
        /// duration is Speed divided by 1000, times the distance to the destination; for example,
        /// Speed 500 over 4 units gives 2. The movement record attached is the reused moveInfo
        /// field.
        /// </summary>
        public void GetSimpleInfo(PKS_ZC_PET_SIMPLE_INFO info)
        {
            if (info == null)
            {
                return;
            }

            info.petInfo = Packet_Info;

            if (IsMove)
            {
                info.moveInfo = new PKS_ZC_PET_SIMPLE_INFO.MOVE_INFO();
                moveInfo.moveType = (int)Movetype;
                moveInfo.destX = m_move_to.x;
                moveInfo.destY = m_move_to.y;
                moveInfo.targetId = m_target_id;
                moveInfo.speedScale = m_speed_scale;
                float range = ZooUtil.GetDistance(m_move_to, m_position);
                moveInfo.duration = (((float)Nature.Speed) / 1000f) * range;
                info.moveInfo = moveInfo;
            }
        }

        PKS_ZC_PET_SIMPLE_INFO.MOVE_INFO moveInfo = new PKS_ZC_PET_SIMPLE_INFO.MOVE_INFO();

        #region IFieldObject

        public override void SyncStat()
        {
            BroadCastHP();
        }

        /// <summary>
        /// Keeps the stat and the cached info packet in step.
        /// </summary>
        public override void SetHP(int hp)
        {
            Nature.CAL_HP = hp;
            Packet_Info.hp = hp;
        }

        /// <summary>
        /// Records the attacker. Only when idle, it then computes how long the hit reaction waits.
        /// Type 0 adds the attacker's Action hitDelay, type 2 uses the base delay, and type 1 adds
        /// the skill's HoldTime plus, for charge skills, the SkillSpecial PreAnimTime. Positive
        /// damage then switches to the stun state. CalcHit runs in every case.
        /// </summary>
        public override void OnHit(IFieldObject iAttacker, int final_damage, int type = 0)
        {
            FieldObject attacker = (FieldObject)iAttacker;
            if (attacker != null)
            {
                attacker_id = attacker.Instance_id;
                attackerType = attacker.type;
            }

            if (this.State == CharacterState.ST_IDLE)
            {
                HitDelayTime = 0f;
                if (type == 0 && attacker != null)
                {
                    string atkActionType = attacker.GetDataString("type");
                    Data data = DataListManager.inst.GetData("Action", atkActionType);
                    float preAnimTime = data.GetFloat("hitDelay");
                    HitDelayTime = GetHitDelayTime() + preAnimTime;
                }
                else if (type == 2)
                {
                    HitDelayTime = GetHitDelayTime();
                }
                else if (type == 1 && attacker != null)
                {
                    var data = (Skill)attacker.GetSkillInfo(attacker.Packet_Skill.skill_id);
                    HitDelayTime = GetHitDelayTime() + data.HoldTime;

                    if (data.MoveType == "charge")
                    {
                        Data skillSpecialData = DataListManager.inst.GetData("SkillSpecial", data.SkillData.ID);
                        if (skillSpecialData != null)
                        {
                            HitDelayTime += skillSpecialData.GetFloat("PreAnimTime");
                        }
                    }
                }

                if (final_damage > 0)
                {
                    ChangeState(CharacterState.ST_STUN, false);
                }
            }

            CalcHit(attacker != null ? attacker.type : TYPE.NONE, attacker_id, final_damage);
        }

        /// <summary>
        /// Binds the table's Buff_1 to Buff_3 columns in order; an exception is logged and the
        /// remaining slots are skipped.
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
            catch (Exception e)
            {
                Log.Warn("[Error] Pet Bind ServerBuff : " + e.ToString());
            }
        }

        /// <summary>
        /// Empty or None entries are skipped. The level column is passed as both level arguments,
        /// and the buff is stored under its packet uid.
        /// </summary>
        public void AddBuff_1(int index, string key = null)
        {
            string executeKey = "Buff_" + index;
            string levelKey = "BuffLevel_" + index;
            string buffKey = petData.GetString(executeKey);
            if (buffKey != string.Empty && buffKey != "None")
            {
                int buffLevel = petData.GetInt(levelKey);
                var buff_0 = BuffManager.CreateBuff(buffKey, buffLevel, buffLevel);
                if (buff_0 != null)
                {
                    buff_0.Bind(this);
                    buff_0.OnCreate();
                    this.m_buff_list.Add(buff_0.Packet.Uid, buff_0);
                }
            }
        }

        /// <summary>
        /// buffuid advances before each creation, so every created buff gets a new id. CheckAdd may
        /// replace the buff or return null. A uid already present in either list is not added
        /// again, but a visible buff is still broadcast. The skill must be a Skill, because its
        /// handler builds the buff before the buff is initialised.
        /// </summary>
        public override void AddBuff(string key, IFieldObject iCaster, IFieldObject iTarget, ISkill skill, int levelFirst, int levelLast, double ratio)
        {
            FieldObject caster = (FieldObject)iCaster;
            FieldObject target = (FieldObject)iTarget;

            if (!string.IsNullOrEmpty(key))
            {
                this.buffuid++;
                var buff = BuffManager.CreateBuff(key, buffuid);
                if (buff != null)
                {
                    buff.Bind(caster, target, skill, levelFirst, levelLast, ratio, this);
                    buff = CheckAdd(buff);

                    if (buff != null)
                    {
                        if (!this.m_buff_list.ContainsKey(buff.Packet.Uid) && !m_special_buff_list.ContainsKey(buff.Packet.Uid))
                        {
                            ((Skill)skill).Control.Handler.MakeBuff(buff);
                            buff.Control.Init(buff.data.ID, buff, this);

                            buff.Bind(this);
                            buff.Control.Handler.onFirst();

                            if (!buff.IsSpecial)
                                m_buff_list.Add(buff.Packet.Uid, buff);
                            else
                                m_special_buff_list.Add(buff.Packet.Uid, buff);
                        }

                        if (buff.isvisible)
                            BroadCastNearby<PKS_ZC_BUFFS>(buff.Msg);
                    }
                }
            }
        }

        public override int GetDataInt(string key)
        {
            return petData.GetInt(key);
        }

        public override float GetDataFloat(string key)
        {
            return petData.GetFloat(key);
        }

        public override string GetDataString(string key)
        {
            return petData.GetString(key);
        }

        #endregion
    }
}
