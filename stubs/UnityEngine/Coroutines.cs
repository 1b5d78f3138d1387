// Stand-in for the Unity engine: steps the running coroutines (null, WaitForSeconds, WaitForEndOfFrame, nested IEnumerator, Coroutine, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { Finish(c); return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                // WaitForFixedUpdate waits for the next frame's coroutine step, as null does,
                // whereas Unity resumes it after the next physics step, which may come more than
                // once or not at all in a frame.
                if (y == null || y is WaitForFixedUpdate) { c.resumeFrame = Time.frameCount + 1; return; }
                WaitForSeconds wait = y as WaitForSeconds;
                if (wait != null) { c.resumeTime = Time.time + wait.seconds; c.resumeFrame = Time.frameCount + 1; return; }
                if (y is WaitForEndOfFrame) { c.endOfFrame = true; return; }
                Coroutine other = y as Coroutine;
                if (other != null)
                {
                    if (other.done) continue;
                    c.waitFor = other;
                    return;
                }
                AsyncOperation op = y as AsyncOperation;
                if (op != null) { c.waitOp = op; return; }
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { c.stack.Push(nested); continue; }
                c.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            if (c.endOfFrame) return false;
            if (c.waitFor != null) return c.waitFor.done;
            if (c.waitOp != null) return c.waitOp.isDone;
            if (Time.frameCount < c.resumeFrame) return false;
            return Time.time >= c.resumeTime;
        }

        // Resumes every coroutine whose wait is over (the frame's coroutine step, after Update).
        internal static void Tick()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null) { Finish(c); continue; }
                if (!Ready(c)) continue;
                c.waitFor = null;
                c.waitOp = null;
                c.resumeTime = 0f;
                Step(c);
            }
        }

        internal static void EndOfFrame()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done || !c.endOfFrame) continue;
                if (c.owner == null) { Finish(c); continue; }
                c.endOfFrame = false;
                Step(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == owner && (c.routine == routine || c.stack.Contains(routine))) Finish(c);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.owner == owner) Finish(routine);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == owner && c.methodName == methodName) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
                if (ReferenceEquals(c.owner, owner)) Finish(c);
        }

        internal static void Clear()
        {
            foreach (Coroutine c in running) c.done = true;
            running.Clear();
        }
    }
}
