/*
 * Holds one other player's public data for the friend panels and sends the friend, heart and duel
 * requests about him. Its data comes from the constructor's source, either a friend list entry or
 * a detail reply, and SetEquipProp can fill or refresh it later; fields that a source lacks stay
 * empty or 0. Each request stores its optional callback and sets this object as Friends.curFriend.
 * The matching Result method changes the local flag only on SUCCESS, then passes the reply to the
 * callback whatever the result was.
 */
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// Another player as the friend features see him: from the friend, nearby or heart lists, from a
/// detail reply (with his equipment), or only by uid for an add or remove request.
/// </summary>
public class Friend : IFriend
{
    // Equipment slots that hold the camp, VIP and family badges.
    private const int CampBadgeSlot = 10;
    /// <summary>
    /// Read through GetEquipIDByIndex, so a badge is 0 when its slot is empty or when no equipment
    /// list has been loaded.
    /// </summary>
    private const int VIPBadgeSlot = 11;
    private const int FamilyBadgeSlot = 12;

    private int uid;
    private string name = string.Empty;
    private string jobId = string.Empty;
    private int level;
    private int rootId;
    private int power;
    private int fDegree;
    private string lastSendTime = string.Empty;
    private bool isReceiveHeart;
    private bool isSendHeart;
    private int camp;
    private int dummyHeadTop;
    private int lastMount;
    private string faceUrl = string.Empty;
    private string familyName = string.Empty;
    private List<PKS_ZC_EQUIP_SIMPLE_INFO> equipList = new List<PKS_ZC_EQUIP_SIMPLE_INFO>();

    /// <summary>
    /// Only one callback is held per request kind; a second request of the same kind replaces the
    /// first request's callback.
    /// </summary>
    private Callback_Request<PKS_ZC_ADD_FRIEND> addCallback;
    private Callback_Request<PKS_ZC_REMOVE_FRIEND> removeCallback;
    private Callback_Request<PKS_ZC_SEND_HEART> sendHeartCallback;
    private Callback_Request<PKS_ZC_RECEIVE_HEART> receiveHeartCallback;

    public Friend(int uid)
    {
        this.uid = uid;
        // Only the uid is known here. Name, job and the other data stay empty until SetEquipProp
        // fills them.
        IsMyFriend = Friends.GetFriend(uid) != null;
    }

    /// <summary>
    /// A list entry carries no camp, equipment or family name, so CampName is empty and every badge
    /// is 0 for a friend built this way.
    /// </summary>
    public Friend(FRIEND_SIMPLE_INFO info)
    {
        uid = info.uid;
        name = info.name;
        jobId = info.jobId;
        level = info.level;
        rootId = info.rootId;
        power = info.power;
        fDegree = info.fDegree;
        lastSendTime = info.lastSendTime;
        LastLoginTime = info.lastLoginTime;
        IsLogin = info.isLogin;
        isReceiveHeart = info.isReceiveHeart;
        isSendHeart = info.isSendHeart;
        faceUrl = info.faceUrl;
        IsMyFriend = Friends.GetFriend(uid) != null;
    }

    /// <summary>
    /// The detail reply does not set rootId, fDegree or the heart flags, so those stay at their
    /// defaults.
    /// </summary>
    public Friend(PKS_ZC_PLAYER_DETAIL_INFO info)
    {
        uid = info.uid;
        SetEquipProp(info);
        IsMyFriend = Friends.GetFriend(uid) != null;
    }

    public int Uid { get { return uid; } }

    public string Name { get { return name; } }

    public string JobId { get { return jobId; } }

    public int Level { get { return level; } }

    public int RootId { get { return rootId; } }

    public int Power { get { return power; } }

    public int FDegree { get { return fDegree; } }

    public string LastSendTime { get { return lastSendTime; } }

    public string LastLoginTime { get; set; }

    public bool IsLogin { get; set; }

    public bool IsMyFriend { get; set; }

    public bool IsReceiveHeart { get { return isReceiveHeart; } }

    public bool IsSendHeart { get { return isSendHeart; } }

    /// <summary>Sprite of the player's camp.</summary>
    public string CampName
    {
        get
        {
            // Sprite names for the two camps; any other camp value, including 0 when no detail has
            // been loaded, gives an empty name.
            if (camp == (int)Util.CampType.camp1)
                return "zylm";
            if (camp == (int)Util.CampType.camp2)
                return "hjwd";
            return string.Empty;
        }
    }

