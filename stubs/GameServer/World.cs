// Stand-in for the game's servers: what they keep while they run, in memory. Accounts (any id
// logs in), their characters, and the passes the barrack hands out for the zone.
using System;
using System.Collections.Generic;
using Message.Server.Barrack.Protocol.Client;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Account
    {
        public int Uid;
        public string Id;
        public readonly List<int> LastServers = new List<int>();
        public readonly List<Character> Characters = new List<Character>();
    }

    public partial class Character
    {
        public PKS_BC_CHARACTER_INFO Info;
        public Account Account;
        public DateTime Created = DateTime.Now;
        public int InstanceId;
        // Where the character stands; ZoneId 0 until it first enters the world.
        public int ZoneId;
        public float X;
        public float Y;
        // The field zone to go back to from a dungeon.
        public int FieldZoneId;
        public float FieldX;
        public float FieldY;
        public int DungeonId;
        public int DungeonUid;
        public readonly Dictionary<int, int> Currencies = new Dictionary<int, int>();
        // The day's entries into each dungeon, begun afresh when the day turns.
        private readonly Dictionary<int, int> dungeonEntries = new Dictionary<int, int>();
        private DateTime dungeonEntriesOn;
        public Dictionary<int, int> DungeonEntries
        {
            get
            {
                if (dungeonEntriesOn != DateTime.Today)
                {
                    dungeonEntriesOn = DateTime.Today;
                    dungeonEntries.Clear();
                }
                return dungeonEntries;
            }
        }
        // The stars of each dungeon passed.
        public readonly Dictionary<int, int> DungeonStars = new Dictionary<int, int>();
        public readonly List<PKS_ZC_ITEM> Items = new List<PKS_ZC_ITEM>();
    }

    public partial class World
    {
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, Character> passes = new Dictionary<string, Character>();
        private int nextUid = 1;

        public int NextUid()
        {
            lock (this)
                return nextUid++;
        }

        public Account Login(string id)
        {
            lock (this)
            {
                Account account;
                if (!accounts.TryGetValue(id, out account))
                {
                    account = new Account { Uid = nextUid++, Id = id };
                    accounts.Add(id, account);
                    Log.Write("new account " + id);
                }
                return account;
            }
        }

        public bool NameTaken(string name)
        {
            lock (this)
            {
                foreach (Account account in accounts.Values)
                    foreach (Character c in account.Characters)
                        if (c.Info.charName == name)
                            return true;
                return false;
            }
        }

        /// <summary>A one-time pass that lets this character into the zone.</summary>
        public string IssuePass(Character character)
        {
            string pass = Guid.NewGuid().ToString("N");
            lock (this)
                passes[pass] = character;
            return pass;
        }

        public Character TakePass(string pass, int characterUid)
        {
            lock (this)
            {
                Character character;
                if (pass == null || !passes.TryGetValue(pass, out character) || character.Info.uid != characterUid)
                    return null;
                passes.Remove(pass);
                return character;
            }
        }
    }
}
