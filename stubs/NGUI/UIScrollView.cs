// Stands for NGUI's UIScrollView: the object with the clipping panel whose content is dragged.
// Moving the content moves the panel object and its clipOffset the other way, so the clipped area
// stays where it is. Drag moves by a delta while pressed (isDragging); releasing calls
// onDragFinished, then OnFinalDragFinish. ResetPosition brings the content back to where it
// started; Scroll moves it by a share of the panel's height.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public float scrollWheelFactor = 0.25f;
    public OnDragNotification onDragFinished;
    public OnDragNotification OnFinalDragFinish;

    private bool mStartSet;
    private Vector3 mStartPosition;
    private UIPanel mPanel;

    public bool isDragging { get; private set; }

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    private void Awake()
    {
        RememberStart();
    }

    private void RememberStart()
    {
        if (!mStartSet)
        {
            mStartSet = true;
            mStartPosition = transform.localPosition;
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        RememberStart();
        transform.localPosition += relative;
        if (panel != null)
        {
            panel.clipOffset = new Vector2(panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
        }
    }

    public void ResetPosition()
    {
        RememberStart();
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        MoveRelative(mStartPosition - transform.localPosition);
    }

    public void Scroll(float delta)
    {
        float height = panel != null ? panel.finalClipRegion.w : 0f;
        MoveRelative(new Vector3(0f, delta * scrollWheelFactor * height, 0f));
    }

    public void Press(bool pressed)
    {
        if (pressed)
        {
            isDragging = true;
            return;
        }
        if (!isDragging)
        {
            return;
        }
        isDragging = false;
        if (onDragFinished != null)
        {
            onDragFinished();
        }
        if (OnFinalDragFinish != null)
        {
            OnFinalDragFinish();
        }
    }

    public void Drag(Vector2 delta)
    {
        if (isDragging)
        {
            MoveRelative(new Vector3(delta.x, delta.y, 0f));
        }
    }
}
