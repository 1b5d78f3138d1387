using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using Share;
using Util;

/// <summary>
/// Every actor of the zone. The Bind methods turn the server's messages into Actor_Info records at
/// once; the actors themselves are built from a queue by Process while the zone scene runs, so
/// that the stats and natures that follow a bind are in place first. Work for an actor that is
/// not built yet waits in temp until it is.
/// </summary>
public class CharacterManager : Singleton<CharacterManager>
{
    /// <summary>
    /// The load state of one job's assets; an actor of a job not loaded yet is shown as its base
    /// job until it is.
    /// </summary>
    public class AsyncInfo
    {
        public class JobInfo
        {
            public string jobID;
        }

        public string jobID;
        public JobInfo JobBase = new JobInfo();
        public bool Loaded;
    }

    private const string ACTOR_PREFAB = "Character/BasePrefab/Character";
    private const string AUTOPATH_EFFECT = "Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_xunluzhong";
    private const int BUILD_PER_FRAME = 5;

    private Dictionary<int, Actor_Info> m_infos = new Dictionary<int, Actor_Info>();
    private Dictionary<int, Actor> m_actors = new Dictionary<int, Actor>();
    private List<int> m_buildQueue = new List<int>();
    private Dictionary<string, AsyncInfo> m_asyncList = new Dictionary<string, AsyncInfo>();
    private List<DropItem> m_dropItems = new List<DropItem>();
    private GameObject m_autoPathEff = null;

    public Dictionary<int, Action> temp = new Dictionary<int, Action>();
    public List<PKS_ZC_DERIVE_INFO> tempderive = new List<PKS_ZC_DERIVE_INFO>();
    public List<Actor> ReloadNPCList = new List<Actor>();

    protected override void InitAwake()
    {
        DontDestroyOnLoad(this);
    }

    #region actors

    public Actor_Info GetActorInfo(int id)
    {
        Actor_Info info;
        m_infos.TryGetValue(id, out info);
        return info;
    }

    public Actor GetActor(int id)
    {
        Actor actor;
        if (m_actors.TryGetValue(id, out actor) && actor == null)
        {
            m_actors.Remove(id);
        }
        return actor;
    }

    /// <summary>
    /// Records the actor and queues it to be built; an actor already built under the id is
    /// replaced.
    /// </summary>
    public void AddActor(Actor_Info info)
    {
        DestroyActorObject(info.id);
        m_infos[info.id] = info;
        if (!m_buildQueue.Contains(info.id))
            m_buildQueue.Add(info.id);
    }

    public void RemoveActor(int id)
    {
        DestroyActorObject(id);
        m_infos.Remove(id);
        m_buildQueue.Remove(id);
        temp.Remove(id);
    }

    public void RemoveAll()
    {
        foreach (int id in new List<int>(m_infos.Keys))
        {
            RemoveActor(id);
        }
        m_actors.Clear();
        temp.Clear();
        tempderive.Clear();
        ReloadNPCList.Clear();
        ClearDropItems();
    }

    public void RemoveAllPet()
    {
        foreach (Actor_Info info in new List<Actor_Info>(m_infos.Values))
        {
            if (info.isPet)
                RemoveActor(info.id);
        }
    }

    /// <summary>
    /// On a reconnect to the zone everyone but the player and the NPCs is sent again.
    /// </summary>
    public void RemoveExceptPlayerAndNPC()
    {
        foreach (Actor_Info info in new List<Actor_Info>(m_infos.Values))
        {
            if (info.id != PLAYER.current_character_Id && !info.IsTrigger)
                RemoveActor(info.id);
        }
    }

    /// <summary>
    /// A new zone begins: what was queued or built for the last one is dropped.
    /// </summary>
    public void ClearQueue()
    {
        RemoveAll();
    }

    public void ChangeActorId(int oldId, int newId)
    {
        Actor_Info info = GetActorInfo(oldId);
        if (info == null)
            return;

        Actor actor = GetActor(oldId);
        m_infos.Remove(oldId);
        m_actors.Remove(oldId);
        info.id = newId;
        m_infos[newId] = info;
        if (actor != null)
            m_actors[newId] = actor;
        int index = m_buildQueue.IndexOf(oldId);
        if (index >= 0)
            m_buildQueue[index] = newId;
    }

