using System;
using System.Collections;
using UnityEngine;

namespace YunvaIM
{
    /// <summary>
    /// Plain singleton of the chat side (no GameObject): the instance is made on first access and
    /// Init runs once on it.
    /// </summary>
    public abstract class ChatSingleton<T> where T : ChatSingleton<T>
    {
        private static T m_instance;

        public static T instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = (T)Activator.CreateInstance(typeof(T), true);
                    m_instance.Init();
                }
                return m_instance;
            }
        }

        public virtual void Init()
        {
        }

        /// <summary>
        /// Having no GameObject of its own, it runs its coroutines on the GameManager.
        /// </summary>
        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return Singleton<GameManager>.inst.StartCoroutine(routine);
        }
    }
}
