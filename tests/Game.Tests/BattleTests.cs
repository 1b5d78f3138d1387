using System.IO;
using Engine.Foundation;
using Message.Server.Game.Protocol.ZC;
using ServerBattle;
using Xunit;
using Xunit.Abstractions;

public class BattleTests
{
    private readonly ITestOutputHelper output;
    public BattleTests(ITestOutputHelper o) { output = o; }

    private static void Feed<T>(T msg)
    {
        MemoryStream stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, msg);
        stream.Position = 0;
        Assert.True(NET.ParseServerMsg(Id<T>.Value, stream));
    }

    [Fact]
    public void Probe()
    {
        GameHost.Start();
        PKS_ZC_ENTER_DUNGEON msg = new PKS_ZC_ENTER_DUNGEON();
        msg.Result = PKS_ZC_ENTER_DUNGEON.RESULT.SUCCESS;
        msg.Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon;
        msg.DungeonId = 10001;
        msg.startTime = "";
        msg.myself = new PKS_ZC_CHAR_ALL_INFO();
        msg.myself.info = new PKS_ZC_CHARACTER_INFO();
        msg.myself.info.uid = PLAYER.current_character_uid;
        msg.myself.info.id = 1;
        msg.myself.info.jobID = "Swordman";
        msg.myself.info.name = "hero";
        msg.myself.info.faceUrl = "";
        msg.myself.info.level = 1;
        msg.myself.info.posX = 5; msg.myself.info.posY = 5;
        msg.myself.stat = new PKS_ZC_CHARACTER_STAT();
        msg.myself.nature = new PKS_ZC_NATURELIST();
        msg.myself.currencies = new PKS_ZC_Currencies();
        Feed(msg);
        output.WriteLine("scene " + Singleton<GameManager>.inst.CurrentScene() + " onclient " + PLAYER.IsDungeonOnClient);
        GameHost.Frames(120);
        output.WriteLine("scene " + Singleton<GameManager>.inst.CurrentScene() + " start " + ServerEntry.inst.IsStart + " actor " + (PLAYER.CurrentActor != null));
    }
}
