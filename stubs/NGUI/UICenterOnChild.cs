// Stands for NGUI's UICenterOnChild: on a scroll view's content, CenterOn springs the scroll
// view's panel so that the given child sits in the middle of the panel's clipped area, and keeps
// that child as centeredObject; onFinished is called when the spring arrives.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (target == null || panel == null)
        {
            return;
        }
        centeredObject = target.gameObject;
        Transform panelTrans = panel.cachedTransform;
        Vector4 clip = panel.finalClipRegion;
        Vector3 local = panelTrans.InverseTransformPoint(target.position);
        Vector3 offset = new Vector3(clip.x - local.x, clip.y - local.y, 0f);
        SpringPanel.Begin(panel.gameObject, panelTrans.localPosition + offset, springStrength).onFinished = onFinished;
    }
}
