using System;
using System.Collections.Generic;
using UnityEngine;

using DataProperty;
using EpPathFinding.cs;
using Message.Server.Game.Protocol.ZC;

using Util;

namespace ServerBattle
{
    /// <summary>
    /// One zone run by the local battle server: its players, pets and monsters, the monster
    /// regeneration of the zone's "ZoneMonster" rows and the walkable grid of the zone.
    /// The grid is the text resource "Map/&lt;zone name&gt;": one line per y, one character per x,
    /// '1' walkable; a zone without it has no walkable cell.
    /// </summary>
    public class ServerFieldMap
    {
        private Data mapData;
        private int m_token = 0;
        private bool createMonster = false;
        private StaticGrid grid;

        private Dictionary<int, PlayerChar> pcList = new Dictionary<int, PlayerChar>();
        private Dictionary<int, Monster> monsterList = new Dictionary<int, Monster>();
        private Dictionary<int, Pet> petList = new Dictionary<int, Pet>();
        private List<MonsterRegen> regenList = new List<MonsterRegen>();
        // Monsters and pets leave the lists only after the update pass, since they ask for their
        // removal while the lists are being walked.
        private List<int> removeList = new List<int>();
        // Monsters whose death (OnDead) asked for their removal: the client is told they died.
        private List<int> deadList = new List<int>();

        public bool IsDungeon { get; set; }
        public bool IsEnd { get; set; }
        public bool MapLoadingDone { get; set; }
        public int Channel { get; set; }

        public int MapID
        {
            get { return mapData.ID; }
        }

        public PVPType PVPType
        {
            get { return (PVPType)mapData.GetInt("PVPType"); }
        }

        /// <summary> A new instance id on each read: 1, 2, 3... </summary>
        public int Token
        {
            get { return ++m_token; }
        }

        public Dictionary<int, PlayerChar> PcList
        {
            get { return pcList; }
        }

        public Dictionary<int, Monster> MonsterList
        {
            get { return monsterList; }
        }

        /// <summary>
        /// Takes a "Zone" row: loads its grid and makes a regeneration for every "ZoneMonster" row
        /// whose zoneName is the zone's name.
        /// </summary>
        public void Init(Data data)
        {
            mapData = data;
            LoadGrid(data.Name);

            DataList zoneMonsters = DataListManager.inst.GetDataList("ZoneMonster");
            if (zoneMonsters == null)
            {
                return;
            }
            foreach (KeyValuePair<uint, Data> row in zoneMonsters)
            {
                if (row.Value.GetString("zoneName") != data.Name)
                {
                    continue;
                }
                Data monsterData = DataListManager.inst.GetData("Monster", row.Value.GetString("monsterName"));
                MonsterRegen regen = new MonsterRegen(this);
                regen.Init(row.Value, monsterData, this);
                regenList.Add(regen);
            }
        }

        private void LoadGrid(string name)
        {
            TextAsset asset = Resources.Load("Map/" + name) as TextAsset;
            if (asset == null)
            {
                grid = new StaticGrid(0, 0);
                return;
            }

            string[] lines = asset.text.Replace("\r", "").Trim('\n').Split('\n');
            int width = 0;
            foreach (string line in lines)
            {
                width = Math.Max(width, line.Length);
            }
            bool[][] matrix = new bool[width][];
            for (int x = 0; x < width; x++)
            {
                matrix[x] = new bool[lines.Length];
                for (int y = 0; y < lines.Length; y++)
                {
                    matrix[x][y] = x < lines[y].Length && lines[y][x] == '1';
                }
            }
            grid = new StaticGrid(width, lines.Length, matrix);
        }

        /// <summary> Regeneration runs once this is on and the client has loaded the map. </summary>
        public void SetCreateMonster(bool create)
        {
            createMonster = create;
            foreach (MonsterRegen regen in regenList)
            {
                regen.EnableUpdate = create;
            }
        }

