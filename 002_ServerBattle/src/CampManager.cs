/*
 * Keeps the player's camp state in static fields and pairs each server request with the handler
 * that answers it. A method such as CampJoin, ChangeCamp or Celebrity stores the caller's callback
 * and sends a request through NET.GAME_REQ; the matching On... handler writes the reply into these
 * fields and then calls the stored callback or refreshes the panel that shows the data. Camp
 * membership always goes through Init, which sets both CurCamp and the character's own camp. The
 * election, leaderboard, worship and build quest each keep their own small slice of state, and
 * Reset returns most of it to its start values.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Util;
using static NET;

/// <summary>
/// The player's camp (faction): the camp joined and its totems, the camp titles earned by
/// prestige, elections and celebrities, worship and the camp build quest. Limits come from the
/// CampConfig table (row 1), titles from the CampTitle table.
/// </summary>
public static class CampManager
{
    /// <summary>
    /// Null while the player has no camp (Init with CampType.NONE); the totem and build code checks
    /// it before use.
    /// </summary>
    public static Camp CurCamp;
    /// <summary>
    /// One Camp per real camp, built once when the class is first used and never replaced by Init,
    /// unlike CurCamp.
    /// </summary>
    public static Camp[] campAry = new Camp[] { new Camp((int)CampType.camp1), new Camp((int)CampType.camp2) };

    /// <summary>
    /// Written only by OnChangeTitle, and only when the title change is for the player's own
    /// character.
    /// </summary>
    public static bool IsCampLeader;

    // Camp build (acquisition) state, from the quest list.
    public static int AcquisitionCount;
    public static int BlessingCount;
    public static int GemId;
    public static int LastGemId;

    // The leaderboard shown: its camp, its list and the player's place in it.
    public static int curCampId;
    /// <summary>
    /// Rebuilt as a whole by each OnLeaderBoard reply; each entry gets its position in the reply as
    /// its index.
    /// </summary>
    public static List<CampCelebrity> celebrityList = new List<CampCelebrity>();
    public static int celebrityRank;
    public static bool isCelebrity;
    /// <summary>
    /// Written by both OnOpenCelebrity and OnLeaderBoard, so it holds whichever reply came last.
    /// </summary>
    public static int celebrityOffset;
    public static bool isGetCelebrityReward;

    // The election: the candidate whose vote is pending and the last page asked for.
    public static CampCandidates curCandidates;
    /// <summary>
    /// Starts at 1. RequestNextElection asks for this page plus one. If that page comes back empty,
    /// OnOpenElection steps back, so after an empty page 3 the value is 2 again and the next
    /// request asks for page 3 once more.
    /// </summary>
    private static int mElectionPage = 1;

    /// <summary>
    /// Each kind of request keeps one pending callback: a second call before the reply replaces the
    /// first. The join and change callbacks stay set after their reply, while the celebrity one is
    /// cleared.
    /// </summary>
    private static Callback_Request<PKS_ZC_JOININ_CAMP> mJoinCallback;
    private static Callback_Request<PKS_ZC_REPLACE_CAMP> mChangeCallback;
    private static Callback_Request<PKS_ZC_CAMP_CELEBRITY> mCelebrityCallback;

    /// <summary>
    /// Row 1 of CampConfig is looked up again on every read of a property below.
    /// </summary>
    private static Data Config { get { return DataListManager.inst.GetData("CampConfig", 1); } }

    /// <summary>Charges that fill one totem slot.</summary>
    public static int EXPMaxCnt { get { return Config.GetInt("TotemSlotCnt"); } }

    /// <summary>Diamonds that a change of camp costs.</summary>
    public static int ChangeCost { get { return Config.GetInt("ReplaceCost"); } }

    /// <summary>Reward for joining a camp chosen at random.</summary>
    public static int RandomReward { get { return Config.GetInt("RandomReward"); } }

    public static int VoteOpenLevel { get { return Config.GetInt("VoteOpenLevel"); } }

    public static int CampWorshipCount { get { return Config.GetInt("WorshipCount"); } }

    public static int CampDiamondWorshipCount { get { return Config.GetInt("DiamondWorshipCount"); } }

    public static int CampCelebrityCount { get { return Config.GetInt("CelebrityCount"); } }

    public static int BlessingCntMax { get { return Config.GetInt("BlessingCount"); } }

    public static string BuildOpenTime { get { return Config.GetString("AcquisitionOpenTime"); } }

    /// <summary>Today's camp build quest is done once the daily count is used up.</summary>
    public static bool CampBuildQuestDone { get { return AcquisitionCount >= Config.GetInt("AcquisitionCount"); } }

    /// <summary>The camp title of the player's prestige.</summary>
    public static string CampLvName { get { return GetPeerage(PLAYER.Currrencise[CurrenciesType.Prestige]); } }

    /// <summary>The prestige of the next camp title (the top title's own when all are reached).</summary>
    public static int NextPrestige
    {
        // Walks CampTitle in table order and returns the first renown above the prestige. With
        // renowns 100, 300 and 600, prestige 350 gives 600. Prestige 700 finds none, so the loop
        // ends and the last row's 600 is returned. An empty table gives 0.
        get
        {
            int prestige = PLAYER.Currrencise[CurrenciesType.Prestige];
            DataList list = DataListManager.inst.GetDataList("CampTitle");
            int last = 0;
            for (int i = 0; i < list.Count; i++)
            {
                last = list.GetByIndex(i).GetInt("Renown");
                if (last > prestige)
                    return last;
            }
            return last;
        }
    }

    /// <summary>The highest camp title whose renown the prestige reaches.</summary>
    public static string GetPeerage(int prestige)
    {
        // Stops at the first row whose renown is above the prestige, so the rows are read in table
        // order. With renowns 100, 300 and 600, prestige 350 gives the grade of the 300 row.
        // Prestige 50 stops at the first row and gives the empty string.
        DataList list = DataListManager.inst.GetDataList("CampTitle");
        string grade = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            Data data = list.GetByIndex(i);
            if (data.GetInt("Renown") > prestige)
                break;
            grade = data.GetString("Grade");
        }
        return grade;
    }

    /// <summary>Sets the camp of the player's character and the charge of its four totems.</summary>
    public static void Init(CampType camp, List<int> totemEnergy)
    {
        // The character's camp is updated before CurCamp, even for NONE, so the actor info shows
        // the new camp in both branches.
        if (PLAYER.CurrentActorInfo != null)
            PLAYER.CurrentActorInfo.Camp = camp;
        if (camp == CampType.NONE)
        {
            CurCamp = null;
            return;
        }
        // A new Camp object is built on every call, so the totem state of an earlier camp is
        // dropped.
        CurCamp = new Camp((int)camp);
        CurCamp.SetTotemList(totemEnergy);
    }

    /// <summary>Inventory changed: the totems' materials and the camp panels follow.</summary>
    public static void UpdateCurCamp()
    {
        if (CurCamp == null)
            return;
        // Only the open energy panel is invalidated; a hidden panel reads fresh data when it is
        // shown.
        CurCamp.UpdateTotems();
        if (UI.IsPanelVisible<Panel_CampEnergy>())
            UI.GetPanel<Panel_CampEnergy>().Invalidate();
    }

    /// <summary>
    /// Back to a character with no camp. The pending callbacks and campAry are left as they are.
    /// </summary>
    public static void Reset()
    {
        CurCamp = null;
        IsCampLeader = false;
        AcquisitionCount = 0;
        BlessingCount = 0;
        GemId = 0;
        LastGemId = 0;
        curCampId = 0;
        celebrityList.Clear();
        celebrityRank = 0;
        isCelebrity = false;
        celebrityOffset = 0;
        isGetCelebrityReward = false;
        curCandidates = null;
        mElectionPage = 1;
    }

    public static void CampJoin(int campId, Callback_Request<PKS_ZC_JOININ_CAMP> callback)
    {
        // The callback is stored before the request goes out, so that OnCampJoin can find it when
        // the reply arrives.
        mJoinCallback = callback;
        NET.GAME_REQ.Request_CampJoin(campId);
    }

    /// <summary>Joins a camp that the server picks (camp id 0), for the random reward.</summary>
    public static void Random(Callback_Request<PKS_ZC_JOININ_CAMP> callback)
    {
        // Sends camp id 0, so the server chooses the camp.
        CampJoin((int)CampType.NONE, callback);
    }

    public static void ChangeCamp(int campId, Callback_Request<PKS_ZC_REPLACE_CAMP> callback)
    {
        mChangeCallback = callback;
        NET.GAME_REQ.Request_CampChange(campId);
    }

    public static void OnCampJoin(PKS_ZC_JOININ_CAMP msg)
    {
        // On success the player starts the new camp with four totems at 0 charges. The callback
        // runs on success and on failure alike.
        if (msg.Result)
            Init((CampType)msg.CampId, new List<int> { 0, 0, 0, 0 });
        if (mJoinCallback != null)
            mJoinCallback(msg);
    }

    public static void OnCampChange(PKS_ZC_REPLACE_CAMP msg)
    {
        // Same as OnCampJoin: a new camp with four empty totems on success, and the callback in
        // every case.
        if (msg.Result == PKS_ZC_REPLACE_CAMP.RESULT.SUCCESS)
            Init((CampType)msg.CampId, new List<int> { 0, 0, 0, 0 });
        if (mChangeCallback != null)
            mChangeCallback(msg);
    }

    public static void OnCampTotemCharge(PKS_ZC_TOTEM_CHARGED msg)
    {
        if (CurCamp == null)
            return;
        // The totem is matched by its table ID. A reply for a totem id that is not in the list
        // changes nothing.
        foreach (CampTotem totem in CurCamp.totemList)
        {
            if (totem.ID == msg.TotemId)
            {
                totem.OnCharged(msg);
                break;
            }
        }
    }

    public static bool CanReceiveBuildMession()
    {
        // Refused while a build quest is held or today's count is used up. Otherwise it opens once
        // the synced time passes AcquisitionOpenTime. If that string holds only a time of day,
        // DateTime.Parse places it on the current date.
        if (QuestManager.campBuildQuest != null || CampBuildQuestDone)
            return false;
        return RefreshTimer.inst.GetSyncTime() > DateTime.Parse(BuildOpenTime);
    }

    /// <summary>Asks for today's camp build quest; false (with a notice) when it cannot be taken now.</summary>
    public static bool ReceiveCampBuildQuest()
    {
        if (!CanReceiveBuildMession())
        {
            UI.FloatingBox(TEXT.MESSAGE("CampBuildQuestCannot"), 100, new Color(), 400);
            return false;
        }
        NET.GAME_REQ.Request_ReceiveCampBuildQuest();
        return true;
    }

    public static bool CanEnterCampBuildMap()
    {
        if (QuestManager.campBuildQuest == null)
        {
            UI.FloatingBox(TEXT.MESSAGE("CampBuildQuestNone"), 100, new Color(), 400);
            return false;
        }
        return true;
    }

    public static void OnAcquisitionTask(PKS_ZC_ACQUISITION_TASK msg)
    {
        // Server counts overwrite the local ones; CampBuildQuestDone reads AcquisitionCount from
        // here.
        AcquisitionCount = msg.AcquisitionCount;
        BlessingCount = msg.BlessingCount;
        GemId = msg.GemId;
    }

    public static void OnReceiveBuildMession(PKS_ZC_GET_ACQUISITION_TASK msg)
    {
        // The notice shows only on failure, but an open build panel is refreshed in both cases.
        if (msg.Result != PKS_ZC_GET_ACQUISITION_TASK.RESULT.SUCCESS)
            UI.FloatingBox(TEXT.MESSAGE("CampBuildQuestCannot"), 100, new Color(), 400);
        if (UI.IsPanelVisible<Panel_CampBuild>())
            UI.GetPanel<Panel_CampBuild>().Invalidate();
    }

    /// <summary>Opens the election on the given page of candidates.</summary>
    public static void OpenElection(int page)
    {
        // The page is stored before the request so that OnOpenElection can step it back after an
        // empty reply.
        mElectionPage = page;
        NET.GAME_REQ.Request_OpenElection(page);
    }

    public static void RequestNextElection()
    {
        OpenElection(mElectionPage + 1);
    }

    public static void OnOpenElection(PKS_ZC_OPEN_ELECTION msg)
    {
        List<CampCandidates> list = new List<CampCandidates>();
        foreach (PKS_ZC_CAMP_CANDIDATES candidate in msg.Candidates)
            list.Add(new CampCandidates(candidate));
        if (list.Count == 0 && mElectionPage > 1)
            mElectionPage--;
        // The vote panel is opened even when the page has no candidates.
        Panel_CampVote panel = UI.GetPanel<Panel_CampVote>();
        panel.Init(list);
        panel.SetVisible(true);
    }

    public static void OnCampVote(PKS_ZC_CAMP_VOTE msg)
    {
        // curCandidates is the candidate chosen before the vote was sent. The reply is handed to
        // it once, then dropped; with no candidate set, the reply is ignored.
        if (curCandidates != null)
        {
            curCandidates.OnVote(msg);
            curCandidates = null;
        }
    }

    public static void RunFor()
    {
        NET.GAME_REQ.Request_CampRunfor();
    }

    public static void OnCampRunFor(PKS_ZC_CAMP_RUNFOR msg)
    {
        // After a successful run the election reopens at page 1 so that the new candidate list is
        // shown.
        if (msg.Result == PKS_ZC_CAMP_RUNFOR.RESULT.SUCCESS)
        {
            UI.FloatingBox(TEXT.MESSAGE("CampRunForSuccess"), 100, new Color(), 400);
            OpenElection(1);
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("CampRunForFail"), 100, new Color(), 400);
        }
    }

    public static void OpenWorship()
    {
        NET.GAME_REQ.Request_CampOpenWorship();
    }

    /// <summary>The worship offer: worship with gold while free worships are left, else with diamonds.</summary>
    public static void OnOpenWorship(PKS_ZC_OPEN_CAMP_WORSHIP msg)
    {
        // The camp counters are refreshed first, so the daily counts read below are current.
        RefreshTimer.inst.RefreshRestTime(RefreshTimer.RefreshType.CampCount);
        // Free worships are counted in the CampCelebrity currency. With WorshipCount 3 and a count
        // of 2 the offer is a gold worship; at 3 it turns to diamonds, and once the diamond count
        // also reaches DiamondWorshipCount the daily-finished notice is shown instead.
        bool isDiamond = PLAYER.Currrencise[CurrenciesType.CampCelebrity] >= CampWorshipCount;
        if (isDiamond && PLAYER.Currrencise[CurrenciesType.CampDiamondWorship] >= CampDiamondWorshipCount)
        {
            UI.FloatingBox(TEXT.LABEL("DailyFinish"), 100, new Color(), 400);
            return;
        }
        // The message is picked by the worship kind, and the leader's name from the reply is put
        // into it.
        string text = string.Format(TEXT.MESSAGE(isDiamond ? "CampDiamondWorship" : "CampWorship"), msg.LeaderName);
        // isDiamond is captured when the offer is made, so the request sends the kind the player
        // was shown.
        UI.MessageBox_YesNo(text, "MESSAGE_YES", "MESSAGE_NO", isYes =>
        {
            if (isYes)
                NET.GAME_REQ.Request_CampWorship(isDiamond);
        });
    }

    public static void OnWorship(PKS_ZC_CAMP_WORSHIP msg)
    {
        if (msg.Result == PKS_ZC_CAMP_WORSHIP.RESULT.SUCCESS)
            UI.FloatingBox(TRADE_TYPE.WorshipSuccess, 100, new Color(), 400);
        else
            UI.FloatingBox(TEXT.MESSAGE("DUNGEONFAILED_RESTTIME"), 100, new Color(), 400);
    }

    public static void OpenCelebrity()
    {
        NET.GAME_REQ.Request_CampOpenCelebrity();
    }

    public static void OnOpenCelebrity(PKS_ZC_OPEN_CAMP_CELEBRITY msg)
    {
        // The player's own rank data is stored before the panel reads it in Init.
        celebrityRank = msg.Rank;
        isCelebrity = msg.IsCelebrity;
        celebrityOffset = msg.Offset;
        Panel_CampCelebrity panel = UI.GetPanel<Panel_CampCelebrity>();
        panel.Init(msg);
        panel.SetVisible(true);
    }

    /// <summary>Claims the celebrity reward.</summary>
    public static void Celebrity(Callback_Request<PKS_ZC_CAMP_CELEBRITY> callback)
    {
        mCelebrityCallback = callback;
        NET.GAME_REQ.Request_CampCelebrity();
    }

    public static void OnCelebrity(PKS_ZC_CAMP_CELEBRITY msg)
    {
        // The callback is cleared before it is called, so that it can start another Celebrity
        // request without losing the new callback.
        if (mCelebrityCallback != null)
        {
            var callback = mCelebrityCallback;
            mCelebrityCallback = null;
            callback(msg);
        }
    }

    public static void LeaderBoard(int campId)
    {
        // The camp id is kept so that the ranking panel knows which camp the reply belongs to.
        curCampId = campId;
        NET.GAME_REQ.Request_CampLeaderBoard(campId);
    }

    public static void OnLeaderBoard(PKS_ZC_CAMP_LEADERBOARD msg)
    {
        celebrityList.Clear();
        for (int i = 0; i < msg.Candidates.Count; i++)
            celebrityList.Add(new CampCelebrity(i, msg.Candidates[i]));
        celebrityRank = msg.Rank;
        isCelebrity = msg.IsCelebrity;
        celebrityOffset = msg.Offset;
        if (UI.IsPanelVisible<Panel_RankList>())
            UI.GetPanel<Panel_RankList>().Invalidate();
    }

    /// <summary>A camp title changed (a leader was elected): the leader flag follows.</summary>
    public static void OnChangeTitle(PKS_ZC_CHANGE_TITLE msg)
    {
        // Title changes of other characters do not touch the player's leader flag.
        if (msg.uid == PLAYER.current_character_uid)
            IsCampLeader = msg.IsCampLeader;
    }
}
