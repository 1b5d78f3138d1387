using UnityEngine;

/// <summary>
/// Effects of a mount model (its children under "Effect", set on the prefab): hidden on the
/// mount a character rides, shown on the mount's preview.
/// </summary>
public class MountEffect : MonoBehaviour
{
    Transform mEffects;

    void Awake()
    {
        mEffects = transform.Find("Effect");
        if (mEffects != null)
            mEffects.gameObject.SetActive(false);
    }

    public void ShowPreviewEffect()
    {
        if (mEffects != null)
            mEffects.gameObject.SetActive(true);
    }
}
