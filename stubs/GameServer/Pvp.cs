// Stand-in for the game's zone server, its arena, rank, world boss, team dungeon, tower and wonderland
// part: the arena (its opening, the ladder of the world's characters with the top three and the
// challengers above, the rank list, the fight records, the bought challenges, a challenge fought in
// the arena dungeon and decided by the two characters' levels, with the Jjc table's rewards), the
// runs left today of the team dungeons, world bosses and tower (currencies at entry and after each
// entry), the tower's waves from its map loaded and its end, the wonderland (its state at entry:
// the trials passed and the entries left of WonderlandConfig; a trial of the Wonderland table
// entered once its level and previous trial are met, passed after its fight time). Replies are
// built from the requests, the characters kept in memory and the shipped tables.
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
        // The arena: challenges fought and bought today, the best rank reached, the opponent of the
        // fight under way and the fights on record.
        public int ArenaChallenges;
        public int ArenaBought;
        public int ArenaHighest;
        // The rank held when the day's first opening of the arena found it, and that day.
        public int ArenaDayRank;
        public DateTime ArenaDay;
        public Character ArenaOpponent;
        public readonly List<PKS_ZC_JJC_SHOW_VS_RECORD.Record> ArenaRecords = new List<PKS_ZC_JJC_SHOW_VS_RECORD.Record>();
        // The wonderland: trials entered today, the stars of each trial passed.
        public int WonderlandEntries;
        // The tower's wave under way (0 until its map has loaded).
        public int TowerWave;
        public readonly Dictionary<int, int> WonderlandStars = new Dictionary<int, int>();
    }

    public partial class World
    {
        // The arena's ladder: rank n is ArenaLadder[n - 1].
        public readonly List<Character> ArenaLadder = new List<Character>();

        // The ladder with every character of the world on it, those not yet on it at its end in
        // the order they were made.
        public List<Character> Ladder()
        {
            lock (this)
            {
                List<Character> newcomers = new List<Character>();
                foreach (Account account in accounts.Values)
                    foreach (Character c in account.Characters)
                        if (!ArenaLadder.Contains(c))
                            newcomers.Add(c);
                newcomers.Sort((a, b) => a.Created.CompareTo(b.Created));
                ArenaLadder.AddRange(newcomers);
                return ArenaLadder;
            }
        }
    }

    public partial class Zone
    {
        // The stand-in's own waits: how long an arena fight and a wonderland trial last (no fight
        // is simulated here; the tables hold no such time).
        private const int ArenaFightSeconds = 5;
        private const int TrialFightSeconds = 10;

        partial void PvpHandlers(Port port)
        {
            port.On<PKS_CZ_JJC_ENABLE>(OnArenaEnable);
            port.On<PKS_CZ_JJC_ENTER>(OnArenaEnter);
            port.On<PKS_CZ_JJC_REFRESH_CHALLENGER>(OnArenaRefresh);
            port.On<PKS_CZ_JJC_SHOW_RANK>(OnArenaRanks);
            port.On<PKS_CZ_JJC_SHOW_VS_RECORD>(OnArenaRecords);
            port.On<PKS_CZ_JJC_BUY_CHALLENGE>(OnArenaBuy);
            port.On<PKS_CZ_JJC_CHALLENGE_PC>(OnArenaChallenge);
            port.On<PKS_CZ_TEAM_TYPE_LIST>(OnTeamTypeList);
            port.On<PKS_CZ_CAMP_HONOR_BATTLE_RANK>(OnHonorRanks);
        }

        // The honour board of a camp: its characters, twenty a page, by their honour battle score
        // (none is fought here, so all stand at 0, in the order they were made).
        private void OnHonorRanks(Link link, PKS_CZ_CAMP_HONOR_BATTLE_RANK req)
        {
            PKS_ZC_CAMP_HONOR_BATTLE_RANK reply = new PKS_ZC_CAMP_HONOR_BATTLE_RANK();
            lock (world)
            {
                List<Character> board = world.Ladder().FindAll(c => c.Camp != 0 && c.Camp == req.camp);
                reply.rankCount = board.Count;
                for (int i = 0; i < board.Count; i++)
                {
                    PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo info = new PKS_ZC_CAMP_HONOR_BATTLE_RANK.RankInfo { name = board[i].Info.charName, job = board[i].Info.jobID, faceUrl = board[i].Info.faceUrl ?? string.Empty, rank = i + 1, camp = req.camp };
                    if (i / 20 == req.page)
                        reply.rankList.Add(info);
                    if (board[i] == link.Character)
                        reply.myRank = info;
                }
            }
            Log.Write("honour board of camp " + req.camp + ", page " + req.page + ": " + reply.rankList.Count + " of " + reply.rankCount);
            link.Send(reply);
        }

        // The team the character is in (Social.cs: CREATE_TEAM and the invites), as the lobby
        // lists it; null without one.
        private PKS_ZC_TEAM_INFO TeamInfo(Character c)
        {
            if (c.Team == null)
                return null;
            PKS_ZC_TEAM_INFO team = new PKS_ZC_TEAM_INFO { teamID = c.Team.Id, teamType = c.Team.Type, captainUid = c.Team.Captain.Info.uid };
            foreach (Character m in c.Team.Members)
                team.members.Add(Member(m, world.LinkOf(m) != null));
            return team;
        }

        // The lobby of a team dungeon, world boss or tower (the team type is its Stage's Scene):
        // the teams of that type, by their captains.
        private void OnTeamTypeList(Link link, PKS_CZ_TEAM_TYPE_LIST req)
        {
            PKS_ZC_TEAM_TYPE_LIST reply = new PKS_ZC_TEAM_TYPE_LIST();
            lock (world)
                foreach (Character c in world.Ladder())
                {
                    PKS_ZC_TEAM_INFO team = TeamInfo(c);
                    if (team != null && team.captainUid == c.Info.uid && team.teamType == req.teamType)
                        reply.teams.Add(team);
                }
            Log.Write("team list of type " + req.teamType + ": " + reply.teams.Count + " teams");
            link.Send(reply);
        }

        partial void PvpAtEntry(Link link, Character c)
        {
            link.Send(WonderlandState(c));
            SendTeamCounts(link, c);
        }

        // The runs left today, counted afresh, at entry and after each team entry.
        private void SendTeamCounts(Link link, Character c)
        {
            PKS_ZC_Currencies counts = new PKS_ZC_Currencies();
            lock (world)
            {
                TeamCounts(c);
                foreach (CurrenciesType count in CountCurrencies)
                    counts.list.Add(new PKS_ZC_Coin { type = (int)count, value = c.Currencies[(int)count] });
            }
            link.Send(counts);
        }

        // The Stage types of the team dungeons, world bosses and tower, the currency that counts
        // the runs left of each today, and the allowance (ConstConfig's, the tower's TowerConfig's
        // RewardCnt) they count down from.
        private static readonly int[] CountedTypes = { 9, 10, 11, 12, 23 };
        private static readonly CurrenciesType[] CountCurrencies = { CurrenciesType.TeamNormalDungeonCount_1, CurrenciesType.TeamNormalDungeonCount_2, CurrenciesType.TeamNormalDungeonCount_3, CurrenciesType.TeamBossDungeonCount, CurrenciesType.TowerDungeonCount };

        // Each count: its allowance less the day's entries into the stages of its type.
        private static void TeamCounts(Character c)
        {
            for (int i = 0; i < CountedTypes.Length; i++)
            {
                int allowance = CountedTypes[i] == 23 ? Row("TowerConfig", 1).GetInt("RewardCnt") : Row("ConstConfig", 1).GetInt(CountCurrencies[i].ToString());
                c.Currencies[(int)CountCurrencies[i]] = Math.Max(0, allowance - Entered(c, CountedTypes[i]));
            }
        }

        // The day's entries into the stages of a Stage type.
        private static int Entered(Character c, int type)
        {
            int entered = 0;
            foreach (KeyValuePair<int, int> entries in c.DungeonEntries)
            {
                Data stage = Row("Stage", entries.Key);
                if (stage != null && stage.GetInt("Type") == type)
                    entered += entries.Value;
            }
            return entered;
        }

        private static Data Arena
        {
            get { return Row("Jjc", 0); }
        }

        private int ArenaRank(Character c)
        {
            return world.Ladder().IndexOf(c) + 1;
        }

        private void OnArenaEnable(Link link, PKS_CZ_JJC_ENABLE req)
        {
            if (link.Character == null)
                return;
            int rank;
            lock (world)
                rank = ArenaRank(link.Character);
            link.Send(new PKS_ZC_JJC_ENABLE { result = PKS_ZC_JJC_ENABLE.Result.Yes, Rank = rank });
        }

        // The character's rank, the top three and the challengers above it.
        private void OnArenaEnter(Link link, PKS_CZ_JJC_ENTER req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_JJC_ENTER reply = new PKS_ZC_JJC_ENTER();
            lock (world)
            {
                reply.rank = ArenaRank(c);
                if (c.ArenaDay != DateTime.Today)
                {
                    c.ArenaDay = DateTime.Today;
                    c.ArenaDayRank = reply.rank;
                }
                reply.yesterdayRank = c.ArenaDayRank;
                if (c.ArenaHighest == 0 || reply.rank < c.ArenaHighest)
                    c.ArenaHighest = reply.rank;
                reply.highestRank = c.ArenaHighest;
                reply.challengedTime = c.ArenaChallenges;
                List<Character> ladder = world.Ladder();
                for (int i = 0; i < 3 && i < ladder.Count; i++)
                    reply.topList.Add(Challenger(ladder[i], i + 1));
                Challengers(c, reply.challengerList);
            }
            Log.Write(c.Info.charName + " opens the arena at rank " + reply.rank + " with " + reply.challengerList.Count + " challengers");
            link.Send(reply);
        }

        private void OnArenaRefresh(Link link, PKS_CZ_JJC_REFRESH_CHALLENGER req)
        {
            if (link.Character == null)
                return;
            PKS_ZC_JJC_REFRESH_CHALLENGER reply = new PKS_ZC_JJC_REFRESH_CHALLENGER();
            Challengers(link.Character, reply.challengerList);
            link.Send(reply);
        }

        // The three ranked just above the character (below it, for the first).
        private void Challengers(Character c, List<CHALLENGER_INFO> list)
        {
            lock (world)
            {
                List<Character> ladder = world.Ladder();
                int rank = ladder.IndexOf(c) + 1;
                int first = Math.Max(1, rank == 1 ? 2 : rank - 3);
                for (int r = first; r < first + 3 && r <= ladder.Count; r++)
                    if (r != rank)
                        list.Add(Challenger(ladder[r - 1], r));
            }
        }

        private static CHALLENGER_INFO Challenger(Character c, int rank)
        {
            return new CHALLENGER_INFO { uid = c.Info.uid, rank = rank, name = c.Info.charName, jobId = c.Info.jobID, level = c.Info.level };
        }

        private void OnArenaRanks(Link link, PKS_CZ_JJC_SHOW_RANK req)
        {
            PKS_ZC_JJC_SHOW_RANK reply = new PKS_ZC_JJC_SHOW_RANK();
            lock (world)
                foreach (Character c in world.Ladder())
                    reply.rank_info_list.Add(new PKS_ZC_JJC_PC_RANK_INFO { pc_uid = c.Info.uid, name = c.Info.charName, level = c.Info.level, Job = c.Info.jobID, faceUrl = c.Info.faceUrl ?? string.Empty });
            link.Send(reply);
        }

        private void OnArenaRecords(Link link, PKS_CZ_JJC_SHOW_VS_RECORD req)
        {
            if (link.Character == null)
                return;
            PKS_ZC_JJC_SHOW_VS_RECORD reply = new PKS_ZC_JJC_SHOW_VS_RECORD();
            lock (world)
                reply.recordList.AddRange(link.Character.ArenaRecords);
            link.Send(reply);
        }

        // A challenge more, at the Jjc table's fee for the next one bought, paid in diamonds.
        private void OnArenaBuy(Link link, PKS_CZ_JJC_BUY_CHALLENGE req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_JJC_BUY_CHALLENGE reply = new PKS_ZC_JJC_BUY_CHALLENGE();
            lock (world)
            {
                string fee = Arena.GetString("FreqFee" + (c.ArenaBought + 1));
                int cost = string.IsNullOrEmpty(fee) ? -1 : int.Parse(fee.Split(':')[1]);
                if (cost < 0)
                    reply.result = PKS_ZC_JJC_BUY_CHALLENGE.RESULT.IS_BUY_LIMIT;
                else if (cost != req.cost_diamond)
                    reply.result = PKS_ZC_JJC_BUY_CHALLENGE.RESULT.WRONG_COST_DIAMOND;
                else if (!Pay(c, "Diamond", cost))
                    reply.result = PKS_ZC_JJC_BUY_CHALLENGE.RESULT.NOT_ENOUGH_DIAMOND;
                else
                {
                    c.ArenaBought++;
                    c.ArenaChallenges--;
                    // The client prices the next buy from the buys counted in JJCBuyFreq.
                    c.Currencies[(int)CurrenciesType.JJCBuyFreq] = c.ArenaBought;
                }
            }
            Log.Write(c.Info.charName + " buys an arena challenge for " + req.cost_diamond + " diamonds: " + reply.result);
            link.Send(reply);
            if (reply.result == PKS_ZC_JJC_BUY_CHALLENGE.RESULT.SUCCESS)
                lock (world)
                    Flush(link, c);
        }

        // Into the arena dungeon (the Stage row of the arena's type) against a character on the
        // ladder, while challenges are left.
        private void OnArenaChallenge(Link link, PKS_CZ_JJC_CHALLENGE_PC req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data stage = null;
            foreach (Data row in Rows("Stage"))
                if (stage == null && row.GetInt("Type") == 3)
                    stage = row;
            Data zone = stage == null ? null : Row("Zone", stage.GetInt("Scene"));
            PKS_ZC_JJC_CHALLENGE_RESULT refusal = new PKS_ZC_JJC_CHALLENGE_RESULT();
            PKS_ZC_ENTER_DUNGEON enter = new PKS_ZC_ENTER_DUNGEON { Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Arena, startTime = string.Empty };
            lock (world)
            {
                Character opponent = world.Ladder().Find(o => o.Info.uid == req.challenge_uid && o != c);
                if (c.ArenaChallenges >= Arena.GetInt("ChallengeTimePerDay"))
                    refusal.result = PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.CHALLENGED_TIME;
                else if (opponent == null)
                    refusal.result = PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.WRONG_UID;
                else if (zone == null || c.DungeonUid != 0)
                    refusal.result = PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.ERROR;
                else
                {
                    c.ArenaChallenges++;
                    c.ArenaOpponent = opponent;
                    EnterDungeon(c, stage.ID, zone, enter);
                    enter.DungeonId = stage.ID;
                }
            }
            Log.Write(c.Info.charName + " challenges " + req.challenge_uid + " in the arena: " + (c.ArenaOpponent == null ? refusal.result.ToString() : "dungeon " + c.DungeonId));
            if (c.ArenaOpponent == null)
            {
                link.Send(refusal);
                return;
            }
            link.Send(enter);
            Task.Delay(ArenaFightSeconds * 1000).ContinueWith(_ => ArenaResult(link, c));
        }

        // The higher level wins, the challenger on a tie; a winner ranked below takes the loser's
        // rank. Both keep a record; the challenger gets the Jjc table's win or lose reward.
        private void ArenaResult(Link link, Character c)
        {
            PKS_ZC_JJC_CHALLENGE_RESULT reply = new PKS_ZC_JJC_CHALLENGE_RESULT { result = PKS_ZC_JJC_CHALLENGE_RESULT.RESULT.SUCCESS };
            lock (world)
            {
                Character opponent = c.ArenaOpponent;
                c.ArenaOpponent = null;
                List<Character> ladder = world.Ladder();
                int rank = ladder.IndexOf(c), other = ladder.IndexOf(opponent);
                bool win = c.Info.level >= opponent.Info.level;
                reply.isWin = win ? 1 : 0;
                if (win && other < rank)
                {
                    ladder[other] = c;
                    ladder[rank] = opponent;
                    c.ArenaHighest = Math.Min(c.ArenaHighest == 0 ? other + 1 : c.ArenaHighest, other + 1);
                }
                string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                int change = win && other < rank ? rank - other : 0;
                c.ArenaRecords.Add(Record(opponent, c.ArenaRecords.Count, change, now));
                opponent.ArenaRecords.Add(Record(c, opponent.ArenaRecords.Count, -change, now));
                foreach (PKS_ZC_REWARD_ITEM reward in Rewards(Arena.GetString(win ? "WinReward" : "LoseReward")))
                {
                    Grant(c, reward.RewardId, reward.Number);
                    reply.Ids.Add(reward.RewardId);
                    reply.Nums.Add(reward.Number);
                }
                Log.Write(c.Info.charName + (win ? " beats " : " loses to ") + opponent.Info.charName + " in the arena, now rank " + (ladder.IndexOf(c) + 1));
                Flush(link, c);
            }
            link.Send(reply);
        }

        private static PKS_ZC_JJC_SHOW_VS_RECORD.Record Record(Character other, int index, int rankChange, string time)
        {
            return new PKS_ZC_JJC_SHOW_VS_RECORD.Record { uid = other.Info.uid, name = other.Info.charName, level = other.Info.level, jobId = other.Info.jobID, faceUrl = other.Info.faceUrl ?? string.Empty, index = index, rankChange = rankChange, time = time };
        }

        // The Stage types of this part: the team dungeons, the world bosses and the tower.
        private static readonly int[] TeamStages = { 9, 10, 11, 12, 23 };

        private static bool IsOtherDungeon(PKS_CZ_ENTER_DUNGEON req)
        {
            Data stage = Row("Stage", req.DungeonId);
            return req.Type != PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon || (stage != null && Array.IndexOf(TeamStages, stage.GetInt("Type")) >= 0);
        }

        // A wonderland trial (a Wonderland row, its PreStage passed and its RoleLv reached; the
        // client shows its team refusal FAIL_MEMBER_LEVEL only in a team) while WonderlandConfig's
        // entries last, or a team
        // dungeon, world boss or tower (a Stage row) asked by the captain of a team of its
        // LeastPcCount, all of its RoleLv, with its stamina and entries: the character stands on
        // the begin position of the zone (its Scene), and the client plays it. In the tower the
        // waves of TowerConfig follow.
        private void EnterOtherDungeon(Link link, PKS_CZ_ENTER_DUNGEON req)
        {
            Character c = link.Character;
            bool trial = req.Type == PKS_CZ_ENTER_DUNGEON.DungeonIdType.Wonderland;
            Data row = Row(trial ? "Wonderland" : "Stage", req.DungeonId);
            Data zone = row == null ? null : Row("Zone", row.GetInt("Scene"));
            if (c == null)
                return;
            PKS_ZC_ENTER_DUNGEON reply = new PKS_ZC_ENTER_DUNGEON { DungeonId = req.DungeonId, Type = trial ? PKS_ZC_ENTER_DUNGEON.DungeonType.Wonderland : PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon, startTime = string.Empty };
            PKS_ZC_TEAM_INFO team = TeamInfo(c);
            Data physical = Row("Currencies", "Physical");
            lock (world)
            {
                int stamina = 0, entries;
                c.Currencies.TryGetValue(physical.ID, out stamina);
                c.DungeonEntries.TryGetValue(req.DungeonId, out entries);
                if (zone == null || c.DungeonUid != 0)
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_DUNGEON;
                else if (trial ? c.WonderlandEntries >= Row("WonderlandConfig", 1).GetInt("UnrealChalFreq") : entries >= row.GetInt("EnterCount"))
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_NUMBER;
                else if (trial && ((row.GetInt("PreStage") != 0 && !c.WonderlandStars.ContainsKey(row.GetInt("PreStage"))) || c.Info.level < row.GetInt("RoleLv")))
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_DUNGEON;
                else if (!trial && team == null)
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_TEAM;
                else if (!trial && team.captainUid != c.Info.uid)
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NOT_TEAM_CAPTAIN;
                else if (!trial && team.members.Count < row.GetInt("LeastPcCount"))
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_TEAM_MEMBER_COUNT;
                else if (!trial && team.members.Exists(m => m.level < row.GetInt("RoleLv")))
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_MEMBER_LEVEL;
                else if (stamina < row.GetInt("PowerCost"))
                    reply.Result = PKS_ZC_ENTER_DUNGEON.RESULT.FAIL_NO_STAMINA;
                else
                {
                    if (trial)
                        c.WonderlandEntries++;
                    c.DungeonEntries[req.DungeonId] = entries + 1;
                    c.Currencies[physical.ID] = stamina - row.GetInt("PowerCost");
                    EnterDungeon(c, req.DungeonId, zone, reply);
                    c.TowerWave = 0;
                }
            }
            Log.Write(c.Info.charName + " enters " + (trial ? "wonderland trial " : "team dungeon ") + req.DungeonId + ": " + reply.Result);
            link.Send(reply);
            if (reply.Result == PKS_ZC_ENTER_DUNGEON.RESULT.SUCCESS && !trial)
                SendTeamCounts(link, c);
            if (reply.Result == PKS_ZC_ENTER_DUNGEON.RESULT.SUCCESS && trial)
            {
                int dungeonUid = c.DungeonUid;
                Task.Delay(TrialFightSeconds * 1000).ContinueWith(_ => TrialEnd(link, c, dungeonUid));
            }
        }

        // The tower's map loaded: its first wave comes.
        partial void PvpMapLoaded(Link link, PKS_CZ_MAP_LOADING_DONE req)
        {
            Character c = link.Character;
            Data stage = c == null || c.DungeonUid == 0 ? null : Row("Stage", c.DungeonId);
            if (stage == null || stage.GetInt("Type") != 23 || stage.GetInt("Scene") != req.mapId || c.TowerWave != 0)
                return;
            TowerWaves(link, c, c.DungeonUid, 1);
        }

        // Each wave of the tower's TotalWave comes after the WaveSeconds of the one before, while the
        // character stays in it; no monster is sent on the stand-in, so none gets through and the
        // score left stays TotalScore's. After the last wave the tower ends.
        private void TowerWaves(Link link, Character c, int dungeonUid, int wave)
        {
            Data tower = Row("TowerConfig", 1);
            lock (world)
            {
                if (c.DungeonUid != dungeonUid)
                    return;
                c.TowerWave = wave;
            }
            if (wave > tower.GetInt("TotalWave"))
            {
                TowerEnd(link, c);
                return;
            }
            Log.Write(c.Info.charName + " meets tower wave " + wave);
            link.Send(new PKS_ZC_DUNGEON_COUNT_DOWN { wave = wave, second = tower.GetInt("WaveSeconds"), restScore = tower.GetInt("TotalScore") });
            Task.Delay(tower.GetInt("WaveSeconds") * 1000).ContinueWith(_ => TowerWaves(link, c, dungeonUid, wave + 1));
        }

        // The tower's end: the waves held, the score left, the team's members ranked, and the
        // stage's Reward while a rewarded run (TowerDungeonCount) was left at entry.
        private void TowerEnd(Link link, Character c)
        {
            Data tower = Row("TowerConfig", 1);
            Data stage = Row("Stage", c.DungeonId);
            TEAM_DEFEND_EXT_REWARD defend = new TEAM_DEFEND_EXT_REWARD { Count = tower.GetInt("TotalWave"), Score = tower.GetInt("TotalScore") };
            PKS_ZC_DUNGEON_REWARD reply = new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, StarState = string.Empty, teamBossReward = new PKS_ZC_DUNGEON_REWARD.TeamBossRewardInfo { heroName = string.Empty }, teamDefendReward = defend };
            lock (world)
            {
                List<Character> members = c.Team == null ? new List<Character> { c } : c.Team.Members;
                for (int i = 0; i < members.Count; i++)
                    defend.rankList.Add(new PKS_ZC_DAMAGE_RANK { camp = members[i].Camp, name = members[i].Info.charName, rank = i + 1, uid = members[i].Info.uid });
                if (Entered(c, 23) <= tower.GetInt("RewardCnt"))
                    foreach (PKS_ZC_REWARD_ITEM reward in Rewards(stage.GetString("Reward")))
                    {
                        reply.Rewards.Add(reward);
                        Grant(c, reward.RewardId, reward.Number);
                    }
                Flush(link, c);
            }
            Log.Write(c.Info.charName + " ends the tower with " + defend.Count + " waves held, score " + defend.Score);
            link.Send(reply);
        }

        // A trial is fought for TrialFightSeconds (no monster is sent on the stand-in, so every
        // ScoringRuleID rule is met: a star each); then it is passed, its stars kept and its
        // GeneralReward given, with its FirstReward the first time.
        private void TrialEnd(Link link, Character c, int dungeonUid)
        {
            PKS_ZC_DUNGEON_REWARD reply = new PKS_ZC_DUNGEON_REWARD { Result = PKS_ZC_DUNGEON_REWARD.RESULT.SUCCESS, teamBossReward = new PKS_ZC_DUNGEON_REWARD.TeamBossRewardInfo { heroName = string.Empty }, teamDefendReward = new TEAM_DEFEND_EXT_REWARD() };
            lock (world)
            {
                if (c.DungeonUid != dungeonUid)
                    return;
                Data trial = Row("Wonderland", c.DungeonId);
                int mask = 1;
                string[] rules = trial.GetString("ScoringRuleID").Split('|');
                for (int i = 1; i < rules.Length; i++)
                    mask |= 1 << i;
                reply.StarCount = StarCount(mask);
                reply.StarState = StarState(mask);
                int stars;
                bool first = !c.WonderlandStars.TryGetValue(c.DungeonId, out stars);
                c.WonderlandStars[c.DungeonId] = Math.Max(stars, reply.StarCount);
                foreach (string part in (trial.GetString("GeneralReward") + (first ? "|" + trial.GetString("FirstReward") : string.Empty)).Split('|'))
                {
                    string[] f = part.Split(':');
                    reply.Rewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = int.Parse(f[0]), Number = int.Parse(f[2]) });
                    Grant(c, int.Parse(f[0]), int.Parse(f[2]));
                }
                Flush(link, c);
            }
            Log.Write(c.Info.charName + " passes wonderland trial " + c.DungeonId + " with " + reply.StarCount + " stars");
            link.Send(reply);
        }

        // The trials passed, by realm (the Wonderland rows' AreaID), and the entries left of
        // WonderlandConfig; no pray is earned.
        private static PKS_ZC_WONDERLAND_STATE WonderlandState(Character c)
        {
            Data config = Row("WonderlandConfig", 1);
            PKS_ZC_WONDERLAND_STATE state = new PKS_ZC_WONDERLAND_STATE { ChallengeCount = (config == null ? 0 : config.GetInt("UnrealChalFreq")) - c.WonderlandEntries, MonsterState = string.Empty };
            SortedDictionary<int, PKS_ZC_WONDERLAND_STAGE> stages = new SortedDictionary<int, PKS_ZC_WONDERLAND_STAGE>();
            foreach (KeyValuePair<int, int> passed in c.WonderlandStars)
            {
                int area = Row("Wonderland", passed.Key).GetInt("AreaID");
                PKS_ZC_WONDERLAND_STAGE stage;
                if (!stages.TryGetValue(area, out stage))
                    stages[area] = stage = new PKS_ZC_WONDERLAND_STAGE { Stage = area, BoxReward = string.Empty };
                stage.TotalStarCount += passed.Value;
                stage.Infos.Add(new PKS_ZC_WONDERLAND_INFO { WonderlandId = passed.Key, StarCount = passed.Value, StarState = passed.Value.ToString() });
            }
            state.Stages.AddRange(stages.Values);
            return state;
        }
    }
}
