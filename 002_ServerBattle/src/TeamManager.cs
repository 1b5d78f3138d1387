using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

/// <summary>
/// The player's team and the open teams of a dungeon: forming, joining, inviting, publishing,
/// the captain's answers with their time limit, the members' state, and the team defence (tower)
/// dungeon's waves and result. Tower limits come from the TowerConfig table (row 1).
/// </summary>
public static class TeamManager
{
    public class BattleMemInfo
    {
        public int rank;
        public string Name;
        public int killCnt;
    }

    /// <summary>The settlement of a team defence dungeon.</summary>
    public class TowerResult
    {
        public int Score1;
        public int Score2;
        public bool IsWin;
        public int teamRank;
        public int ownKillCnt;
        public List<PLAYER.RewardInfo> RewardEx = new List<PLAYER.RewardInfo>();
        public List<PLAYER.RewardInfo> RewardList = new List<PLAYER.RewardInfo>();
        public List<BattleMemInfo> RankList = new List<BattleMemInfo>();

        public void Reset()
        {
            Score1 = 0;
            Score2 = 0;
            IsWin = false;
            teamRank = 0;
            ownKillCnt = 0;
            RewardEx.Clear();
            RewardList.Clear();
            RankList.Clear();
        }
    }

    // Seconds a captain or a member has to answer a request before it is refused.
    private const float AnswerTime = 10f;

    public static Team myTeam;
    public static List<Team> teamList = new List<Team>();
    public static bool IsPublished;
    // The dungeon the team is formed for, and the team types (dungeon scenes) of the team and of
    // the lobby shown.
    public static int dungeonID;
    public static int TeamType;
    public static int NewTeamType;
    public static bool UseTreasure;
    // Set before quitting the team to go on into the wedding dungeon.
    public static bool joinWeddingFlag;

    public static TowerResult Result = new TowerResult();
    public static int curWave;
    public static int restScore;

    // Requests waiting for the player's answer, by the uid that asked.
    private static HashSet<int> mAnswered = new HashSet<int>();

    public static bool InTeam
    {
        get { return myTeam != null; }
    }

    public static bool IsCaptain
    {
        get { return myTeam != null && myTeam.captainUid == PLAYER.current_character_uid; }
    }

    /// <summary>The team is formed for the dungeon of the lobby shown.</summary>
    public static bool SameDungeon
    {
        get { return myTeam != null && myTeam.teamType == NewTeamType; }
    }

    private static DataProperty.Data TowerConfig
    {
        get { return DataProperty.DataListManager.inst.GetData("TowerConfig", 1); }
    }

    public static int TotalWave { get { return TowerConfig.GetInt("TotalWave"); } }

    public static int TotalScore { get { return TowerConfig.GetInt("TotalScore"); } }

    public static int ThresholdMonster { get { return TowerConfig.GetInt("ThresholdMonster"); } }

    /// <summary>Rewarded runs of the tower dungeon a day.</summary>
    public static int TotalRewardCnt { get { return TowerConfig.GetInt("RewardCnt"); } }

    public static void SetTeamType(int teamType)
    {
        NewTeamType = teamType;
        if (myTeam == null)
            TeamType = teamType;
    }

    public static void GetTeamTypeList(int teamType)
    {
        NET.GAME_REQ.Request_TeamTypeList(teamType);
    }

    public static void CreateTeam(int teamType, int sceneID)
    {
        TeamType = teamType;
        if (sceneID != 0)
            NewTeamType = sceneID;
        NET.GAME_REQ.Request_CreateTeam(teamType);
    }

    public static void AskJoinTeam(long teamID, long memberUid, bool isHelp = false, long teamType = 0)
    {
        NET.GAME_REQ.Request_AskJoinTeam((int)teamID, (int)memberUid, isHelp, (int)teamType);
    }

    public static void InviteJoinTeam(int uid, string name)
    {
        NET.GAME_REQ.Request_InviteJoinTeam(uid);
        UI.FloatingBox(string.Format(TEXT.MESSAGE("TeamInviteSend"), name));
    }

