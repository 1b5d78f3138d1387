using UnityEngine;

/// <summary>
/// Sits on an actor's model and takes the events of its animation clips: a sound to play at the
/// actor, an effect to show on it.
/// </summary>
public class ZooAnimationEvent : MonoBehaviour
{
    private Actor m_actor;

    public void Init(Actor actor)
    {
        m_actor = actor;
    }

    public void PlaySound(string path)
    {
        if (m_actor != null && m_actor.IsVisible)
            SOUND.PlaySound(path, false, m_actor.transform);
    }

    public void PlayEffect(string name)
    {
        if (m_actor != null && m_actor.IsVisible)
            EFF.Effect2(m_actor, name, 0f);
    }
}
