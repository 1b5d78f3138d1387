using System.Collections.Generic;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// A player in the friend list. AddFriend, Remove, SendHeart and ReceiveHeart each pair with a
/// Result method taking the packet their callback receives. GetEquipIDByIndex indices 0 to 5 match
/// EUIP_TYPE Weapon to Shoes.
/// </summary>
public interface IFriend
{
    /// <summary>
    /// 角色ID
    /// </summary>
    int Uid { get; }

    /// <summary>
    /// 角色名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 职业ID
    /// </summary>
    string JobId { get; }

    /// <summary>
    /// 等级
    /// </summary>
    int Level { get; }

    /// <summary>
    /// 头像框ID
    /// </summary>
    int RootId { get; }

    /// <summary>
    /// 战力值
    /// </summary>
    int Power { get; }

    /// <summary>
    /// 亲密度
    /// </summary>
    int FDegree { get; }

    /// <summary>
    /// 最后送心时间
    /// </summary>
    string LastSendTime { get; }

    /// <summary>
    /// 最后登录时间
    /// </summary>
    string LastLoginTime { get; set; }

    /// <summary>
    /// IsLogin, IsMyFriend and LastLoginTime are settable, unlike the other profile fields, so they
    /// can be updated in place.
    /// </summary>
    bool IsLogin { get; set; }

    bool IsMyFriend { get; set; }

    /// <summary>
    /// 是否领取爱心
    /// </summary>
    bool IsReceiveHeart { get; }

    /// <summary>
    /// 是否送出爱心
    /// </summary>
    bool IsSendHeart { get; }

    /// <summary>
    /// 阵营名字
    /// </summary>
    string CampName { get; }

    /// <summary>
    /// 头顶ID
    /// </summary>
    int DummyHeadTop { get; }

    /// <summary>
    /// 坐骑ID编码
    /// </summary>
    int LastMount { get; }

    /// <summary>
    /// 头像URL编码
    /// </summary>
    string FaceUrl { get; }

    /// <summary>
    /// 装备信息
    /// </summary>
    List<PKS_ZC_EQUIP_SIMPLE_INFO> EquipList { get; }

    string FamilyName { get; }
    int CampBadge { get; }
    int VIPBadge { get; }
    int FamilyBadge { get; }


    /// <summary>
    /// 添加好友
    /// </summary>
    /// <param name="callback"></param>
    void AddFriend(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND> callback = null);
    void AddFriendResult(Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND msg);

    /// <summary>
    /// 移除好友
    /// </summary>
    /// <param name="callback"></param>
    void Remove(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_FRIEND> callback = null);
    void RemoveResult(Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_FRIEND msg);

    /// <summary>
    /// 送出爱心
    /// </summary>
    /// <param name="callback"></param>
    void SendHeart(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART> callback = null);
    void SendHeartResult(Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART msg);

    /// <summary>
    /// 领取爱心
    /// </summary>
    /// <param name="callback"></param>
    void ReceiveHeart(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_RECEIVE_HEART> callback = null);
    void ReceiveHeartResult(Message.Server.Game.Protocol.ZC.PKS_ZC_RECEIVE_HEART msg);

    /// <summary>
    /// 请求挑战
    /// </summary>
    void AskFight();

    /// <summary>
    /// 获取身上的装备 根据索引  0 武器 1 项链 2 盔甲 3 戒指 4护腕 5鞋子
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    int GetEquipIDByIndex(int index);

    /// <summary>
    /// SetEquipProp reads a full PKS_ZC_PLAYER_DETAIL_INFO. BindEquipList takes only the simple
    /// list that EquipList exposes.
    /// </summary>
    void SetEquipProp(PKS_ZC_PLAYER_DETAIL_INFO info);

    void BindEquipList(List<PKS_ZC_EQUIP_SIMPLE_INFO> list);
}
