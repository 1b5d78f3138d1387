using System.Collections.Generic;
using DataProperty;
using UnityEngine;

/// <summary>
/// The game servers the login screen offers: groups and servers from the ServerList table, the
/// current choice, the recommended server and the recently used ones (oldest first).
/// </summary>
public class ServerManager
{
    private const int RecentGroupID = int.MaxValue;
    private const int RecentMax = 4;

    private static ServerManager mInstance;

    public static ServerManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ServerManager();
                mInstance.Load();
            }
            return mInstance;
        }
    }

    public Dictionary<string, ServerGroup> Groups = new Dictionary<string, ServerGroup>();
    public Dictionary<int, ServerItem> Items = new Dictionary<int, ServerItem>();
    public Queue<int> RecentList = new Queue<int>();
    public ServerItem CurServer;
    public ServerItem LastLogin;
    public int RecommandId;
    public bool IsOpen = true;

    private void Load()
    {
        DataList list = DataListManager.inst.GetDataList("ServerList");
        for (int i = 0; i < list.Count; i++)
        {
            Data data = list.GetByIndex(i);
            string groupName = data.GetString("Group");
            ServerGroup group;
            if (!Groups.TryGetValue(groupName, out group))
            {
                group = new ServerGroup(data.GetInt("GroupID"), groupName);
                Groups.Add(groupName, group);
            }
            ServerItem item = new ServerItem();
            item.ID = data.ID;
            item.RealID = data.GetInt("RealID");
            item.Name = data.Name;
            item.IP = data.GetString("IP");
            item.Note = data.GetString("Note");
            item.OpenTime = data.GetString("OpenTime");
            item.ChatServerID = data.GetInt("ChatServerID");
            item.PayServerID = data.GetInt("PayServerID");
            item.StateInfo = (ServerItem.State)data.GetInt("State");
            item.Recommand = data.GetInt("Recommand") == 1;
            item.Group = group;
            if (item.Recommand)
                RecommandId = item.ID;
            group.Items.Add(item.ID, item);
            Items.Add(item.ID, item);
        }
    }

    public ServerItem GetRecommand()
    {
        ServerItem item;
        if (Items.TryGetValue(RecommandId, out item))
            return item;
        foreach (ServerItem each in Items.Values)
        {
            if (each.Recommand)
                return each;
        }
        return null;
    }

    /// <summary>The server that the platform SDK names by its own (real) id.</summary>
    public ServerItem GetHKServer(int realId)
    {
        foreach (ServerItem item in Items.Values)
        {
            if (item.RealID == realId)
                return item;
        }
        return null;
    }

    public void AddRecent(int id)
    {
        RecentList.Enqueue(id);
        while (RecentList.Count > RecentMax)
            RecentList.Dequeue();
        InitRecentList();
    }

    /// <summary>Moves a server already in the recent list to its newest end.</summary>
    public void MoveToEnd(int id)
    {
        int count = RecentList.Count;
        for (int i = 0; i < count; i++)
        {
            int each = RecentList.Dequeue();
            if (each != id)
                RecentList.Enqueue(each);
        }
        RecentList.Enqueue(id);
        InitRecentList();
    }

    /// <summary>
    /// Rebuilds the group of recently used servers, newest first; its id sorts it to the top of
    /// the group list.
    /// </summary>
    public void InitRecentList()
    {
        string name = TEXT.LABEL("RecentServer");
        foreach (ServerGroup each in Groups.Values)
        {
            if (each.ID == RecentGroupID)
            {
                Groups.Remove(each.Name);
                break;
            }
        }
        ServerGroup group = new ServerGroup(RecentGroupID, name);
        int[] ids = RecentList.ToArray();
        for (int i = ids.Length - 1; i >= 0; i--)
        {
            ServerItem item;
            if (Items.TryGetValue(ids[i], out item) && !group.Items.ContainsKey(item.ID))
                group.Items.Add(item.ID, item);
        }
        Groups[name] = group;
        if (ids.Length > 0 && LastLogin == null && Items.ContainsKey(ids[ids.Length - 1]))
            LastLogin = Items[ids[ids.Length - 1]];
        if (LastLogin != null && UI.IsPanelVisible<Panel_ServerList>())
            UI.GetPanel<Panel_ServerList>().SetRecent(LastLogin.Name);
    }

    /// <summary>After a server list reply: a login screen still without a server takes the recommended one.</summary>
    public void OnRecServerList()
    {
        if (CurServer == null)
        {
            CurServer = GetRecommand();
            if (CurServer != null && UI.IsPanelVisible<Panel_Login>())
                UI.GetPanel<Panel_Login>().UpdateServerIP();
        }
    }
}