    /// <summary>
    /// Info of an actor not yet built stays until it is, then the actor goes.
    /// </summary>
    public IEnumerator ActorRemoveDelay(int id)
    {
        while (m_buildQueue.Contains(id))
        {
            yield return null;
        }
        RemoveActor(id);
    }

    /// <summary>
    /// Called by FrameWork_Zone every frame: builds queued actors, runs each actor's frame (its
    /// hits, life and effects), rebuilds actors whose job assets have come, and moves the drops.
    /// </summary>
    public void Process(float deltaTime)
    {
        for (int n = 0; n < BUILD_PER_FRAME && m_buildQueue.Count > 0; ++n)
        {
            int id = m_buildQueue[0];
            m_buildQueue.RemoveAt(0);
            Actor_Info info = GetActorInfo(id);
            if (info != null)
                BuildActor(info);
        }

        foreach (Actor actor in new List<Actor>(m_actors.Values))
        {
            if (actor != null)
                actor.Process(deltaTime);
        }

        if (ReloadNPCList.Count > 0)
        {
            List<Actor> list = new List<Actor>(ReloadNPCList);
            ReloadNPCList.Clear();
            foreach (Actor actor in list)
            {
                if (actor != null)
                    actor.SetActorInfoAsync(actor.Info);
            }
        }

        for (int i = m_dropItems.Count - 1; i >= 0; --i)
        {
            DropItem drop = m_dropItems[i];
            if (drop == null)
            {
                m_dropItems.RemoveAt(i);
                continue;
            }
            drop.Process(deltaTime);
            if (drop.IsEnd)
            {
                m_dropItems.RemoveAt(i);
                drop.Release();
            }
        }
    }

    /// <summary>
    /// The zone's scene is going: its actor objects go with it, their records stay for the next
    /// scene of the same zone.
    /// </summary>
    public void OnEndScene()
    {
        foreach (int id in new List<int>(m_actors.Keys))
        {
            DestroyActorObject(id);
            if (m_infos.ContainsKey(id) && !m_buildQueue.Contains(id))
                m_buildQueue.Add(id);
        }
        ClearDropItems();
        if (m_autoPathEff != null)
            Destroy(m_autoPathEff);
        m_autoPathEff = null;
    }

    public void UpdateActorByInfo(Actor_Info info)
    {
        Actor actor = GetActor(info.id);
        if (actor != null)
            actor.SetActorInfo(info);
    }

    public void UpdatePC(PKS_ZC_CHARACTER_INFO msg)
    {
        Actor_Info info = GetActorInfo(msg.id);
        if (info == null)
        {
            BindPC(msg, true);
            return;
        }
        FillPC(info, msg);
        UpdateActorByInfo(info);
    }

    public void UpdateMiniMapIcon()
    {
        foreach (Actor actor in m_actors.Values)
        {
            if (actor != null)
                actor.CheckShowMinimap();
        }
    }

    private void BuildActor(Actor_Info info)
    {
        GameObject obj = OBJ.CreateObject(ACTOR_PREFAB);
        if (obj == null)
            obj = new GameObject();
        obj.name = info.isPc ? info.name : info.jobID;

        Actor actor = obj.GetComponent<Actor>();
        if (actor == null)
            actor = obj.AddComponent<Actor>();
        m_actors[info.id] = actor;
        actor.SetActorInfo(info);
        if (actor.IsMyActor)
            NET.GAME_REQ.ResetMovePoint();

        if (info.isBoss)
            Singleton<MapManager>.inst.CurrentBoss = actor;

        Action action;
        if (temp.TryGetValue(info.id, out action))
        {
            temp.Remove(info.id);
            action();
        }
    }

    private void DestroyActorObject(int id)
    {
        Actor actor = GetActor(id);
        m_actors.Remove(id);
        if (actor != null)
        {
            if (Singleton<MapManager>.inst.CurrentBoss == actor)
                Singleton<MapManager>.inst.CurrentBoss = null;
            actor.OnDestroyActor();
        }
    }

