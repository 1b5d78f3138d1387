using DataProperty;
using System.Collections.Generic;
/// <summary>
/// Uid identifies this held stone and ID its kind. Property and Buff are arrays. PropertyEx is a
/// single entry while BuffEx is a further array.
/// </summary>
public interface IMonsterCard_ItemInfo
{
    /// <summary>
    /// 管理器中魔石对应的数据
    /// </summary>
    Data MData { get; }

    /// <summary>
    /// 唯一ID
    /// </summary>
    int Uid { get; }

    /// <summary>
    /// 魔石ID
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 种族
    /// </summary>
    int Race { get; }

    /// <summary>
    /// 图集名称
    /// </summary>
    string AtlasName { get; }

    /// <summary>
    /// 魔石图片
    /// </summary>
    string IconName { get; }

    /// <summary>
    /// 标签
    /// </summary>
    string Tag { get; }

    /// <summary>
    /// 合成ID
    /// </summary>
    int CombinationID { get; }

    /// <summary>
    /// 工艺描述
    /// </summary>
    string Description { get; }

    /// <summary>
    ///  魔石具有的品质 数据类型 VO_ItemQua
    /// </summary>
    int MyQuality { get; }

    /// <summary>
    /// 魔石星级
    /// </summary>
    int Star { get; }

    /// <summary>
    /// 魔石最大星级
    /// </summary>
    int MaxStar { get; }

    /// <summary>
    /// 后一个阶段的魔石ID
    /// </summary>
    int NextStageID { get; }

    /// <summary>
    /// 所拥有的魔石经验值
    /// </summary>
    int Exp { get; set; }

    /// <summary>
    /// 返回下一个等级升到本等级 魔石吸收1点经验获得的经验值
    /// </summary>
    int GrowExp { get; }

    /// <summary>
    /// 魔石的分解获得的经验值
    /// </summary>
    int ExchangeExp { get; }

    bool CanUpgrade { get; }

    /// <summary>
    /// Besides Exp, SlotIndex and JustEquip are the only settable members.
    /// </summary>
    int SlotIndex { get; set; }

    int BookPosition { get; }

    IMonsterProperty[] Property { get; }

    IMonsterProperty PropertyEx { get; }

    IMonsterBuff[] Buff { get; }

    IMonsterBuff[] BuffEx { get; }

    /// <summary>
    /// 合成描述
    /// </summary>
    string CombinDescription { get; }
    /// <summary>
    /// 获得方式
    /// </summary>
    List<IAccess> DropPosition { get; }

    bool NeedUpgrade { get; }

    bool JustEquip { get; set; }

    /// <summary>
    /// Equip and Unequip each pair with a Result method taking the packet their callback receives.
    /// </summary>
    void Equip(NET.Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_EQUIP> callback = null);
    void EquipResult(Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_EQUIP msg);

    void Unequip(NET.Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_UNEQUIP> callback = null);
    void UnequipResult(Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_UNEQUIP msg);
}