    public static void QuitTeam()
    {
        NET.GAME_REQ.Request_QuitTeam();
    }

    public static void KickMember(int uid)
    {
        NET.GAME_REQ.Request_QuitTeamMember(uid);
    }

    public static void TransferCaptain(int uid)
    {
        NET.GAME_REQ.Request_TransferCaptain(uid);
    }

    public static void FollowCaptain()
    {
        if (myTeam != null)
            NET.GAME_REQ.Request_FollowCaptain(myTeam.captainUid);
    }

    public static void PublishTeam()
    {
        NET.GAME_REQ.Request_PublishTeam(TeamType);
    }

    public static void UnpublishTeam()
    {
        NET.GAME_REQ.Request_UnpublishTeam();
    }

    /// <summary>Asks the players around for help with the team.</summary>
    public static void NeedHelp()
    {
        NET.GAME_REQ.Request_NeedTeamHelp((int)TeamHelpType.InTeam);
    }

    /// <summary>True (with the first member's name) when a member is outside the level range.</summary>
    public static bool CheckMemberLevel(int minLevel, int maxLevel, out string memberName)
    {
        memberName = string.Empty;
        if (myTeam == null)
            return false;
        foreach (TeamMember member in myTeam.memberList)
        {
            if (member.level < minLevel || member.level > maxLevel)
            {
                memberName = member.name;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Asks the player to accept a join request (isJoin, as captain) or the captaincy; without an
    /// answer in AnswerTime seconds the request is refused.
    /// </summary>
    public static IEnumerator DoBoxTimer(int applyUid, bool isJoin)
    {
        mAnswered.Remove(applyUid);
        string text = isJoin ? TEXT.MESSAGE("TeamAskJoin") : TEXT.MESSAGE("TeamAskCaptain");
        UI.MessageBox_YesNo(text, "MESSAGE_YES", "MESSAGE_NO", isYes => Answer(applyUid, isJoin, isYes));
        yield return new WaitForSeconds(AnswerTime);
        if (!mAnswered.Contains(applyUid))
            Answer(applyUid, isJoin, false);
    }

    private static void Answer(int applyUid, bool isJoin, bool agree)
    {
        if (mAnswered.Contains(applyUid))
            return;
        mAnswered.Add(applyUid);
        if (isJoin)
            NET.GAME_REQ.Request_AnswerJoinTeam(agree, applyUid);
        else
            NET.GAME_REQ.Request_AnswerTransferCaptain(agree, applyUid);
    }

    public static void SendKickChatMsg(int kickUid, int captainCamp)
    {
        string name = myTeam == null ? string.Empty : myTeam.GetMemberName(kickUid);
        NoticeManager.Inst.AddSystemMsg("%M0" + captainCamp + string.Format(TEXT.MESSAGE("TeamKickMember"), name));
    }

    public static void ResetTowerInfo()
    {
        curWave = 1;
        restScore = TotalScore;
        Result.Reset();
    }

    public static void RefreshTower(PKS_ZC_DUNGEON_COUNT_DOWN msg)
    {
        bool newWave = msg.wave != curWave;
        curWave = msg.wave;
        restScore = msg.restScore;
        // The countdown is what shows the tower overlay in the dungeon.
        Panel_Tower panel = UI.IsPanelVisible<Panel_Tower>() ? UI.GetPanel<Panel_Tower>() : UI.SetVisiblePanel<Panel_Tower>(true);
        panel.Refresh();
        if (newWave)
            panel.NextWave(msg.second);
        panel.Warnning();
    }

    public static void Clear()
    {
        myTeam = null;
        teamList.Clear();
        IsPublished = false;
        dungeonID = 0;
        TeamType = 0;
        NewTeamType = 0;
        UseTreasure = false;
        joinWeddingFlag = false;
        mAnswered.Clear();
    }

    private static void RefreshUI()
    {
        if (UI.IsPanelVisible<Panel_PlayerInfoSimple>())
        {
            Panel_PlayerInfoSimple panel = UI.GetPanel<Panel_PlayerInfoSimple>();
            if (myTeam == null)
            {
                panel.DisableTeam();
                panel.ShowCaptain(false);
            }
            else
            {
                panel.InitTeam();
                panel.ShowCaptain(IsCaptain);
                panel.Invalidate_Team();
            }
        }
        if (UI.IsPanelVisible<Panel_DungeonTeam>())
            UI.GetPanel<Panel_DungeonTeam>().Invalidate();
        if (UI.IsPanelVisible<Panel_TeamNormalDungeon>())
            UI.GetPanel<Panel_TeamNormalDungeon>().Invalidate();
    }

    private static void ShowFail(int result)
    {
        if (result != 0)
            UI.FloatingBox(TEXT.MESSAGE("TeamResult" + result));
    }

    /// <summary>The answer to the player's own invitation.</summary>
    public static void OnInviteJoinTeam(PKS_ZC_INVITE_JOIN_TEAM msg)
    {
        ShowFail(msg.result);
    }

    /// <summary>A captain invites the player.</summary>
    public static void OnAskInviteJoinTeam(PKS_ZC_ASK_INVITE_JOIN_TEAM msg)
    {
        int captainUid = msg.captainUid;
        UI.MessageBox_YesNo(string.Format(TEXT.MESSAGE("TeamInviteAsk"), msg.captainName), "MESSAGE_YES", "MESSAGE_NO",
            isYes => NET.GAME_REQ.Request_AnswerInviteJoinTeam(isYes, captainUid));
    }

    /// <summary>The invited player's answer.</summary>
    public static void OnAnswerInviteJoinTeam(PKS_ZC_ANSWER_INVITE_JOIN_TEAM msg)
    {
        if (!msg.agree)
            UI.FloatingBox(string.Format(TEXT.MESSAGE("TeamInviteRefused"), msg.inviterName));
    }

    public static void OnCreateTeam(PKS_ZC_CREATE_TEAM msg)
    {
        if (msg.result != 0)
        {
            ShowFail(msg.result);
            return;
        }
        myTeam = new Team(msg.teamID, msg.teamType, msg.captainUid);
        TeamType = msg.teamType;
        IsPublished = false;
        RefreshUI();
    }

    /// <summary>The answer to the player's join request (sent, or refused at once).</summary>
    public static void OnJoinTeam(PKS_ZC_JOIN_TEAM msg)
    {
        if (msg.result == 0)
            UI.FloatingBox(TEXT.MESSAGE("TeamJoinSend"));
        else
            ShowFail(msg.result);
    }

    /// <summary>The captain's answer to the player's join request.</summary>
    public static void OnAnswerCaptain(PKS_ZC_ANSWER_JOIN_TEAM msg)
    {
        if (!msg.agree)
            UI.FloatingBox(TEXT.MESSAGE("TeamJoinRefused"));
    }

    /// <summary>As captain: somebody asks to join.</summary>
    public static void OnAskJoinTeam(PKS_ZC_ASK_JOIN_TEAM msg)
    {
        UI.GetPanel<Panel_PlayerInfoSimple>().OnJoinTeam(msg.applyUid);
    }

    /// <summary>As captain: the result of the answer given.</summary>
    public static void OnAnswerJoinTeam(PKS_ZC_ANSWER_ASK_JOIN_TEAM msg)
    {
        ShowFail(msg.result);
    }

    public static void OnTeamMember(PKS_ZC_TEAM_MEMBER msg)
    {
        // A member snapshot carries no team id: it fills the team that the create or join reply made.
        if (myTeam == null)
            return;
        myTeam.SetMember(new TeamMember(msg, msg.uid == myTeam.captainUid));
        RefreshUI();
    }

    /// <summary>The player has left the team.</summary>
    public static void OnQuitTeam(PKS_ZC_QUIT_TEAM msg)
    {
        if (msg.result != 0)
        {
            ShowFail(msg.result);
            return;
        }
        myTeam = null;
        IsPublished = false;
        RefreshUI();
        if (joinWeddingFlag)
        {
            joinWeddingFlag = false;
            NET.GAME_REQ.Request_EnterMarriageDungeon();
        }
    }

    public static void OnMemberQuitTeam(PKS_ZC_MEMBER_QUIT_TEAM msg)
    {
        if (myTeam == null)
            return;
        myTeam.RemoveMember(msg.memberUid);
        myTeam.SetCaptain(msg.captainUid);
        RefreshUI();
    }

    public static void OnKickMember(PKS_ZC_KICK_TEAM_MEMBER msg)
    {
        if (myTeam == null)
            return;
        if (msg.kickUid == PLAYER.current_character_uid)
        {
            myTeam = null;
            IsPublished = false;
            UI.FloatingBox(TEXT.MESSAGE("TeamBeKicked"));
        }
        else
        {
            myTeam.RemoveMember(msg.kickUid);
        }
        RefreshUI();
    }

    public static void OnPublishTeam(PKS_ZC_PUBLISH_TEAM msg)
    {
        IsPublished = msg.result == 0;
        ShowFail(msg.result);
        RefreshUI();
    }

    public static void OnUnpublishTeam(PKS_ZC_UNPUBLISH_TEAM msg)
    {
        if (msg.result == 0)
            IsPublished = false;
        ShowFail(msg.result);
        RefreshUI();
    }

    /// <summary>The open teams of a dungeon for the lobby.</summary>
    public static void OnTeamTypeList(PKS_ZC_TEAM_TYPE_LIST msg)
    {
        teamList.Clear();
        foreach (PKS_ZC_TEAM_INFO info in msg.teams)
        {
            Team team = (myTeam != null && myTeam.teamID == info.teamID) ? myTeam : new Team(info.teamID, info.teamType, info.captainUid);
            foreach (PKS_ZC_TEAM_MEMBER member in info.members)
                team.SetMember(new TeamMember(member, member.uid == info.captainUid));
            teamList.Add(team);
        }
        // The teams of a team dungeon are shown in its lobby.
        if (!UI.IsPanelVisible<Panel_TeamNormalDungeon>() && PLAYER.GetTeamDungeon(NewTeamType) != null)
            UI.SetVisiblePanel<Panel_TeamNormalDungeon>(true);
        RefreshUI();
    }

    /// <summary>The captain asks the player to take over.</summary>
    public static void OnASKTransferCaptain(PKS_ZC_ASK_TRANSFER_CAPTAIN msg)
    {
        UI.GetPanel<Panel_PlayerInfoSimple>().OnTransferCaptain(msg.captainUid);
    }

    public static void OnTransferCaptain(PKS_ZC_TRANSFER_CAPTAIN msg)
    {
        if (myTeam == null)
            return;
        myTeam.SetCaptain(msg.captainUid);
        RefreshUI();
    }

    public static void OnTeamMemberOnline(PKS_ZC_TEAM_MEMBER_ONLINE msg)
    {
        SetOnline(msg.uid, true);
    }

    public static void OnTeamMemberOffline(PKS_ZC_TEAM_MEMBER_OFFLINE msg)
    {
        SetOnline(msg.uid, false);
    }

    private static void SetOnline(int uid, bool isOnline)
    {
        TeamMember member = myTeam == null ? null : myTeam.GetMember(uid);
        if (member == null)
            return;
        member.isOnline = isOnline;
        RefreshUI();
    }

    public static void OnTeamMemberHP(PKS_ZC_TEAM_MEMBER_HP msg)
    {
        TeamMember member = myTeam == null ? null : myTeam.GetMember(msg.uid);
        if (member == null)
            return;
        member.hp = msg.hp;
        member.maxHp = msg.maxHp;
        RefreshUI();
    }
}
