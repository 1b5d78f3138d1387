using System.Collections.Generic;

/// <summary>
/// A team: its id, the dungeon type it is formed for, its captain and its members (the player
/// included when it is the player's own team).
/// </summary>
public class Team
{
    public int teamID;
    public int teamType;
    public int captainUid;
    public List<TeamMember> memberList = new List<TeamMember>();

    public Team(int teamID, int teamType, int captainUid)
    {
        this.teamID = teamID;
        this.teamType = teamType;
        this.captainUid = captainUid;
    }

    /// <summary>Members other than the player.</summary>
    public int GetMemberCnt()
    {
        int cnt = 0;
        foreach (TeamMember member in memberList)
        {
            if (member.uid != PLAYER.current_character_uid)
                cnt++;
        }
        return cnt;
    }

    public bool NoOtherMember
    {
        get { return GetMemberCnt() == 0; }
    }

    public TeamMember GetMember(int uid)
    {
        foreach (TeamMember member in memberList)
        {
            if (member.uid == uid)
                return member;
        }
        return null;
    }

    public string GetMemberName(int uid)
    {
        TeamMember member = GetMember(uid);
        return member == null ? string.Empty : member.name;
    }

    public bool IsContainsMember(int uid)
    {
        return GetMember(uid) != null;
    }

    /// <summary>The partner of a two-person wedding team: the first member who is not the player.</summary>
    public TeamMember WeddingGetOtherTeamMember()
    {
        foreach (TeamMember member in memberList)
        {
            if (member.uid != PLAYER.current_character_uid)
                return member;
        }
        return null;
    }

    /// <summary>Adds the member or replaces the one with the same uid.</summary>
    public void SetMember(TeamMember member)
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].uid == member.uid)
            {
                memberList[i] = member;
                return;
            }
        }
        memberList.Add(member);
    }

    public void RemoveMember(int uid)
    {
        memberList.RemoveAll(member => member.uid == uid);
    }

    public void SetCaptain(int uid)
    {
        captainUid = uid;
        foreach (TeamMember member in memberList)
            member.isCaptain = member.uid == uid;
    }
}
