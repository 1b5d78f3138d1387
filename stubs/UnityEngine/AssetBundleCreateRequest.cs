// Stand-in for the Unity engine: AssetBundleCreateRequest, a bundle made from memory on a later frame.
namespace UnityEngine
{
    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle) { this.bundle = bundle; }

        public AssetBundle assetBundle { get { return isDone ? bundle : null; } }
    }
}
