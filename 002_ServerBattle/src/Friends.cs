/*
 * Keeps the client's copies of the friend, nearby and heart lists and hands each server answer to
 * whoever asked for it. Each Get or Find method stores its caller's callback in one static slot
 * and sends a request, and the matching Result handler rebuilds the list and calls that slot, so a
 * second request before the answer replaces the first caller. Add, remove and heart answers are
 * passed to whatever curFriend holds when they arrive. Heart counters are checked against the
 * daily limits of FriendConfig row 1. A duel challenge keeps the challenger's uid and an answered
 * flag, so the dialog and the timer between them send one answer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using static NET;

/// <summary>
/// The friend lists (friends, players nearby, hearts of the day), searches and player details,
/// the hearts sent and received with their daily limits (FriendConfig table, row 1) and the duel
/// challenges between players.
/// </summary>
public static class Friends
{
    // Seconds the player has to answer a duel challenge before it is refused.
    private const float AnswerTime = 10f;

    /// <summary>
    /// Rebuilt whole by the Result handlers; OnAddFriend and OnRemoveFriend patch allFriends
    /// between two list answers.
    /// </summary>
    public static List<Friend> allFriends = new List<Friend>();
    public static List<Friend> allNearby = new List<Friend>();
    public static List<Friend> heartList = new List<Friend>();
    // The friend whose add, remove or heart request waits for its answer.
    public static IFriend curFriend;

    /// <summary>
    /// Set from each heart list answer and raised by one on each successful send or collect; the
    /// Can properties compare them with the limits.
    /// </summary>
    public static int SendHeartCnt;
    public static int ReceiveHeartCnt;
    // A new heart arrived since the heart list was last shown.
    private static bool mHasNewHeart;

    private static Callback_Request<PKS_ZC_FRIEND_LIST> mFriendListCallback;
    private static Callback_Request<PKS_ZC_PLAYER_NEARBY> mNearbyCallback;
    private static Callback_Request<PKS_ZC_HEART_LIST> mHeartListCallback;
    private static Callback_Request<PKS_ZC_PLAYER_DETAIL_INFO> mDetailCallback;
    private static Action<IFriend> mFindCallback;

    private static int mChallengerUid;
    private static bool mChallengeAnswered;

    /// <summary>
    /// Looked up again on every access, so the limits follow whatever the table holds at the time.
    /// </summary>
    private static Data Config { get { return DataListManager.inst.GetData("FriendConfig", 1); } }

    public static int FriendsMaxCnt { get { return Config.GetInt("FriendsMax"); } }

    public static int SendHeartLimit { get { return Config.GetInt("SendHeartLimit"); } }

    public static int ReciveHeartLimit { get { return Config.GetInt("ReceiveHeartLimit"); } }

    /// <summary>Friendship points that a heart gives.</summary>
    public static int FriendDegree { get { return Config.GetInt("HeartDegree"); } }

    public static bool CanAddFriend
    {
        get
        {
            // With a limit of 50 and 50 friends this returns false and shows the "full" message,
            // so reading the property has a visible side effect.
            if (allFriends.Count < FriendsMaxCnt)
                return true;
            UI.FloatingBox(TEXT.MESSAGE("FriendsFull"));
            return false;
        }
    }

    public static bool CanSendHeart { get { return SendHeartCnt < SendHeartLimit; } }

    public static bool CanReceiveHeart { get { return ReceiveHeartCnt < ReciveHeartLimit; } }

    public static bool IsShowRedDot { get { return mHasNewHeart || !IsReceiveAllHeart(); } }

    /// <summary>No heart of the list waits to be collected (or today's limit is reached).</summary>
    public static bool IsReceiveAllHeart()
    {
        // Once the limit is reached, waiting hearts no longer count, so the red dot can go off
        // even though some hearts are uncollected.
        if (!CanReceiveHeart)
            return true;
        foreach (Friend friend in heartList)
        {
            if (!friend.IsReceiveHeart)
                return false;
        }
        return true;
    }

    public static Friend GetFriend(int uid)
    {
        foreach (Friend friend in allFriends)
        {
            if (friend.Uid == uid)
                return friend;
        }
        return null;
    }

    public static void GetAllFriends(Callback_Request<PKS_ZC_FRIEND_LIST> callback)
    {
        mFriendListCallback = callback;
        NET.GAME_REQ.Request_FriendList();
    }

    public static void FriendListResult(PKS_ZC_FRIEND_LIST msg)
    {
        allFriends.Clear();
        foreach (FRIEND_SIMPLE_INFO info in msg.list)
        {
            Friend friend = new Friend(info);
            // Only entries built here are marked as friends; nearby, heart and search entries are
            // not.
            friend.IsMyFriend = true;
            allFriends.Add(friend);
        }
        // Online friends first, then by level.
        allFriends.Sort((a, b) => a.IsLogin != b.IsLogin ? (a.IsLogin ? -1 : 1) : b.Level.CompareTo(a.Level));
        // The callback answers its own request only: a later list may find its panel gone.
        Callback_Request<PKS_ZC_FRIEND_LIST> callback = mFriendListCallback;
        mFriendListCallback = null;
        if (callback != null)
            callback(msg);
    }

    public static void GetNearBy(Callback_Request<PKS_ZC_PLAYER_NEARBY> callback)
    {
        mNearbyCallback = callback;
        NET.GAME_REQ.Request_NearBy();
    }

    public static void NearByResult(PKS_ZC_PLAYER_NEARBY msg)
    {
        allNearby.Clear();
        foreach (FRIEND_SIMPLE_INFO info in msg.list)
            allNearby.Add(new Friend(info));
        // This slot is never cleared, so the same callback also gets every later nearby answer.
        if (mNearbyCallback != null)
            mNearbyCallback(msg);
    }

    public static void GetHeartList(Callback_Request<PKS_ZC_HEART_LIST> callback)
    {
        mHeartListCallback = callback;
        NET.GAME_REQ.Request_HeartList();
    }

    public static void HeartListResult(PKS_ZC_HEART_LIST msg)
    {
        heartList.Clear();
        foreach (FRIEND_SIMPLE_INFO info in msg.list)
            heartList.Add(new Friend(info));
        // The server's counts replace any local increments made since the last list.
        SendHeartCnt = msg.sendCnt;
        ReceiveHeartCnt = msg.receiveCnt;
        // Fetching the list counts as having seen the new hearts.
        mHasNewHeart = false;
        SortHearList();
        Callback_Request<PKS_ZC_HEART_LIST> callback = mHeartListCallback;
        mHeartListCallback = null;
        if (callback != null)
            callback(msg);
    }

    /// <summary>Hearts to collect first, then hearts to return, then the done ones.</summary>
    public static void SortHearList()
    {
        heartList.Sort((a, b) => HeartOrder(a).CompareTo(HeartOrder(b)));
    }

    private static int HeartOrder(Friend friend)
    {
        // A heart not yet collected ranks 0, one collected but not returned ranks 1, one both
        // collected and returned ranks 2. List.Sort is unstable, so entries of equal rank may
        // change places.
        if (!friend.IsReceiveHeart)
            return 0;
        if (!friend.IsSendHeart)
            return 1;
        return 2;
    }

    public static void Find(string name, Action<IFriend> callback)
    {
        mFindCallback = callback;
        NET.GAME_REQ.Request_SearchFriend(name);
    }

    public static void FindResult(PKS_ZC_SEARCH_FRIEND_INFO msg)
    {
        // A null info means no player matched, and the callback then receives null.
        IFriend found = msg.info == null ? null : new Friend(msg.info);
        if (mFindCallback != null)
            mFindCallback(found);
    }

    public static void GetDetail(int uid, Callback_Request<PKS_ZC_PLAYER_DETAIL_INFO> callback)
    {
        mDetailCallback = callback;
        NET.GAME_REQ.Request_FriendDetail(uid);
    }

    public static void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        // Equipment details are kept only for players already in allFriends; for anyone else the
        // message only reaches the callback.
        Friend friend = GetFriend(msg.uid);
        if (friend != null)
            friend.SetEquipProp(msg);
        if (mDetailCallback != null)
            mDetailCallback(msg);
    }

    public static void OnAddFriend(PKS_ZC_ADD_FRIEND msg)
    {
        if (curFriend != null)
            curFriend.AddFriendResult(msg);
        // The entry is added only on success, only when curFriend is a Friend, and only if its uid
        // is not already present, so repeated answers add no duplicates.
        if (msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS && curFriend is Friend && GetFriend(curFriend.Uid) == null)
            allFriends.Add((Friend)curFriend);
    }

    public static void OnRemoveFriend(PKS_ZC_REMOVE_FRIEND msg)
    {
        if (curFriend != null)
        {
            // All entries with the uid are removed before RemoveResult runs, so that call already
            // sees the shorter list.
            if (msg.result == PKS_ZC_REMOVE_FRIEND.Result.SUCCESS)
                allFriends.RemoveAll(friend => friend.Uid == curFriend.Uid);
            curFriend.RemoveResult(msg);
        }
    }

    public static void OnSendHeart(PKS_ZC_SEND_HEART msg)
    {
        // Local count only; the next heart list answer overwrites it.
        if (msg.result == PKS_ZC_SEND_HEART.RESULT.SUCCESS)
            SendHeartCnt++;
        if (curFriend != null)
            curFriend.SendHeartResult(msg);
        InvalidateFriendPanel(true, false);
    }

    public static void OnReceiveHeart(PKS_ZC_RECEIVE_HEART msg)
    {
        if (msg.result == PKS_ZC_RECEIVE_HEART.RESULT.SUCCESS)
            ReceiveHeartCnt++;
        if (curFriend != null)
            curFriend.ReceiveHeartResult(msg);
        InvalidateFriendPanel(false, true);
    }

    /// <summary>A friend sent the player a heart.</summary>
    public static void OnNotifyHeart(PKS_ZC_NOTIFY_HEART msg)
    {
        mHasNewHeart = true;
        UI.FloatingBox(string.Format(TEXT.MESSAGE("NotifyHeart"), msg.name));
        InvalidateFriendPanel(false, false);
    }

    public static void OnNewHeart(PKS_ZC_HAS_NEW_HEART msg)
    {
        mHasNewHeart = msg.hasNew;
        InvalidateFriendPanel(false, false);
    }

    private static void InvalidateFriendPanel(bool sentCnt, bool receiveCnt)
    {
        // Nothing is marked while the panel is hidden; it is expected to read fresh values when it
        // opens.
        if (!UI.IsPanelVisible<Panel_Friends>())
            return;
        Panel_Friends panel = UI.GetPanel<Panel_Friends>();
        panel.isInvalidateRedDot = true;
        // The flags are ORed, so marks set by earlier calls stay until the panel handles them.
        panel.isInvalidateSentCnt |= sentCnt;
        panel.isInvalidateReceCnt |= receiveCnt;
        panel.Invalidate();
    }

    /// <summary>Another player challenges the player to a duel.</summary>
    public static void OnAskPVPChallenge(PKS_ZC_ASK_PVP_CHALLENGE msg)
    {
        // A new challenge replaces the stored challenger and reopens answering.
        mChallengerUid = msg.sourceUid;
        mChallengeAnswered = false;
        UI.MessageBox_YesNo(string.Format(TEXT.MESSAGE("PVPChallengeAsk"), msg.sourceName), "MESSAGE_YES", "MESSAGE_NO", AnswerChallenge);
        Singleton<GameManager>.inst.OnAskPVPChallenge();
    }

    private static void AnswerChallenge(bool agree)
    {
        // Whichever comes first, the dialog's button or DoBoxTimer, sends the answer, and the
        // other one returns here.
        if (mChallengeAnswered)
            return;
        mChallengeAnswered = true;
        NET.GAME_REQ.Request_AnswerPVPChallenge(agree, mChallengerUid);
    }

    /// <summary>Refuses the duel challenge when no answer comes in time.</summary>
    public static IEnumerator DoBoxTimer()
    {
        // The caller has to run this as a coroutine. After 10 seconds it sends a refusal unless an
        // answer has already gone out.
        yield return new WaitForSeconds(AnswerTime);
        AnswerChallenge(false);
    }

    /// <summary>The answer to the player's own challenge.</summary>
    public static void OnPVPChallenge(PKS_ZC_PVP_CHALLENGE msg)
    {
        // Only a refusal is shown; an accepted challenge shows nothing here.
        if (!msg.agree)
            UI.FloatingBox(string.Format(TEXT.MESSAGE("PVPChallengeRefused"), msg.destName));
    }
}
