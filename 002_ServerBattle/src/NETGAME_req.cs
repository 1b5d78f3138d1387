/*
 * Builds and sends client requests to the game server, and handles one announcement message from
 * the barrack server. Most GAME_REQ methods fill one protocol message from their arguments or from
 * PLAYER state and pass it to m_protocol.Send. A few first check PLAYER.MapTransforming, the host
 * type or item limits, and return without sending. Movement is split in two: Move applies a move
 * locally through GAME_RES.OnMove with one reused message and records the target, while Process,
 * fed each frame's delta time, sends that target when it has changed and the 0.2 tick has passed.
 * ResetMovePoint must run before Move, because it creates the vectors that Move writes into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

public static partial class NET
{
    /// <summary>
    /// 收到的消息来自BarrackServer的话，在此类中添加处理方法，注册等操作
    /// </summary>
    #region BARRACK
    internal static partial class BARRACK_RES //当前类不要操作游戏对象
    {
        /// <summary>
        /// Parses an announcement list and sets ServerManager.Instance.IsOpen. Any entry whose type
        /// is 1 closes the server, and the first such entry ends the scan. An empty list, or a list
        /// with only other types, opens it. Then the login button is re-enabled if the login panel
        /// is shown, and the announcement is shown when the loaded scene is named "Login". It
        /// always returns true.
        /// </summary>
        private static bool OnAnnoucement(System.IO.MemoryStream stream)
        {
            var recvData = m_protocol.OnMessageParse<Message.Server.Barrack.Protocol.Client.PKS_BC_ANNOUNCEMENT>(stream);

            // bMaintenance stays false unless a type-1 entry is found; for types [0, 2, 1] it is
            // set at the third entry.
            bool bMaintenance = false;
            for(int i=0; i < recvData.list.Count; ++i)
            {
                var FTAnno = recvData.list[i];
                if(FTAnno.type == 1)
                {
                    bMaintenance = true;
                    break;
                }

            }
            // 开启游戏
            if(bMaintenance)
            {
                ServerManager.Instance.IsOpen = false;
            }
            else
            {
                ServerManager.Instance.IsOpen = true;
            }
            // SetLoginBtn depends on panel visibility, while ShowAnno below depends only on the
            // scene name.
            if( UI.IsPanelVisible<Panel_Login>())
            {
                UI.GetPanel<Panel_Login>().SetLoginBtn(true);
            }
            if(UnityEngine.Application.loadedLevelName == "Login")
                UI.GetPanel<Panel_Login>().ShowAnno();

            return true;
        }
    }
    #endregion


    /// <summary>
    /// GameServer来的消息，或者当做GameServer请求处理的消息
    /// </summary>
    #region GAME
    internal static partial class GAME_REQ
    {
        static Protocol.ServerConnected vv;

        /// <summary>
        /// 进入游戏世界
        /// </summary>
        public static void EnterWorld()
        {
            // Fills the request entirely from PLAYER state, so the account ids, character uid and
            // CAPTCHA must be set before this is called.
            var msg = new PKS_CZ_ENTER_WORLD();
            msg.account_uid = PLAYER.account_uid;
            msg.account_id = PLAYER.account_id;
            msg.character_uid = PLAYER.current_character_uid;
            msg.CAPTCHA = PLAYER.CAPTCHA;

            m_protocol.Send(msg);
        }

        public static void ChooseMap(int mapID, int channelID)
        {
            var msg = new PKS_CZ_CHOOSE_MAP();
            msg.mapId = mapID;
            msg.channel = channelID;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// This request and the two face URL requests after it carry no fields; the message type
        /// alone selects the action.
        /// </summary>
        public static void SendFaceUrl()
        {
            var msg = new Message.Server.Game.Protocol.CZ.PKS_CZ_GEN_FACE_URL();

            m_protocol.Send(msg);
        }

        public static void SendUpLoadFace()
        {
            var msg = new Message.Server.Game.Protocol.CZ.PKS_CZ_UPLOAD_FACE_URL();

            m_protocol.Send(msg);
        }

        public static void SendUnuseFaceUrl()
        {
            var msg = new Message.Server.Game.Protocol.CZ.PKS_CZ_UNUSE_FACE_URL();

            m_protocol.Send(msg);
        }

        public static void SendOfflineLogin(int uid)
        {
            // The stored PLAYER.CAPTCHA is sent as the token, alongside the uid passed in.
            var msg = new Message.Server.Game.Protocol.CZ.PKS_CZ_OFFLINE_LOGIN();
            msg.uid = uid;
            msg.token = PLAYER.CAPTCHA;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 回到营地
        /// </summary>
        public static void BackToBarrack()
        {
            // The request is sent only when the host is ZONE; on any other host the call does
            // nothing. The zone id is cleared before sending.
            if (m_protocol.Host == Protocol.HOST_TYPE.ZONE)
            {
                Singleton<MapManager>.inst.zoneID = 0;

                var msg = new PKS_CZ_BACK_TO_BARRACK();

                m_protocol.Send(msg);
            }
        }

        /// <summary>
        /// 离开地图
        /// </summary>
        public static void LeaveWorld(bool is_end_game)
        {
            // Uses the same ZONE-host gate as BackToBarrack. SetConnecting(true) is called after
            // the send, and only when is_end_game is false.
            if (m_protocol.Host == Protocol.HOST_TYPE.ZONE)
            {
                Singleton<MapManager>.inst.zoneID = 0;

                var msg = new PKS_CZ_LEAVE_WORLD();

                msg.is_end_game = is_end_game;

                m_protocol.Send(msg);

                if (!is_end_game)
                {
                    m_protocol.SetConnecting(true);
                }
            }
            
        }

        /// <summary>
        /// 移动地图
        /// </summary>
        /// <param name="zone_id"></param>
        /// <param name="gate_id"></param>
        public static void MoveZone(int zone_id, int gate_id)
        {
            // Sends the zone and gate ids with no host or MapTransforming check.
            var msg = new PKS_CZ_MOVE_ZONE();

            msg.zone_id = zone_id;
            msg.gate_id = gate_id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// Time accumulated since the last move send, in the units of the deltaTime given to
        /// Process. Each send and each ResetMovePoint call set it back to zero.
        /// </summary>
        static float m_move_elapsed_time = 0f;
        /// <summary>
        /// Minimum accumulated time between two move sends.
        /// </summary>
        static float m_move_tick = 0.2f;
        
        /// <summary>
        /// Latest movement target, set by Move or through LastMovePoint. Process sends it when it
        /// differs from m_last_send_point.
        /// </summary>
        static Vector3 m_last_move_point = Vector3.zero;
        public static Vector3 LastMovePoint
        { 
            get { return m_last_move_point;}
            set { m_last_move_point = value;} 
        }
        /// <summary>
        /// Last point that Process sent; only its x and z are compared.
        /// </summary>
        static Vector3 m_last_send_point = Vector3.zero;

        /// <summary>
        /// When true, the next Process call that runs past the MapTransforming check sends the
        /// current point. Process clears the flag after that send, and the flag stays set while a
        /// map transfer blocks Process.
        /// </summary>
        public static bool ForceSendMove = false;

        /// <summary>
        /// Sets both points to the actor's view position, so Process sends nothing until the target
        /// changes again. It also creates the destination and position vectors of the shared
        /// m_msg_move. Move only writes fields into those vectors, so this must run before Move.
        /// </summary>
        public static void ResetMovePoint()
        {
            m_last_move_point = PLAYER.CurrentActor.View_Pos;
            m_last_send_point = m_last_move_point;

            m_move_elapsed_time = 0f;

            //优化摇杆GC
            m_msg_move.instance_id = PLAYER.current_character_Id;
            m_msg_move.destination = new Message.Server.Game.Protocol.ZC.PKS_ZC_VEC2();
            m_msg_move.position = new Message.Server.Game.Protocol.ZC.PKS_ZC_VEC2();
        }

        public static void StopSendMoveMsg()
        {
            // Copies x and z, the only coordinates Process compares. A pending target is then
            // dropped rather than sent, unless ForceSendMove is set later.
            m_last_send_point.x = m_last_move_point.x;
            m_last_send_point.z = m_last_move_point.z;
        }

        /// <summary>
        /// Called with a frame delta. While PLAYER.MapTransforming is set it returns before adding
        /// the delta, so elapsed time does not grow during a transfer.
        /// </summary>
        public static void Process(float deltaTime)
        {

            if (PLAYER.MapTransforming) { return; }

            m_move_elapsed_time += deltaTime;

            float fEpsilon = 0.0001f;
            // A send happens only when x or z differs from the last sent point by more than
            // 0.0001, or when ForceSendMove is set. ForceSendMove also skips the tick wait below.
            if ((( Math.Abs(m_last_move_point.x - m_last_send_point.x) > fEpsilon) ||  (Math.Abs(m_last_move_point.z - m_last_send_point.z) > fEpsilon)) || ForceSendMove)
            {
                // Example: with deltaTime 0.016 and a changed point, elapsed time reaches 0.208 on
                // the 13th frame and the send happens then. Elapsed time keeps growing while the
                // point is unchanged, so the first change after a pause is sent at once.
                if (m_move_elapsed_time >= m_move_tick || ForceSendMove)
                {
                    m_move_elapsed_time = 0f;

                    // Recording the sent point makes the next comparison measure movement from
                    // here.
                    m_last_send_point = m_last_move_point;

                    // World z goes into the Vec2's y, so msg.y carries the z coordinate. Move uses
                    // the same x/z-to-x/y mapping for actor positions.
                    Util.Vec2 point = new Util.Vec2(m_last_move_point.x, m_last_move_point.z);

                    var msg = new PKS_CZ_CHARACTER_MOVE();
                    msg.x = point.x;
                    msg.y = point.y;

                    m_protocol.Send(msg);

                    // Every move send clears the auto-pathfinding state that
                    // Request_AutoPathFinding sets to 1.
                    PLAYER.isAutoPathfinding = 0;
                    ForceSendMove = false;
       

                }
            }
        }

        //优化摇杆GC
        static Message.Server.Game.Protocol.ZC.PKS_ZC_FieldObject_MOVE m_msg_move = new Message.Server.Game.Protocol.ZC.PKS_ZC_FieldObject_MOVE();

        /// <summary>
        /// Applies a move locally and stores the target for Process to send; it never sends by
        /// itself. The current target is released first on every path. With the joystick enabled,
        /// it returns early while joystick pathfinding is active or when the point lies in a limit
        /// area. A point that PointInTriangles accepts is moved to directly; otherwise one step
        /// from GetDirection is used. With the joystick disabled, hitPoint is used directly with
        /// none of these checks.
        /// </summary>
        public static void Move(Vector3 hitPoint)
        {
            PLAYER.CurrentActor.ReleaseTarget();

            if (PLAYER.Joystick.enable)
            {
                if (PLAYER.IsFindPathByJoystick)
                {
                    return;
                }

                if (Singleton<MapManager>.inst.IsInLimitArea(hitPoint)) { return; }

                if (Singleton<MapManager>.inst.PointInTriangles(hitPoint))
                {
                    //直接移动
                    m_last_move_point = hitPoint;

                    m_msg_move.destination.x = hitPoint.x;
                    m_msg_move.destination.y = hitPoint.z;
                    m_msg_move.position.x = PLAYER.CurrentActor.Pos.x;
                    m_msg_move.position.y = PLAYER.CurrentActor.Pos.y;
                    m_msg_move.speed_scale = 1;
                    Util.Vec2 pos = PLAYER.CurrentActor.Pos;
                    // Duration is the speed nature times 0.001 times the planar distance, with
                    // Pos.y compared to hitPoint.z. Example: speed 500 and a target 3 away along x
                    // and 4 along z give distance 5, so the duration is 500 × 0.001 × 5 = 2.5.
                    m_msg_move.duration = PLAYER.CurrentActorInfo.nature[NatureType.speed] * 0.001f * (float)Math.Sqrt((pos.x - hitPoint.x) * (pos.x - hitPoint.x) + (pos.y - hitPoint.z) * (pos.y - hitPoint.z));

                    // OnMove receives the reused m_msg_move, so its fields are overwritten by the
                    // next Move call.
                    NET.GAME_RES.OnMove(PLAYER.CurrentActor, m_msg_move);
                }
                else
                {
                    //自动寻路
                    string running_motion = null;
                    // The running animation name depends on whether the current map is a town.
                    if (Singleton<MapManager>.inst.IsTown())
                    {
                        running_motion = "run_std";
                    }
                    else
                    {
                        running_motion = "run";
                    }

                    Vector3 actorCurPos = PLAYER.CurrentActor.View_Pos;
                    Util.Vec2 vec2 = new Util.Vec2(actorCurPos.x, PLAYER.CurrentActor.View_Pos.z);

                    // The animation is skipped when m_is_playingskill equals 3. It is played
                    // before the InTriangleIndex check, so it can start even when no move follows.
                    if (PLAYER.CurrentActor.m_is_playingskill != 3)
                    {
                        PLAYER.CurrentActor.PlayAnim(running_motion, false);
                    }

                    if (PLAYER.InTriangleIndex < 0) {
                        return;
                    }

                    // When GetDirection returns Vector3.zero, nothing is moved and
                    // m_last_move_point keeps its old value.
                    Vector3 point = Singleton<MapManager>.inst.GetDirection(PLAYER.CurrentActor.View_Pos, hitPoint);
                    if (point != Vector3.zero)
                    {
                        m_msg_move.destination.x = point.x;
                        m_msg_move.destination.y = point.z;
                        m_msg_move.position.x = PLAYER.CurrentActor.Pos.x;
                        m_msg_move.position.y = PLAYER.CurrentActor.Pos.y;
                        m_msg_move.speed_scale = 1;
                        // Uses the same duration rule as the direct path, measured to the step
                        // point instead of to hitPoint.
                        m_msg_move.duration = PLAYER.CurrentActorInfo.nature[NatureType.speed] * 0.001f * (float)Math.Sqrt((PLAYER.CurrentActor.Pos.x - point.x) * (PLAYER.CurrentActor.Pos.x - point.x)
                            + (PLAYER.CurrentActor.Pos.y - point.z) * (PLAYER.CurrentActor.Pos.y - point.z));

                        m_last_move_point = point;

                        NET.GAME_RES.OnMove(PLAYER.CurrentActor, m_msg_move);
                    }
                }
                
            }
            else
            {
                // Without the joystick there are no limit-area or triangle checks; the actor is
                // moved straight toward hitPoint.
                m_last_move_point = hitPoint;

                m_msg_move.destination.x = hitPoint.x;
                m_msg_move.destination.y = hitPoint.z;
                m_msg_move.position.x = PLAYER.CurrentActor.Pos.x;
                m_msg_move.position.y = PLAYER.CurrentActor.Pos.y;
                m_msg_move.speed_scale = 1;
                Util.Vec2 pos = PLAYER.CurrentActor.Pos;
                m_msg_move.duration = PLAYER.CurrentActorInfo.nature[NatureType.speed] * 0.001f * (float)Math.Sqrt((pos.x - hitPoint.x) * (pos.x - hitPoint.x) + (pos.y - hitPoint.z) * (pos.y - hitPoint.z));

                NET.GAME_RES.OnMove(PLAYER.CurrentActor, m_msg_move);
            }
            
        }

        /// <summary>
        /// 愉悦
        /// </summary>
        public static void Request_PlayWrap(int id)
        {
            // Sends the given instance id. Unlike Request_QuestWrap, there is no MapTransforming
            // check.
            var msg = new PKS_CZ_QUEST_PLAY_WRAP();

            msg.instanceID = id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 绕障
        /// </summary>
        public static void Request_QuestWrap(int targetType, int targetID)
        {
            // Nothing is sent during a map transfer.
            if (PLAYER.MapTransforming) { return; }
            var msg = new PKS_CZ_QUEST_WRAP();

            msg.targetID = targetID;
            msg.targetType = targetType;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 自动寻路
        /// </summary>
        public static void Request_AutoPathFinding(string targetName, int targetType)
        {
            // Nothing is sent during a map transfer. Otherwise it marks auto-pathfinding as
            // active, records the target, and stores a spawn position in PLAYER.autoDestination.
            // Types 1, 2 and 3 read genPosX and genPosZ from the ZoneNPC, ZoneMonster and
            // ZoneGoods tables under targetName. Any other type stores a Vec2 built with no
            // arguments. The request is sent for every type.
            if (PLAYER.MapTransforming) { return; }

            // Process sets this back to 0 when it next sends a move.
            PLAYER.isAutoPathfinding = 1;

            PLAYER.autoPFTarget = targetName;
            PLAYER.autoPFType = targetType;

            Util.Vec2 dest;
            if (targetType == 1/*1:NPC*/)
            {
                // Each table row is looked up twice, once per coordinate; genPosZ goes into the
                // Vec2's y.
                dest = new Util.Vec2(DataProperty.DataListManager.inst.GetData("ZoneNPC", targetName).GetFloat("genPosX"),
                    DataProperty.DataListManager.inst.GetData("ZoneNPC", targetName).GetFloat("genPosZ"));
            }
            else if (targetType == 2/*2:monster*/)
            {
                dest = new Util.Vec2(DataProperty.DataListManager.inst.GetData("ZoneMonster", targetName).GetFloat("genPosX"),
                    DataProperty.DataListManager.inst.GetData("ZoneMonster", targetName).GetFloat("genPosZ"));
            }
            else if (targetType == 3/*3:goods*/)
            {
                dest = new Util.Vec2(DataProperty.DataListManager.inst.GetData("ZoneGoods", targetName).GetFloat("genPosX"),
                    DataProperty.DataListManager.inst.GetData("ZoneGoods", targetName).GetFloat("genPosZ"));
            }
            else
            {
                dest = new Util.Vec2();
            }
            PLAYER.autoDestination = dest;

            var msg = new PKS_CZ_CHARACTER_AUTOPATHFINDING();

            msg.targetName = targetName;
            msg.targetType = targetType;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 攻击目标  当自己普通攻击才能发， 服务器已经做判断。 有动画播放的不要监听  AnimationController . UpdateAttackAnimation 监听动画就可以了
        /// </summary>
        public static void Request_Attack(Share.ActorType type, int target_instance_id)
        {
            var temp_actor = Singleton<CharacterManager>.inst.GetActor(target_instance_id);

            var msg = new PKS_CZ_CHARACTER_ATTACK();

            msg.target_instance_id = target_instance_id;
            // The actor type enum is sent as its int value along with the target id.
            msg.target_type = (int)type;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 自加buff   战斗中用
        /// </summary>
        public static void Request_Buff(int buff_id,string buff_name)
        {
            // Sends the buff id and name as given.
            var msg = new PKS_CZ_CHARACTER_BUFF();
            msg.buff_id = buff_id;
            msg.buff_name = buff_name;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 战斗宠物
        /// </summary>
        public static void Request_Pet(ulong pet_uid, bool isExist, int owner_instance_id)
        {
            var msg = new PKS_CZ_CHARACTER_PET();
            msg.isExist = isExist;
            msg.owner_instance_id = owner_instance_id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 骑乘宠物
        /// </summary>
        public static void Request_Mount(int typeid, bool isEquip, int owner_instance_id)
        {
            var msg = new PKS_CZ_PET_MOUNTS();
            var temp_actor = Singleton<CharacterManager>.inst.GetActor(owner_instance_id);

            msg.TypeId = typeid;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 战斗ApC
        /// </summary>
        public static void Request_BindAPC(int instance_uid, bool isExist, int owner_instance_id)
        {
            // Copies all three arguments into the request.
            var msg = new PKS_CZ_CHARACTER_APC();
            msg.instance_uid = instance_uid;
            msg.isExist = isExist;
            msg.owner_instance_id = owner_instance_id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 卸载ApC,Pet
        /// </summary>
        public static void Request_RemoveAPC(int instance_id)
        {
            var msg = new PKS_ZC_APC_REMOVE();
            msg.instance_id = instance_id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 请求获得目标装备信息
        /// </summary>
        public static void Request_GetActorEquip(int instance_id,bool isAPC)
        {
            var msg = new PKS_CZ_PC_EQUIP_INFO();
            msg.instance_id = instance_id;
            // Sends the instance id together with the APC flag exactly as passed.
            msg.is_apc = isAPC;

            m_protocol.Send(msg);
        }

        //技能进入准备状态
        public static void Request_SkillReady()
        {
            var msg = new PKS_CZ_SKILL_SKILLREADY();
            // Only the player's own character id is sent.
            msg.instance_id = PLAYER.current_character_Id;

            m_protocol.Send(msg);
        }

        //技能释放状态
        public static void Request_SkillProcess()
        {
            var msg = new PKS_CZ_SKILL_SKILLPROCESS();
            msg.instance_id = PLAYER.current_character_Id;
            // Sends the actor's view position together with PLAYER.input_point, using x and z of
            // each.
            msg.posX = PLAYER.CurrentActor.View_Pos.x;
            msg.posZ = PLAYER.CurrentActor.View_Pos.z;
            msg.input_posX = PLAYER.input_point.x;
            msg.input_posZ = PLAYER.input_point.z;
            m_protocol.Send(msg);
        }

        //提前同步技能后摇方向
        public static void Request_SkillSyncForward()
        {
            // Without a target, nothing is sent. Otherwise it uses the same message type as
            // Request_SkillProcess, but the input point is the target's position.
            if(PLAYER.CurrentActor.TargetActor == null)
            {
                return;
            }
            var msg = new PKS_CZ_SKILL_SKILLPROCESS();
            msg.instance_id = PLAYER.current_character_Id;
            msg.posX = PLAYER.CurrentActor.View_Pos.x;
            msg.posZ = PLAYER.CurrentActor.View_Pos.z;
            msg.input_posX = PLAYER.CurrentActor.TargetActor.Pos.x;
            // Pos is a Vec2 whose y holds world z, so it fills input_posZ.
            msg.input_posZ = PLAYER.CurrentActor.TargetActor.Pos.y;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 采集动画播放状态
        /// </summary>
        /// <param name="id"></param>
        public static void Request_Collect(int id)
        {
            // Nothing is sent during a map transfer. Request_CollectDone below has no such check
            // and uses a separate message.
            if (PLAYER.MapTransforming) { return; }
            var msg = new PKS_CZ_CHARACTER_COLLECT();
            msg.TargetId = id;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 采集完成
        /// </summary>
        public static void Request_CollectDone(int id)
        {
            var msg = new PKS_CZ_CHARACTER_GOODS();

            msg.target_instance_id = id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 技能释放循环开始
        /// </summary>
        public static void Request_SkillStart()
        {
            var msg = new PKS_CZ_SKILL_SKILLSTART();
            // The start flag is always 1.
            msg.skillstart = 1;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 装备技能栏
        /// </summary>
        public static bool Request_EquipSkillSlot(int targetESlot, int targeESkillID)
        {
            // Sends the slot and skill id, then returns true regardless of the outcome.
            var msg = new PKS_CZ_SKILLBOTTON();
            msg.activebtn = targetESlot;
            msg.skillid_btn1 = targeESkillID;
            m_protocol.Send(msg);
            return true;
        }

        /// <summary>
        /// 蓄力
        /// </summary>
        public static void Request_Hold(int target_instance_id)
        {
            var msg = new PKS_CZ_HOLD();
            msg.target_instance_id = target_instance_id;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 释放技能
        /// </summary>
        public static void Request_Skill(int target_instance_id, Share.ActorType target_type, int skill_id, float angleX, float angleY, float posX, float posY, List<int> panList = null)
        {
            var msg = new PKS_CZ_CHARACTER_SKILL();

            msg.target_instance_id = target_instance_id;
            msg.target_type = (int)target_type;
            msg.skill_id = skill_id;
            msg.angleX = angleX;
            msg.angleY = angleY;
            msg.posX = posX;
            msg.posY = posY;
            // The optional panList is copied element by element; a null or empty list sends no
            // entries.
            if(panList != null)
            {
                for (int i = 0; i < panList.Count; i++)
                {
                    msg.panList.Add(panList[i]);
                }
            }

            m_protocol.Send(msg);

        }

        /// <summary>竞技场选技能</summary>
        public static void Request_PVPSaveSkill(int s1,int s2, int s3)
        {
            var msg = new PKS_CZ_JJC_SAVE_SKILL();
            // The three skills are added in argument order: s1, s2, s3.
            msg.Skills.Add(s1);
            msg.Skills.Add(s2);
            msg.Skills.Add(s3);

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 升级技能
        /// </summary>
        /// <param name="skillID"></param>
        public static void Request_SkillUpgrade(int skillID)
        {
            var msg = new PKS_CZ_SKILLUP();
            msg.skillid = skillID;
            m_protocol.Send(msg);
        }

        public static void Request_SkillBreakThrough(int skillID)
        {
            // Sends the skill id with no local checks, like Request_SkillUpgrade.
            var msg = new PKS_CZ_SKILL_BREAKTHROUGH();
            msg.SkillId = skillID;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 触发陷阱机关
        /// </summary>
        public static void Request_Trigger(int target_instance_id)
        {
            // The flag is set before the map-transfer check, so it becomes true even when the
            // request is not sent.
            PLAYER.isEnterByTrigger = true;

            if (PLAYER.MapTransforming) { return; }

            var msg = new PKS_CZ_CHARACTER_TRIGGER();

            msg.target_instance_id = target_instance_id;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 复活
        /// </summary>
        public static void Revive(Util.ReviveType reviveType)
        {
            var msg = new PKS_CZ_REVIVE();
            // The revive type enum is sent as its int value.
            msg.type = (int)reviveType;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 语言
        /// </summary>
        public static void Chat(string message, int channel,string hudFace, int uid = 0)
        {
            var msg = new PKS_CZ_CHAT();
            // hudFace goes into the hardFace field, and uid goes into param, which is 0 unless
            // given.
            msg.content = message;
            msg.chatChannel = channel;
            msg.hardFace = hudFace;
            msg.param = uid;

            m_protocol.Send(msg);
        }

        /// <summary>
        /// Timestamp of the last sent emoticon, set when the class is initialized. The round trip
        /// through ToBinary and FromBinary gives back the same local time, so a call within half a
        /// second of initialization is dropped.
        /// </summary>
        static DateTime m_datetime_last_emoticon = DateTime.FromBinary(DateTime.Now.ToBinary());

        /// <summary>
        /// 表情
        /// </summary>
        public static void Emoticon(int id)
        {
            var timeSpan = DateTime.Now.Subtract(m_datetime_last_emoticon);
            // Only calls made more than 0.5 seconds after the last accepted one are sent. Example:
            // after an accepted call at 0.0, calls at 0.3 and 0.6 seconds send only the one at
            // 0.6. The timestamp moves only on a send, so dropped calls do not extend the wait.
            if (timeSpan.TotalSeconds > 0.5f)
            {
                m_datetime_last_emoticon = DateTime.FromBinary(DateTime.Now.ToBinary());
                var msg = new PKS_CZ_EMOTICON();
                msg.emot_id = id;

                m_protocol.Send(msg);
            }
            
        }

        /// <summary>
        /// Poses keep their own timestamp, so emoticons and poses are throttled independently.
        /// </summary>
        static DateTime m_datetime_last_pose = DateTime.FromBinary(DateTime.Now.ToBinary());

        /// <summary>
        /// 动作
        /// </summary>
        public static void Pose(int id)
        {
            var timeSpan = DateTime.Now.Subtract(m_datetime_last_pose);
            // Applies the same 0.5 second rule as Emoticon.
            if (timeSpan.TotalSeconds > 0.5f)
            {
                m_datetime_last_pose = DateTime.FromBinary(DateTime.Now.ToBinary());
                var msg = new PKS_CZ_POSE();
                msg.pose_id = id;

                m_protocol.Send(msg);
            }

            
        }

        /// <summary>
        /// 装备道具
        /// </summary>
        public static bool EquipItem(ulong card_uid)
        {
            // Checks the card's level and gender limits before sending. Example: levelLimit 30
            // with character level 25 shows a floating message and returns false, while level
            // exactly 30 passes. After a send it calls UI.Wait(true) and returns true.
            var cardInfo = PLAYER.GetCardByUID(card_uid);
            if ( cardInfo.levelLimit > PLAYER.CurrentActorInfo.level)
            {
                UI.FloatingBox(cardInfo.levelLimit + TEXT.MESSAGE("ItemLevelLimit"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                return false;
            }
            // Gender is checked against the character's job id and the card's sexLimit.
            if (!PLAYER.CurrentActorInfo.CheckGender(PLAYER.CurrentActorInfo.jobID, cardInfo.sexLimit))
            {
                UI.MessageBox("ItemSexLimit",null);
                return false;
            }
            Equip(card_uid);
            UI.Wait(true);
            return true;
        }

        public static void Equip(ulong card_uid)
        {
            // Equip and UnEquip send without checks; EquipItem adds the limit checks and the wait.
            var msg = new PKS_CZ_CARD_EQUIP();

            msg.card_uid = card_uid;
            m_protocol.Send(msg);
        }
        public static void UnEquip(ulong card_uid)
        {
            var msg = new PKS_CZ_CARD_UNEQUIP();

            msg.card_uid = card_uid;
            m_protocol.Send(msg);
        }

        /// <summary>
        /// 出售道具
        /// </summary>
        public static void ItemSell(List<ulong> uid_list)
        {
            var msg = new PKS_CZ_ITEM_SELL();
            // The list is cleared, then each uid is copied in order, so an empty uid_list sends an
            // empty list.
            msg.Uids.Clear();
            foreach (ulong uid in uid_list)
            {
                msg.Uids.Add(uid);
            }

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        public static void ItemUse(ulong uid,int num=1,int useType=0)
        {
            // Only the level limit is checked here, not gender. On failure the floating message is
            // shown and nothing is sent.
            var cardInfo = PLAYER.GetCardByUID(uid);
            if (cardInfo.levelLimit > PLAYER.CurrentActorInfo.level)
            {
                UI.FloatingBox(cardInfo.levelLimit + TEXT.MESSAGE("ItemLevelLimit"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                return;
            }
            var msg = new PKS_CZ_ITEM_USE();
            msg.Uid = uid;
            msg.Num = num;
            msg.UseType = useType;
            m_protocol.Send(msg);

        }

        /// <summary>
        /// 完成委托
        /// </summary>
        public static void QuestComplete(int quest_id)
        {
            var msg = new PKS_CZ_QUEST_COMPLETE();

            msg.quest_id = quest_id;

            m_protocol.Send(msg);
        }

        public static void RechargeQuestComplete()
        {
            // The request carries no fields.
            var msg = new PKS_CZ_ADD_OPEN_RECHARGE_TASK();

            m_protocol.Send(msg);
        }

        /// <summary>
        /// 剧情interactionr
        /// </summary>
        public static void Interact(string message, string argString, int argInt, float argFloat)
        {
            // All four arguments are copied into the request as given.
            var msg = new PKS_CZ_INTERACTION();

            msg.message = message;
            msg.argString = argString;
            msg.argInt = argInt;
            msg.argFloat = argFloat;

            m_protocol.Send(msg);
        }
    }
    #endregion
}
