using UnityEngine;
using DataProperty;

/// <summary>
/// An emoticon over an actor's head: it follows the actor on the UI camera and lives for the
/// Duration of its Emoticon row (0 or less: until it is destroyed).
/// </summary>
public class Emoticon : MonoBehaviour
{
    float m_offset_y;
    float m_duration;
    float m_elapsedTime;
    bool m_isAlived = true;

    public bool IsAlived
    {
        get { return m_isAlived; }
    }

    public void Bind(Data data, float offsetY)
    {
        m_offset_y = offsetY;
        m_duration = data.GetFloat("Duration");
        m_elapsedTime = 0f;
        m_isAlived = true;
    }

    public void SetWorldPosition(Vector3 position)
    {
        if (Singleton<ZooGameCamera>.inst.mainCamera != null && UICamera.currentCamera != null)
        {
            Vector3 wp = position + Vector3.up * m_offset_y;
            wp = Singleton<ZooGameCamera>.inst.mainCamera.WorldToViewportPoint(wp);
            wp = UICamera.currentCamera.ViewportToWorldPoint(wp);
            wp.z = 0f;
            transform.position = wp;
        }
    }

    public void Process(float deltaTime)
    {
        m_elapsedTime += deltaTime;
        if (m_isAlived && m_duration > 0.0f)
        {
            m_isAlived = m_elapsedTime <= m_duration;
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
