// Stand-in for the game's zone server, the town's part: an NPC's talk when the character has walked
// to it (NPC's DialogID, the TextEmotion line it opens with), the quests the character keeps (a
// trigger quest ends at its NPC, a kill quest counts the monsters of a dungeon won, ZoneMonster's
// max of each; the completion gives the quest's rewards and the next main quest), the guide step it saved, the time sync and the
// way back to the barrack. Replies are
// built from the requests, the character kept in memory and the shipped tables. Walks, dungeon ends and map
// loads are answered by Zone.cs first.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Character
    {
        // The quests it has, by id, with their progress; empty until it first enters the world.
        public readonly Dictionary<int, PKS_ZC_QUEST> Quests = new Dictionary<int, PKS_ZC_QUEST>();
        // The NPCs of the map it loaded, by name: their instance ids.
        public readonly Dictionary<string, int> NpcIds = new Dictionary<string, int>();
        // The guide step saved (guide row id * 10 + its record); 0 until one is given. It goes out
        // when a field map is loaded (the guide starts with the map's actors; the client's guide is
        // made anew with each scene).
        public int Guide;
    }

    public partial class Zone
    {
        partial void TownHandlers(Port port)
        {
            port.On<PKS_CZ_CHARACTER_AUTOPATHFINDING>(OnWalkToNpc);
            port.On<PKS_CZ_DUNGEON_END>(OnDungeonWon);
            port.On<PKS_CZ_QUEST_COMPLETE>(OnQuestComplete);
            port.On<PKS_CZ_SAVE_GUIDE>(OnSaveGuide);
            port.On<PKS_CZ_MAP_LOADING_DONE>(OnMapLoaded);
            port.On<PKS_CZ_BACK_TO_BARRACK>(OnBackToBarrack);
        }

        // A new character gets the first main quest and the first guide row, not yet shown.
        partial void TownAtEntry(Link link, Character c)
        {
            PKS_ZC_QUEST_LIST quests;
            lock (world)
            {
                if (c.Quests.Count == 0 && FirstMainQuest() != 0)
                    c.Quests[FirstMainQuest()] = new PKS_ZC_QUEST { quest_id = FirstMainQuest() };
                if (c.Guide == 0)
                    foreach (Data row in Rows("Guide"))
                    {
                        c.Guide = row.ID * 10;
                        break;
                    }
                quests = QuestList(c);
            }
            link.Send(quests);
            // The time sync (command 1001): the server's time, and the character's last daily
            // refresh, its creation; the HUD's honor battle countdown counts from it.
            PKS_ZC_SEND sync = new PKS_ZC_SEND { commandID = 1001, now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            sync.argsString.Add(c.Created.ToString("yyyy-MM-dd HH:mm:ss"));
            link.Send(sync);
        }

        // The quest list: the character's quests and the journal's.
        private static PKS_ZC_QUEST_LIST QuestList(Character c)
        {
            PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
            quests.MainList.AddRange(c.Quests.Values);
            Activity(c, quests);
            return quests;
        }

        private void OnMapLoaded(Link link, PKS_CZ_MAP_LOADING_DONE req)
        {
            OnMapLoadingDone(link, req);
            Character c = link.Character;
            if (c == null || c.DungeonUid != 0 || c.Guide == 0)
                return;
            link.Send(new PKS_ZC_GUIDE_INFO { GuideId = c.Guide });
        }

        // The walk to a target; beside an NPC, a trigger quest on it ends and the NPC talks.
        private void OnWalkToNpc(Link link, PKS_CZ_CHARACTER_AUTOPATHFINDING req)
        {
            Character c = link.Character;
            Data place = req.targetType == 1 ? Row("ZoneNPC", req.targetName) : null;
            Data npc = Row("NPC", req.targetName);
            float fromX = c == null ? 0 : c.X, fromY = c == null ? 0 : c.Y;
            Data there = place == null ? null : Row("Zone", place.GetString("zoneName"));
            if (c != null && there != null && there.ID != c.ZoneId && c.DungeonUid == 0)
            {
                // An NPC of another zone: there first; the client walks on once its map is loaded.
                lock (world)
                    Place(c, there);
                link.Send(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = c.ZoneId, channel = 1, totalchannel = 1, myself = AllInfo(c) });
                return;
            }
            OnAutoPathFinding(link, req);
            int id;
            if (c == null || place == null || npc == null || !c.NpcIds.TryGetValue(req.targetName, out id))
                return;
            Data job = Row("Job", c.Info.jobID);
            double distance = Math.Sqrt(Math.Pow(place.GetFloat("genPosX") - fromX, 2) + Math.Pow(place.GetFloat("genPosZ") - fromY, 2));
            int ms = (int)((job == null ? 0 : job.GetInt("BasicSPD")) * distance);
            Task.Delay(ms).ContinueWith(_ =>
            {
                foreach (PKS_ZC_QUEST quest in Progress(c, "TRIGGER", req.targetName, 1))
                    link.Send(quest);
                if (Row("TeamBossNPC", req.targetName) != null)
                    link.Send(new PKS_ZC_INTERACTION { sender_instance_id = id, message = "WorldBoss", argString = string.Empty });
                else if (npc.GetInt("DialogID") != 0)
                    link.Send(new PKS_ZC_INTERACTION { sender_instance_id = id, message = "NPC_QuestInfo", argString = string.Empty, argInt = npc.GetInt("DialogID") });
                Log.Write(c.Info.charName + " talks to " + req.targetName);
            });
        }

        // A dungeon won: the monsters of its zone (ZoneMonster's max of each) count for kill quests.
        private void OnDungeonWon(Link link, PKS_CZ_DUNGEON_END req)
        {
            Character c = link.Character;
            Data stage = c == null || c.DungeonUid == 0 || req.DungeonUid != c.DungeonUid ? null : Row("Stage", c.DungeonId);
            OnDungeonEnd(link, req);
            if (stage != null)
                ActivityDungeonWon(link, c, stage.ID.ToString());
            Data zone = stage == null ? null : Row("Zone", stage.GetInt("Scene"));
            if (zone == null)
                return;
            foreach (Data spawn in Rows("ZoneMonster"))
            {
                Data monster = spawn.GetString("zoneName") == zone.Name ? Row("Monster", spawn.GetString("monsterName")) : null;
                if (monster != null)
                    foreach (PKS_ZC_QUEST quest in Progress(c, "KILL", monster.ID.ToString(), spawn.GetInt("max")))
                        link.Send(quest);
            }
        }

        // Adds to the unfinished quests of this kind on this target; the quests that changed.
        private List<PKS_ZC_QUEST> Progress(Character c, string kind, string target, int count)
        {
            List<PKS_ZC_QUEST> changed = new List<PKS_ZC_QUEST>();
            lock (world)
                foreach (PKS_ZC_QUEST quest in c.Quests.Values)
                {
                    Data row = Row("Quest", quest.quest_id);
                    if (quest.is_complete || row == null || row.GetString("prog_type1") != kind || row.GetString("prog_id1") != target)
                        continue;
                    quest.complete_count = Math.Min(quest.complete_count + count, row.GetInt("prog_arg1"));
                    quest.is_complete = quest.complete_count >= row.GetInt("prog_arg1");
                    changed.Add(quest);
                    Log.Write(c.Info.charName + ": quest " + quest.quest_id + " at " + quest.complete_count + "/" + row.GetInt("prog_arg1"));
                }
            return changed;
        }

        // A finished quest is handed in: its row's Exp, Gold and Reward items ("id:count|...") are
        // given, it goes, and the next main quest (the next id of its Type) comes.
        private void OnQuestComplete(Link link, PKS_CZ_QUEST_COMPLETE req)
        {
            Character c = link.Character;
            PKS_ZC_QUEST done;
            Data row = Row("Quest", req.quest_id);
            if (c == null || row == null || !c.Quests.TryGetValue(req.quest_id, out done) || !done.is_complete)
            {
                Log.Write("quest " + req.quest_id + " is not finished");
                return;
            }
            PKS_ZC_UPDATE_QUESTS update = new PKS_ZC_UPDATE_QUESTS();
            update.RemoveList.Add(done);
            int next = 0;
            foreach (Data q in Rows("Quest"))
                if (q.GetInt("Type") == row.GetInt("Type") && q.ID > row.ID && (next == 0 || q.ID < next))
                    next = q.ID;
            lock (world)
            {
                Grant(c, (int)CurrenciesType.Exp, row.GetInt("Exp"));
                Grant(c, Gold, row.GetInt("Gold"));
                foreach (PKS_ZC_REWARD_ITEM reward in Rewards(row.GetString("Reward")))
                    Grant(c, reward.RewardId, reward.Number);
                Flush(link, c);
                c.Quests.Remove(req.quest_id);
                if (next != 0)
                {
                    c.Quests[next] = new PKS_ZC_QUEST { quest_id = next };
                    update.UpdateList.Add(c.Quests[next]);
                }
            }
            Log.Write(c.Info.charName + " completed quest " + req.quest_id + (next != 0 ? ", next " + next : string.Empty));
            link.Send(new PKS_ZC_INTERACTION_UIOPEN { id = req.quest_id });
            link.Send(update);
        }

        // Back to the select screen: the client logs in to the barrack again with this token.
        private void OnBackToBarrack(Link link, PKS_CZ_BACK_TO_BARRACK req)
        {
            if (link.Character == null)
                return;
            Log.Write(link.Character.Info.charName + " goes back to the barrack");
            link.Send(new PKS_ZC_BACK_TO_BARRACK { token = world.NextUid() });
        }

        private void OnSaveGuide(Link link, PKS_CZ_SAVE_GUIDE req)
        {
            if (link.Character == null)
                return;
            lock (world)
                link.Character.Guide = req.GuideId;
            Log.Write(link.Character.Info.charName + " saved guide " + req.GuideId);
        }
    }
}
