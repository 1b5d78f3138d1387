// Stand-in for the game's zone server, the journal's part (the daily activity): the activity
// quests (Quest rows of Type 4) with what the character did of each today, today's points (each
// time counted gives its row's ActivityValue, up to its count) and the chests of ActivityBox opened
// today, with the quest list at entry; a dungeon won counts for the quests whose row names it
// (prog_type1 DESIGNATED_DUNGEON, prog_id1 the stage or empty for any), and the quest list and the
// new points go out; a chest claimed is the first not opened, given once today's points reach its
// ActivityValue. Kept by day.
using System;
using System.Collections.Generic;
using System.Linq;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Character
    {
        // Today's activity: the times each activity quest was done, the chests opened, and its day.
        public readonly Dictionary<int, int> ActivityDone = new Dictionary<int, int>();
        public int ActivityBoxes;
        public DateTime ActivityOn;
    }

    public partial class Zone
    {
        partial void ActivityHandlers(Port port)
        {
            port.On<PKS_CZ_GET_ACTIVITY_REWARD>(OnActivityReward);
        }

        // A new day starts with nothing done and no chest opened.
        private static void ActivityToday(Character c)
        {
            if (c.ActivityOn == DateTime.Today)
                return;
            c.ActivityOn = DateTime.Today;
            c.ActivityDone.Clear();
            c.ActivityBoxes = 0;
        }

        private static IEnumerable<Data> ActivityQuests()
        {
            foreach (Data row in Rows("Quest"))
                if (row.GetInt("Type") == QUEST_MAINTYPE.Activity)
                    yield return row;
        }

        // The quest list's activity part: the activity quests with today's count, the points and
        // the chests (1 = opened).
        private static void Activity(Character c, PKS_ZC_QUEST_LIST quests)
        {
            ActivityToday(c);
            foreach (Data row in ActivityQuests())
            {
                int done;
                c.ActivityDone.TryGetValue(row.ID, out done);
                quests.ActicityList.Add(new PKS_ZC_QUEST { quest_id = row.ID, count = done });
            }
            quests.ActicityValue = ActivityValue(c);
        }

        private static PKS_ZC_ACTIVITY_VALUE ActivityValue(Character c)
        {
            PKS_ZC_ACTIVITY_VALUE value = new PKS_ZC_ACTIVITY_VALUE();
            foreach (Data row in ActivityQuests())
            {
                int done;
                c.ActivityDone.TryGetValue(row.ID, out done);
                value.Num += done * row.GetInt("ActivityValue");
            }
            for (int i = 0, boxes = Rows("ActivityBox").Count(); i < boxes; i++)
                value.BoxState.Add(i < c.ActivityBoxes ? 1 : 0);
            return value;
        }

        // A dungeon won counts once for each activity quest that names it, up to its count; the new
        // counts go out in the quest list (the client reads them there), and the new points.
        private void ActivityDungeonWon(Link link, Character c, string stage)
        {
            PKS_ZC_QUEST_LIST quests = null;
            lock (world)
            {
                ActivityToday(c);
                bool counted = false;
                foreach (Data row in ActivityQuests())
                {
                    int done;
                    c.ActivityDone.TryGetValue(row.ID, out done);
                    string named = row.GetString("prog_id1");
                    if (row.GetString("prog_type1") != QUEST_TYPE.Dungeon || (named != string.Empty && named != stage) || done >= row.GetInt("count"))
                        continue;
                    c.ActivityDone[row.ID] = done + 1;
                    counted = true;
                }
                if (counted)
                    quests = QuestList(c);
            }
            if (quests == null)
                return;
            Log.Write(c.Info.charName + " has " + quests.ActicityValue.Num + " activity points today");
            link.Send(quests);
            link.Send(quests.ActicityValue);
        }

        // The first chest not opened today (the ActivityBox rows in order, as the client takes
        // them), once today's points reach its ActivityValue: its Reward given. The reply has no
        // refusal (SUCCESS is its one result, and the panel takes any reply for the chest opened):
        // a chest not reached, or none left, gets no answer. Nothing else is claimed here.
        private void OnActivityReward(Link link, PKS_CZ_GET_ACTIVITY_REWARD req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data box = null;
            int points;
            lock (world)
            {
                ActivityToday(c);
                points = ActivityValue(c).Num;
                int i = 0;
                foreach (Data row in Rows("ActivityBox"))
                    if (i++ == c.ActivityBoxes)
                        box = row;
                if (req.Type != PKS_CZ_GET_ACTIVITY_REWARD.ActivityType.Box || box == null || points < box.GetInt("ActivityValue"))
                {
                    Log.Write(c.Info.charName + " is refused the activity reward " + req.Type + " at " + points + " points");
                    return;
                }
                c.ActivityBoxes++;
            }
            List<KeyValuePair<int, int>> rewards = Draw(box.GetString("Reward"));
            Grant(link, c, rewards);
            PKS_ZC_GET_ACTIVITY_REWARD reply = new PKS_ZC_GET_ACTIVITY_REWARD { Result = PKS_ZC_GET_ACTIVITY_REWARD.RESULT.SUCCESS, Type = req.Type };
            foreach (KeyValuePair<int, int> reward in rewards)
                reply.Rewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = reward.Key, Number = reward.Value });
            Log.Write(c.Info.charName + " opens activity chest " + box.ID + " at " + points + " points");
            link.Send(reply);
        }
    }
}
