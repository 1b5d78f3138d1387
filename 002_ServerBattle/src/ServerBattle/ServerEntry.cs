/*
 * Runs a local dungeon battle. Start creates a ServerFieldMap flagged as a dungeon plus a Client,
 * Update pumps client protocol and then advances the map on each tick, and Release destroys the
 * map and resets the reward state. AddActor converts the player's current actor, skills, equipped
 * cards, jewels, pets and mounts into a PlayerChar and enters it into the map. It reads the map's
 * token, so it needs Start to have run first. The single instance comes from inst, whose first
 * access also runs ServerDataManager Init.
 */
namespace ServerBattle
{
    using DataProperty;
    using Message.Server.Game.Protocol.ZC;
    using MasterServerLib;
    using Share;
    using System;
    using System.Collections.Generic;
    using Util;

    public class ServerEntry
    {
        public const int DUNGEON_END = 0x3e9;
        /// <summary>
        /// Release is the only code here that resets the reward flag and clears the queue.
        /// </summary>
        public bool RecReward = false;
        public List<Rewards> RewardQueue = new List<Rewards>();
        private static ServerEntry mIntance;
        private bool mStart = false;
        private ServerFieldMap mMap;
        private Client mClient;

        /// <summary>
        /// Does nothing unless Start has run. The Client is kept, and a later Start replaces it.
        /// </summary>
        public void Release()
        {
            if (this.mStart)
            {
                this.mStart = false;
                this.mMap.Destroy();
                this.mMap = null;
                this.RewardQueue.Clear();
                this.RecReward = false;
            }
        }

        /// <summary>
        /// mStart is set only after the map has initialised, so Update never ticks a half-built
        /// map.
        /// </summary>
        public void Start(Data data)
        {
            this.mMap = new ServerFieldMap();
            this.mMap.IsDungeon = true;
            this.mMap.Init(data);
            this.mStart = true;
            this.mClient = new Client();
        }

        /// <summary>
        /// Client protocol is handled before the map advances, so its results take effect in the
        /// same tick. The delta passed to the map is scaled by 1000, so 0.016 becomes 16.
        /// </summary>
        public void Update(float delta)
        {
            if (this.mStart && (this.mMap != null))
            {
                this.Client.OnClientProtocol();
                delta *= 1000f;
                this.mMap.Update(delta);
            }
        }

