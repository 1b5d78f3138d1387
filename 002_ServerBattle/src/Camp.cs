/*
 * Wraps camp configuration and the server data shown for camp elections. Camp reads its row from
 * the Camp table and owns four totems, each built from an energy count. CampCandidates is filled
 * from a candidate message and sends a vote for itself. The matching reply comes back through
 * OnVote, which updates the local tally. CampCelebrity keeps a ranked entry whose peerage title is
 * computed once from prestige.
 */
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Camp
{
    private Data mData;
    public List<CampTotem> totemList = new List<CampTotem>();

    public Camp(int id)
    {
        this.mData = DataListManager.inst.GetData("Camp", id);
    }

    public int ID { get { return mData.ID; } }

    public string Name { get { return mData.Name; } }

    public string IconName { get { return mData.GetString("IconName"); } }

    public string Detail { get { return mData.GetString("Detail"); } }

    /// <summary>
    /// Rebuilds the totems numbered 1 to 4, taking each one's energy from list index i - 1; only
    /// the first four entries are read.
    /// </summary>
    public void SetTotemList(List<int> totemEnergyCnt)
    {
        totemList.Clear();
        for (int i = 1; i < 5; i++)
        {
            CampTotem totem = new CampTotem(this.ID, i, totemEnergyCnt[i - 1]);
            totemList.Add(totem);
        }
    }

    public void UpdateTotems()
    {
        foreach (var totem in totemList)
        {
            totem.Update();
        }
    }
}

public class CampCandidates
{
    int uid;
    string name;
    string iconName;
    string job;
    int prestige;
    int power;
    string family;
    string faceUrl;
    int voteCnt;
    NET.Callback_Request<PKS_ZC_CAMP_VOTE> voteCallback;


    public CampCandidates()
    {
        
    }

    public CampCandidates(PKS_ZC_CAMP_CANDIDATES msg)
    {
        uid = msg.uid;
        job = msg.jobId;
        name = msg.name;
        power = msg.power;
        family = msg.Family;
        voteCnt = msg.Votes;
        prestige = msg.prestige;
        faceUrl = msg.faceUrl;
    }

    public int Uid { get { return uid; } }
    
    public string Name { get { return name; } }

    public string IconName { get { return iconName; } }

    public string Job { get { return job; } }

    public int Prestige { get { return prestige; } }

    public int Power { get { return power; } }

    public string Family { get { return family; } }

    public string FaceUrl { get { return faceUrl; } }

    public int VoteCnt { get { return voteCnt; } }

    public void Vote(NET.Callback_Request<PKS_ZC_CAMP_VOTE> callback = null)
    {
        // Voting is refused locally when the player's level is below the configured opening level,
        // and no request is sent in that case.
        int openLevel = CampManager.VoteOpenLevel;
        if (openLevel > PLAYER.CurrentActorInfo.level)
        {
            string reason = string.Format(TEXT.MESSAGE("CampVoteLvLimit"), openLevel);
            UI.FloatingBox(reason, 100, new Color(), 400);
        }
        else
        {
            // Records this candidate as CampManager.curCandidates and stores the callback before
            // sending, so the reply has both in place.
            CampManager.curCandidates = this;
            voteCallback = callback;
            NET.GAME_REQ.Request_CampVote(uid);
        }
    }

    public void OnVote(PKS_ZC_CAMP_VOTE msg)
    {
        if (msg.Result == PKS_ZC_CAMP_VOTE.RESULT.SUCCESS)
        {
            UI.FloatingBox(TEXT.MESSAGE("CampVoteSuccess"), 100, new Color(), 400);
            // Adds one to the local vote tally only on success so the display updates without
            // refetching the candidates.
            voteCnt++;
        }
        else if (msg.Result == PKS_ZC_CAMP_VOTE.RESULT.NO_TIMES)
        {
            UI.FloatingBox(TEXT.MESSAGE("CampVoteNoTimes"), 100, new Color(), 400);
        }

        // The callback runs for every result, including failures that show no message.
        if (voteCallback != null)
            voteCallback(msg);
    }
}

public class CampCelebrity
{
    int uid;
    string name;
    string job;
    int prestige;
    string peerage;

    int rank;
    string faceUrl;
    
    public CampCelebrity()
    {
        
    }

    public CampCelebrity(int rank, PKS_ZC_CAMP_CANDIDATES msg)
    {
        uid = msg.uid;
        job = msg.jobId;
        name = msg.name;
        prestige = msg.prestige;
        faceUrl = msg.faceUrl;
        this.rank = rank;
        // The peerage is worked out once here from prestige and is not refreshed afterwards.
        this.peerage = CampManager.GetPeerage(this.prestige);
    }

    public int Uid { get { return uid; } }

    public string Name { get { return name; } }

    public string Job { get { return job; } }

    public int Prestige { get { return prestige; } }

    public string Peerage { get { return peerage; } }

    public int Rank { get { return rank; } }

    public string FaceUrl { get { return faceUrl; } }
    
}
