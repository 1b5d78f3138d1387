// Stands for NGUI's UIDragScrollView: on an item inside a scroll view, hands the press and drag
// events the item receives on to that scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private UIScrollView Find()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
        return scrollView;
    }

    private void OnPress(bool pressed)
    {
        if (enabled && Find() != null)
        {
            scrollView.Press(pressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (enabled && Find() != null)
        {
            scrollView.Drag(delta);
        }
    }
}
