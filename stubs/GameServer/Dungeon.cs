// Stand-in for the game's zone server, its dungeon part: the reward cards of a dungeon's end (the
// stage's DungeonLotteryConfig row: its cards, and the cost of each turn), and the skill slots
// (PKS_CZ_SKILLBOTTON: a skill of the job's, from Job and SkillExpand, on a button; the sixth slot
// holds the job's potion, its SkillExpand row of Type 2), and the diamonds of a paid revive. The fight
// itself, and a revive in it, are played on the client's local battle server.
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Character
    {
        // The reward cards of the dungeon just ended that are not turned yet, and the turns taken.
        public readonly List<int> LotteryCards = new List<int>();
        public int LotteryStep;
        // The skill of each of the six skill slots (buttons 1 to 6), filled at first entry.
        public readonly List<int> SkillSlots = new List<int>();
    }

    public partial class Zone
    {
        private static readonly Random draw = new Random();

        partial void DungeonHandlers(Port port)
        {
            port.On<PKS_CZ_DUNGEON_LOTTERY>(OnLottery);
            port.On<PKS_CZ_SKILLBOTTON>(OnSkillButton);
            port.On<PKS_CZ_REVIVE>(OnRevive);
            port.On<PKS_CZ_PET_ON_DEAD>(OnPetDead);
        }

        // The fighting pet has fallen in the local battle: its death time is kept, so the pet list
        // brings it back (the client counts the pet's revive from it).
        private void OnPetDead(Link link, PKS_CZ_PET_ON_DEAD req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_PET pet;
            lock (world)
            {
                pet = FindPet(c, req.Uid);
                if (pet != null)
                    pet.DeadTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            Log.Write(c.Info.charName + "'s pet " + req.Uid + (pet == null ? " unknown, its fall ignored" : " (" + pet.TypeId + ") has fallen in the fight"));
        }

        // The local battle has raised the character at once for diamonds: the Cost of the Revive
        // row of the dungeon's zone is taken.
        private void OnRevive(Link link, PKS_CZ_REVIVE req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data zone = Row("Zone", c.ZoneId);
            Data revive = zone == null ? null : Row("Revive", zone.GetInt("Revive"));
            bool paid;
            lock (world)
            {
                paid = req.type == (int)Util.ReviveType.RAISE && c.DungeonUid != 0 && revive != null && Pay(c, "Diamond", revive.GetInt("Cost"));
                if (paid)
                    Flush(link, c);
            }
            Log.Write(c.Info.charName + " pays a revive: " + (paid ? revive.GetInt("Cost") + " diamonds" : "refused"));
        }

        // The client counts its stars as a mask: bit 0 for the pass, bits 1 and 2 for the stage's
        // first two star conditions. The count is the bits set; the state is one '1' or '0' a bit.
        private static int StarCount(int mask)
        {
            int count = 0;
            for (int i = 0; i < 3; i++)
                if ((mask & (1 << i)) != 0)
                    count++;
            return count;
        }

        private static string StarState(int mask)
        {
            char[] state = new char[3];
            for (int i = 0; i < 3; i++)
                state[i] = (mask & (1 << i)) != 0 ? '1' : '0';
            return new string(state);
        }

        // The cards of the stage's storeGroup row, shown face up before they are turned.
        private static PKS_ZC_DUNGEON_LOTTERY_LIST Lottery(Character c, Data stage)
        {
            PKS_ZC_DUNGEON_LOTTERY_LIST list = new PKS_ZC_DUNGEON_LOTTERY_LIST();
            Data config = stage == null ? null : Row("DungeonLotteryConfig", stage.GetInt("storeGroup"));
            c.LotteryCards.Clear();
            c.LotteryStep = 0;
            foreach (string card in (config == null ? string.Empty : config.GetString("cards")).Split('|'))
            {
                int id;
                if (int.TryParse(card, out id))
                    c.LotteryCards.Add(id);
            }
            list.itemList.AddRange(c.LotteryCards);
            return list;
        }

        // A turn: the next tier of the row's cost ("currency:amount|..."; currency 0 is free) is
        // taken, and one of the cards left is given.
        private void OnLottery(Link link, PKS_CZ_DUNGEON_LOTTERY req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data stage = Row("Stage", c.DungeonId);
            Data config = stage == null ? null : Row("DungeonLotteryConfig", stage.GetInt("storeGroup"));
            string[] costs = config == null ? new string[0] : config.GetString("cost").Split('|');
            string[] cost = req.step >= 1 && req.step <= costs.Length ? costs[req.step - 1].Split(':') : null;
            PKS_ZC_DUNGEON_LOTTERY_REWARD reply = null;
            lock (world)
            {
                int type = cost == null ? 0 : int.Parse(cost[0]), amount = cost == null ? 0 : int.Parse(cost[1]), have;
                c.Currencies.TryGetValue(type, out have);
                if (cost != null && req.step == c.LotteryStep + 1 && c.LotteryCards.Count > 0 && (type == 0 || have >= amount))
                {
                    if (type != 0)
                        c.Currencies[type] = have - amount;
                    int card = c.LotteryCards[draw.Next(c.LotteryCards.Count)];
                    c.LotteryCards.Remove(card);
                    c.LotteryStep = req.step;
                    Grant(c, card, 1);
                    Flush(link, c);
                    reply = new PKS_ZC_DUNGEON_LOTTERY_REWARD { itemId = card, step = req.step };
                }
            }
            Log.Write(c.Info.charName + " turns a reward card, turn " + req.step + ": " + (reply == null ? "refused" : "card " + reply.itemId));
            if (reply != null)
                link.Send(reply);
        }

        // The skills that a job's tables give it: its Job BasicSkill1-N, then the SkillExpand rows
        // whose JobLimit names it.
        private static List<int> JobSkills(string job)
        {
            List<int> skills = new List<int>(Share.SkillInfo.GetBasicSkillIDsByJob(job));
            foreach (Data row in Rows("SkillExpand"))
                if (row.GetString("JobLimit") == job && Row("Skill", row.ID) != null && !skills.Contains(row.ID))
                    skills.Add(row.ID);
            return skills;
        }

        private static bool IsPotion(int skill)
        {
            Data expand = Row("SkillExpand", skill);
            return expand != null && expand.GetInt("Type") == 2;
        }

        // The character's six slots, at first its job's first five skills and its potion on the
        // sixth (an empty slot holds the empty skill).
        private static List<int> SkillSlots(Character c)
        {
            lock (c.SkillSlots)
            {
                if (c.SkillSlots.Count == 0 && Row("Job", c.Info.jobID) != null)
                {
                    List<int> skills = JobSkills(c.Info.jobID);
                    List<int> potions = skills.FindAll(IsPotion);
                    skills.RemoveAll(IsPotion);
                    c.SkillSlots.AddRange(skills.GetRange(0, Math.Min(5, skills.Count)));
                    while (c.SkillSlots.Count < 5)
                        c.SkillSlots.Add(PLAYER.EmptySkill);
                    c.SkillSlots.Add(potions.Count > 0 ? potions[0] : PLAYER.EmptySkill);
                }
                return new List<int>(c.SkillSlots);
            }
        }

        // A skill of the character's job put on a slot (1 to 6); the slots come back.
        private void OnSkillButton(Link link, PKS_CZ_SKILLBOTTON req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            List<int> slots = SkillSlots(c);
            if (req.activebtn < 1 || req.activebtn > slots.Count || !JobSkills(c.Info.jobID).Contains(req.skillid_btn1))
            {
                Log.Write(c.Info.charName + " cannot put skill " + req.skillid_btn1 + " on slot " + req.activebtn);
                return;
            }
            lock (c.SkillSlots)
            {
                int from = c.SkillSlots.IndexOf(req.skillid_btn1);
                if (from >= 0)
                    c.SkillSlots[from] = c.SkillSlots[req.activebtn - 1];
                c.SkillSlots[req.activebtn - 1] = req.skillid_btn1;
                slots = new List<int>(c.SkillSlots);
            }
            while (slots.Count < 6)
                slots.Add(0);
            Log.Write(c.Info.charName + " puts skill " + req.skillid_btn1 + " on slot " + req.activebtn);
            link.Send(new PKS_ZC_SKILL_LIST { SkillId1 = slots[0], SkillId2 = slots[1], SkillId3 = slots[2], SkillId4 = slots[3], SkillId5 = slots[4], SkillId6 = slots[5] });
        }
    }
}
