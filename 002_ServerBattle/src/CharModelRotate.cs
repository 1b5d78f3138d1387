using System;
using UnityEngine;

/// <summary>
/// Turns the model under this object while the player drags over it; OnEnableAction runs each
/// time the object is shown, so its owner can reset the view.
/// </summary>
public class CharModelRotate : MonoBehaviour
{
    public float RotateSpeed = 0.5f;
    public Action OnEnableAction;

    void OnEnable()
    {
        UIEventListener.Get(gameObject).onDrag = OnDrag;
        if (OnEnableAction != null)
            OnEnableAction();
    }

    void OnDrag(GameObject go, Vector2 delta)
    {
        transform.Rotate(0f, -delta.x * RotateSpeed, 0f);
    }
}