        /// <summary> Advances everything on the map by dt milliseconds. </summary>
        public void Update(double dt)
        {
            foreach (PlayerChar pc in new List<PlayerChar>(pcList.Values))
            {
                pc.Update(dt);
            }
            foreach (Pet pet in new List<Pet>(petList.Values))
            {
                pet.Update(dt);
            }
            foreach (Monster monster in new List<Monster>(monsterList.Values))
            {
                monster.Update(dt);
            }

            if (createMonster && MapLoadingDone && !IsEnd)
            {
                foreach (MonsterRegen regen in regenList)
                {
                    if (regen.EnableUpdate && regen.StartCreate)
                    {
                        regen.Update(dt);
                    }
                }
            }

            foreach (int id in removeList)
            {
                RemoveNow(id);
            }
            removeList.Clear();
            deadList.Clear();
        }

        public void Destroy()
        {
            pcList.Clear();
            monsterList.Clear();
            petList.Clear();
            regenList.Clear();
            removeList.Clear();
            deadList.Clear();
            createMonster = false;
        }

        #region Objects
        /// <summary>
        /// Called by EnterZone right after it took this player's new id from Token, so the player is
        /// kept under that id; the client's actor is re-keyed to it.
        /// </summary>
        public void AddPc(PlayerChar pc)
        {
            pcList[m_token] = pc;
            PKS_ZC_NEW_INSTANCE_ID msg = new PKS_ZC_NEW_INSTANCE_ID();
            msg.instanceId = m_token;
            pc.Client.Write(msg);
        }

        public void RemovePc(int instance_id)
        {
            pcList.Remove(instance_id);
        }

        public int GetPcCount()
        {
            return pcList.Count;
        }

        public void CreateMonster(Data monsterData, Vec2 pos, MonsterRegen regen)
        {
            Monster monster = new Monster();
            monster.Init(Token, this, monsterData, regen);
            monster.SetPosition(new Vec2(pos.x, pos.y));
            monster.BindPacketInfo();
            monsterList[monster.Instance_id] = monster;

            PKS_ZC_MONSTER_SIMPLE_INFO msg = new PKS_ZC_MONSTER_SIMPLE_INFO();
            monster.GetSimpleInfo(msg);
            msg.isBorn = true;
            monster.BroadCast(msg);
        }

        public void RemoveMonster(int instance_id)
        {
            deadList.Add(instance_id);
            removeList.Add(instance_id);
        }

        public void CreatePet(Pet pet)
        {
            pet.InitMapPet(Token, this);
            pet.BindPacketInfo();
            petList[pet.Instance_id] = pet;

            PKS_ZC_PET_SIMPLE_INFO msg = new PKS_ZC_PET_SIMPLE_INFO();
            pet.GetSimpleInfo(msg);
            pet.BroadCast(msg);
        }

        public Pet GetPet(int instance_id)
        {
            Pet pet;
            petList.TryGetValue(instance_id, out pet);
            return pet;
        }

        public void RemovePet(int instance_id)
        {
            removeList.Add(instance_id);
        }

        /// <summary> Takes off the map, at once, every pet whose owner has this uid. </summary>
        public void RemovePcPet(int uid)
        {
            foreach (Pet pet in new List<Pet>(petList.Values))
            {
                if (pet.Owner != null && ((FieldObject)pet.Owner).Uid == uid)
                {
                    RemoveNow(pet.Instance_id);
                }
            }
        }

        /// <summary> Takes the object with obj's instance id off the map and the client's view. </summary>
        public void RemoveGameObject(FieldObject obj)
        {
            removeList.Add(obj.Instance_id);
        }

