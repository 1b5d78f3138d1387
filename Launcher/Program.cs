// The start: does the engine's part for the first scene and no more. As the engine would on the
// first scene, it makes the main camera and the GameManager object (with the refresh timer), then
// runs the frame loop of the Unity stand-in. `--frames N` stops after N frames; without it the loop runs until the game quits or is stopped.
// Between frames it carries out the lines typed on standard input (Typed.cs); with no input it just runs.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

internal static class Program
{
    private static int Main(string[] args)
    {
        int frames = -1;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--frames")
                frames = int.Parse(args[i + 1]);
        }

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<GameManager>();
        // The refresh timer lives as long as the game: the zone's time sync sets it at each world entry.
        manager.AddComponent<RefreshTimer>();

        Typed.StartReader();
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 0; (frames < 0 || frame < frames) && !Host.quitRequested; frame++)
        {
            float frameTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Host.RunFrame(frameTime);
            if (!Typed.RunLines())
                break;
            int wait = (int)((frame + 1) * frameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
        }
        return 0;
    }
}
