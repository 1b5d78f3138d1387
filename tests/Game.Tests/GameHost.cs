// Test helper: starts the game as the Launcher does (main camera, GameManager, frames of the
// Unity stand-in's loop). The game keeps its state in statics, so every test shares one start.
using System;
using System.IO;
using Engine.Foundation;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly, DisableTestParallelization = true)]

internal static class GameHost
{
    private static bool started;

    // What the start reached, read before any test changes the scene.
    public static string SceneAfterStart;
    public static bool LoginPanelAfterStart;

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
        SceneAfterStart = Singleton<GameManager>.inst.CurrentScene();
        LoginPanelAfterStart = UI.IsPanelVisible<Panel_Login>();
    }

    public static void Frames(int count)
    {
        Host.Run(count, 1f / 30f);
    }

    // A server's reply, fed to NET's own handler by its message id as the network layer does.
    public static void Reply<T>(T msg)
    {
        MemoryStream stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, msg);
        stream.Position = 0;
        Assert.True(NET.ParseServerMsg(Id<T>.Value, stream));
    }

    // Runs the steps with the console captured (Debug.LogException writes to its error stream);
    // returns what was logged.
    public static string Logged(Action steps)
    {
        TextWriter output = Console.Out, error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            steps();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }
}
