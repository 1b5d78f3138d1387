// Stand-in for the Unity engine: WaitForFixedUpdate, a coroutine goes on at the next frame (Host has one fixed step a frame).
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
