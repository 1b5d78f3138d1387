// Stands for the voice-chat SDK's log helper (YunvaIM): debug lines go to the engine's log.
using UnityEngine;

namespace YunvaIM
{
    public static class YunvaLogPrint
    {
        public static void YvDebugLog(string tag, string msg)
        {
            Debug.Log("[YunvaIM] " + tag + ": " + msg);
        }
    }
}
