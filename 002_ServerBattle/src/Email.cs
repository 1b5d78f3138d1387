/*
 * Each request method stores its callback, makes this entry EmailManager.curEmail and sends a
 * request. When the reply arrives, EmailManager hands it to curEmail's matching Result method,
 * which updates the state and then runs the stored callback. Each kind of request keeps only one
 * callback. A second call before the reply replaces the first callback, and a reply goes to
 * whichever entry is curEmail at that moment.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// One entry of the mailbox: a mail (EmailType 0) that opens its text and attachments, or a
/// reward item (EmailType 1) waiting to be collected.
/// </summary>
public class Email : IEmail
{
    private int uid;
    private ulong rewardUid;
    private int emailType;
    private int type;
    private string title = string.Empty;
    private bool isRead;
    private bool isReceive;
    private string detail = string.Empty;
    private string senderName = string.Empty;
    private DateTime sendTime;
    private string delTime = string.Empty;
    private int count;
    private Data itemData;
    /// <summary>
    /// Both dictionaries map an id to a count. For a mail, DetailResult fills them. A reward item
    /// holds its single item in itemRewardDic from construction, which is what
    /// EmailManager.GetAllReward sums.
    /// </summary>
    private Dictionary<int, int> resRewardDic = new Dictionary<int, int>();
    private Dictionary<int, int> itemRewardDic = new Dictionary<int, int>();

    private Callback_Request<PKS_ZC_EMAIL_READ> detailCallback;
    private Callback_Request<PKS_ZC_ATTACHMENT_PICKUP> receiveCallback;
    private Callback_Request<PKS_ZC_UPDATE_EMAILITEMS> getCallback;

    /// <summary>A mail of the mailbox list.</summary>
    public Email(PKS_ZC_EMAIL_ITEM info)
    {
        emailType = 0;
        uid = info.Uid;
        type = info.Type;
        title = info.Title;
        senderName = info.SenderName;
        isRead = info.IsRead;
        isReceive = info.IsReceive;
        // DateTime.Parse reads SendTime with the current culture and throws FormatException on
        // text it cannot parse.
        sendTime = DateTime.Parse(info.SendTime);
    }

    /// <summary>A reward item to collect.</summary>
    public Email(PKS_ZC_EMAILITEM info)
    {
        emailType = 1;
        // A reward item gets type 1, so it never counts as a mail without attachments.
        type = 1;
        rewardUid = info.ItemUid;
        count = info.Count;
        sendTime = DateTime.Parse(info.SendTime);
        delTime = info.DelTime;
        // When the Card table has no row, itemData stays null and the table-based properties
        // return empty strings.
        itemData = DataListManager.inst.GetData("Card", info.TypeId);
        itemRewardDic[info.TypeId] = info.Count;
    }

    public int Uid { get { return uid; } }

    public ulong RewardUid { get { return rewardUid; } }

    public int EmailType { get { return emailType; } }

    /// <summary>0 for a mail without attachments.</summary>
    public int Type { get { return type; } }

    public string RewardName { get { return itemData == null ? string.Empty : itemData.GetString("ItemName"); } }

    public string Title { get { return title; } }

    public bool IsRead { get { return isRead; } }

    public bool IsReceive { get { return isReceive; } }

    public string Detail { get { return detail; } }

    public string SenderName { get { return senderName; } }

    public DateTime SendTime { get { return sendTime; } }

    public string DelTime { get { return delTime; } }

    public int Count { get { return count; } }

    public string Description { get { return itemData == null ? string.Empty : itemData.GetString("Description"); } }

    /// <summary>Sprite of a mail: opened or not.</summary>
    public string Icon { get { return isRead ? "mail_open" : "mail_close"; } }

    public string AtlasName { get { return itemData == null ? string.Empty : itemData.GetString("AtlasName"); } }

    public string IconName { get { return itemData == null ? string.Empty : itemData.GetString("icon"); } }

    /// <summary>
    /// A Quality of 3 gives "border3".
    /// </summary>
    public string BorderName { get { return itemData == null ? string.Empty : "border" + itemData.GetInt("Quality"); } }

    public Dictionary<int, int> ResRewardDic { get { return resRewardDic; } }

    public Dictionary<int, int> ItemRewardDic { get { return itemRewardDic; } }

    public void GetDetail(Callback_Request<PKS_ZC_EMAIL_READ> callback = null)
    {
        detailCallback = callback;
        // curEmail is set before the request so the reply reaches this entry.
        EmailManager.curEmail = this;
        UI.Wait();
        NET.GAME_REQ.Request_EmailDetail(uid);
    }

    public void DetailResult(PKS_ZC_EMAIL_READ msg)
    {
        if (!isRead)
        {
            isRead = true;
            // The unread count drops only on the first read and is clamped at 0.
            EmailManager.isEmailRedCnt = Math.Max(0, EmailManager.isEmailRedCnt - 1);
        }
        detail = msg.Content;
        // Clearing first means that reading a mail again keeps no stale entries.
        resRewardDic.Clear();
        foreach (PKS_ZC_REWARD_ITEM item in msg.ResRewards)
            resRewardDic[item.RewardId] = item.Number;
        itemRewardDic.Clear();
        foreach (PKS_ZC_REWARD_ITEM item in msg.ItemRewards)
            itemRewardDic[item.RewardId] = item.Number;
        if (detailCallback != null)
            detailCallback(msg);
    }

    /// <summary>Takes the attachments of a mail.</summary>
    public void Receive(Callback_Request<PKS_ZC_ATTACHMENT_PICKUP> callback = null)
    {
        receiveCallback = callback;
        EmailManager.curEmail = this;
        NET.GAME_REQ.Request_EmailAttachment(uid);
    }

    public void ReceiveResult(PKS_ZC_ATTACHMENT_PICKUP msg)
    {
        // Only a successful pickup marks the mail received, but the callback runs for every
        // result.
        if (msg.Result == PKS_ZC_ATTACHMENT_PICKUP.Results.RES_SUCC)
            isReceive = true;
        if (receiveCallback != null)
            receiveCallback(msg);
    }

    /// <summary>Collects a reward item.</summary>
    public void Get(Callback_Request<PKS_ZC_UPDATE_EMAILITEMS> callback = null)
    {
        getCallback = callback;
        EmailManager.curEmail = this;
        // false asks for this one item by rewardUid; EmailManager.GetAllReward sends 0 with true.
        NET.GAME_REQ.Request_EmailGet(rewardUid, false);
    }

    public void GetResult(PKS_ZC_UPDATE_EMAILITEMS msg)
    {
        // This marks the item collected without checking the reply's contents.
        isReceive = true;
        if (getCallback != null)
            getCallback(msg);
    }
}
