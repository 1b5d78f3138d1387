// Stand-in for the game's barrack server: version check, login (any account id and password),
// server list and last servers, create and delete character, and the hand-over to the zone.
// Replies are built from the requests, the accounts kept in memory and the shipped tables.
using System.Collections.Generic;
using DataProperty;
using Message.Server.Barrack.Protocol.Client;

namespace GameServer
{
    public partial class Barrack
    {
        private readonly World world;
        private readonly Port zone;

        public Barrack(World world, Port port, Port zone)
        {
            this.world = world;
            this.zone = zone;
            port.On<PKS_CB_CHECK_VERSION>(OnCheckVersion);
            port.On<PKS_CB_USER_LOGIN>(OnLogin);
            port.On<PKS_CB_SERVER_LIST>(OnServerList);
            port.On<PKS_CB_LAST_MAIN_IDS>(OnLastServers);
            port.On<PKS_CB_CREATE_CHARACTER>(OnCreate);
            port.On<PKS_CB_DELETE_CHARACTER>(OnDelete);
            port.On<PKS_CB_TO_ZONE>(OnToZone);
        }

        // The client's version against the one the shipped GameConfig names.
        private void OnCheckVersion(Link link, PKS_CB_CHECK_VERSION req)
        {
            Data row = DataListManager.inst.GetData("GameConfig", "Version");
            string version = row == null ? req.Version : row.GetString("version");
            PKS_BC_CHECK_VERSION reply = new PKS_BC_CHECK_VERSION { Message = string.Empty, result = PKS_BC_CHECK_VERSION.Result.TRUE };
            if (req.Version != version)
            {
                reply.result = (PKS_BC_CHECK_VERSION.Result)1;
                reply.Message = "LOGIN_WRONG_VERSION";
            }
            Log.Write("version " + req.Version + (req.Version == version ? " accepted" : " refused"));
            link.Send(reply);
        }

        private void OnLogin(Link link, PKS_CB_USER_LOGIN req)
        {
            PKS_BC_USER_LOGIN reply = new PKS_BC_USER_LOGIN { account_id = req.account_id ?? string.Empty };
            if (string.IsNullOrEmpty(req.account_id))
            {
                reply.result = PKS_BC_USER_LOGIN.RESULT.FAILED_NOTFOUND_ID;
                link.Send(reply);
                return;
            }
            Account account = world.Login(req.account_id);
            lock (world)
            {
                account.LastServers.Remove(req.mainId);
                account.LastServers.Add(req.mainId);
                foreach (Character c in account.Characters)
                    reply.character_list.Add(c.Info);
            }
            link.Account = account;
            reply.account_uid = account.Uid;
            reply.result = PKS_BC_USER_LOGIN.RESULT.SUCCESS;
            Log.Write("login " + account.Id + " (" + reply.character_list.Count + " characters)");
            link.Send(reply);
        }

        // The servers of the ServerList table on the asked page, four to a page as the client
        // groups them.
        private void OnServerList(Link link, PKS_CB_SERVER_LIST req)
        {
            PKS_BC_SERVER_LIST reply = new PKS_BC_SERVER_LIST();
            int page = req.page < 1 ? 1 : req.page;
            DataList servers = DataListManager.inst.GetDataList("ServerList");
            for (int i = 0; servers != null && i < servers.Count; i++)
            {
                Data row = servers.GetByIndex(i);
                if (row.GetInt("Recommand") == 1)
                    reply.recommendMainId = row.ID;
                if ((row.ID - 1) / 4 + 1 == page)
                    reply.list.Add(new PKS_BC_SERVER_LIST.ServerInfo { mainid = row.ID, state = row.GetInt("State") });
            }
            link.Send(reply);
        }

        private void OnLastServers(Link link, PKS_CB_LAST_MAIN_IDS req)
        {
            PKS_BC_LAST_MAIN_IDS reply = new PKS_BC_LAST_MAIN_IDS();
            if (link.Account != null)
                lock (world)
                    reply.lastMainIds.AddRange(link.Account.LastServers);
            link.Send(reply);
        }

        private void OnCreate(Link link, PKS_CB_CREATE_CHARACTER req)
        {
            if (link.Account == null)
            {
                Log.Write("create character before login: ignored");
                return;
            }
            PKS_BC_CREATE_CHARACTER reply = new PKS_BC_CREATE_CHARACTER();
            lock (world)
            {
                if (world.NameTaken(req.charName))
                {
                    reply.result = PKS_BC_CREATE_CHARACTER.Result.FAILED_EXIST_ID;
                    Log.Write("name " + req.charName + " is taken");
                    link.Send(reply);
                    return;
                }
                Character character = new Character { Account = link.Account };
                character.Info = new PKS_BC_CHARACTER_INFO
                {
                    uid = world.NextUid(),
                    charName = req.charName,
                    jobID = req.jobID,
                    level = 1,
                    faceUrl = string.Empty,
                    dummyHeadTop = req.dummyHead,
                };
                link.Account.Characters.Add(character);
                reply.character = character.Info;
                reply.result = PKS_BC_CREATE_CHARACTER.Result.SUCCESS;
                Log.Write("created " + req.jobID + " " + req.charName + " (uid " + character.Info.uid + ")");
            }
            link.Send(reply);
        }

        private void OnDelete(Link link, PKS_CB_DELETE_CHARACTER req)
        {
            PKS_BC_DELETE_CHARACTER reply = new PKS_BC_DELETE_CHARACTER { deleted_char_uid = req.char_uid, result = PKS_BC_DELETE_CHARACTER.Result.FAILED_NOTFOUND_UID };
            Character character = Find(link, req.char_uid);
            if (character != null)
            {
                lock (world)
                    link.Account.Characters.Remove(character);
                reply.result = PKS_BC_DELETE_CHARACTER.Result.SUCCESS;
            }
            link.Send(reply);
        }

        // The zone's address on this machine (the one the client reached), its port and a pass.
        private void OnToZone(Link link, PKS_CB_TO_ZONE req)
        {
            Character character = Find(link, req.character_uid);
            if (character == null)
            {
                Log.Write("to zone: no character " + req.character_uid + " on this account");
                return;
            }
            link.Send(new PKS_BC_TO_ZONE
            {
                result = PKS_BC_TO_ZONE.RESULT.SUCCESS,
                ip = link.LocalAddress,
                port = zone.Number,
                tempmima = world.IssuePass(character),
            });
        }

        private Character Find(Link link, int uid)
        {
            if (link.Account == null)
                return null;
            lock (world)
                foreach (Character c in link.Account.Characters)
                    if (c.Info.uid == uid)
                        return c;
            return null;
        }
    }
}
