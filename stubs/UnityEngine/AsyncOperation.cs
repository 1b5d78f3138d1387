// Stand-in for the Unity engine: AsyncOperation, work that ends on a later frame (a coroutine can wait on it).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        volatile bool finished;

        public bool isDone { get { return finished; } }

        internal void Complete() { finished = true; }
    }
}
