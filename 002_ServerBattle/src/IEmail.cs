using UnityEngine;
using System;
using System.Collections.Generic;
using static NET;
/// <summary>
/// Each request is paired with a Result method taking the packet its callback names: GetDetail with
/// DetailResult, Receive with ReceiveResult, and Get with GetResult. Both reward dictionaries map
/// int keys to int counts.
/// </summary>
public interface IEmail
{

    int Uid { get; }
    /// <summary>
    /// RewardUid is a ulong while Uid is an int, so the two ids cannot be swapped for each other.
    /// </summary>
    ulong RewardUid { get; }
    int EmailType { get; }

    int Type { get; }

    /// <summary>
    /// 邮件姓名
    /// </summary>
    string RewardName { get; }

    /// <summary>
    /// 邮件标题
    /// </summary>
    string Title { get; }

    /// <summary>
    /// 是否是已读
    /// </summary>
    bool IsRead { get; }

    /// <summary>
    /// 是否是领取
    /// </summary>
    bool IsReceive { get; }

    /// <summary>
    /// 详情
    /// </summary>
    string Detail { get; }

    /// <summary>
    /// 邮件发送者
    /// </summary>
    string SenderName { get; }

    /// <summary>
    /// 邮件发送时间
    /// </summary>
    DateTime SendTime { get; }

    /// <summary>
    /// 删除时间
    /// </summary>
    string DelTime { get; }

    /// <summary>
    /// 邮件中绑定的奖励的数量
    /// </summary>
    int Count { get; }

    /// <summary>
    /// 邮件中奖励物品的描述
    /// </summary>
    string Description { get; }

    /// <summary>
    /// 邮件中的奖励物品ICON
    /// </summary>
    string Icon { get; }

    /// <summary>
    /// 邮件中的的奖励物品图集名
    /// </summary>
    string AtlasName { get; }

    /// <summary>
    /// 邮件中的奖励物品图标名
    /// </summary>
    string IconName { get; }

    /// <summary>
    /// 邮件中的奖励物品边框名
    /// </summary>
    string BorderName { get; }

    /// <summary>
    /// 货币奖励字典
    /// </summary>
    Dictionary<int, int> ResRewardDic { get; }

    /// <summary>
    /// 物品奖励字典
    /// </summary>
    Dictionary<int, int> ItemRewardDic { get; }

    /// <summary>
    /// 获取邮件详情
    /// </summary>
    /// <param name="callback"></param>
    void GetDetail(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_EMAIL_READ> callback = null);
    void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_EMAIL_READ msg);

    /// <summary>
    /// 若邮件附件存在，所绑定的物品和资源
    /// 点击领取该邮件中的附件物品和资源
    /// </summary>
    /// <param name="callback"></param>
    void Receive(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_ATTACHMENT_PICKUP> callback = null);
    void ReceiveResult(Message.Server.Game.Protocol.ZC.PKS_ZC_ATTACHMENT_PICKUP msg);

    /// <summary>
    /// 邮件中的物品操作
    /// </summary>
    /// <param name="callback"></param>
    void Get(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_EMAILITEMS> callback = null);
    void GetResult(Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_EMAILITEMS msg);
}
