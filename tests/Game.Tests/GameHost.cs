// Test helper: starts the game as the Launcher does (main camera, GameManager, frames of the
// Unity stand-in's loop). The game keeps its state in statics, so every test shares one start.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Engine.Foundation;
using Message.Server.Barrack.Protocol.Client;
using Message.Server.Game.Protocol.ZC;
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
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<GameManager>();
        manager.AddComponent<RefreshTimer>();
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

    // The barrack's login reply on the login scene (another test may have left it), listing the
    // account's characters of that name and level: none opens the create screen, one the barracks.
    public static void Login(string name, int level, params int[] uids)
    {
        Start();
        Singleton<GameManager>.inst.ChangeScene("Login");
        Frames(30);
        PKS_BC_USER_LOGIN login = new PKS_BC_USER_LOGIN { result = PKS_BC_USER_LOGIN.RESULT.SUCCESS, account_uid = 7, account_id = "tester" };
        foreach (int uid in uids)
            login.character_list.Add(new PKS_BC_CHARACTER_INFO { uid = uid, charName = name, jobID = "JianShi", level = level });
        Reply(login);
        Frames(30);
    }

    // A new account's login, its character's creation and the zone's entry reply, as the barrack
    // and the zone answer them: the character is placed in the town.
    public static void NewCharacterEntersTheTown(int id, int uid, string name, int level)
    {
        Login(name, level);
        Reply(new PKS_BC_CREATE_CHARACTER { result = PKS_BC_CREATE_CHARACTER.Result.SUCCESS, character = new PKS_BC_CHARACTER_INFO { uid = uid, charName = name, jobID = "JianShi", level = level } });
        PKS_ZC_CHARACTER_INFO me = new PKS_ZC_CHARACTER_INFO { id = id, uid = uid, name = name, jobID = "JianShi", level = level, zoneID = 1, posX = 10, posY = 10 };
        Reply(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = 1, channel = 1, totalchannel = 1, myself = new PKS_ZC_CHAR_ALL_INFO { info = me, stat = new PKS_ZC_CHARACTER_STAT(), nature = new PKS_ZC_NATURELIST(), currencies = new PKS_ZC_Currencies() } });
    }

    // Frames of the loop while the replies come over the socket, for at most the given seconds.
    public static bool FramesUntil(Func<bool> done, int seconds = 30)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            Frames(1);
            Thread.Sleep(5);
        }
        return done();
    }

    // The stand-in of the last OnServer, for a test that starts behind a purchase.
    public static GameServer.Server Server;

    // Over loopback against the game server stand-in (stubs/GameServer) on free ports set in HOST:
    // the login panel's own inputs and button for a new account, the create screen's own button for
    // its character, frames until inTown holds; then the steps, and back to the login through the
    // option panel's own logout.
    public static void OnServer(string account, string name, Func<bool> inTown, Action steps)
    {
        Start();
        GameServer.Server server = Server = new GameServer.Server(0, 0);
        server.Start();
        int barrackPort = HOST.barrack_port, zonePort = HOST.zone_port;
        HOST.barrack_port = server.BarrackPort;
        try
        {
            Singleton<GameManager>.inst.ChangeScene("Login");
            Assert.True(FramesUntil(() => UI.GetPanel<Panel_Login>().VersionPass && NET.IsConnectedToBarrack));
            Panel_Login login = UI.GetPanel<Panel_Login>();
            login.transform.Find("accGrid/Input_Id").GetComponent<UIInput>().value = account;
            login.transform.Find("accGrid/Input_Password").GetComponent<UIInput>().value = "secret";
            login.OnLoginClick();
            Assert.True(FramesUntil(() => UI.IsPanelVisible<Panel_CreateCharacter>()));
            Frames(30);
            Barracks barracks = UI.GetPanel<Panel_CreateCharacter>().GetComponent<Barracks>();
            barracks.inputName.text = name;
            Array.Find(barracks.btnList, b => b.name == "BtnCreate").SendMessage("OnClick");
            Assert.True(FramesUntil(inTown));
            steps();
        }
        finally
        {
            HOST.barrack_port = barrackPort;
            HOST.zone_port = zonePort;
            // The option panel's logout (the SDK's fails, so the client goes back by itself).
            UI.GetPanel<Panel_Option>().OnReplaceID();
            foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(true))
                if (box.transform.Find("Label_Message").GetComponent<UILabel>().text == TEXT.MESSAGE("Logout"))
                    box.OnYes();
            FramesUntil(() => Singleton<GameManager>.inst.CurrentScene() == "Login", 10);
            server.Stop();
            Frames(30);
        }
    }
}
