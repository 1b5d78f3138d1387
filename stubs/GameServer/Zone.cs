// Stand-in for the game's zone server: enter world with the barrack's pass (the character, its
// items and the job's skills, the zone with its stats and currencies, the dungeons passed, the
// pets), map loading done, moves, a dungeon that the client plays on its local
// battle server (entry, end, leaving) and chat. Replies are built from the requests, the character
// kept in memory and the shipped tables.
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using Util;

namespace GameServer
{
    public partial class Zone
    {
        private readonly World world;

        public Zone(World world, Port port)
        {
            this.world = world;
            port.On<PKS_CZ_ENTER_WORLD>(OnEnterWorld);
            port.On<PKS_CZ_CHARACTER_MOVE>(OnMove);
            port.On<PKS_CZ_ENTER_DUNGEON>(OnEnterDungeon);
            port.On<PKS_CZ_LEAVE_DUNGEON>(OnLeaveDungeon);
            port.On<PKS_CZ_CHAT>(OnChat);
            // Each area's requests, from a file of its own.
            TownHandlers(port);
            DungeonHandlers(port);
            ItemHandlers(port);
            SocialHandlers(port);
            PvpHandlers(port);
            ShopHandlers(port);
            ActivityHandlers(port);
        }

        partial void TownHandlers(Port port);
        partial void DungeonHandlers(Port port);
        partial void ItemHandlers(Port port);
        partial void SocialHandlers(Port port);
        partial void PvpHandlers(Port port);
        partial void ShopHandlers(Port port);
        partial void ActivityHandlers(Port port);

        // What each area pushes to a character entering the world.
        partial void TownAtEntry(Link link, Character c);
        partial void DungeonAtEntry(Link link, Character c);
        partial void ItemsAtEntry(Link link, Character c);
        partial void SocialAtEntry(Link link, Character c);
        partial void PvpAtEntry(Link link, Character c);
        partial void ShopAtEntry(Link link, Character c);

        // A map loaded that an area starts something on (the tower's waves).
        partial void PvpMapLoaded(Link link, PKS_CZ_MAP_LOADING_DONE req);

        private static Data Row(string table, int id)
        {
            return DataListManager.inst.GetData(table, id);
        }

        private static Data Row(string table, string name)
        {
            return DataListManager.inst.GetData(table, name);
        }

        private static IEnumerable<Data> Rows(string table)
        {
            DataList list = DataListManager.inst.GetDataList(table);
            for (int i = 0; list != null && i < list.Count; i++)
                yield return list.GetByIndex(i);
        }

