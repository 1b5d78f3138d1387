using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.ZC;
using static NET;

using System.Collections.Generic;
using UnityEngine;
using DataProperty;

/// <summary>
/// A book has up to three attributes, A1 to A3. A2 and A3 are opened by separate requests, either
/// singly or together.
/// </summary>
public interface IAbiltyBook
{

    AbiltyAttribute A1 { get; set; }

    AbiltyAttribute A2 { get; set; }

    AbiltyAttribute A3 { get; set; }

    /// <summary>
    /// 获取该能力书所属的ID
    /// </summary>
    int ID { get; }
    int Position { get; }

    int SubType { get; }

    /// <summary>
    /// Init reads the same PKS_ZC_AbilityBook packet that Open delivers to its callback.
    /// </summary>
    void Init(PKS_ZC_AbilityBook item);

    /// <summary>
    /// PetNode is settable, so a book can be attached to its node after Init.
    /// </summary>
    IPetNode PetNode { get; set; }
    int VirtueRequire { get; }
    Data SlotData { get; }

    /// <summary>
    /// 重铸接口，times:重铸的次数
    /// </summary>
    /// <param name="isLockA1"></param>
    /// <param name="isLockA2"></param>
    /// <param name="isLockA3"></param>
    /// <param name="times"></param>
    /// <param name="callback"></param>
    void Recast(bool isLockA1, bool isLockA2, bool isLockA3, int times, Callback_Request<PKS_ZC_RecastResult> callback = null);
    /// <summary>
    /// 玩家选择重铸结果接口
    /// </summary>
    /// <param name="recastnum"></param>
    /// <param name="callback"></param>
    void ChooseAbilityRecast(int recastnum, Callback_Request<PKS_ZC_RecastResult> callback = null);
    /// <summary>
    /// Each request here has a Res method taking the packet named in its callback. Recast and
    /// ChooseAbilityRecast both use PKS_ZC_RecastResult, which ResRecast takes.
    /// </summary>
    void ResRecast(PKS_ZC_RecastResult pks);

    /// <summary>
    /// Opens the ability attribute2.
    /// </summary>
    /// <param name="callback">Callback.</param>
    void OpenAbilityAttribute2(Callback_Request<PKS_ZC_AbilityOpenSlot2> callback = null);
    void ResOpenAbilityAttribute2(PKS_ZC_AbilityOpenSlot2 callback);

    /// <summary>
    /// Opens the ability attribute3.
    /// </summary>
    /// <param name="callback">Callback.</param>
    void OpenAbilityAttribute3(Callback_Request<PKS_ZC_AbilityOpenSlot3> callback = null);
    void ResOpenAbilityAttribute3(PKS_ZC_AbilityOpenSlot3 callback);

    /// <summary>
    /// Opens the ability attribute2and3.
    /// </summary>
    /// <param name="callback">Callback.</param>
    void OpenAbilityAttribute2And3(Callback_Request<PKS_ZC_AbilityOpenSlot2And3> callback = null);
    void ResOpenAbilityAttribute2And3(PKS_ZC_AbilityOpenSlot2And3 callback);

    /// <summary>
    /// Opens the ability book.
    /// </summary>
    /// <param name="callback">Callback.</param>
    void Open(Callback_Request<PKS_ZC_AbilityBook> callback = null);
    void ResOpen(PKS_ZC_AbilityBook pks);

    List<IStar> Stars { get; }

    int Quality { get; }

    /// <summary>
    /// Marked Obsolete, so every use of it is flagged with a warning at build time.
    /// </summary>
    [System.Obsolete]
    void RecastResult(PKS_ZC_AbilityBook item);

    int PropOpenFee1 { get; }
    int PropOpenFee2 { get; }

    /// <summary>
    /// Lock costs come in a plain set and an X10 set. Their suffixes count from 0, while the
    /// attributes count from 1.
    /// </summary>
    int CostLock0 { get; }
    int CostLock1 { get; }
    int CostLock2 { get; }

    int CostLock0X10 { get; }
    int CostLock1X10 { get; }
    int CostLock2X10 { get; }

    int BookID { get; }
    /// <summary>
    /// 是否有书
    /// </summary>
    /// <value><c>true</c> if this instance is hava book; otherwise, <c>false</c>.</value>
    bool IsHavaBook { get; }

    /// <summary>
    /// 是否有书和知识点进行开启
    /// </summary>
    /// <value><c>true</c> if this instance can open; otherwise, <c>false</c>.</value>
    bool CanOpen { get; }

    /// <summary>
    /// 消耗知识点偏移
    /// </summary>
    int DiamondOffset { get; }
    INeedMaterial Book { get; }
    int Help { get; }
}
