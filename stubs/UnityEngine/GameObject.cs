// Stand-in for the Unity engine: GameObject, a node of the scene that holds components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;
        internal bool placeholder;
        internal Type placeholderComponent;
        Transform trans;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            tag = "Untagged";
            trans = new Transform();
            Attach(trans);
            if (!asset) Host.Register(this);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = trans; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }


        // The engine's old shortcuts to a component of the object.
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            bool after = activeInHierarchy;
            if (before != after) Host.ActiveChanged(this, after);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return trans;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (placeholder) PlaceholderFields.Fill(c);
            Host.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            // A placeholder object adds and returns a missing concrete component type, whereas
            // Unity's GetComponent returns null when none is attached.
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                return AddComponent(type);
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            // A placeholder object does the same for a type given by name when
            // Host.FindComponentType returns a type, where Unity returns null.
            if (placeholder)
            {
                Type t = Host.FindComponentType(type);
                if (t != null) return AddComponent(t);
            }
            return null;
        }

        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            // A placeholder that has none makes a blank child, named after the type, that carries it.
            if (c == null && placeholder && (includeInactive || activeInHierarchy || isAsset) && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract && !typeof(T).IsInterface)
                c = trans.Find(typeof(T).Name).gameObject.AddComponent(typeof(T));
            return (T)(object)c;
        }

        Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) return null;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            for (int i = 0; i < trans.childCount; i++)
            {
                Component c = trans.GetChild(i).gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            PlaceholderWidgets.Fill(this, typeof(T));
            Collect(typeof(T), includeInactive, c => list.Add((T)(object)c));
            return list.ToArray();
        }

        void Collect(Type type, bool includeInactive, Action<Component> add)
        {
            // Only the start object's own active flag is checked, so an object under an inactive
            // parent still yields its components, whereas Unity finds none on a start object that
            // is inactive in the hierarchy.
            if (!includeInactive && !activeSelfFlag) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) add(c);
            for (int i = 0; i < trans.childCount; i++)
                trans.GetChild(i).gameObject.Collect(type, includeInactive, add);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy && !isAsset) continue;
                foreach (Component c in t.gameObject.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && Messages.Call(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(typeof(MonoBehaviour), false, c => list.Add((MonoBehaviour)c));
            bool received = false;
            foreach (MonoBehaviour mb in list)
                if (Messages.Call(mb, methodName, parameter)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in Host.SceneObjects())
            {
                if (go.trans.parent != null || go.name != first || !go.activeInHierarchy) continue;
                if (slash < 0) return go;
                Transform t = go.trans.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (name.StartsWith("/") || slash >= 0) return null;
            foreach (GameObject go in Host.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just matches nothing here, whereas Unity throws a UnityException
            // for a tag that is not defined.
            foreach (GameObject go in Host.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            Host.DestroyGameObject(this);
        }
    }
}
