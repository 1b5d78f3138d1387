using UnityEngine;

/// <summary>
/// Trace lines of the loader and the SDK bridge, written to the console.
/// </summary>
public static class LogSystem
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
