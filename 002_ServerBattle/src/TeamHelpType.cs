/// <summary>
/// Why a team help request (Request_NeedTeamHelp) is sent.
/// </summary>
public enum TeamHelpType
{
    InTeam = 0,
    NotInTeam = 1,
}