        // The pairs of a table's "id:count|..." list; a part not of that form is passed over.
        private static List<PKS_ZC_REWARD_ITEM> Rewards(string list)
        {
            List<PKS_ZC_REWARD_ITEM> rewards = new List<PKS_ZC_REWARD_ITEM>();
            foreach (string part in (list ?? string.Empty).Split('|'))
            {
                string[] pair = part.Split(':');
                int id, number;
                if (pair.Length == 2 && int.TryParse(pair[0], out id) && int.TryParse(pair[1], out number))
                    rewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = id, Number = number });
            }
            return rewards;
        }

        private void OnEnterWorld(Link link, PKS_CZ_ENTER_WORLD req)
        {
            Character c = world.TakePass(req.CAPTCHA, req.character_uid);
            if (c == null)
            {
                Log.Write("enter world without a pass for character " + req.character_uid);
                link.Send(new PKS_ZC_ENTER_WORLD { result = PKS_ZC_ENTER_WORLD.RESULT.FAIL_NO_CHARACTER });
                return;
            }
            link.Character = c;
            lock (world)
            {
                if (c.ZoneId == 0)
                    Begin(c);
                else if (c.DungeonUid != 0)
                    BackToField(c);
                c.InstanceId = world.NextUid();
            }

            PKS_ZC_ENTER_WORLD reply = new PKS_ZC_ENTER_WORLD { result = 0, MountStrengthen = new PKS_ZC_PET_MOUNTS_STRENGTHEN() };
            reply.items_list.AddRange(c.Items);
            foreach (int skill in SkillSlots(c))
                reply.Skill.Add(new PKS_ZC_SKILL_EW { Id = skill, Level = c.SkillLevels.ContainsKey(skill) ? c.SkillLevels[skill] : 1, Cd = "0" });
            link.Send(reply);

            link.Send(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = c.ZoneId, channel = 1, totalchannel = 1, myself = AllInfo(c) });

            // The dungeons it has passed, with their stars and the entries left.
            PKS_ZC_DUNGEONSTATES dungeons = new PKS_ZC_DUNGEONSTATES();
            foreach (KeyValuePair<int, int> passed in c.DungeonStars)
            {
                Data stage = Row("Stage", passed.Key);
                int entries;
                c.DungeonEntries.TryGetValue(passed.Key, out entries);
                dungeons.DungeonStates.Add(new PKS_ZC_DUNGEON_STATE { DungeonUid = passed.Key, StarCount = passed.Value, StarState = passed.Value.ToString(), CurrentNumber = (stage == null ? 0 : stage.GetInt("EnterCount")) - entries });
            }
            link.Send(dungeons);

            TownAtEntry(link, c);
            // After the quests (the pet screen's red dots read the main quest). No pet yet; the free
            // draws of PetConfig, counted from the character's creation.
            string created = c.Created.ToString("yyyy-MM-dd HH:mm:ss");
            Data pets = Row("PetConfig", 1);
            link.Send(new PKS_ZC_PET_LIST
            {
                FruitFreeNum = c.FruitFree >= 0 ? c.FruitFree : pets == null ? 0 : pets.GetInt("FruitFreeNum"),
                CrystalTenNum = -1,
                FruitTime = created,
                CrystalTime = created,
                LegendPetState = LegendState(c),
                PcCreateTime = created,
            });
            DungeonAtEntry(link, c);
            ItemsAtEntry(link, c);
            SocialAtEntry(link, c);
            PvpAtEntry(link, c);
            ShopAtEntry(link, c);
            Log.Write(c.Info.charName + " entered the world in zone " + c.ZoneId + ", its skill slots 0-5: " + string.Join(", ", SkillSlots(c)));
        }

        // A new character starts in the first town of the Zone table, on its begin position, with
        // a full stamina and no other currency.
        private static void Begin(Character c)
        {
            foreach (Data zone in Rows("Zone"))
            {
                if (zone.GetInt("IsTown") != 1)
                    continue;
                Place(c, zone);
                break;
            }
            Data ceiling = Row("RecoveryConfig", "Physical_Ceiling");
            Data stamina = Row("Currencies", "Physical");
            if (ceiling != null && stamina != null)
                c.Currencies[stamina.ID] = ceiling.GetInt("RecValue");
        }

        private static void Place(Character c, Data zone)
        {
            c.ZoneId = zone.ID;
            c.X = zone.GetFloat("begin_pos_x");
            c.Y = zone.GetFloat("begin_pos_y");
        }

        private static int FirstMainQuest()
        {
            int first = 0;
            foreach (Data row in Rows("Quest"))
                if (row.GetInt("Type") == QUEST_MAINTYPE.Main && (first == 0 || row.ID < first))
                    first = row.ID;
            return first;
        }

        // The character as the zone shows it: its info, the stats of its level (PlayerProperty), the
        // natures those stats make with its job's speeds, and its currencies.
        private static PKS_ZC_CHAR_ALL_INFO AllInfo(Character c)
        {
            PKS_ZC_CHAR_ALL_INFO all = new PKS_ZC_CHAR_ALL_INFO();
            all.info = new PKS_ZC_CHARACTER_INFO
            {
                id = c.InstanceId,
                uid = c.Info.uid,
                name = c.Info.charName,
                jobID = c.Info.jobID,
                level = c.Info.level,
                zoneID = c.ZoneId,
                posX = c.X,
                posY = c.Y,
                faceUrl = c.Info.faceUrl,
                dummyHeadTop = c.Info.dummyHeadTop,
            };
            all.stat = new PKS_ZC_CHARACTER_STAT { instance_id = c.InstanceId };
            all.nature = new PKS_ZC_NATURELIST { InstanceId = c.InstanceId, result = PKS_ZC_NATURELIST.RESULT.SUCCESS };
            Data level = Row("PlayerProperty", c.Info.level);
            foreach (NATURE_TYPE key in Enum.GetValues(typeof(NATURE_TYPE)))
            {
                string value = level == null ? null : level.Get(key.ToString());
                if (string.IsNullOrEmpty(value))
                    continue;
                all.stat.property_list.Add(new PKS_ZC_PROPERTY { key = key.ToString(), value = level.GetInt(key.ToString()) });
                all.nature.list.Add(new PKS_ZC_NATURE { key = (int)key, value = level.GetInt(key.ToString()) });
            }
            if (level != null)
                all.nature.list.Add(new PKS_ZC_NATURE { key = NatureType.CAL_HP, value = level.GetInt("PRO_MAX_HP") });
            Data job = Row("Job", c.Info.jobID);
            if (job != null)
            {
                all.nature.list.Add(new PKS_ZC_NATURE { key = NatureType.speed, value = job.GetInt("BasicSPD") });
                all.nature.list.Add(new PKS_ZC_NATURE { key = NatureType.attackSpeed, value = job.GetInt("BasicASPD") });
            }
            all.currencies = new PKS_ZC_Currencies();
            foreach (Data row in Rows("Currencies"))
            {
                int amount;
                c.Currencies.TryGetValue(row.ID, out amount);
                all.currencies.list.Add(new PKS_ZC_Coin { type = row.ID, value = amount });
            }
            return all;
        }

        // The map is loaded: the NPCs and goods that ZoneNPC and ZoneGoods place in its zone.
        private void OnMapLoadingDone(Link link, PKS_CZ_MAP_LOADING_DONE req)
        {
            if (link.Character == null)
                return;
            Data zone = Row("Zone", req.mapId);
            PKS_ZC_NPC_INFOList sight = new PKS_ZC_NPC_INFOList();
            foreach (Data row in Rows("ZoneNPC"))
                if (zone != null && row.GetString("zoneName") == zone.Name)
                    sight.npc_list.Add(new PKS_ZC_NPC_INFO { instance_id = world.NextUid(), npcName = row.Name, x = row.GetFloat("genPosX"), y = row.GetFloat("genPosZ") });
            foreach (Data row in Rows("ZoneGoods"))
                if (zone != null && row.GetString("zoneName") == zone.Name)
                    sight.goods_list.Add(new PKS_ZC_GOODS_INFO { instance_id = world.NextUid(), goodsName = row.Name, x = row.GetFloat("genPosX"), y = row.GetFloat("genPosZ") });
            foreach (PKS_ZC_NPC_INFO npc in sight.npc_list)
                link.Character.NpcIds[npc.npcName] = npc.instance_id;
            Log.Write(link.Character.Info.charName + " has loaded map " + req.mapId + ": " + sight.npc_list.Count + " NPCs, " + sight.goods_list.Count + " goods");
            link.Send(sight);
            PvpMapLoaded(link, req);
        }

        // The move asked: from where the character stands to the point.
        private void OnMove(Link link, PKS_CZ_CHARACTER_MOVE req)
        {
            if (link.Character != null)
                Walk(link, req.x, req.y);
        }

        // A walk to a target by name: where ZoneNPC, ZoneMonster or ZoneGoods (types 1, 2, 3)
        // place it.
        private void OnAutoPathFinding(Link link, PKS_CZ_CHARACTER_AUTOPATHFINDING req)
        {
            string[] tables = { null, "ZoneNPC", "ZoneMonster", "ZoneGoods" };
            Data target = req.targetType > 0 && req.targetType < tables.Length ? Row(tables[req.targetType], req.targetName) : null;
            if (link.Character == null || target == null)
            {
                Log.Write("no way to " + req.targetName);
                return;
            }
            Walk(link, target.GetFloat("genPosX"), target.GetFloat("genPosZ"));
        }

        // At the job's speed (milliseconds a unit, as the local battle server counts it).
        private static void Walk(Link link, float x, float y)
        {
            Character c = link.Character;
            Data job = Row("Job", c.Info.jobID);
            int speed = job == null ? 0 : job.GetInt("BasicSPD");
            PKS_ZC_FieldObject_MOVE move = new PKS_ZC_FieldObject_MOVE
            {
                instance_id = c.InstanceId,
                movetype = PKS_ZC_FieldObject_MOVE.MoveType.COMMON,
                speed_scale = 1f,
                position = new PKS_ZC_VEC2 { x = c.X, y = c.Y },
                destination = new PKS_ZC_VEC2 { x = x, y = y },
            };
            double distance = Math.Sqrt((x - c.X) * (x - c.X) + (y - c.Y) * (y - c.Y));
            move.duration = (float)(speed * 0.001 * distance);
            Log.Write(c.Info.charName + " walks from (" + c.X + ", " + c.Y + ") to (" + x + ", " + y + ")");
            c.X = x;
            c.Y = y;
            link.Send(move);
        }

        // A dungeon of the Stage table, paid with its PowerCost of stamina and counted against its
        // EnterCount; the character stands on the begin position of the dungeon's zone.
        private void OnEnterDungeon(Link link, PKS_CZ_ENTER_DUNGEON req)
        {
            if (IsOtherDungeon(req)) { EnterOtherDungeon(link, req); return; }
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_ENTER_DUNGEON reply = new PKS_ZC_ENTER_DUNGEON { DungeonId = req.DungeonId, Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon, startTime = string.Empty };
            Data stage = req.Type == PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon ? Row("Stage", req.DungeonId) : null;
            Data zone = stage == null ? null : Row("Zone", stage.GetInt("Scene"));
            Data physical = Row("Currencies", "Physical");
            int stamina = 0, entries;
            if (physical != null)
                c.Currencies.TryGetValue(physical.ID, out stamina);
            c.DungeonEntries.TryGetValue(req.DungeonId, out entries);
            if (zone == null)
                reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_DUNGEON;
            else if (entries >= stage.GetInt("EnterCount"))
                reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_NUMBER;
            else if (stamina < stage.GetInt("PowerCost"))
                reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_STAMINA;
            else
            {
                lock (world)
                {
                    if (physical != null)
                        c.Currencies[physical.ID] = stamina - stage.GetInt("PowerCost");
                    c.DungeonEntries[req.DungeonId] = entries + 1;
                    EnterDungeon(c, req.DungeonId, zone, reply);
                }
            }
            Log.Write(c.Info.charName + " enters dungeon " + req.DungeonId + ": " + reply.Result);
            link.Send(reply);
        }

        // Into the dungeon, on the begin position of its zone, keeping the field zone to go back
        // to; the reply carries the dungeon and the character.
        private void EnterDungeon(Character c, int dungeonId, Data zone, PKS_ZC_ENTER_DUNGEON reply)
        {
            if (c.DungeonUid == 0)
            {
                c.FieldZoneId = c.ZoneId;
                c.FieldX = c.X;
                c.FieldY = c.Y;
            }
            c.DungeonId = dungeonId;
            c.DungeonUid = world.NextUid();
            Place(c, zone);
            reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.SUCCESS;
            reply.Channel = 1;
            reply.DungeonUid = c.DungeonUid;
            reply.myself = AllInfo(c);
        }

        // The stage's rewards ("id:count|...", and its FirstReward at the first clear), with the
        // stars of the mask the client counted, and then the stage's reward cards.
        private void OnDungeonEnd(Link link, PKS_CZ_DUNGEON_END req)
        {
            Character c = link.Character;
            if (c == null || c.DungeonUid == 0 || req.DungeonUid != c.DungeonUid)
                return;
            int mask = Math.Max(req.stars, 0);
            PKS_ZC_DUNGEON_REWARD reply = new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarCount = StarCount(mask), StarState = StarState(mask) };
            bool first;
            Data stage = Row("Stage", c.DungeonId);
            reply.Rewards.AddRange(Rewards(stage == null ? null : stage.GetString("Reward")));
            lock (world)
            {
                int stars;
                c.DungeonStars.TryGetValue(c.DungeonId, out stars);
                // The first clear also gives the stage's FirstReward, once.
                first = stars == 0 && reply.StarCount > 0;
                if (first)
                    reply.Rewards.AddRange(Rewards(stage == null ? null : stage.GetString("FirstReward")));
                c.DungeonStars[c.DungeonId] = Math.Max(stars, reply.StarCount);
                foreach (PKS_ZC_REWARD_ITEM reward in reply.Rewards)
                    Grant(c, reward.RewardId, reward.Number);
                Flush(link, c);
            }
            Log.Write(c.Info.charName + " ended dungeon " + c.DungeonId + " with " + reply.StarCount + " stars" + (first ? ", its first clear" : "") + ": rewards " + string.Join(", ", reply.Rewards.ConvertAll(r => r.RewardId + "x" + r.Number)));
            link.Send(reply);
            PKS_ZC_DUNGEON_LOTTERY_LIST cards;
            lock (world)
                cards = Lottery(c, stage);
            link.Send(cards);
        }

        // Back to the field zone and position the character left for the dungeon.
        private static void BackToField(Character c)
        {
            c.ZoneId = c.FieldZoneId;
            c.X = c.FieldX;
            c.Y = c.FieldY;
            c.DungeonId = 0;
            c.DungeonUid = 0;
        }

        private void OnLeaveDungeon(Link link, PKS_CZ_LEAVE_DUNGEON req)
        {
            Character c = link.Character;
            if (c == null || c.DungeonUid == 0)
                return;
            lock (world)
                BackToField(c);
            Log.Write(c.Info.charName + " left the dungeon for zone " + c.ZoneId);
            link.Send(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = c.ZoneId, channel = 1, totalchannel = 1, myself = AllInfo(c) });
        }

        // The line goes to every character on its channel, its sender's included, from its sender.
        private void OnChat(Link link, PKS_CZ_CHAT req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_CHAT_LIST reply = new PKS_ZC_CHAT_LIST();
            reply.list.Add(new PKS_ZC_CHAT_INFO
            {
                chatChannel = req.chatChannel,
                content = req.content,
                hardFace = req.hardFace,
                faceUrl = c.Info.faceUrl,
                level = c.Info.level,
                name = c.Info.charName,
                uid = c.Info.uid,
                camp = c.Camp,
            });
            List<Link> hearers = Hearers(c, req);
            Log.Write(c.Info.charName + " says on channel " + req.chatChannel + " to " + hearers.Count + ": " + req.content);
            foreach (Link hearer in hearers)
                hearer.Send(reply);
        }
    }
}