        private void RemoveNow(int instance_id)
        {
            Monster monster;
            if (monsterList.TryGetValue(instance_id, out monster))
            {
                monsterList.Remove(instance_id);
                if (monster.MonsterGenerator != null)
                {
                    monster.MonsterGenerator.RemoveMonster(monster);
                }
                bool dead = monster.IsState_Dead || deadList.Contains(instance_id);
                if (dead)
                {
                    CountKill(monster);
                }
                PKS_ZC_MONSTER_REMOVE msg = new PKS_ZC_MONSTER_REMOVE();
                msg.instance_id = instance_id;
                msg.isDead = dead;
                monster.BroadCast(msg);
                return;
            }

            Pet pet;
            if (petList.TryGetValue(instance_id, out pet))
            {
                PKS_ZC_PET_REMOVE msg = new PKS_ZC_PET_REMOVE();
                msg.instance_id = instance_id;
                msg.isDead = pet.IsState_Dead;
                msg.owner_instance_id = pet.Owner != null ? ((FieldObject)pet.Owner).Instance_id : 0;
                pet.BroadCast(msg);
                petList.Remove(instance_id);
            }
        }

        /// <summary>
        /// A kill counts toward every regeneration that waits for this monster type; one whose
        /// counts are all reached starts creating.
        /// </summary>
        private void CountKill(Monster monster)
        {
            foreach (MonsterRegen regen in regenList)
            {
                KillMonsterModel kill;
                if (!regen.NeedKills.TryGetValue(monster.MonsterData.ID, out kill) || kill.IsFinish)
                {
                    continue;
                }
                kill.NeedCount--;
                kill.IsFinish = kill.NeedCount <= 0;

                bool allFinished = true;
                foreach (KillMonsterModel need in regen.NeedKills.Values)
                {
                    allFinished = allFinished && need.IsFinish;
                }
                if (allFinished)
                {
                    regen.StartCreate = true;
                }
            }
        }

        public FieldObject GetFieldObject(int instance_id)
        {
            foreach (FieldObject fo in AllObjects())
            {
                if (fo.Instance_id == instance_id)
                {
                    return fo;
                }
            }
            return null;
        }

        private List<FieldObject> AllObjects()
        {
            List<FieldObject> list = new List<FieldObject>();
            foreach (PlayerChar pc in pcList.Values)
            {
                list.Add(pc);
            }
            foreach (Pet pet in petList.Values)
            {
                list.Add(pet);
            }
            foreach (Monster monster in monsterList.Values)
            {
                list.Add(monster);
            }
            return list;
        }
        #endregion

        #region Search
        /// <summary>
        /// Objects of the given type whose body reaches within range of center, leaving out the
        /// object with instance_id (-1 leaves out none), at most limit of them.
        /// </summary>
        public List<FieldObject> GetFieldObjectInRange(Vec2 center, float range, TYPE type, int instance_id = -1, int limit = 5)
        {
            List<FieldObject> list = new List<FieldObject>();
            foreach (FieldObject fo in AllObjects())
            {
                if (list.Count >= limit)
                {
                    break;
                }
                if (fo.type == type && fo.Instance_id != instance_id && InCircle(fo, center, range))
                {
                    list.Add(fo);
                }
            }
            return list;
        }