    #endregion

    #region bind

    public void BindPC(PKS_ZC_CHARACTER_INFO msg, bool needDestoryActor)
    {
        Actor_Info info = GetActorInfo(msg.id);
        Actor actor = GetActor(msg.id);
        if (info != null && actor != null && !needDestoryActor)
        {
            FillPC(info, msg);
            actor.BindPosition(true);
            return;
        }

        if (info == null)
            info = new Actor_Info();
        FillPC(info, msg);
        AddActor(info);
    }

    /// <summary>
    /// A player of a replay or a duel, placed at a fixed point of the arena.
    /// </summary>
    public void BindPVPPC(Actor_Info info, Vec2 pos)
    {
        info.isPc = true;
        info.type = ActorType.PC;
        info.cPos = new Vec2(pos.x, pos.y);
        info.dPos = new Vec2(pos.x, pos.y);
        AddActor(info);
    }

    public void BindAPC(PKS_ZC_APC_INFO msg)
    {
        Actor_Info info = new Actor_Info();
        FillPC(info, msg.info);
        info.isPc = false;
        info.isAPC = true;
        info.type = ActorType.APC;
        AddActor(info);
    }

    public void BindNPC(PKS_ZC_NPC_INFO msg)
    {
        Actor_Info info = new Actor_Info();
        info.id = msg.instance_id;
        info.jobID = msg.npcName;
        info.name = msg.npcName;
        info.IsTrigger = true;
        info.type = ActorType.TRIGGER;
        info.cPos = new Vec2(msg.x, msg.y);
        info.dPos = new Vec2(msg.x, msg.y);
        AddActor(info);
    }

    public void BindNPCItem(PKS_ZC_GOODS_INFO msg)
    {
        Actor_Info info = new Actor_Info();
        info.id = msg.instance_id;
        info.jobID = msg.goodsName;
        info.name = msg.goodsName;
        info.IsGoods = true;
        info.type = ActorType.GOODS;
        info.cPos = new Vec2(msg.x, msg.y);
        info.dPos = new Vec2(msg.x, msg.y);
        AddActor(info);
    }

    public void BindMonster(PKS_ZC_MONSTER_INFO msg)
    {
        Actor_Info info = new Actor_Info();
        info.id = msg.instance_id;
        info.jobID = msg.type_id.ToString();
        info.type = ActorType.MONSTER;
        info.hp = msg.hp;
        info.nature[NatureType.PRO_HP] = msg.hp;
        info.nature[NatureType.PRO_MAX_HP] = msg.hp_max;
        info.lookAngle = msg.angle;
        info.cPos = new Vec2(msg.pos.x, msg.pos.y);
        info.dPos = new Vec2(msg.pos.x, msg.pos.y);

        Data data = DataListManager.inst.GetData("Monster", info.jobID);
        if (data != null)
        {
            info.name = data.GetString("name");
            info.isBoss = data.GetInt("IsBoss") == 1;
        }
        AddActor(info);
    }

    public void BindMonsterSimple(PKS_ZC_MONSTER_SIMPLE_INFO msg)
    {
        BindMonster(msg.monsterInfo);
        GetActorInfo(msg.monsterInfo.instance_id).IsBorn = msg.isBorn;
        if (msg.moveInfo != null)
            BindMonsterMoveInfo(msg.monsterInfo.instance_id, msg.moveInfo);
    }

    public void BindMonsterMoveInfo(int id, PKS_ZC_MONSTER_SIMPLE_INFO.MOVE_INFO moveInfo)
    {
        StartCoroutine(ActorMove(id, moveInfo.destX, moveInfo.destY, moveInfo.duration, moveInfo.speedScale, moveInfo.targetId, moveInfo.moveType));
    }

