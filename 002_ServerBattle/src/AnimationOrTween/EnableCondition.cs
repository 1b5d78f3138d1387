using UnityEngine;
/// <summary>
/// What to do when the animation is not playing.
/// </summary>

namespace AnimationOrTween
{
    /// <summary>
    /// DoNothing is 0 and is the default.
    /// </summary>
    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
    }
}
