// Stand-in for the Unity engine: AnimatorStateInfo, the state an Animator layer plays and how far it is.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int fullHash;
        internal float len, normTime;

        public int nameHash { get { return fullHash; } }
        public float length { get { return len; } }
        public float normalizedTime { get { return normTime; } }
    }
}
