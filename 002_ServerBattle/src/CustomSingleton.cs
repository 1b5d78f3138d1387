using UnityEngine;

/// <summary>
/// Base of the service managers that live on a GameObject of their own, named after the type so
/// that native plugins can send messages to it by name. The object survives scene loads.
/// </summary>
public class CustomSingleton<T> : MonoBehaviour where T : CustomSingleton<T>
{
    private static T m_inst = null;

    public static T inst
    {
        get
        {
            if (m_inst == null)
            {
                GameObject obj = GameObject.Find(typeof(T).Name);
                if (obj != null)
                {
                    m_inst = obj.GetComponent<T>();
                }
                if (m_inst == null)
                {
                    obj = new GameObject(typeof(T).Name);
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
        DontDestroyOnLoad(gameObject);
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
