using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// Extends DropInfo, so every item also exposes its icon and drop positions.
/// </summary>
public interface IItems : DropInfo
{

    /// <summary>
    /// 仓库中的数量
    /// </summary>
    int CurrentCount { get; }

    /// <summary>
    /// 品质
    /// </summary>
    int Quality { get; }

    /// <summary>
    /// 物品/卷轴ID【 ItemID  /  ScrollID】
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 合成物品/卷轴  
    /// </summary>
    void Combine(Callback_Request<PKS_ZC_ITEM_COMBIN> callback = null);
    /// <summary>
    /// Takes the PKS_ZC_ITEM_COMBIN packet that Combine's callback receives. INeedMaterial.Combine
    /// uses the same packet type.
    /// </summary>
    void ResCombine(PKS_ZC_ITEM_COMBIN pks);

    /// <summary>
    /// 分解物品
    /// </summary>
    void Decompose(Callback_Request<PKS_ZC_ITEM_UNRAVEL> callback = null);
    void ResDecompose(PKS_ZC_ITEM_UNRAVEL pks);

    /// <summary>
    /// 物品是否可以合成
    /// </summary>
    bool CanCombine { get; }

    /// <summary>
    /// 合成所需要的材料
    /// </summary>
    List<INeedMaterial> NeedList { get; }

}
