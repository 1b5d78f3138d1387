/// <summary>
/// Shares AtlasName, Icon, Value and IsEnable with IMonsterProperty, and adds Description and
/// Caption.
/// </summary>
public interface IMonsterBuff
{
    /// <summary>
    /// 技能ID
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 获取ICON
    /// </summary>
    string AtlasName { get; }

    /// <summary>
    /// 获取圆圈背景
    /// </summary>
    string Icon { get; }

    /// <summary>
    /// 描述
    /// </summary>
    string Description { get; }

    /// <summary>
    /// 技能提升数值
    /// </summary>
    int Value { get; }

    bool IsEnable { get; }
    string Caption { get; }
}
