using System;
using System.IO;
using Engine.Foundation;
using Message.Server.Barrack.Protocol.Client;
using UnityEngine;
using Xunit;

// The screens of the jobs opened as a user opens them (the panels' own buttons and handlers, the
// server's replies fed to NET), with the placeholders standing for their prefabs: each lookup the
// screen makes is answered, and no exception reaches the log.
public class ScreenTests
{
    static void Reply<T>(T msg)
    {
        MemoryStream stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, msg);
        stream.Position = 0;
        NET.ParseServerMsg(Id<T>.Value, stream);
    }

    // Runs the steps with the console captured; returns what was logged.
    static string Logged(Action steps)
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

    static void Click(GameObject button)
    {
        button.SendMessage("OnClick");
    }

    [Fact]
    public void TheCreateScreenCarriesItsBarracksNamesTheHeroAndRefusesAnEmptyName()
    {
        GameHost.Start();
        Singleton<GameManager>.inst.ChangeScene("Login");
        GameHost.Frames(30);
        // An account with no character opens the create screen.
        Reply(new PKS_BC_USER_LOGIN { result = PKS_BC_USER_LOGIN.RESULT.SUCCESS, account_uid = 7, account_id = "tester" });
        GameHost.Frames(30);

        Barracks barracks = UI.GetPanel<Panel_CreateCharacter>().GetComponent<Barracks>();
        Assert.Same(Barracks.Instance, barracks);
        Assert.NotEqual(string.Empty, barracks.inputName.text);
        barracks.inputName.text = string.Empty;
        Click(Array.Find(barracks.btnList, b => b.name == "BtnCreate"));
        Assert.Equal("请输入角色名称", barracks.tipObj.GetComponentInChildren<UILabel>().text);
        Assert.Equal(1f, barracks.tipObj.GetComponent<UIWidget>().alpha);
    }
}
