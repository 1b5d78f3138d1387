/*
 * Queues and dispatches the messages of one player's battle on this server. Incoming requests
 * enter through Read and wait in a locked queue. OnProcessProtocol drains that queue and runs each
 * message's handler from the table filled by the constructor. Replies go out through Write, which
 * serializes them with protobuf into a second locked queue; OnClientProtocol drains that queue
 * into NET.ParseServerMsg. NeedSendServer tells the caller that an id with a local handler stays
 * here, unless passOn is set.
 */
using System;
using UnityEngine;
using System.IO;
using Engine.Foundation;
using Util;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using ServerBattle;
using System.Collections.Generic;

namespace ServerBattle
{
    public class Client
    {
        /// <summary>
        /// A handler receives the already decoded message object and casts it to its own packet
        /// type.
        /// </summary>
        public delegate void Responser(object stream);

        private PlayerChar pc;

        #region [ public property ]
        public PlayerChar Pc { get { return pc; } set { pc = value; } }
        #endregion

        /// <summary>
        /// Filled once by BindServerResponser and then only read.
        /// </summary>
        Dictionary<uint, Responser> serverResponsers = new Dictionary<uint, Responser>();
        Dictionary<uint, Responser> clientResponsers = new Dictionary<uint, Responser>();

        /// <summary>
        /// Every access to either queue takes a lock on that queue, so Read and Write need not run
        /// on the thread that drains them.
        /// </summary>
        Queue<KeyValuePair<uint, object>> msgServerQueue = new Queue<KeyValuePair<uint, object>>();
        Queue<KeyValuePair<uint, MemoryStream>> msgClientQueue = new Queue<KeyValuePair<uint, MemoryStream>>();

        #region[Construct]
        public Client()
        {
            BindServerResponser();
        }
        #endregion

        /// <summary>
        /// Returns false only when the id has a local handler and passOn is not set. A move
        /// request's id gives false, an id missing from the table gives true, and while passOn is
        /// set every id gives true.
        /// </summary>
        public bool NeedSendServer(uint id)
        {
            bool needSend = true;

            Responser responser = null;
            if (!passOn && serverResponsers.TryGetValue(id, out responser))
            {
                needSend = false;
            }
            return needSend;
        }

        public void Read(uint id, object msg)
        {
            lock (msgServerQueue)
            {
                msgServerQueue.Enqueue(new KeyValuePair<uint, object>(id, msg));
            }
        }

        /// <summary>
        /// The message is serialized at once rather than when drained, so later changes to msg do
        /// not alter what is queued. The id comes from Id&lt;T&gt; for the compile-time type T.
        /// </summary>
        public void Write<T>(T msg)
        {
            // Only a null reference is dropped; a value-type message is always queued.
            if (msg == null)
            {
                return;
            }

            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize<T>(stream, msg);
            // Rewinds so the reader starts at the first byte instead of the end, where
            // serialization left the position.
            stream.Seek(0, SeekOrigin.Begin);

            lock (msgClientQueue)
            {
                msgClientQueue.Enqueue(new KeyValuePair<uint, MemoryStream>(Id<T>.Value, stream));
            }
        }

        public void OnClientResponse(uint id, MemoryStream stream)
        {
            bool success = NET.ParseServerMsg(id, stream);
            if (success == false)
            {
            }
        }

        /// <summary>
        /// Ids with no handler are ignored.
        /// </summary>
        public void OnServerResponse(uint id, object stream)
        {
            Responser responser = null;
            if (serverResponsers.TryGetValue(id, out responser))
            {
                responser(stream);
            }
        }