    public void BindPet(PKS_ZC_PET_INFO msg)
    {
        Actor_Info info = new Actor_Info();
        info.id = msg.instance_id;
        info.jobID = msg.type_id.ToString();
        info.isPet = true;
        info.type = ActorType.PET;
        info.pet_uid = msg.pet_uid;
        info.owner_instance_id = msg.owner_instance_id;
        info.hp = msg.hp;
        info.nature[NatureType.PRO_HP] = msg.hp;
        info.nature[NatureType.PRO_MAX_HP] = msg.hp_max;
        info.cPos = new Vec2(msg.pos.x, msg.pos.y);
        info.dPos = new Vec2(msg.pos.x, msg.pos.y);
        AddActor(info);
    }

    public void BindPetSimple(PKS_ZC_PET_SIMPLE_INFO msg)
    {
        BindPet(msg.petInfo);
        if (msg.moveInfo != null)
        {
            PKS_ZC_PET_SIMPLE_INFO.MOVE_INFO m = msg.moveInfo;
            StartCoroutine(ActorMove(msg.petInfo.instance_id, m.destX, m.destY, m.duration, m.speedScale, m.targetId, m.moveType));
        }
    }

    /// <summary>
    /// A derive (a summoned object) is also kept in tempderive until the skill effect that needs
    /// it has found it.
    /// </summary>
    public void BindDerive(PKS_ZC_DERIVE_INFO msg)
    {
        Actor_Info info = new Actor_Info();
        info.id = msg.instance_id;
        info.jobID = msg.type_id.ToString();
        info.isDerive = true;
        info.type = ActorType.DERIVE;
        info.owner_instance_id = msg.owner_instance_id;
        info.lookAngle = msg.angle;
        info.cPos = new Vec2(msg.pos.x, msg.pos.y);
        info.dPos = new Vec2(msg.pos.x, msg.pos.y);
        AddActor(info);
        tempderive.Add(msg);
    }

    public void BindSimpleDerive(PKS_ZC_DERIVE_SIMPLE_INFO msg)
    {
        BindDerive(msg.deriveInfo);
    }

    public void RemoveFromTempDerive(int id)
    {
        tempderive.RemoveAll(derive => derive == null || derive.instance_id == id);
    }

    private void FillPC(Actor_Info info, PKS_ZC_CHARACTER_INFO msg)
    {
        info.id = msg.id;
        info.uid = msg.uid;
        info.name = msg.name;
        info.jobID = msg.jobID;
        info.isPc = true;
        info.type = ActorType.PC;
        info.sex = info.GetSex(msg.jobID);
        info.level = msg.level;
        info.lookAngle = msg.angle;
        info.weaponBL = msg.dummyBLWeapon;
        info.headTopId = msg.dummyHeadTop;
        info.headMiddleId = msg.dummyHeadMiddle;
        info.mountId = msg.dummyMount;
        info.rootId = msg.dummyRoot;
        info.lastMount = msg.lastMount;
        info.IsFlying = msg.isFlying;
        info.IsObserver = msg.IsObserver;
        info.Camp = (CampType)msg.camp;
        info.FamilyID = msg.Fid;
        info.gemId = msg.brickId;
        info.titleID = msg.TitleId;
        info.faceUrl = msg.faceUrl;
        info.cPos = new Vec2(msg.posX, msg.posY);
        info.dPos = new Vec2(msg.posX, msg.posY);
    }

    #endregion

    #region moves

    /// <summary>
    /// A move that came with an actor's entry, applied once the actor is built.
    /// </summary>
    public IEnumerator ActorMove(int id, float destX, float destY, float duration, float speedScale, int targetId, int moveType)
    {
        while (m_buildQueue.Contains(id))
        {
            yield return null;
        }

        Actor actor = GetActor(id);
        if (actor == null)
            yield break;

        PKS_ZC_FieldObject_MOVE msg = new PKS_ZC_FieldObject_MOVE();
        msg.instance_id = id;
        msg.destination = new PKS_ZC_VEC2();
        msg.destination.x = destX;
        msg.destination.y = destY;
        msg.position = new PKS_ZC_VEC2();
        msg.position.x = actor.Info.cPos.x;
        msg.position.y = actor.Info.cPos.y;
        msg.duration = duration;
        msg.speed_scale = speedScale;
        msg.target_id = targetId;
        msg.movetype = (PKS_ZC_FieldObject_MOVE.MoveType)moveType;
        NET.GAME_RES.OnMove(actor, msg);
    }

