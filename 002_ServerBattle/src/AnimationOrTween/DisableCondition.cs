using UnityEngine;
/// <summary>
/// What to do on animation completion: do nothing, disable the game object, or destroy (useful for effects).
/// </summary>

namespace AnimationOrTween
{
    /// <summary>
    /// These values mirror Direction: -1 pairs with Reverse and 1 with Forward.
    /// </summary>
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
