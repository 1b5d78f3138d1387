using UnityEngine;

/// <summary>
/// Animation clips of a model prefab, set on the prefab: the clips that override the animator's
/// clips of the same name, and whether the model plays them with the legacy Animation component.
/// </summary>
public class AnimClipPath : MonoBehaviour
{
    public AnimationClip[] anims = new AnimationClip[0];
    public bool is_legacy;
}
