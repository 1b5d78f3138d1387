// Stands for NGUI's UIRect: the base of widgets and panels; it keeps an alpha and caches its
// transform and game object.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }
}
