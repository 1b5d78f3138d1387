/// <summary>
/// Used both for the Property array and for the single PropertyEx of a monster stone.
/// </summary>
public interface IMonsterProperty
{
    /// <summary>
    /// 属性ID号
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 属性图片图集
    /// </summary>
    string AtlasName { get; }

    /// <summary>
    /// 属性名
    /// </summary>
    string Name { get; }

    /// <summary>
    /// 属性图片
    /// </summary>
    string Icon { get; }

    /// <summary>
    /// 属性值
    /// </summary>
    int Value { get; }

    /// <summary>
    /// 是否是开启状态
    /// </summary>
    bool IsEnable { get; }
}
