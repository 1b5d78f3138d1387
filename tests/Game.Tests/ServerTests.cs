// The login-to-town job over loopback: the game server stand-in (stubs/GameServer) started on free
// ports set in HOST, the client's own Tcp and Protocol connecting to it from the Login scene, the
// login panel's own inputs and button, the create screen's own button, frames until the town; then
// back to the login through the option panel's own logout.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests
{
    private static string Scene()
    {
        return Singleton<GameManager>.inst.CurrentScene();
    }

    // Frames of the loop while the replies come over the socket, for at most the given seconds.
    private static bool FramesUntil(Func<bool> done, int seconds = 30)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            GameHost.Frames(1);
            Thread.Sleep(5);
        }
        return done();
    }

    [Fact]
    public void ANewAccountLogsInCreatesACharacterAndEntersTheTownThroughTheServer()
    {
        GameHost.Start();
        GameServer.Server server = new GameServer.Server(0, 0);
        server.Start();
        int barrackPort = HOST.barrack_port, zonePort = HOST.zone_port;
        HOST.barrack_port = server.BarrackPort;
        TextWriter output = Console.Out, error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            Singleton<GameManager>.inst.ChangeScene("Login");
            Assert.True(FramesUntil(() => UI.GetPanel<Panel_Login>().VersionPass && NET.IsConnectedToBarrack));
            Panel_Login login = UI.GetPanel<Panel_Login>();
            login.transform.Find("accGrid/Input_Id").GetComponent<UIInput>().value = "tester" + server.BarrackPort;
            login.transform.Find("accGrid/Input_Password").GetComponent<UIInput>().value = "secret";
            login.OnLoginClick();
            Assert.True(FramesUntil(() => UI.IsPanelVisible<Panel_CreateCharacter>()));
            GameHost.Frames(30);

            string name = "Nova" + server.BarrackPort;
            Barracks barracks = UI.GetPanel<Panel_CreateCharacter>().GetComponent<Barracks>();
            barracks.inputName.text = name;
            Array.Find(barracks.btnList, b => b.name == "BtnCreate").SendMessage("OnClick");
            // In town once the map has loaded and the zone has answered with its NPCs (ZoneNPC).
            Assert.True(FramesUntil(() => Scene() == "Town" && PLAYER.CurrentActor != null && !PLAYER.MapTransforming
                && Singleton<CharacterManager>.inst.GetTriggerInfoByKeyName("Elder") != null));

            Assert.Equal(name, PLAYER.CurrentActor.Info.name);
            Assert.True(Singleton<MapManager>.inst.IsTown());
            Assert.True(UI.IsPanelVisible<Panel_PlayerInfoSimple>());
            Assert.NotNull(PLAYER.GetBasicSkillInfoBySkillID(100001)); // the swordsman's first skill (Job BasicSkill1)
            Assert.Equal(120, PLAYER.Currrencise[CurrenciesType.Physical, null]); // RecoveryConfig's stamina ceiling
            Assert.Equal(1, QuestManager.curMainQuest.ID);
            Assert.Equal(100001, PLAYER.CurrentActorInfo.AttackInfo.FirID); // the attack chain of its job (Job ATTACK)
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
            FramesUntil(() => Scene() == "Login", 10);
            server.Stop();
            GameHost.Frames(30);
            Console.SetOut(output);
            Console.SetError(error);
        }
        string text = log.ToString();
        Assert.DoesNotContain("Exception", text);
    }
}
