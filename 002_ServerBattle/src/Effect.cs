using UnityEngine;

/// <summary>
/// A spawned effect. It lives for its life time from Play on (0 keeps it until it is destroyed);
/// the owner (an actor or EFF) calls Process each frame and destroys it once it is no longer alive.
/// </summary>
public class Effect : MonoBehaviour
{
    private float m_lifeTime = 0f;
    private float m_elapsed = 0f;
    private bool m_isPlaying = false;

    /// <summary>The actor it belongs to, or null for an effect placed in the world.</summary>
    public Actor Owner;

    /// <summary>Effects started by a skill can be interrupted; kept effects (Kind 0) cannot.</summary>
    public int Kind;

    public bool IsAlived
    {
        get { return !m_isPlaying || m_lifeTime <= 0f || m_elapsed < m_lifeTime; }
    }

    public void Play()
    {
        m_elapsed = 0f;
        m_isPlaying = true;
        gameObject.SetActive(true);
    }

    public void SetLifeTime(float lifeTime)
    {
        m_lifeTime = lifeTime;
    }

    public void Process(float deltaTime)
    {
        if (m_isPlaying)
            m_elapsed += deltaTime;
    }

    public void Destroy()
    {
        m_isPlaying = false;
        Object.Destroy(gameObject);
    }
}
