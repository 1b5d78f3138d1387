using UnityEngine;

/// <summary>
/// Both members are settable, so a star's place and lit state can be changed in place.
/// </summary>
public interface IStar
{
    /// <summary>
    /// 第几颗够星
    /// </summary>
    int Position { get; set; }

    /// <summary>
    /// 是否亮了
    /// </summary>
    bool IsSolid { get; set; }
}