    /// <summary>
    /// The rider gets off before the warp and keeps the mount for after it.
    /// </summary>
    public IEnumerator PlayUnmountWrap(Actor_Info info, Actor_Info.QuestWrapStatus status)
    {
        info.SavedMountID = info.mountId;
        info.mountId = 0;
        UpdateActorByInfo(info);
        yield return null;

        Actor actor = GetActor(info.id);
        if (actor != null)
        {
            info.WrapInfo = status;
            actor.ChangeState(CharacterState.WRAP, true);
        }
    }

    public IEnumerator GetOnMountFromWrap(Actor_Info info)
    {
        info.mountId = info.SavedMountID;
        info.SavedMountID = -1;
        yield return null;

        UpdateActorByInfo(info);
        Actor actor = GetActor(info.id);
        if (actor != null)
            actor.CheckNextAfterWrap();
    }

    /// <summary>
    /// The caller has put the mount into Info.mountId; the model is rebuilt with it.
    /// </summary>
    public IEnumerator GetOnMount(Actor actor)
    {
        actor.Info.IsMounting = true;
        yield return null;

        if (actor != null)
        {
            actor.Info.SavedMountID = -1;
            UpdateActorByInfo(actor.Info);
            actor.Info.IsMounting = false;
        }
    }

    /// <summary>
    /// The loading panel's finish: the player arrives by warp.
    /// </summary>
    public void DelayPlayWrap(int zoneID)
    {
        Actor actor = PLAYER.CurrentActor;
        if (actor == null)
            return;

        actor.Info.WrapInfo = Actor_Info.QuestWrapStatus.Process;
        actor.ChangeState(CharacterState.WRAP, true);
    }

    #endregion

    #region search

    public static bool CanHit(Actor attacker, Actor target)
    {
        if (attacker == null || target == null || attacker == target)
            return false;
        if (target.IsDead || !target.Info.isCanHit || target.Info.IsTrigger || target.Info.IsGoods)
            return false;
        if (target.Info.isPet && target.Info.owner_instance_id == attacker.Info.id)
            return false;
        if (target.Info.IsMonster || target.Info.isAPC || target.Info.isDerive)
            return true;
        // Players and their pets are enemies only on PvP maps, and only of another camp.
        return Singleton<MapManager>.inst.InPVPMap() && target.Info.Camp != attacker.Info.Camp;
    }

    public bool IsDistanceInRange(Actor src, Actor dst, float range)
    {
        if (src == null || dst == null)
            return false;
        return ZooUtil.GetDistance(src.Pos, dst.Pos) <= range + dst.Info.radius;
    }

    public Actor GetNearestEnemyInRange(Vec2 pos, float range)
    {
        Actor nearest = null;
        float best = range;
        foreach (Actor actor in m_actors.Values)
        {
            if (actor == null || !CanHit(PLAYER.CurrentActor, actor))
                continue;
            float distance = ZooUtil.GetDistance(pos, actor.Pos);
            if (distance <= best)
            {
                best = distance;
                nearest = actor;
            }
        }
        return nearest;
    }

    /// <summary>
    /// The enemies within range of the pan centre; with pan set their ids go into panList. The one
    /// nearest to pos is returned.
    /// </summary>
    public Actor GetNearestEnemyInRangeInPan(Vec2 pos, Vec2 panCenter, float range, int pan, List<int> panList)
    {
        Actor nearest = null;
        float best = float.MaxValue;
        foreach (Actor actor in m_actors.Values)
        {
            if (actor == null || !CanHit(PLAYER.CurrentActor, actor))
                continue;
            if (ZooUtil.GetDistance(panCenter, actor.Pos) > range)
                continue;
            if (pan != 0 && panList != null)
                panList.Add(actor.Info.id);
            float distance = ZooUtil.GetDistance(pos, actor.Pos);
            if (distance < best)
            {
                best = distance;
                nearest = actor;
            }
        }
        return nearest;
    }