        public void OnProcessProtocol()
        {
            // The lock is held while handlers run, so a Read from elsewhere waits until the whole
            // queue is drained. A handler that calls Write takes only the other queue's lock.
            lock (msgServerQueue)
            {
                while (msgServerQueue.Count > 0)
                {
                    KeyValuePair<uint, object> entry = msgServerQueue.Dequeue();

                    // A handler that throws is caught here, so the remaining messages are still
                    // processed.
                    try
                    {
                        OnServerResponse(entry.Key, entry.Value);
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }

        public void OnClientProtocol()
        {
            lock (msgClientQueue)
            {
                while (msgClientQueue.Count > 0)
                {
                    KeyValuePair<uint, MemoryStream> entry = msgClientQueue.Dequeue();
                    try
                    {
                        OnClientResponse(entry.Key, entry.Value);
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Each id may be added only once; a duplicate would make Add throw and fail the
        /// constructor.
        /// </summary>
        void BindServerResponser()
        {
            serverResponsers.Add(Id<PKS_CZ_CHARACTER_SKILL>.Value, OnResponse_CharacterSkill);
            serverResponsers.Add(Id<PKS_CZ_SKILL_SKILLPROCESS>.Value, OnResponse_CharacterPowerfulProcess);
            serverResponsers.Add(Id<PKS_CZ_CHARACTER_MOVE>.Value, OnResponse_CharacterMove);
            serverResponsers.Add(Id<PKS_CZ_MAP_LOADING_DONE>.Value, OnResponse_Maploading);
            serverResponsers.Add(1001u, OnResponse_DungeonEnd);
            serverResponsers.Add(Id<PKS_CZ_REVIVE>.Value, OnResponse_Revive);
        }

        // The revives taken in this dungeon, and a request being carried on to the zone.
        int revives;
        bool passOn;

        // A dead player comes back with its full hp as the dead panel's kind asks, by the Revive row
        // of the map's zone: RAISE where it fell, free once the row's Time for this revive (counted
        // as the client counts, every kind) has passed since the death, else for the row's Cost of
        // diamonds, within the row's Limit; ENTRANCE at the zone's begin position. The diamonds are
        // the zone's to take (it keeps the currencies), so a paid revive goes on to it. Another kind
        // does not revive on this map.
        void OnResponse_Revive(object stream)
        {
            PKS_CZ_REVIVE req = (PKS_CZ_REVIVE)stream;
            // Result codes: 21 for a living player, 22 for a missing Revive row or an unsupported
            // kind, 23 when Limit is reached, 25 for a paid raise without enough diamonds, and 1
            // for success.
            PKS_ZC_REVIVE msg = new PKS_ZC_REVIVE { instance_id = pc.Instance_id, result = 21 };
            DataProperty.Data zone = DataProperty.DataListManager.inst.GetData("Zone", pc.CurrentMap.MapID);
            // A map without a Zone row leaves row null, so a dead player on it gets 22.
            DataProperty.Data row = zone == null ? null : DataProperty.DataListManager.inst.GetData("Revive", zone.GetInt("Revive"));
            // Defaults to where the player fell, which is the position RAISE uses.
            Vec2 pos = pc.Position;
            bool paid = false;
            if (pc.State != CharacterState.dead)
                msg.result = 21;
            else if (row == null || (req.type != (int)ReviveType.RAISE && req.type != (int)ReviveType.ENTRANCE))
                msg.result = 22;
            else if (req.type == (int)ReviveType.ENTRANCE)
            {
                // ENTRANCE is checked before the Limit and is never paid. It is therefore not
                // capped by Limit, yet it still adds to revives.
                pos = new Vec2(zone.GetFloat("begin_pos_x"), zone.GetFloat("begin_pos_y"));
                msg.result = 1;
            }
            else if (revives >= row.GetInt("Limit"))
                msg.result = 23;
            else
            {
                // Time holds one threshold per revive index, separated by '|'. The index is
                // clamped, so revives beyond the list reuse the last entry. With Time "5|10|20"
                // and revives 1, the threshold is 10: dead for 7 means paid, dead for 12 means
                // free. With revives 4 the index clamps to 2 and the threshold is 20.
                string[] times = row.GetString("Time").Split('|');
                paid = pc.StateElapsedTime < times[Mathf.Clamp(revives, 0, times.Length - 1)].ToInt();
                // Only a paid raise checks the diamond balance; a free one succeeds whatever the
                // balance.
                msg.result = paid && PLAYER.Currrencise[CurrenciesType.Diamond, null] < row.GetInt("Cost") ? 25 : 1;
            }
            if (msg.result == 1)
            {
                // Counted first, so the next revive reads the next Time entry. Then HP is
                // restored, the player is moved and leaves the dead state, and the reply carries
                // the final position.
                revives++;
                pc.AddHP(pc.Nature.PRO_MAX_HP);
                pc.SetPosition(pos);
                pc.ChangeState(CharacterState.IDLE, true);
                msg.revivePosX = pos.x;
                msg.revivePosY = pos.y;
                if (paid)
                {
                    // While passOn is set, NeedSendServer answers true for every id, so the revive
                    // request made here counts as one to send. The finally block clears the flag
                    // even if the call throws.
                    passOn = true;
                    try { NET.GAME_REQ.Revive(ReviveType.RAISE); }
                    finally { passOn = false; }
                }
            }
            // Sent for every outcome, so the client always receives a result code.
            Write(msg);
        }

        /// <summary>
        /// Marks the map as ended and clears out every monster still standing. Each one drops its
        /// rewards to this player, is removed from the map by its instance id, and is then killed.
        /// </summary>
        void OnResponse_DungeonEnd(object stream) {
            pc.CurrentMap.IsEnd=true;

            foreach (KeyValuePair<int, Monster> item in pc.CurrentMap.MonsterList) {   
               if (!item.Value.IsKnockFlyDeath && !item.Value.IsState_Dead) {
                  item.Value.DropRewards(pc);
                  // Removal only needs the instance id, so a bare FieldObject carrying that id is
                  // passed.
                  FieldObject tempMonster = new FieldObject();
                  tempMonster.SetInstanceId(item.Value.Instance_id);
                  pc.CurrentMap.RemoveGameObject(tempMonster);
                  item.Value.Dead();
               }
            }
        }

        /// <summary>
        /// Turns the player toward the client's aim point and sends the skill's position and aim to
        /// nearby players. Missing or dead players are ignored.
        /// </summary>
        void OnResponse_CharacterPowerfulProcess(object stream)
        {
            PKS_CZ_SKILL_SKILLPROCESS packet = (PKS_CZ_SKILL_SKILLPROCESS)stream;
            PKS_ZC_SKILL_SKILLPROCESS msg = new PKS_ZC_SKILL_SKILLPROCESS();

            if (pc == null)
            {return;}
            if (pc.State == CharacterState.dead)
            {return;}
            
            msg.instance_id = (uint)packet.instance_id;
            msg.posX = packet.posX;
            msg.posZ = packet.posZ;
            msg.input_posX = packet.input_posX;
            msg.input_posZ = packet.input_posZ;

            // The angle comes from the input point, not from the skill's position.
            pc.ObjectAngle = pc.SetObjectAngle(packet.input_posX, packet.input_posZ);
            //在多人在线情况下需要向周围玩家广播
            pc.BroadCastNearby<PKS_ZC_SKILL_SKILLPROCESS>(msg);
        }

        public void OnResponse_CharacterMove(object stream)
        {
            PKS_CZ_CHARACTER_MOVE msg = (PKS_CZ_CHARACTER_MOVE)stream;

            // The target is checked on the nearest grid cell. Math.Round rounds halves to even, so
            // x 2.5 checks cell 2 and 3.5 checks cell 4. A blocked target drops the request before
            // any flag changes.
            if (pc != null && pc.CurrentMap != null)
            {
                //在地图移动区域中判断该点是否障碍物
                if (!pc.CurrentMap.IsWalkableAt((int)Math.Round(msg.x), (int)Math.Round(msg.y))) {
                    return;
                }

                //设置角色自动寻路状态为正常状态
                pc.isAutoPathFinding = 0;
                //设置客户端出发的寻路为客户端模式
                pc.FindPathInClient = true;

                // The path flags above are set even for a dead player, who then does not move.
                if (pc.State == CharacterState.dead) {
                    return;
                }

                pc.SetDestination(new Vec2(msg.x, msg.y));

                // A player that cannot move still gets the new destination but stays in its
                // current state.
                if (!pc.isNotMove)
                {
                    pc.ChangeState(CharacterState.run,true);
                }
            }

        }

        public void OnResponse_Maploading(object stream) {
            pc.CurrentMap.MapLoadingDone = true;
        }

        /// <summary>
        /// Checks, in order, that the skill is owned, unlocked by level, past its animation time
        /// and off cooldown. Each failure returns without casting; the last two only mark
        /// Packet_Skill as NOTCOOLDOWN.
        /// </summary>
        public void OnResponse_CharacterSkill(object stream)
        {
            if (pc == null)
            {
                return;
            }

            if (pc.CurrentMap == null)
            {
                return;
            }

            PKS_CZ_CHARACTER_SKILL msg = (PKS_CZ_CHARACTER_SKILL)stream;

            //构建技能引用
            Skill skill = pc.GetPcSkill(msg.skill_id);
            if (skill == null)
            {
                return;
            }

            //是否技能开启
            SkillExpandModel exp = pc.GetPcSkillExpand(msg.skill_id);
            if (exp != null) {
                if (pc.Level < exp.OpenLevel) {
                    return;
                }
            }

            if (!pc.SkillsManager.CheckPlayAnimTime())
            {
                pc.Packet_Skill.type = PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.NOTCOOLDOWN;
                return;
            }
            if (!pc.SkillsManager.CheckCoolTime(skill.Id))
            {
                pc.Packet_Skill.type = PKS_ZC_CHARACTER_SKILL.RESULT_TYPE.NOTCOOLDOWN;
                return;
            }
            // The times are recorded before the cast, so the next request is measured from this
            // one.
            pc.SkillsManager.SetLastAnimTime(skill.AnimBreakTime);
            pc.SkillsManager.SetLastCastTime(skill.Id);

            pc.CastSkill(skill, msg.target_type, new Vec2(msg.angleX, msg.angleY), new Vec2(msg.posX, msg.posY), pc.Instance_id, msg.target_instance_id,0);
        }
    }
}