    public int DummyHeadTop { get { return dummyHeadTop; } }

    public int LastMount { get { return lastMount; } }

    public string FaceUrl { get { return faceUrl; } }

    public List<PKS_ZC_EQUIP_SIMPLE_INFO> EquipList { get { return equipList; } }

    public string FamilyName { get { return familyName; } }

    public int CampBadge { get { return GetEquipIDByIndex(CampBadgeSlot); } }

    public int VIPBadge { get { return GetEquipIDByIndex(VIPBadgeSlot); } }

    public int FamilyBadge { get { return GetEquipIDByIndex(FamilyBadgeSlot); } }

    public void AddFriend(Callback_Request<PKS_ZC_ADD_FRIEND> callback = null)
    {
        addCallback = callback;
        // Set before the request is sent, so that this object is current when the reply comes in.
        Friends.curFriend = this;
        NET.GAME_REQ.Request_AddFriend(uid);
    }

    public void AddFriendResult(PKS_ZC_ADD_FRIEND msg)
    {
        // IsMyFriend changes only on SUCCESS; the callback still receives failed replies.
        if (msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS)
            IsMyFriend = true;
        if (addCallback != null)
            addCallback(msg);
    }

    public void Remove(Callback_Request<PKS_ZC_REMOVE_FRIEND> callback = null)
    {
        removeCallback = callback;
        Friends.curFriend = this;
        NET.GAME_REQ.Request_RemoveFriend(uid);
    }

    public void RemoveResult(PKS_ZC_REMOVE_FRIEND msg)
    {
        if (msg.result == PKS_ZC_REMOVE_FRIEND.Result.SUCCESS)
            IsMyFriend = false;
        if (removeCallback != null)
            removeCallback(msg);
    }

    public void SendHeart(Callback_Request<PKS_ZC_SEND_HEART> callback = null)
    {
        sendHeartCallback = callback;
        Friends.curFriend = this;
        NET.GAME_REQ.Request_SendHeart(uid);
    }

    public void SendHeartResult(PKS_ZC_SEND_HEART msg)
    {
        if (msg.result == PKS_ZC_SEND_HEART.RESULT.SUCCESS)
            isSendHeart = true;
        if (sendHeartCallback != null)
            sendHeartCallback(msg);
    }

    public void ReceiveHeart(Callback_Request<PKS_ZC_RECEIVE_HEART> callback = null)
    {
        receiveHeartCallback = callback;
        Friends.curFriend = this;
        NET.GAME_REQ.Request_ReciveHeart(uid);
    }

    public void ReceiveHeartResult(PKS_ZC_RECEIVE_HEART msg)
    {
        if (msg.result == PKS_ZC_RECEIVE_HEART.RESULT.SUCCESS)
            isReceiveHeart = true;
        if (receiveHeartCallback != null)
            receiveHeartCallback(msg);
    }

    /// <summary>Challenges the player to a duel.</summary>
    public void AskFight()
    {
        NET.GAME_REQ.Request_PVPChallenge(uid);
    }

    /// <summary>The item type in an equipment slot, 0 when empty.</summary>
    public int GetEquipIDByIndex(int index)
    {
        // A linear search that returns the first entry with that slot index.
        foreach (PKS_ZC_EQUIP_SIMPLE_INFO equip in equipList)
        {
            if (equip.equipIndex == index)
                return equip.typeId;
        }
        return 0;
    }

    public void SetEquipProp(PKS_ZC_PLAYER_DETAIL_INFO info)
    {
        // Overwrites only the fields the detail reply carries, along with the whole equipment
        // list.
        name = info.name;
        jobId = info.jobId;
        level = info.level;
        power = info.power;
        camp = info.camp;
        dummyHeadTop = info.dummyHeadTop;
        lastMount = info.lastMount;
        faceUrl = info.faceUrl;
        familyName = info.familyName;
        BindEquipList(info.equipList);
    }

    /// <summary>Keeps the equipment sorted by slot, as the detail panel reads it.</summary>
    public void BindEquipList(List<PKS_ZC_EQUIP_SIMPLE_INFO> list)
    {
        // Sorting a copy leaves the reply's own list in its original order.
        equipList = new List<PKS_ZC_EQUIP_SIMPLE_INFO>(list);
        equipList.Sort((a, b) => a.equipIndex.CompareTo(b.equipIndex));
    }
}
