/*
 * Spawns monsters of one type into a field map according to a row of regen data. Init parses the
 * counts, timing, kill requirements and quest ids, and precomputes every walkable point in a
 * square around the spawn position. Update counts down a cooldown and, depending on the regen
 * type, waits for players near the spawn point and may send a boss warning first. It then creates
 * a batch of monsters at random precomputed points, each given a reference to this spawner.
 * RemoveMonster lowers the live count when one of them goes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MasterServerLib;

using Util;
using ServerBattle;
using DataProperty;

using Message.Server.Game.Protocol.ZC;

namespace ServerBattle
{
    public class MonsterRegen
    {
        ServerFieldMap fieldMap;
        Data monsterData;
        Data regenData;

        public bool EnableUpdate = true;

        string monsterName = string.Empty;

        double cooltime = 0;
        double maxCooltime = 0;

        /// <summary>
        /// Batch size per spawn, from the Members column, with a minimum of 1.
        /// </summary>
        int regenNum = 1;
        /// <summary>
        /// Monsters this spawner has live; Update adds each batch and RemoveMonster subtracts one
        /// per removal, never going below 0.
        /// </summary>
        int currentCount;
        int summonCount;
        bool isBoss = false;

        /// <summary>
        /// Both start from the max column. For non-regenerating spawners RemoveMonster lowers
        /// maxAtOnce, while maxMonsterCount stays fixed as the cap on batch size.
        /// </summary>
        int maxMonsterCount;
        int maxAtOnce;
        /// <summary>
        /// When this is zero, reaching the cap stops the spawner for good, and each removal also
        /// lowers maxAtOnce.
        /// </summary>
        int regen = 0;
        int regenTime = 0;
        int regenRange = 0;
        int regenAngle = 0;

        int regenType;

        Vec2 genPos = new Vec2(0, 0);

        List<Vec2> genPosList;
        List<int> taskIds = new List<int>();

        /// <summary>
        /// While false on a boss spawner, the cooldown drops by a fixed 1500 per Update; it becomes
        /// true once the warning has been sent.
        /// </summary>
        bool isWarningEnd;
        PKS_ZC_BOSSWORNING msg = new PKS_ZC_BOSSWORNING();
        Dictionary<int, KillMonsterModel> needKills = new Dictionary<int, KillMonsterModel>();

        List<FieldObject> collectPcList = new List<FieldObject>();
        float trapsRange;

        ServerFieldMap currentMap = null;
        /// <summary>
        /// For type 1 spawners, once a player has triggered the spawner, later Updates skip the
        /// player check.
        /// </summary>
        bool activateRegen = false;
        bool needWorning = false;

        /// <summary>
        /// Cleared by Init when there are kill requirements; Update does not read it.
        /// </summary>
        bool startCreate = true;
   
        bool stopCreate = false;

        int removeCount = 0;

        public bool StopCreate
        {
            get
            {
                return this.stopCreate;
            }
        }

        public int SummonCount
        {
            get
            {
                return this.summonCount;
            }
        }

        public int MaxAtOnce
        {
            get
            {
                return this.maxAtOnce;
            }
        }

        public bool StartCreate
        {
            get { return startCreate; }
            set { startCreate = value; }
        }

        public int RemoveCount
        {
            get
            {
                return removeCount;
            }
        }

        public int RegenAngle
        {
            get
            {
                return this.regenAngle;
            }
        }

        public Dictionary<int, KillMonsterModel> NeedKills
        {
            get { return needKills; }
            set { needKills = value; }
        }

        internal MonsterRegen(ServerFieldMap fieldMap)
        {
            this.fieldMap = fieldMap;
        }

        /// <summary>
        /// NeedKill is parsed as pairs of monster id and count, such as "1001:5|1002:3", and
        /// questList as colon-separated ids; int.Parse throws on any non-numeric part.
        /// ResetCooltime runs last, so the first spawn waits a full genTime.
        /// </summary>
        internal void Init(Data regenData, Data monsterData, ServerFieldMap curmap)
        {
            this.regenData = regenData;
            this.monsterData = monsterData;

            this.summonCount = 0;
            this.currentCount = 0;
            this.currentMap = curmap;
            maxAtOnce = regenData.GetInt("max");
            maxMonsterCount = regenData.GetInt("max");
            regen = regenData.GetInt("regen");

            monsterName = regenData.GetString("monsterName");

            regenTime = regenData.GetInt("genTime");
            regenRange = regenData.GetInt("genRange");
            regenAngle = regenData.GetInt("genAngle");
            regenType = regenData.GetInt("regenType");
            trapsRange = regenData.GetFloat("TrapsRange");
              
            isBoss = (monsterData.GetInt("IsBoss") == 1 ? true : false);

          genPos = new Util.Vec2(regenData.GetFloat("genPosX"), regenData.GetFloat("genPosZ"));
          
            maxCooltime = regenData.GetInt("genTime");

            regenNum = regenData.GetInt("Members");

            if (regenNum < 1)
            {
                regenNum = 1;
            }

            string needKill = regenData.GetString("NeedKill");
            string[] kills = StringSplit.GetArray("|", needKill);
            foreach (string kill in kills)
            {
                string[] killArray = StringSplit.GetArray(":", kill);
                int needKillID = int.Parse(killArray[0]);
                KillMonsterModel killModel = new KillMonsterModel();
                killModel.NeedCount = int.Parse(killArray[1]);
                needKills[needKillID] = killModel;
            }

            string tasks = regenData.GetString("questList");
            string[] taskArray = StringSplit.GetArray(":", tasks);
            foreach (string task in taskArray)
            {
                taskIds.Add(int.Parse(task));
            }

            if (needKills.Count > 0)
            {
                startCreate = false;
            }

            // Only trap regens and kill-gated periodic regens ever send a boss warning.
            isWarningEnd = !(regenType == 1 || (regenType == 0 && needKills.Count > 0));

            EnableUpdate = false;

            CreateRegenArea();

            ResetCooltime();

            msg.bossId = monsterData.ID;
        }

        /// <summary>
        /// Walks a square of side 2 × genRange around the spawn point in 0.1 steps and keeps the
        /// points whose rounded cell is walkable. A genRange of 2 gives about 41 × 41 candidate
        /// points.
        /// </summary>
        void CreateRegenArea()
        {
            float x = genPos.X;
            float z = genPos.Y;

            float r1 = x - regenRange;
            float r2 = x + regenRange;
            float l1 = z - regenRange;
            float l2 = z + regenRange;

            genPosList = new List<Vec2>();

            for (double i = r1; i <= r2; i += 0.1)
            {
                for (double j = l1; j <= l2; j += 0.1)
                {
                    if (fieldMap.IsWalkableAt((int)Math.Round(i), (int)Math.Round(j)))
                    {
                        genPosList.Add(new Vec2((float)i, (float)j));
                    }
                }
            }

            if (genPosList.Count == 0)
            {
                UnityEngine.Debug.LogError("怪物点不可用:" + x + " " + z);
            }
        }

        internal void Update(double dt)
        {
            // A non-regenerating spawner that has hit its cap stays idle from then on.
            if (stopCreate && regen == 0)
            {
                activateRegen = false;
                return;
            }

            if (currentCount >= this.maxAtOnce)
            {
                stopCreate = true;
                activateRegen = false;
                return;
            }

            if (cooltime > 0)
            {
                // A boss spawner with a warning pending counts down a fixed 1500 per call instead
                // of dt, so a cooltime of 3000 takes two Updates to clear.
                if (isBoss && !isWarningEnd)
                {
                    cooltime -= 1500;
                    return;
                }
                cooltime -= dt;
                return;
            }
            switch (regenType)
            {
                //周期性残局怪,刷新条件跟进人有关
                case 0:
                    // Kill-gated periodic spawners wait until at least one player is within
                    // trapsRange of the spawn point.
                    if (needKills.Count > 0)
                    {
                        collectPcList = currentMap.GetFieldObjectInRange(genPos, trapsRange, Util.TYPE.PC, -1, 100);
                        if (collectPcList.Count == 0)
                        {
                            return;
                        }
                        needWorning = true;
                    }
                    break;
                //设置固定刷新点，玩家踩踏则触发
                case 1:
                    if (!activateRegen)
                    {
                        // Trap spawners wait until one player is within trapsRange, then stay
                        // triggered.
                        collectPcList = currentMap.GetFieldObjectInRange(genPos, trapsRange, Util.TYPE.PC, -1, 1);
                        if (collectPcList.Count == 0)
                        {
                            return;
                        }
                        activateRegen = true;
                        needWorning = true;
                    }
                    break;
                //只想开区时一刷出来怪物 
                case 2:
                    break;
            }

            // The cooldown is reset before the warning branch, so after a warning the full
            // cooldown must pass again before any monster spawns.
            ResetCooltime();

            if (needWorning && this.isBoss && !isWarningEnd)
            {
                foreach (PlayerChar pc in collectPcList)
                {
                   ((PlayerChar)pc).Client.Write(msg);
                }
                needWorning = false;
                isWarningEnd = true;
                return;
            }

            // The batch is capped by the space left: with max 5, 3 live and Members 4, only 2 are
            // created.
            IncreaseSummonCount(regenNum);

            for (int i = 0; i < summonCount; i++)
            {
                Vec2 pos = GetGenPosition();

                fieldMap.CreateMonster(monsterData, pos, this);
            }

            if (regenType == 2)
            {
                activateRegen = false;
            }
            currentCount += summonCount;
            ClearSummonCount();
        }

        public void ClearSummonCount()
        {
            summonCount = 0;
        }

        /// <summary>
        /// Lowers the live count and counts the removal; for non-regenerating spawners the cap also
        /// shrinks by one.
        /// </summary>
        public void RemoveMonster(Monster monster)
        {
            if (monster != null)
            {
                if (regen == 0)
                {
                    maxAtOnce--;
                }


                currentCount = Math.Max(currentCount - 1, 0);
                removeCount++;
            }
        }

        private void ResetCooltime()
        {
            this.cooltime = maxCooltime;
        }

        private void IncreaseSummonCount(int inc)
        {
            summonCount += inc;
            summonCount = Math.Min(summonCount, maxMonsterCount - currentCount);
        }

        /// <summary>
        /// Needs a non-empty genPosList; CreateRegenArea only logs an error when the list is empty.
        /// </summary>
        private Vec2 GetGenPosition()
        {
            return genPosList[RAND.Range(0, genPosList.Count - 1)];
        }
    }

    /// <summary>
    /// Holds the required kill count parsed from NeedKill for one monster id, with a finish flag.
    /// </summary>
    public class KillMonsterModel
    {
        bool isFinish = false;
        int needCount;

        public KillMonsterModel()
        {

        }

        public bool IsFinish
        {
            get { return isFinish; }
            set { isFinish = value; }
        }

        public int NeedCount
        {
            get { return needCount; }
            set { needCount = value; }
        }
    }
}
