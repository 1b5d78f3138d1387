// Stands for the voice-chat SDK's listener table (YunvaIM): handlers keyed by event type, called
// with the event's data when the SDK dispatches its queued events.
using System;
using System.Collections.Generic;

namespace YunvaIM
{
    public static class EventListenerManager
    {
        private static readonly Dictionary<ProtocolEnum, List<Action<object>>> listeners = new Dictionary<ProtocolEnum, List<Action<object>>>();

        public static void AddListener(ProtocolEnum type, Action<object> handler)
        {
            List<Action<object>> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<Action<object>>();
                listeners[type] = list;
            }
            if (!list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public static void RemoveListener(ProtocolEnum type, Action<object> handler)
        {
            List<Action<object>> list;
            if (listeners.TryGetValue(type, out list))
            {
                list.Remove(handler);
            }
        }

        public static void Invoke(ProtocolEnum type, object data)
        {
            List<Action<object>> list;
            if (listeners.TryGetValue(type, out list))
            {
                foreach (Action<object> handler in list.ToArray())
                {
                    handler(data);
                }
            }
        }
    }
}
