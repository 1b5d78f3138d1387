using System.IO;
using Engine.Foundation;
using Message.Server.Barrack.Protocol.Client;
using Message.Server.Game.Protocol.ZC;
using Xunit;

public class SceneTests
{
    // Feeds a server reply to NET's own handler, as the network layer does on receiving it.
    static void Reply<T>(T msg)
    {
        MemoryStream stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, msg);
        stream.Position = 0;
        NET.ParseServerMsg(Id<T>.Value, stream);
    }

    static void Login(params int[] uids)
    {
        PKS_BC_USER_LOGIN login = new PKS_BC_USER_LOGIN { result = PKS_BC_USER_LOGIN.RESULT.SUCCESS, account_uid = 7, account_id = "tester" };
        foreach (int uid in uids)
            login.character_list.Add(new PKS_BC_CHARACTER_INFO { uid = uid, charName = "Hero" + uid, jobID = "JianShi", level = 1 });
        Reply(login);
        GameHost.Frames(30);
    }

    [Fact]
    public void TheLoginReplyWithCharactersOpensTheSelectScene()
    {
        GameHost.Start();
        Login(11);
        Assert.Equal("SelectCharacter", Singleton<GameManager>.inst.CurrentScene());
        Assert.True(UI.IsPanelVisible<Panel_Barracks>());
    }

    [Fact]
    public void TheLoginReplyWithoutCharactersOpensTheCreateScene()
    {
        GameHost.Start();
        Login();
        Assert.Equal("CreateCharacter", Singleton<GameManager>.inst.CurrentScene());
        Assert.True(UI.IsPanelVisible<Panel_CreateCharacter>());
    }

    [Fact]
    public void EnteringTheZoneBuildsTheMapThePlayerAndTheHud()
    {
        GameHost.Start();
        Login(11);
        PLAYER.current_character_uid = 11;
        PKS_ZC_ENTER_ZONE enter = new PKS_ZC_ENTER_ZONE { result = PKS_ZC_ENTER_ZONE.RESULT.SUCCESS, zoneID = 1, channel = 1, totalchannel = 1 };
        enter.myself = new PKS_ZC_CHAR_ALL_INFO { info = new PKS_ZC_CHARACTER_INFO { id = 5, uid = 11, name = "Hero11", jobID = "JianShi", level = 1, zoneID = 1, posX = 10, posY = 10 }, stat = new PKS_ZC_CHARACTER_STAT(), nature = new PKS_ZC_NATURELIST(), currencies = new PKS_ZC_Currencies() };
        var err = new StringWriter(); var old = System.Console.Error; System.Console.SetError(err); var oo = System.Console.Out; System.Console.SetOut(err);
        try { Reply(enter); } catch (System.Exception e) { err.WriteLine("HANDLER: " + e); }
        GameHost.Frames(30);
        System.Console.SetError(old); System.Console.SetOut(oo); File.WriteAllText("/tmp/j3/zone.txt", err.ToString());
        Assert.Equal("Town", Singleton<GameManager>.inst.CurrentScene());
        Assert.True(UI.IsPanelVisible<Panel_PlayerInfoSimple>());
        Assert.NotNull(PLAYER.CurrentActor);
    }
}
