// Test helper: starts the game as the Launcher does (main camera, GameManager, frames of the
// Unity stand-in's loop). The game keeps its state in statics, so every test shares one start.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class GameHost
{
    private static bool started;

    public static void Start()
    {
        if (started)
            return;
        started = true;
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("GameManager").AddComponent<GameManager>();
        Frames(60);
    }

    public static void Frames(int count)
    {
        Host.Run(count, 1f / 30f);
    }
}
