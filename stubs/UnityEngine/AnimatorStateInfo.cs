// Stand-in for the Unity engine: AnimatorStateInfo, the state an Animator layer plays and how far it is.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int fullHash, shortHash;
        internal float len, normTime;
        internal bool looping;

        public int nameHash { get { return fullHash; } }
        public int fullPathHash { get { return fullHash; } }
        public int shortNameHash { get { return shortHash; } }
        public float length { get { return len; } }
        public float normalizedTime { get { return normTime; } }
        public bool loop { get { return looping; } }

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullHash || h == shortHash;
        }
    }
}