    public Actor GetNearestNPCInRange(Vec2 pos, float range)
    {
        Actor nearest = null;
        float best = range;
        foreach (Actor actor in m_actors.Values)
        {
            if (actor == null || !actor.Info.IsTrigger)
                continue;
            float distance = ZooUtil.GetDistance(pos, actor.Pos);
            if (distance <= best)
            {
                best = distance;
                nearest = actor;
            }
        }
        return nearest;
    }

    public Actor_Info GetTriggerInfoByKeyName(string keyName)
    {
        foreach (Actor_Info info in m_infos.Values)
        {
            if (info.IsTrigger && info.jobID == keyName)
                return info;
        }
        return null;
    }

    public bool HasBossRevive()
    {
        foreach (Actor actor in m_actors.Values)
        {
            if (actor != null && actor.Info.isBoss && actor.IsRevive)
                return true;
        }
        return false;
    }

    #endregion

    #region drops and effects

    public void OnDropItem(Actor target, Actor owner, DropItem.DropType type, int num, int rewardCount, int cardId)
    {
        if (target == null)
            return;

        GameObject obj = OBJ.CreateObject("Item/DropItem");
        if (obj == null)
            return;
        DropItem drop = obj.GetComponent<DropItem>();
        if (drop == null)
            drop = obj.AddComponent<DropItem>();
        drop.Init(target, owner, type, num, rewardCount, cardId);
        m_dropItems.Add(drop);
    }

    /// <summary>
    /// The drops of a target still alive wait for its death.
    /// </summary>
    public IEnumerator DropItemWait(Actor target, Actor owner, DropItem.DropType type, int num, int rewardCount, int cardId)
    {
        while (target != null && !target.IsDead)
        {
            yield return null;
        }
        OnDropItem(target, owner, type, num, rewardCount, cardId);
    }

    /// <summary>
    /// The "finding the way" mark is up while the player walks a found path.
    /// </summary>
    public void CheckAutoPath_Eff()
    {
        bool isPathing = PLAYER.isAutoPathfinding == 1 || PLAYER.IsFindPathInClient;
        if (isPathing && m_autoPathEff == null)
        {
            m_autoPathEff = OBJ.CreateObject(AUTOPATH_EFFECT, UI.GetRoot(), true);
        }
        else if (!isPathing && m_autoPathEff != null)
        {
            Destroy(m_autoPathEff);
            m_autoPathEff = null;
        }
    }

    private void ClearDropItems()
    {
        foreach (DropItem drop in m_dropItems)
        {
            if (drop != null)
                drop.Release();
        }
        m_dropItems.Clear();
    }

    #endregion

    #region job assets

    /// <summary>
    /// One entry a job; the base job is the job of the same job item with the lowest level.
    /// </summary>
    public void InitAsyncList()
    {
        m_asyncList.Clear();
        DataList jobs = DataListManager.inst.GetDataList("Job");
        if (jobs == null)
            return;

        for (int i = 0; i < jobs.Count; ++i)
        {
            Data job = jobs.GetByIndex(i);
            AsyncInfo info = new AsyncInfo();
            info.jobID = job.Name;
            info.JobBase.jobID = job.Name;
            int baseLevel = job.GetInt("Level");
            for (int j = 0; j < jobs.Count; ++j)
            {
                Data other = jobs.GetByIndex(j);
                if (other.GetString("JobItemId") == job.GetString("JobItemId") && other.GetInt("Level") < baseLevel)
                {
                    baseLevel = other.GetInt("Level");
                    info.JobBase.jobID = other.Name;
                }
            }
            // A base job has its own assets from the start.
            info.Loaded = info.JobBase.jobID == info.jobID;
            m_asyncList[info.jobID] = info;
        }
    }

    public AsyncInfo GetResponseAsyncInfo(string jobID)
    {
        AsyncInfo info;
        if (jobID != null && m_asyncList.TryGetValue(jobID, out info))
            return info;
        return null;
    }

    public void ClearAsyncInfo()
    {
        foreach (AsyncInfo info in m_asyncList.Values)
        {
            info.Loaded = info.JobBase.jobID == info.jobID;
        }
    }

    #endregion
}
