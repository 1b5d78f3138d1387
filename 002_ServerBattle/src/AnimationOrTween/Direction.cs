using UnityEngine;
/// <summary>
/// Animation direction.
/// </summary>

namespace AnimationOrTween
{
    /// <summary>
    /// The values are signed: Reverse is -1 and Forward is +1.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