        public PlayerChar AddActor(Actor actor)
        {
            Actor_Info info = actor.Info;
            PlayerChar target = new PlayerChar();
            // Base properties always come from PCProperty row 1, whatever the actor is.
            Data data = DataListManager.inst.GetData("PCProperty", 1);
            target.Init(data);
            target.BindClient(this.mClient);
            target.VipLevel = actor.VipLevel;
            PKS_ZC_CHARACTER_INFO packet = new PKS_ZC_CHARACTER_INFO();
            List<PKS_ZC_SKILL_EW> list = new List<PKS_ZC_SKILL_EW>();
            List<PKS_ZC_ITEM> list2 = new List<PKS_ZC_ITEM>();
            // Reads basic skill slots 0 to 5, skips empty ones, and sends each skill's LastTime as
            // a string in Cd.
            for (int i = 0; i < 6; i++)
            {
                SkillInfo basicSkillInfoBySlot = PLAYER.GetBasicSkillInfoBySlot(i);
                if (basicSkillInfoBySlot != null)
                {
                    PKS_ZC_SKILL_EW item = new PKS_ZC_SKILL_EW();
                    item.Cd = basicSkillInfoBySlot.LastTime.ToString();
                    item.Id = basicSkillInfoBySlot.skillID;
                    item.Level = basicSkillInfoBySlot.Level;
                    list.Add(item);
                }
            }
            // Reads equipped card slots 0 to 12 and sends only the occupied ones.
            for (int j = 0; j < 13; j++)
            {
                CardInfo equippedCard = PLAYER.GetEquippedCard(j);
                if (equippedCard != null)
                {
                    PKS_ZC_ITEM pks_zc_item2 = new PKS_ZC_ITEM();
                    pks_zc_item2.equip_index = equippedCard.equip_index;
                    pks_zc_item2.owner_uid = actor.Info.uid;
                    pks_zc_item2.pileNum = equippedCard.pileNum;
                    pks_zc_item2.type_id = equippedCard.type_id;
                    pks_zc_item2.uid = equippedCard.uid;
                    pks_zc_item2.Strengthen = new PKS_ZC_ITEM_STRENGTHEN();
                    pks_zc_item2.Strengthen.StarLevel = equippedCard.Star;
                    pks_zc_item2.Strengthen.StrengthenLevel = equippedCard.RefineLevel;
                    pks_zc_item2.Strengthen.baptizes.AddRange(equippedCard.baptizeList);
                    int vipJewelNum = target.GetVipJewelNum(target.VipLevel);
                    // A null jewel entry adds 0, so each mosaic keeps its position in the list.
                    if ((equippedCard.jewelList != null) && (equippedCard.jewelList.Count > 0))
                    {
                        foreach (CardInfo info3 in equippedCard.jewelList)
                        {
                            if (info3 != null)
                            {
                                pks_zc_item2.Strengthen.Mosaics.Add(info3.type_id);
                            }
                            else
                            {
                                pks_zc_item2.Strengthen.Mosaics.Add(0);
                            }
                        }
                    }
                    // Adds one entry per VIP jewel slot. With vipJewelNum 3 and jewelVIPList [A,
                    // null], slot 0 adds A.type_id, slot 1 adds nothing, and slot 2 (past the end)
                    // adds 0, giving [A.type_id, 0].
                    for (int num3 = 0; num3 < vipJewelNum; num3++)
                    {
                        if ((equippedCard.jewelVIPList != null) && (num3 < equippedCard.jewelVIPList.Count))
                        {
                            CardInfo info4 = equippedCard.jewelVIPList[num3];
                            if (info4 != null)
                            {
                                pks_zc_item2.Strengthen.VipMosaics.Add(info4.type_id);
                            }
                        }
                        else
                        {
                            pks_zc_item2.Strengthen.VipMosaics.Add(0);
                        }
                    }
                    list2.Add(pks_zc_item2);
                }
            }
            packet.angle = (int) actor.lookAngle;
            packet.jobID = actor.Info.jobID;
            packet.isFlying = false;
            packet.level = actor.Level;
            packet.uid = actor.Info.uid;
            // The character packet is filled in completely before Init(packet) consumes it.
            target.Init(packet);
            this.BindTotem(target);
            // Current HP is set from the actor's own PRO_MAX_HP value.
            target.Nature.CAL_HP = actor.Info.nature[NatureType.PRO_MAX_HP];
            target.BindItemList(list2);
            target.BindSkill(list);
            target.ChangeState(CharacterState.STANDARD, true);
            target.SetPosition(actor.Pos);
            target.SetInstanceId(this.mMap.Token);
            PKS_ZC_PET_LIST packet5 = new PKS_ZC_PET_LIST();
            // Only pets that are both alive and equipped are sent. Mounts come separately from
            // m_petInfo_list entries whose IsEquip is 1, each with EquipIndex 0.
            for (int k = 0; k < PLAYER.m_pet_list.Count; k++)
            {
                if (PLAYER.m_pet_list[k].IsAlive && PLAYER.m_pet_list[k].IsEquip)
                {
                    PKS_ZC_PET item = PLAYER.m_pet_list[k].Msg;
                    packet5.Pets.Add(item);
                }
            }
            for (int m = 0; m < PLAYER.m_petInfo_list.Count; m++)
            {
                PetInfo petInfo = PLAYER.m_petInfo_list[m];
                if (petInfo.IsEquip == 1)
                {
                    PKS_ZC_MOUNT_PET pks_zc_mount_pet = new PKS_ZC_MOUNT_PET();
                    pks_zc_mount_pet.TypeId = petInfo.PetData.ID;
                    pks_zc_mount_pet.Level = petInfo.Level;
                    pks_zc_mount_pet.EquipIndex = 0;
                    packet5.Mounts.Add(pks_zc_mount_pet);
                }
            }
            // Existing pets are removed before the new pet list is bound.
            Singleton<CharacterManager>.inst.RemoveAllPet();
            target.BindPet(packet5);
            target.BindPacketInfo();
            target.BindStat();
            // Natures are copied from PLAYER.CurrentActor, not from the actor argument. This runs
            // after BindStat, so for indices 1 to 98 the copied values are the ones left in place.
            this.RebindNature(PLAYER.CurrentActor, target);
            // The character enters the zone only after every binding is done. Monster creation is
            // switched on last, once the client owns the character.
            target.EnterZone(this.mMap);
            target.IsInDungeon = true;
            this.mClient.Pc = target;
            this.mMap.SetCreateMonster(true);
            return target;
        }

        private void BindTotem(PlayerChar pc)
        {
            // Runs only when the current camp has a non-empty totem list, and copies the energy
            // counts of its first four totems.
            if (((CampManager.CurCamp != null) && (CampManager.CurCamp.totemList != null)) && (CampManager.CurCamp.totemList.Count > 0))
            {
                pc.Packet_Info.camp = (int) PLAYER.campType;
                pc.Packet_Info.Totem1 = CampManager.CurCamp.totemList[0].EnergyCnt;
                pc.Packet_Info.Totem2 = CampManager.CurCamp.totemList[1].EnergyCnt;
                pc.Packet_Info.Totem3 = CampManager.CurCamp.totemList[2].EnergyCnt;
                pc.Packet_Info.Totem4 = CampManager.CurCamp.totemList[3].EnergyCnt;
            }
        }

        private void RebindNature(Actor act, PlayerChar pc)
        {
            // Covers nature indices 1 through 98, because the loop stops before 0x63; index 0 is
            // not copied.
            for (int i = 1; i < 0x63; i++)
            {
                pc.Nature.SetValue(i, act.Info.nature[i]);
            }
        }

        public Client Client
        {
            get
            {
                return this.mClient;
            }
        }

        public bool IsStart
        {
            get
            {
                return this.mStart;
            }
        }

        public static ServerEntry inst
        {
            get
            {
                // Creating the instance and running ServerDataManager Init happen together, once,
                // on the first access.
                if (mIntance == null)
                {
                    mIntance = new ServerEntry();
                    ServerDataManager.inst.Init();
                }
                return mIntance;
            }
        }

        public class Reward
        {
            public List<int> Ids = new List<int>();
            public List<int> Nums = new List<int>();
        }

        public class Rewards
        {
            public int MonsterID;
            public ServerEntry.Reward List = new ServerEntry.Reward();

            /// <summary>
            /// The supplied Reward replaces the default one created by the field initialiser.
            /// </summary>
            public Rewards(int id, ServerEntry.Reward reward)
            {
                this.MonsterID = id;
                this.List = reward;
            }
        }
    }
}
