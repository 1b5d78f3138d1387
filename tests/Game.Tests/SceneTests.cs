/*
 * Each test starts from GameHost's one shared start and logs in as "Hero" at level 1 with the
 * given character uids. It then clicks panels or feeds replies and runs frames before checking the
 * scene name and the visible panels. Tests that reach Town go back to Login themselves, since the
 * game state is static and shared.
 */
using System.IO;
using System.Text.RegularExpressions;
using Engine.Foundation;
using Message.Server.Barrack.Protocol.Client;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

// The scene frameworks after the start: the barrack's and the zone's replies fed to NET's own
// handlers (as the network layer does), the panels' own buttons, then frames of the loop.
public class SceneTests
{
    static void Login(params int[] uids)
    {
        GameHost.Login("Hero", 1, uids);
    }

    static string Scene()
    {
        return Singleton<GameManager>.inst.CurrentScene();
    }

    [Fact]
    public void TheLoginReplyOpensTheBarracksWithTheCharacterPicked()
    {
        Login(11);

        Assert.Equal("SelectCharacter", Scene());
        Assert.True(UI.IsPanelVisible<Panel_Barracks>());
        Assert.True(UI.GetPanel<Panel_Barracks>().transform.Find("Btn_Start").gameObject.activeSelf);
    }

    [Fact]
    public void AnEmptyBarracksSlotOpensTheCreateScene()
    {
        Login(11);
        // Slots in the Add state are the empty ones; clicking the first one found is enough, hence
        // the break.
        foreach (ListItem_CharSelectBtn slot in UI.GetPanel<Panel_Barracks>().GetComponentsInChildren<ListItem_CharSelectBtn>())
            if (slot.StateInfo == ListItem_CharSelectBtn.State.Add)
            {
                slot.ItemClick(slot.gameObject);
                break;
            }
        // Scene changes take effect over frames, so the assertions wait 30 frames, one second at
        // 1/30 s each.
        GameHost.Frames(30);

        Assert.Equal("CreateCharacter", Scene());
        Assert.True(UI.IsPanelVisible<Panel_CreateCharacter>());
    }

    [Fact]
    public void ANewCharacterEntersTheZoneWithItsActorMapAndHud()
    {
        Login();
        Assert.Equal("CreateCharacter", Scene());
        // The barrack's create reply for uid 21 comes first, then the zone's entry reply, whose
        // character info carries the same uid and name.
        GameHost.Reply(new PKS_BC_CREATE_CHARACTER { result = PKS_BC_CREATE_CHARACTER.Result.SUCCESS, character = new PKS_BC_CHARACTER_INFO { uid = 21, charName = "Nova", jobID = "JianShi", level = 1 } });
        PKS_ZC_CHARACTER_INFO me = new PKS_ZC_CHARACTER_INFO { id = 5, uid = 21, name = "Nova", jobID = "JianShi", level = 1, zoneID = 1, posX = 10, posY = 10 };
        GameHost.Reply(new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = 1, channel = 1, totalchannel = 1, myself = new PKS_ZC_CHAR_ALL_INFO { info = me, stat = new PKS_ZC_CHARACTER_STAT(), nature = new PKS_ZC_NATURELIST(), currencies = new PKS_ZC_Currencies() } });
        GameHost.Frames(30);

        Assert.Equal("Town", Scene());
        Assert.True(Singleton<MapManager>.inst.IsTown());
        Assert.Equal("Nova", PLAYER.CurrentActor.Info.name);
        Assert.True(UI.IsPanelVisible<Panel_PlayerInfoSimple>());
        Assert.True(UI.IsPanelVisible<Panel_Joystick>());

        // Back to the login, as the disconnect box does.
        Singleton<GameManager>.inst.ClearSaveInfo();
        // Returning to Login here matters because every later test shares this one game instance
        // and its current scene.
        Singleton<GameManager>.inst.ChangeScene("Login");
        GameHost.Frames(30);
    }

    [Fact]
    public void LogoutFadesOutThenLoadsTheLoginSceneAndFadesIn()
    {
        Login(11);
        // Captured before the logout to show afterwards that the CharacterManager singleton
        // survives the scene change.
        CharacterManager actors = Singleton<CharacterManager>.inst;
        UI.GetPanel<Panel_Barracks>().OnButton_Logout();
        // The logout question (a box about the lost barrack connection may be open too).
        foreach (Panel_MessageBox box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(true))
            if (box.transform.Find("Label_Message").GetComponent<UILabel>().text == TEXT.MESSAGE("Logout"))
                box.OnYes();
        // After one frame the fade has started but the scene is still SelectCharacter; the Login
        // load only shows after the next 30 frames.
        GameHost.Frames(1);

        Assert.Equal("SelectCharacter", Scene());
        Assert.True(UI.IsPanelVisible<Panel_Fade>());

        GameHost.Frames(30);
        Assert.Equal("Login", Scene());
        Assert.Equal("Login", Application.loadedLevelName);
        Assert.True(UI.IsPanelVisible<Panel_Login>());
        Assert.False(UI.IsPanelVisible<Panel_Fade>());
        Assert.Same(actors, Singleton<CharacterManager>.inst);
    }

    [Fact]
    public void AFailedBarrackConnectionIsRetriedOnceAGameSecondOnTheLoginScene()
    {
        GameHost.Start();
        Singleton<GameManager>.inst.ChangeScene("Login");
        GameHost.Frames(30);
        // Only Console.Out is captured here, unlike GameHost.Logged, so the socket messages
        // counted below are the ones written to standard output.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            // 90 frames at 1/30 s each are three game seconds; with one retry per game second that
            // gives about three attempts, and the range of 1 to 4 leaves room for an attempt at
            // either edge.
            GameHost.Frames(90);
        }
        finally
        {
            System.Console.SetOut(console);
        }

        Assert.Equal("Login", Scene());
        Assert.False(NET.IsConnectedToBarrack);
        Assert.InRange(Regex.Matches(log.ToString(), "Socket AddressFamily").Count, 1, 4);
    }
}
