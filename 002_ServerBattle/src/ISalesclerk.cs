using UnityEngine;

/// <summary>
/// Shop gives the IShop this clerk belongs to, and IShop.Salesclerk points the other way.
/// </summary>
public interface ISalesclerk
{
    /// <summary>
    /// 商店名称
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 商店图标
    /// </summary>
    string Icon { get; }

    /// <summary>
    /// 打开商店对话
    /// </summary>
    string OpenWord { get; }

    /// <summary>
    /// 卖东西时对话
    /// </summary>
    string SellWord { get; }

    /// <summary>
    /// 关系到的商城
    /// </summary>
    IShop Shop { get; }


}
