// Stand-in for the Unity engine: AndroidJavaClass, a Java class of the Android player (no Java VM in this host; see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
