using System.Collections.Generic;

/// <summary>
/// A region of the server list: the servers shown together on the right of Panel_ServerList,
/// keyed by server id.
/// </summary>
public class ServerGroup
{
    public int ID;
    public string Name;
    public Dictionary<int, ServerItem> Items = new Dictionary<int, ServerItem>();

    public ServerGroup(int id, string name)
    {
        ID = id;
        Name = name;
    }
}
