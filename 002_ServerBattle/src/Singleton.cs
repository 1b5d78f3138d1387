using UnityEngine;

/// <summary>
/// Base of the MonoBehaviour managers. inst finds the manager in the scene, or makes a GameObject
/// named after the type that carries it. Awake records the instance and calls InitAwake once.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T m_inst = null;

    public static T inst
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = Object.FindObjectOfType(typeof(T)) as T;
                if (m_inst == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    // AddComponent runs Awake at once, which sets m_inst.
                    m_inst = obj.AddComponent<T>();
                }
            }
            return m_inst;
        }
    }

    private void Awake()
    {
        if (m_inst == null)
        {
            m_inst = this as T;
        }
        InitAwake();
    }

    protected virtual void OnDestroy()
    {
        if (m_inst == this)
        {
            m_inst = null;
        }
    }

    protected virtual void InitAwake()
    {
    }
}
