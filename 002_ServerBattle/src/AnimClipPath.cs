using UnityEngine;

/// <summary>
/// The animation list of a model, kept on its "...AnimationList" prefab: the clips that replace
/// the base controller's clips of the same name, and whether they are legacy clips.
/// </summary>
public class AnimClipPath : MonoBehaviour
{
    public AnimationClip[] anims = new AnimationClip[0];
    public bool is_legacy = false;
}
