// Stand-in for the Unity engine: SystemInfo. This host has no graphics device: it answers as the engine's null device does.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
    }
}
