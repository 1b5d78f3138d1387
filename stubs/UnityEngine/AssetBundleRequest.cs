// Stand-in for the Unity engine: AssetBundleRequest, an asset loaded from a bundle on a later frame.
namespace UnityEngine
{
    public sealed class AssetBundleRequest : AsyncOperation
    {
        readonly Object loaded;

        internal AssetBundleRequest(Object asset) { loaded = asset; }

        public Object asset { get { return isDone ? loaded : null; } }
    }
}