        public FieldObject GetNearestFieldObjectInRange(Vec2 center, float range, TYPE type)
        {
            FieldObject nearest = null;
            double best = double.MaxValue;
            foreach (FieldObject fo in AllObjects())
            {
                if (fo.type != type || !InCircle(fo, center, range))
                {
                    continue;
                }
                double distance = Vec2.GetRangePower(center, fo.Position);
                if (distance < best)
                {
                    best = distance;
                    nearest = fo;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The nearest living player or pet within range of pos, chosen among the first limit
        /// found.
        /// </summary>
        public FieldObject GetMonsterTarget(Vec2 pos, float range, int limit)
        {
            FieldObject nearest = null;
            double best = double.MaxValue;
            int found = 0;
            foreach (FieldObject fo in AllObjects())
            {
                if (found >= limit)
                {
                    break;
                }
                if ((fo.type != TYPE.PLAYER && fo.type != TYPE.PET) || fo.IsState_Dead || !InCircle(fo, pos, range))
                {
                    continue;
                }
                found++;
                double distance = Vec2.GetRangePower(pos, fo.Position);
                if (distance < best)
                {
                    best = distance;
                    nearest = fo;
                }
            }
            return nearest;
        }

        public List<FieldObject> GetEnemyInRange(FieldObject caster, Vec2 center, float range, int instance_id, int limit, bool alive)
        {
            return Select(caster, true, instance_id, limit, alive, fo => InCircle(fo, center, range));
        }

        public List<FieldObject> GetAllyInRange(FieldObject caster, Vec2 center, float range, int instance_id, int limit, bool alive)
        {
            return Select(caster, false, instance_id, limit, alive, fo => InCircle(fo, center, range));
        }

        public List<FieldObject> GetEnemyInSqure(FieldObject caster, Vec2 center, Vec2 lookDir, float range, float width, int instance_id, int limit)
        {
            return Select(caster, true, instance_id, limit, true, fo => InSquare(fo, center, lookDir, range, width));
        }

        public List<FieldObject> GetAllyInSqure(FieldObject caster, Vec2 center, Vec2 lookDir, float range, float width, int instance_id, int limit)
        {
            return Select(caster, false, instance_id, limit, true, fo => InSquare(fo, center, lookDir, range, width));
        }

        public List<FieldObject> GetEnemyInPan(FieldObject caster, Vec2 center, Vec2 lookDir, float range, int pan, int instance_id, int limit)
        {
            return Select(caster, true, instance_id, limit, true, fo => InPan(fo, center, lookDir, range, pan));
        }

        public List<FieldObject> GetAllyInPan(FieldObject caster, Vec2 center, Vec2 lookDir, float range, int pan, int instance_id, int limit)
        {
            return Select(caster, false, instance_id, limit, true, fo => InPan(fo, center, lookDir, range, pan));
        }

        public List<FieldObject> GetEnemyInCross(FieldObject caster, Vec2 center, Vec2 lookDir, float range, float width, int instance_id, int limit)
        {
            return Select(caster, true, instance_id, limit, true, fo => InCross(fo, center, lookDir, range, width));
        }

        public List<FieldObject> GetAllyInCross(FieldObject caster, Vec2 center, Vec2 lookDir, float range, float width, int instance_id, int limit)
        {
            return Select(caster, false, instance_id, limit, true, fo => InCross(fo, center, lookDir, range, width));
        }

        /// <summary>
        /// Enemies are those Skill.CanHit allows, allies those Skill.CanHelp allows; a pet is
        /// judged as its owner.
        /// </summary>
        private List<FieldObject> Select(FieldObject caster, bool enemy, int instance_id, int limit, bool alive, Predicate<FieldObject> inShape)
        {
            List<FieldObject> list = new List<FieldObject>();
            FieldObject side = Side(caster);
            foreach (FieldObject fo in AllObjects())
            {
                if (list.Count >= limit)
                {
                    break;
                }
                if (fo.Instance_id == instance_id || (alive && fo.IsState_Dead) || !inShape(fo))
                {
                    continue;
                }
                bool match = enemy ? Skill.CanHit(side, Side(fo), this) : Skill.CanHelp(side, Side(fo), this);
                if (match)
                {
                    list.Add(fo);
                }
            }
            return list;
        }

        private FieldObject Side(FieldObject fo)
        {
            if (fo != null && fo.type == TYPE.PET)
            {
                return fo.Owner as FieldObject;
            }
            return fo;
        }

        private bool InCircle(FieldObject fo, Vec2 center, float range)
        {
            return Vec2.GetRangePower(center, fo.Position) <= Math.Pow(range + fo.radius, 2);
        }

        /// <summary> A box from center along lookDir, range long and width wide. </summary>
        private bool InSquare(FieldObject fo, Vec2 center, Vec2 lookDir, float range, float width)
        {
            double along;
            double side;
            Project(fo.Position, center, lookDir, out along, out side);
            return along >= -fo.radius && along <= range + fo.radius && Math.Abs(side) <= width * 0.5 + fo.radius;
        }

        /// <summary> A fan of radius range, pan degrees to each side of lookDir. </summary>
        private bool InPan(FieldObject fo, Vec2 center, Vec2 lookDir, float range, int pan)
        {
            if (!InCircle(fo, center, range))
            {
                return false;
            }
            double along;
            double side;
            Project(fo.Position, center, lookDir, out along, out side);
            if (along == 0 && side == 0)
            {
                return true;
            }
            double degree = Math.Abs(Math.Atan2(side, along)) * 180 / Math.PI;
            return degree <= pan;
        }

        /// <summary> Two bars through center, along and across lookDir, each range to either side. </summary>
        private bool InCross(FieldObject fo, Vec2 center, Vec2 lookDir, float range, float width)
        {
            double along;
            double side;
            Project(fo.Position, center, lookDir, out along, out side);
            double half = width * 0.5 + fo.radius;
            double reach = range + fo.radius;
            return (Math.Abs(along) <= reach && Math.Abs(side) <= half) || (Math.Abs(side) <= reach && Math.Abs(along) <= half);
        }

        /// <summary> pos relative to center, split into the part along dir and the part across it. </summary>
        private void Project(Vec2 pos, Vec2 center, Vec2 dir, out double along, out double side)
        {
            double length = Math.Sqrt(dir.x * dir.x + dir.y * dir.y);
            double dx = length > 0 ? dir.x / length : 0;
            double dy = length > 0 ? dir.y / length : 1;
            double px = pos.x - center.x;
            double py = pos.y - center.y;
            along = px * dx + py * dy;
            side = px * dy - py * dx;
        }
        #endregion

        #region Path
        public bool IsWalkableAt(int x, int y)
        {
            return IsWalkableAt(x, y, false);
        }

        /// <summary> ignoreBlock counts every cell inside the grid as walkable. </summary>
        public bool IsWalkableAt(int x, int y, bool ignoreBlock)
        {
            if (ignoreBlock)
            {
                return grid.GetNodeAt(x, y) != null;
            }
            return grid.IsWalkableAt(x, y);
        }

        /// <summary>
        /// The way from from to to over the grid cells: from, the cells between, to. When no way is
        /// found the path is {from, from}. ignoreBlock goes straight: {from, to}.
        /// </summary>
        public Vec2[] GetPath(Vec2 from, Vec2 to, bool ignoreBlock)
        {
            if (ignoreBlock)
            {
                return new Vec2[] { from, to };
            }

            List<GridPos> cells = FindCells(from, to);
            if (cells.Count == 0)
            {
                return new Vec2[] { from, from };
            }

            List<Vec2> path = new List<Vec2>();
            path.Add(from);
            for (int i = 1; i < cells.Count - 1; i++)
            {
                path.Add(new Vec2(cells[i].x, cells[i].y));
            }
            path.Add(to);
            return path.ToArray();
        }

        /// <summary> Whether to can be reached from from. </summary>
        public bool CheckPath(Vec2 from, Vec2 to, bool ignoreBlock)
        {
            if (ignoreBlock)
            {
                return IsWalkableAt(Round(to.x), Round(to.y), true);
            }
            return FindCells(from, to).Count > 0;
        }

        private List<GridPos> FindCells(Vec2 from, Vec2 to)
        {
            GridPos start = new GridPos(Round(from.x), Round(from.y));
            GridPos end = new GridPos(Round(to.x), Round(to.y));
            if (grid.GetNodeAt(start) == null || !grid.IsWalkableAt(end))
            {
                return new List<GridPos>();
            }
            grid.Reset();
            AStarParam param = new AStarParam(grid, start, end, 1.0f, DiagonalMovement.OnlyWhenNoObstacles);
            return AStarFinder.FindPath(param);
        }

        private static int Round(float value)
        {
            return (int)Math.Round(value);
        }
        #endregion
    }
}
