// Stand-in for the Unity engine: the player loop. Keeps the scene's objects and runs the frames (Awake/OnEnable, Start, FixedUpdate steps, Update, Invoke, coroutines, LateUpdate, Destroy).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames that the engine would run. Each RunFrame advances Time, then runs the queued
    /// nextFrame actions, Start for scripts not yet started, the FixedUpdate steps owed, Update,
    /// Invoke timers, coroutines, LateUpdate, end-of-frame coroutines and any delayed destroys now
    /// due. It walks copies of its lists, so scripts may add or destroy objects during a frame.
    /// Awake and OnEnable run as soon as a script lands on an active object.
    /// </summary>
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        static float fixedAccumulator;

        // Set when the game calls Application.Quit: the program that runs the frames stops.
        public static bool quitRequested { get; internal set; }

        // Runs one frame of deltaTime seconds.
        public static void RunFrame(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (Action a in nextFrame.ToArray())
            {
                nextFrame.Remove(a);
                a();
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // Unlike Unity, which caps the time one frame can hand to fixed steps by
            // Time.maximumDeltaTime, this loop runs every whole step owed: a 1 s frame with
            // fixedDeltaTime 0.02 runs 50 FixedUpdates.
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.started && Runs(mb)) Call(mb, "FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "Update");
            Invokes.Tick();
            Coroutines.Tick();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "LateUpdate");
            Coroutines.EndOfFrame();
            for (int i = 0; i < pendingDestroy.Count; i++)
            {
                KeyValuePair<Object, float> p = pendingDestroy[i];
                if (p.Value > Time.time) continue;
                pendingDestroy.RemoveAt(i--);
                Object.DestroyImmediate(p.Key);
            }
        }

        public static void Run(int frames, float deltaTime)
        {
            for (int i = 0; i < frames; i++) RunFrame(deltaTime);
        }

        // Destroys every object of the scene and clears the loop (for tests).
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) Object.DestroyImmediate(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            nextFrame.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Resources.ClearCache();
            Time.Reset();
            fixedAccumulator = 0f;
            quitRequested = false;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.gameObject != null && mb.gameObject.activeInHierarchy;
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Messages.Find(mb.GetType(), method, false);
            if (m == null) return;
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed) list.Add(go);
            return list;
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.isAsset) return;
            if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable");
        }

        // Runs Awake/OnEnable (or OnDisable) on go and its active children after go's activeInHierarchy changed.
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (active) Wake(mb);
                else Sleep(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) ActiveChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (enabled && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!enabled && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) ActiveChanged(go, false);
            DestroyTree(go);
            if (go.transform.parentT != null) RemoveRef(go.transform.parentT.children, go.transform);
            go.transform.parentT = null;
        }

        // A destroyed object keeps no children: code that empties a dead list (while childCount > 0) ends.
        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.transform.children.Clear();
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) Forget(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            RemoveRef(objects, go);
        }

        internal static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (!c.gameObject.isAsset) Sleep(mb);
                Forget(mb);
            }
            RemoveRef(c.gameObject.components, c);
            c.destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            Invokes.Cancel(mb, null);
            if (mb.awoken) Call(mb, "OnDestroy");
            RemoveRef(behaviours, mb);
        }

        // Removes this very object from a list (Equals takes every destroyed object for null).
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        // Runs Awake/OnEnable on a tree built outside AddComponent (an instantiated clone).
        internal static void WakeTree(GameObject go)
        {
            if (go.activeInHierarchy) ActiveChanged(go, true);
        }

        // Calls a message on every script of the scene's active objects (level loaded, application pause/quit).
        internal static void Broadcast(string method, object argument)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Call(mb, method, argument);
        }

        // Destroys every root object not kept by DontDestroyOnLoad (a new, empty scene).
        internal static void ClearScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) Object.DestroyImmediate(go);
        }

        // The component type of a loaded assembly with this simple (or full) name.
        internal static Type FindComponentType(string name)
        {
            Type found;
            if (componentTypes.TryGetValue(name, out found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || (t.Name != name && t.FullName != name)) continue;
                    if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition) continue;
                    found = t;
                    break;
                }
                if (found != null) break;
            }
            if (found != null) componentTypes[name] = found;
            return found;
        }
    }
}
