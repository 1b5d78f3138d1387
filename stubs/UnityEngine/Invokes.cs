// Stand-in for the Unity engine: the timers of MonoBehaviour.Invoke and InvokeRepeating, run by Host each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds each Invoke as a due time on Time.time, which Tick checks after Update. A repeating
    /// timer several periods behind fires once per frame until it has caught up.
    /// </summary>
    internal static class Invokes
    {
        sealed class Entry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
            public bool cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();

        internal static void Add(MonoBehaviour target, string method, float time, float repeat)
        {
            entries.Add(new Entry { target = target, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void Cancel(MonoBehaviour target, string method)
        {
            foreach (Entry e in entries)
                if (e.target == target && (method == null || e.method == method)) e.cancelled = true;
            entries.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            foreach (Entry e in entries)
                if (!e.cancelled && e.target == target && (method == null || e.method == method)) return true;
            return false;
        }

        internal static void Tick()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (e.cancelled) continue;
                if (e.target == null) { e.cancelled = true; continue; }
                if (Time.time < e.due) continue;
                if (e.repeat > 0f) e.due += e.repeat;
                else e.cancelled = true;
                if (!Messages.Call(e.target, e.method, null))
                    Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
            }
            entries.RemoveAll(e => e.cancelled);
        }

        internal static void Clear() { entries.Clear(); }
    }
}
