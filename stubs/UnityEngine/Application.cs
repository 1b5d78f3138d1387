// Stand-in for the Unity engine: Application. Folders of this machine (under <temp>/game), the platform it runs on,
// and level loading: a level is an empty scene; loading one destroys the objects not kept by DontDestroyOnLoad and calls OnLevelWasLoaded on the rest.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        static readonly List<string> levels = new List<string> { string.Empty };
        static string levelName = string.Empty;

        static string Folder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "game", name).Replace('\\', '/');
            Directory.CreateDirectory(path);
            return path;
        }

        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("persistent"); } }
        public static string temporaryCachePath { get { return Folder("cache"); } }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName { get { return levelName; } }

        static int IndexOf(string name)
        {
            int i = levels.IndexOf(name);
            if (i < 0) { levels.Add(name); i = levels.Count - 1; }
            return i;
        }

        static void Switch(int index, bool additive)
        {
            if (!additive)
            {
                Host.ClearScene();
                levelName = levels[index];
            }
            Debug.Log("Scene loaded: " + levels[index]);
            Host.Broadcast("OnLevelWasLoaded", index);
        }

        public static void LoadLevel(string name) { Switch(IndexOf(name), false); }

        public static void LoadLevelAdditive(string name) { Switch(IndexOf(name), true); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return LoadAsync(IndexOf(levelName), false); }

        // The switch happens at the start of the next frame; the operation is done from then on.
        static AsyncOperation LoadAsync(int index, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            Host.nextFrame.Add(() =>
            {
                Switch(index, additive);
                op.Complete();
            });
            return op;
        }

        // Calls OnApplicationQuit on the scripts once and asks the host to stop (Host.quitRequested).
        public static void Quit()
        {
            if (Host.quitRequested) return;
            Host.Broadcast("OnApplicationQuit", null);
            Host.quitRequested = true;
        }

        // No browser in this host: the address is written to the console.
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }
}
