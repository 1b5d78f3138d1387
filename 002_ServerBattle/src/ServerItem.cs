using UnityEngine;

/// <summary>
/// One game server of the server list: a row of the ServerList table plus the state the barrack
/// server reports for it.
/// </summary>
public class ServerItem
{
    public enum State
    {
        Normal,
        Crowed,
        Busy,
        Maintenance,
    }

    public int ID;
    public int RealID;
    public string Name;
    public string IP;
    public string Note;
    public string OpenTime;
    public int ChatServerID;
    public int PayServerID;
    public string HKName;
    public string HKAddress;
    public State StateInfo;
    public bool Hide;
    public bool Recommand;
    public ServerGroup Group;
}
