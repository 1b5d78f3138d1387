// Stand-in for the Unity engine: filled in by the UnityEngine stand-in files.
namespace UnityEngine
{
}
