using UnityEngine;

namespace YunvaIM
{
    /// <summary>
    /// Scene-object singleton of the voice chat side: the instance is found in the scene, or put
    /// on a GameObject of its own named after the type, which survives scene loads.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T m_instance;

        public static T instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = Object.FindObjectOfType(typeof(T)) as T;
                    if (m_instance == null)
                    {
                        GameObject obj = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(obj);
                        m_instance = obj.AddComponent<T>();
                    }
                }
                return m_instance;
            }
        }
    }
}
