/// <summary>
/// Holds one team member's state, filled field by field from a server team-member message, with the
/// captain flag passed in by the caller. JobName and HeadIcon look up the member's job row in the
/// "Job" data table on every read, so a changed job value shows up at once.
/// </summary>
public class TeamMember
{
    public int uid;
    public string name;
    public int hp;
    public int maxHp;
    public bool isOnline;
    public string job;
    public string faceUrl;
    public int level;
    public bool isCaptain = false;
    public TeamMember()
    { }

    public TeamMember(Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER msg, bool isCaptain)
    {
        this.name = msg.charName;
        this.uid = msg.uid;
        this.hp = msg.hp;
        this.isOnline = msg.isOnline;
        this.job = msg.job;
        this.level = msg.level;
        this.maxHp = msg.maxHp;
        this.faceUrl = msg.faceUrl;
        this.isCaptain = isCaptain;
    }

    public string JobName
    {
        get
        {
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Job", this.job);
            return data.GetString("JobName");
        }
    }

    public string HeadIcon
    {
        get
        {
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Job", this.job);
            // The sprite name is built from the row's "type" value, for example "hud_face_" plus
            // "2" gives "hud_face_2".
            return "hud_face_" + data.GetString("type");
        }
    }
}
