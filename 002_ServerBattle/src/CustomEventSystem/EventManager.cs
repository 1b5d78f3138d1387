/*
 * Keeps one combined delegate per event name in a static dictionary that every caller shares.
 * AddListener joins a listener into it, RemoveListener takes one out and drops the entry once none
 * are left, and Dispatch calls the combined delegate.
 */
using System;
using System.Collections.Generic;

namespace CustomEventSystem
{
    /// <summary>
    /// Events by name (see EventConst): Dispatch calls every listener of the name with the first
    /// argument, or null when none is given.
    /// </summary>
    public static class EventManager
    {
        private static Dictionary<string, Action<object>> m_listeners = new Dictionary<string, Action<object>>();

        public static void AddListener(string eventName, Action<object> listener)
        {
            Action<object> current;
            m_listeners.TryGetValue(eventName, out current);
            // For a new name TryGetValue leaves current null, and null + listener is just
            // listener, so the first add needs no special case.
            m_listeners[eventName] = current + listener;
        }

        public static void RemoveListener(string eventName, Action<object> listener)
        {
            Action<object> current;
            if (m_listeners.TryGetValue(eventName, out current))
            {
                current -= listener;
                // Adding the same listener twice makes Dispatch call it twice; each removal takes
                // out one of them.
                if (current == null)
                    m_listeners.Remove(eventName);
                else
                    m_listeners[eventName] = current;
            }
        }

        public static void Dispatch(string eventName, object arg = null)
        {
            Action<object> listener;
            if (m_listeners.TryGetValue(eventName, out listener))
                listener(arg);
        }
    }
}
