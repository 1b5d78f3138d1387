using UnityEngine;

/// <summary>
/// Keeps an effect inside a list item visible only while the item lies inside its scroll view's
/// clip area: the renderer is switched off once the item is scrolled out.
/// </summary>
public class EffCtrl : MonoBehaviour
{
    private Renderer m_renderer;
    private UIPanel m_panel;

    void Start()
    {
        m_renderer = GetComponent<Renderer>();
        m_panel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    void LateUpdate()
    {
        if (m_renderer == null || m_panel == null)
            return;

        m_renderer.enabled = m_panel.IsVisible(transform.position);
    }
}
