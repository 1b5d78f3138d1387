// Stand-in for the Unity engine: AsyncOperation, work that ends on a later frame (a coroutine can wait on it).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool finished;

        public bool isDone { get { return finished; } }
        public float progress { get { return finished ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Complete() { finished = true; }
    }
}
