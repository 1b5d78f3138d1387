// Stand-in for the Unity engine: AssetBundle. The engine's bundle format is not read: an asset
// loaded from it is the blank asset of its name (as Resources gives for art with no file); text assets are not found.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return binary == null ? null : new AssetBundle();
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest(CreateFromMemoryImmediate(binary));
            Host.nextFrame.Add(request.Complete);
            return request;
        }

        public Object Load(string name) { return Load(name, typeof(Object)); }

        public Object Load(string name, Type type)
        {
            string key = name + "|" + type.FullName;
            Object asset;
            if (!loaded.TryGetValue(key, out asset)) loaded[key] = asset = Resources.Blank(name, type);
            return asset;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest(Load(name, type));
            Host.nextFrame.Add(request.Complete);
            return request;
        }

        // The assets loaded from the bundle so far.
        public Object[] LoadAll()
        {
            List<Object> list = new List<Object>();
            foreach (Object o in loaded.Values)
                if (o != null) list.Add(o);
            return list.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in loaded.Values) DestroyImmediate(o, true);
            loaded.Clear();
            DestroyImmediate(this);
        }
    }
}
