// Stands for NGUI's UIDragDropItem: an item that can be dragged. The drag messages it receives
// (OnDragStart, OnDrag, OnDragEnd) run OnDragDropStart, OnDragDropMove (the item follows the
// delta) and OnDragDropRelease (with the object under the pointer); mTouchID is int.MinValue
// while no drag is in progress.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    protected int mTouchID = int.MinValue;
    protected Transform mTrans;

    protected virtual void Start()
    {
        mTrans = transform;
    }

    protected virtual void OnDragStart()
    {
        if (!enabled || mTouchID != int.MinValue)
        {
            return;
        }
        OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID == int.MinValue)
        {
            return;
        }
        OnDragDropMove(new Vector3(delta.x, delta.y, 0f));
    }

    protected virtual void OnDragEnd()
    {
        if (!enabled || mTouchID == int.MinValue)
        {
            return;
        }
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart()
    {
        mTouchID = UICamera.currentTouchID;
    }

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }
        mTrans.localPosition += delta;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mTouchID = int.MinValue;
    }
}
