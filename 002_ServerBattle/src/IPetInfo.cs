using System.Collections.Generic;
using static NET;
using UnityEngine;
using Util;

/// <summary>
/// Instance_id identifies the card, Pet_uid the hatched pet and Type_id the card kind. IsEquip and
/// IsExist are ints, not bools. ImmuneTime is a float and OpenTime a TimeSpan, though both carry
/// the same description.
/// </summary>
public interface IPetInfo
{
    string GetStateInfo();

    /// <summary>
    /// Init reads PKS_ZC_MOUNT_PET, while opening and hatching reply with other packets.
    /// </summary>
    void Init(Message.Server.Game.Protocol.ZC.PKS_ZC_MOUNT_PET pet);

    /// <summary>
    /// 品质等级 对应 item.Quality
    /// </summary>
    int Quality { get; }

    /// <summary>
    /// Item的边框
    /// </summary>
    string QualityBorder { get; }

    /// <summary>
    /// 品质颜色
    /// </summary>
    Color QualityColor { get; }

    /// <summary>
    /// 排序值
    /// </summary>
    int Order { get; }

    /// <summary>
    /// 是否是唯一
    /// </summary>
    bool IsUnique { get; }

    /// <summary>
    /// 评分值对应item.Score
    /// </summary>
    int Score { get; }

    /// <summary>
    /// 等级限制
    /// </summary>
    int LevelLimit { get; }

    /// <summary>
    /// 等级限制是否达成
    /// </summary>
    bool LevelCondition { get; }

    /// <summary>
    /// 其他条件是否达成  是否有时装
    /// </summary>
    bool OtherCondition { get; }

    string ConditionStr { get; }

    /// <summary>
    /// A pair of ints, the same shape as GetVirtueValue's result.
    /// </summary>
    KeyValuePair<int, int> ConditionKVP { get; }

    /// <summary>
    ///  构成碎片的材料  判断材料是否满足  武将配表内
    /// </summary>
    KeyValuePair<int, int> GetVirtueValue();

    /// <summary>
    /// 构成碎片的材料  判断材料是否满足 武将碎片配表内
    /// </summary>
    List<INeedMaterial> GetMaterailList();

    /// <summary>
    /// 合成武将碎片  需求的魔石  待定
    /// </summary>
    INeedMaterial IllusionMaterail { get; }

    /// <summary>
    /// 是否已经有英灵
    /// </summary>
    bool IsHave { get; set; }

    /// <summary>
    /// 是否允许合成 材料满足、条件满足
    /// </summary>
    bool IsAllowIllusion { get; }

    /// <summary>
    /// 判断材料是否满足 并且是碎片
    /// </summary>
    bool CanGet { get; }

    /// <summary>
    /// 条件是否都满足了 可以幻化
    /// </summary>
    bool IsCanIllusion { get; }

    /// <summary>
    /// 是否出战
    /// </summary>
    /// <returns></returns>
    bool IsShadow { get; }

    bool IsCurrent { get; }

    /// <summary>
    /// 对应管理器位置 == position
    /// </summary>
    int Position { get; }

    int SubType { get; }

    /// <summary>
    /// PetNode is settable, so a card can be linked to its node after construction.
    /// </summary>
    IPetNode PetNode { get; set; }

    int StarCount { get; }

    /// <summary>
    /// 武将ID
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 武将名
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 获取图片
    /// </summary>
    string IconName { get; }

    /// <summary>
    /// 天性1
    /// </summary>
    Nature Nature1 { get; }

    /// <summary>
    /// 天性2
    /// </summary>
    Nature Nature2 { get; }

    /// <summary>
    /// 导致武将可开 需要遇见的金币
    /// </summary>
    int CoinNum { get; }

    /// <summary>
    /// 武将对应帮助信息
    /// </summary>
    int Help { get; }

    /// <summary>
    /// 是否开启武将
    /// </summary>
    bool IsOpen { get; }

    /// <summary>
    /// 获得武将时刻，到该时间后才会上出战位置
    /// </summary>
    float ImmuneTime { get; }

    /// <summary>
    /// 获得武将时刻，到该时间后才会上出战位置
    /// </summary>
    System.TimeSpan OpenTime { get; }

    /// <summary>
    /// OpenPet pairs with ResOpenPet (PKS_ZC_PetBuy) and Illusion with ResIllusion
    /// (PKS_ZC_PetHatch). Each Res method takes the packet its request's callback receives.
    /// </summary>
    void OpenPet(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy> callback = null);
    void ResOpenPet(Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy callback);

    void Illusion(Callback_Request<Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch> callback = null);
    void ResIllusion(Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch callback);

    /// <summary>
    /// 玩家获得一张宠物卡时的唯一ID
    /// </summary>
    /// <value>The cardid.</value>
    int Instance_id { get; }
    /// <summary>
    /// 玩家幻化宠物后的唯一ID
    /// </summary>
    /// <value>The petid.</value>
    ulong Pet_uid { get; }

    /// <summary>
    /// 宠物卡ID
    /// </summary>
    int Type_id { get; }
    /// <summary>
    /// 是否出战
    /// </summary>
    int IsEquip { get; }

    /// <summary>
    /// 是否唤魔
    /// </summary>
    int IsExist { get; }

    /// <summary>
    /// Level is settable, unlike the other card fields.
    /// </summary>
    int Level { get; set; }

    /// <summary>
    /// 获取管理器中武将的属性数据
    /// </summary>
    /// <value>The pet data.</value>
    DataProperty.Data PetData { get; }

    /// <summary>
    /// 武将激活  根据武将的判断条件  如果没有其他判断条件  等级到了即可显示开启按钮
    /// </summary>
    void Activate();

    void Reset();
}
