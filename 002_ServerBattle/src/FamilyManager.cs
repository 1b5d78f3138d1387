/*
 * Keeps the client's family state behind one lazily created instance: UI actions become
 * NET.GAME_REQ calls through the Send and Request methods, and the On/Rec methods apply the
 * server's replies to FamilyList, CurInfo, CurMemInfo or the RealTime values. After a reply, the
 * handlers refresh Panel_Camp's family page, another open panel, or the Action callbacks that
 * panels set, so a panel must set its callback before the request whose reply it waits for. Lists
 * arrive in pages: a fresh request restarts its page counter at 0, and the next-page methods stop
 * once the loaded count reaches the server's total. Release returns every field to its empty state
 * and drops all callbacks.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

/// <summary>
/// The family (guild): the families to join and the search among them, the player's family with
/// its members, applications, titles, texts, blessings and practice room, and the family ranking.
/// The family id, title and level that the server pushes at any time are the RealTime values
/// (RealTimeFamilyId -1 when the player has no family).
/// </summary>
public class FamilyManager
{
    /// <summary>
    /// Content kinds sent by SendDeclaration and SendAnnounce, and matched again in
    /// OnRecEditContent to decide which text the reply replaces; any other kind in a reply is
    /// ignored.
    /// </summary>
    private const int DeclarationType = 1;
    private const int AnnouncementType = 2;

    private static FamilyManager mInst;

    /// <summary>
    /// Created on first access and never replaced; Release resets its fields instead, so references
    /// held elsewhere stay valid.
    /// </summary>
    public static FamilyManager Inst
    {
        get
        {
            if (mInst == null)
                mInst = new FamilyManager();
            return mInst;
        }
    }

    public int RealTimeFamilyId = -1;
    public int RealTimeTitle;
    public int RealTimeLevel;
    /// <summary>
    /// Set from the server's count when the apply list arrives and from the remaining list after
    /// applications are answered; OnQuit and Release clear it.
    /// </summary>
    public bool HasApplyEvent;
    // The blessing panel was opened from a quest, so it shows its effect.
    public bool BlessOpenInQuest;

    // Families to join, by id, of TotalCnt in all.
    public Dictionary<int, FamilyInfo> FamilyList = new Dictionary<int, FamilyInfo>();
    /// <summary>
    /// Server's total of joinable families; RequestNextFamilyPage stops asking once FamilyList
    /// holds this many.
    /// </summary>
    public int TotalCnt;
    // The player's family and the player as its member.
    public FamilyInfo CurInfo;
    public FamilyMemberInfo CurMemInfo;

    public List<FamilyInfo> RankList = new List<FamilyInfo>();
    public FamilyInfo RankOwnInfo;

    public Dictionary<int, PracticeInfo> PracticeList = new Dictionary<int, PracticeInfo>();
    public FamilyHelp Help = new FamilyHelp();

    public Action<List<ApplyInfo>> OnApplyList;
    public Action<string> OnSaveDeclaration;
    public Action<string> OnSaveAnnounce;
    public Action<int, int> OnRefreshExp;
    public Action OnRefreshMat;

    /// <summary>
    /// One counter serves both the family list pages and the member pages, since both go through
    /// the same FamilyInfo request; RequestFamliyPage puts it back to 0.
    /// </summary>
    private int mFamilyPage;
    private int mApplyPage;

    public bool FunctionOpen()
    {
        return Util.Verification.Verify(FUNCTION_OPEN_CONDITION.FAMILY, PLAYER.CurrentActor);
    }

    public bool PlayerIsTop()
    {
        return CurMemInfo != null && CurMemInfo.JobType == FamilyMemberInfo.Type.Top;
    }

    public bool IsSecond()
    {
        return CurMemInfo != null && CurMemInfo.JobType == FamilyMemberInfo.Type.Second;
    }

    public int GetCreateCost()
    {
        // The cost is read from the FamilyConfig table's row with id 1.
        return DataListManager.inst.GetData("FamilyConfig", 1).GetInt("CreateCost");
    }

    public List<FamilyInfo> GetFamilyList()
    {
        // A copy, so sorting it (ContributionSort) leaves the dictionary untouched.
        return new List<FamilyInfo>(FamilyList.Values);
    }

    /// <summary>Highest lifetime contribution first.</summary>
    public void ContributionSort(List<FamilyInfo> list)
    {
        list.Sort((a, b) => b.HistoryContribution.CompareTo(a.HistoryContribution));
    }

    /// <summary>The members by title (leader first), then by contribution.</summary>
    public List<FamilyMemberInfo> GetMemberList(Dictionary<int, FamilyMemberInfo> memDic)
    {
        List<FamilyMemberInfo> list = new List<FamilyMemberInfo>(memDic.Values);
        // Members with different titles are ordered by ascending JobType value; within the same
        // title, higher lifetime contribution comes first.
        list.Sort((a, b) => a.JobType != b.JobType ? a.JobType.CompareTo(b.JobType) : b.HistoryContribution.CompareTo(a.HistoryContribution));
        return list;
    }

    /// <summary>How long ago a time was, as the member lists show it.</summary>
    public string LastLoginTime(DateTime time)
    {
        // Uses whole-unit integer division, so 400 days gives "1" year, 45 days gives 1 month and
        // 29 days gives 29 days. Under an hour it shows minutes with a floor of 1, so 20 seconds
        // reads as 1 minute. A time in the future also falls through to "1 minute", because its
        // negative parts fail every greater-than-zero test.
        TimeSpan ts = DateTime.Now - time;
        if (ts.Days / 365 > 0)
            return ts.Days / 365 + TEXT.LABEL("YEAR") + TEXT.LABEL("BEFORE");
        if (ts.Days / 30 > 0)
            return ts.Days / 30 + TEXT.LABEL("Month1") + TEXT.LABEL("BEFORE");
        if (ts.Days > 0)
            return ts.Days + TEXT.LABEL("DAYS") + TEXT.LABEL("BEFORE");
        if (ts.Hours > 0)
            return ts.Hours + TEXT.LABEL("HOURS") + TEXT.LABEL("BEFORE");
        return Math.Max(1, ts.Minutes) + TEXT.LABEL("MINUTES") + TEXT.LABEL("BEFORE");
    }

    /// <summary>The first page: the player's family, or the families to join.</summary>
    public void RequestFamliyPage()
    {
        // Restarting at page 0 lets a later RequestNextFamilyPage continue from page 1.
        mFamilyPage = 0;
        NET.GAME_REQ.FamilyInfo(mFamilyPage);
    }

    public void RequestNextFamilyPage()
    {
        // With 20 of 45 families loaded, page 1 is requested next. An empty list with TotalCnt 0
        // asks for nothing.
        if (FamilyList.Count >= TotalCnt)
            return;
        NET.GAME_REQ.FamilyInfo(++mFamilyPage);
    }

    public void RequestNextMemberPage(FamilyInfo info)
    {
        // Stops when all of the family's members are loaded or when there is no family info.
        if (info == null || info.MemDic.Count >= info.TotalMemCnt)
            return;
        NET.GAME_REQ.FamilyInfo(++mFamilyPage);
    }

    /// <summary>The family page shows the player's family (detail) or the families to join.</summary>
    public void UpdateFamilyPage(bool detail)
    {
        // Does nothing while the camp panel is hidden; the data stays here for the next time the
        // panel is opened.
        if (UI.IsPanelVisible<Panel_Camp>())
            UI.GetPanel<Panel_Camp>().InitPage2(detail);
    }

    public void SendSearchInfo(string name)
    {
        NET.GAME_REQ.FamilySearch(name);
    }

    public void OnSearchResult(List<FamilyInfo> list, bool isEnemy)
    {
        if (UI.IsPanelVisible<Panel_Camp>())
            UI.GetPanel<Panel_Camp>().UpdateFamilySearch(list ?? new List<FamilyInfo>(), isEnemy);
    }

    /// <summary>Applies to the family (0: to all open to the player).</summary>
    public void RequsetApplyFamily(int fid)
    {
        // Shows the wait indicator until the join reply arrives.
        UI.Wait();
        NET.GAME_REQ.FamilyJoin(fid);
    }

    public void OnRecApplyFamily(List<int> fids)
    {
        // Only families already in FamilyList are marked; ids from the server that are not loaded
        // are skipped.
        foreach (int fid in fids)
        {
            FamilyInfo info;
            if (FamilyList.TryGetValue(fid, out info))
                info.Applied = true;
        }
        UpdateFamilyPage(false);
    }

    public void SendCreateInfo(string name, string declaration)
    {
        NET.GAME_REQ.FamilyCreate(name, declaration);
    }

    /// <summary>After a create reply: the create panel closes and the family page is fetched again.</summary>
    public void OnCreateCB()
    {
        UI.SetVisiblePanel<Panel_FamilyCreate>(false);
        // Cleared so the page fetched next is not mixed with families listed before the player had
        // a family.
        FamilyList.Clear();
        RequestFamliyPage();
    }

    public void Quit()
    {
        // The leader gets a different confirmation text. Nothing is cleared here; the local state
        // is reset in OnQuit when the server confirms.
        string text = PlayerIsTop() ? TEXT.MESSAGE("FamilyQuitTop") : TEXT.MESSAGE("FamilyQuitConfirm");
        UI.MessageBox_YesNo(text, "MESSAGE_YES", "MESSAGE_NO", isYes =>
        {
            if (isYes)
                NET.GAME_REQ.FamilyQuit();
        });
    }

    public void OnQuit()
    {
        CurInfo = null;
        CurMemInfo = null;
        RealTimeFamilyId = -1;
        RealTimeTitle = 0;
        RealTimeLevel = 0;
        HasApplyEvent = false;
        // Runs after the RealTime values are reset, so the chat sees a player without a family.
        ChatManager.Inst.UpdateFamilyChannel();
        FamilyList.Clear();
        RequestFamliyPage();
    }

    public void SendRequestApplyList()
    {
        mApplyPage = 0;
        // RecApplyListCB appends pages, so the list is emptied before page 0 is requested again.
        if (CurInfo != null)
            CurInfo.ApplyList.Clear();
        NET.GAME_REQ.FamilyApplyList(mApplyPage);
    }

    public void SendRequsetNextApplyList()
    {
        // Stops once the loaded applications reach AppliedCnt. A negative AppliedCnt, or no
        // CurInfo, never stops the request.
        if (CurInfo != null && CurInfo.AppliedCnt >= 0 && CurInfo.ApplyList.Count >= CurInfo.AppliedCnt)
            return;
        NET.GAME_REQ.FamilyApplyList(++mApplyPage);
    }

    public void RecApplyListCB(List<ApplyInfo> list, int applyCount)
    {
        if (CurInfo == null)
            return;
        // Pages accumulate; the callback receives the whole list loaded so far.
        CurInfo.ApplyList.AddRange(list);
        CurInfo.AppliedCnt = applyCount;
        HasApplyEvent = applyCount > 0;
        if (OnApplyList != null)
            OnApplyList(CurInfo.ApplyList);
    }

    public void SendAcceptMsg(int uid)
    {
        NET.GAME_REQ.FamilyAcceptApply(uid, true);
    }

    public void SendAcceptAll()
    {
        NET.GAME_REQ.FamilyAcceptApply(0, true);
    }

    public void SendClearAll()
    {
        NET.GAME_REQ.FamilyAcceptApply(0, false);
    }

    /// <summary>Applications answered: they leave the list and the accepted join the family.</summary>
    public void OnRecAcceptMsg(List<int> removeApplyList, List<FamilyMemberInfo> newMemList)
    {
        if (CurInfo == null)
            return;
        // Every uid in the reply leaves the list, whether it was accepted or refused.
        CurInfo.ApplyList.RemoveAll(apply => removeApplyList.Contains(apply.Uid));
        // The server total is lowered by the number removed, but never below 0, and only while it
        // is positive. For example, 3 minus 5 removed gives 0.
        if (CurInfo.AppliedCnt > 0)
            CurInfo.AppliedCnt = Math.Max(0, CurInfo.AppliedCnt - removeApplyList.Count);
        foreach (FamilyMemberInfo mem in newMemList)
        {
            // New members are stored by uid and each one raises the member total.
            CurInfo.MemDic[mem.Uid] = mem;
            CurInfo.TotalMemCnt++;
        }
        // Here the flag follows what is still listed locally, not AppliedCnt.
        HasApplyEvent = CurInfo.ApplyList.Count > 0;
        if (UI.IsPanelVisible<Panel_FamilyApplyList>())
            UI.GetPanel<Panel_FamilyApplyList>().RemoveApplyInfo(removeApplyList);
        UpdateFamilyPage(true);
    }

    public void SendAssign(int uid, FamilyMemberInfo.Type title)
    {
        NET.GAME_REQ.FamilyChangeTitle(uid, (int)title);
    }

    public void OnRecAssign(int memberUid, int memberTitle, int myTitle)
    {
        // Stored before the CurInfo check, so the player's title stays current even without loaded
        // family details.
        RealTimeTitle = myTitle;
        if (CurInfo == null)
            return;
        FamilyMemberInfo member;
        if (CurInfo.MemDic.TryGetValue(memberUid, out member))
        {
            member.JobType = (FamilyMemberInfo.Type)memberTitle;
            // A member promoted to Top becomes the family's TopOne. The player's own new title is
            // applied from myTitle just below.
            if (member.JobType == FamilyMemberInfo.Type.Top)
                CurInfo.TopOne = member;
        }
        if (CurMemInfo != null)
            CurMemInfo.JobType = (FamilyMemberInfo.Type)myTitle;
        UpdateFamilyPage(true);
    }

    public void SendKick(int uid)
    {
        NET.GAME_REQ.FamilyKick(uid);
    }

    public void OnRecKick(int uid)
    {
        if (CurInfo == null)
            return;
        // The total drops only if the kicked uid was actually in the loaded members.
        if (CurInfo.MemDic.Remove(uid))
            CurInfo.TotalMemCnt--;
        UpdateFamilyPage(true);
    }

    public void SendDeclaration(string text)
    {
        NET.GAME_REQ.FamilyEditContent(DeclarationType, text);
    }

    public void SendAnnounce(string text)
    {
        NET.GAME_REQ.FamilyEditContent(AnnouncementType, text);
    }

    public void OnRecEditContent(int type, string content)
    {
        // The stored text changes only when family info is loaded, but the save callback runs
        // either way.
        if (type == DeclarationType)
        {
            if (CurInfo != null)
                CurInfo.Declaration = content;
            if (OnSaveDeclaration != null)
                OnSaveDeclaration(content);
        }
        else if (type == AnnouncementType)
        {
            if (CurInfo != null)
                CurInfo.Announcement = content;
            if (OnSaveAnnounce != null)
                OnSaveAnnounce(content);
        }
    }

    public void SendGoldBless()
    {
        NET.GAME_REQ.FamilyBless(false);
    }

    public void SendDiamondBless()
    {
        NET.GAME_REQ.FamilyBless(true);
    }

    /// <summary>Frees the frozen family contribution.</summary>
    public void SendUnlcok()
    {
        NET.GAME_REQ.FamilyUnlockContribution();
    }

    /// <summary>The practice entries (FamilyPracticeProp table: name, property, family level that unlocks it).</summary>
    public void InitPractice()
    {
        // The table is read only once; Release empties the list, so it is read again after that.
        if (PracticeList.Count > 0)
            return;
        DataList list = DataListManager.inst.GetDataList("FamilyPracticeProp");
        for (int i = 0; i < list.Count; i++)
        {
            Data data = list.GetByIndex(i);
            PracticeInfo info = new PracticeInfo();
            info.Index = data.ID;
            info.Name = data.Name;
            info.PropName = data.GetString("PropName");
            info.UnlockLevel = data.GetInt("UnlockLevel");
            PracticeList[info.Index] = info;
        }
    }

    public void SendPracticeInfo()
    {
        // Loads the entries first, so OnRecPracticeInfo has entries to fill in when the reply
        // arrives.
        InitPractice();
        NET.GAME_REQ.FamilyPracticeInfo();
    }

    /// <summary>The practice levels came: the practice room opens on them.</summary>
    public void OnRecPracticeInfo()
    {
        if (CurInfo == null)
            return;
        // Each entry reads its own level data before the practice panel is shown; without a family
        // neither happens.
        foreach (PracticeInfo info in PracticeList.Values)
            info.GetInfo();
        UI.GetPanel<Panel_FamilyPractice>().SetVisible(true);
    }

    public void SendPractice(int index, bool single, bool useItem)
    {
        NET.GAME_REQ.FamilyPractice(index, useItem, single);
    }

    public void OnRecPractice(int exp, int multiple)
    {
        if (OnRefreshExp != null)
            OnRefreshExp(exp, multiple);
    }

    public void SendRank(int camp)
    {
        NET.GAME_REQ.FamilyRank(camp);
    }

    /// <summary>The ranking came: the family ranking tab shows it.</summary>
    public void OnRecRank()
    {
        // Finds the first ListItem_FamilyRankItem in the scene; if none exists, the ranking stays
        // stored with no refresh.
        ListItem_FamilyRankItem item = UnityEngine.Object.FindObjectOfType(typeof(ListItem_FamilyRankItem)) as ListItem_FamilyRankItem;
        if (item != null)
            item.Refresh();
    }

    public void Release()
    {
        RealTimeFamilyId = -1;
        RealTimeTitle = 0;
        RealTimeLevel = 0;
        HasApplyEvent = false;
        BlessOpenInQuest = false;
        FamilyList.Clear();
        TotalCnt = 0;
        CurInfo = null;
        CurMemInfo = null;
        RankList.Clear();
        RankOwnInfo = null;
        PracticeList.Clear();
        // A new helper replaces the old one instead of clearing it. The page counters are left
        // alone, because each fresh request resets them.
        Help = new FamilyHelp();
        OnApplyList = null;
        OnSaveDeclaration = null;
        OnSaveAnnounce = null;
        OnRefreshExp = null;
        OnRefreshMat = null;
    }
}
