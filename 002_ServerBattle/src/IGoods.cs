using System;
using System.Collections.Generic;
using DataProperty;
using static NET;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

/// <summary>
/// One shop entry, bound to its shop through InitGoods. Price stands beside Price1 and Price2, and
/// Limit beside the settable LimitCnt.
/// </summary>
public interface IGoods
{
    void InitGoods(IShop shop, Data data);

    IShop myShop { get; }

    /// <summary>
    /// 商品名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 图标名称
    /// </summary>
    string IconName { get; }

    /// <summary>
    /// 图标图集
    /// </summary>
    string AtlasName { get; }

    /// <summary>
    /// 边框名称
    /// </summary>
    string BorderName { get; }

    /// <summary>
    /// 物品价格
    /// </summary>
    int Price { get; }

    /// <summary>
    /// 获取正在使用的货币类型 ID
    /// </summary>
    int CurrentCurrenciesType { get; }

    /// <summary>
    /// 拥有的数量
    /// </summary>
    int HaveNum { get; }

    /// <summary>
    /// 是否已经购买
    /// </summary>
    bool IsBuy { get; set; }

    /// <summary>
    /// 是否有足够的钱
    /// </summary>
    bool fullmoney { get; }

    /// <summary>
    /// 物品描述
    /// </summary>
    string Describe { get; }

    /// <summary>
    /// 特殊描述
    /// </summary>
    string SpecDescribe { get; }

    /// <summary>
    /// 每次刷新出的数量
    /// </summary>
    int Num { get; }

    /// <summary>
    /// 物品ID
    /// </summary>
    int TypeId { get; }

    /// <summary>
    /// 剩余数量
    /// </summary>
    int Max { get; }

    /// <summary>
    /// 限购数量
    /// </summary>
    int Limit { get; }

    /// <summary>
    /// 比例，配表新增
    /// </summary>
    string Ratio { get; }

    /// <summary>
    /// CheckCoin takes a count, so it can check the cost of more than one unit.
    /// </summary>
    bool CheckCoin(int count);

    int GetBuyMax();

    /// <summary>
    /// 购买商品接口  回调函数
    /// </summary>
    /// <param name="callback"></param>
    void Buy(Callback_Request<PKS_CC_CARD_BUY> callback);

    /// <summary>
    /// Both Buy overloads take a PKS_CC_CARD_BUY callback, and ResBuy takes that same packet.
    /// </summary>
    void Buy(int _num, Callback_Request<PKS_CC_CARD_BUY> callback);
    void ResBuy(PKS_CC_CARD_BUY msg);

    int TypeForFrame { get; }

    int ItemType { get; }

    int FamilyLimitLevel { get; set; }

    string LimitInfo { get; set; }

    bool IsPromotion { get; set; }

    int ConditionID { get; }

    /// <summary>
    /// RestTime is a span and EndTime a point in time. Both are settable, so set them together.
    /// </summary>
    TimeSpan RestTime { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    /// <value>The end time.</value>
    DateTime EndTime { get; set; }

    /// <summary>
    /// 限购数量
    /// </summary>
    int LimitCnt { get; set; }

    /// <summary>
    /// 可购买需要的VIP等级
    /// </summary>
    int VIPLevel { get; }

    /// <summary>
    /// 原价
    /// </summary>
    int Price1 { get; }
    /// <summary>
    /// 现价
    /// </summary>
    int Price2 { get; }

    /// <summary>
    /// 奖励列表（PetDmgReward）
    /// </summary>
    List<PLAYER.RewardInfo> RewardList { get; }
    void Reset();

    /// <summary>
    /// 商品 ItemID
    /// </summary>
    int ID { get; }
}
