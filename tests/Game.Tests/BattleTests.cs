using System.IO;
using System.Linq;
using Engine.Foundation;
using Message.Server.Game.Protocol.CZ;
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

    private static PlayerChar Enter()
    {
        GameHost.Start();
        ZooGameCamera.inst.mainCamera = UnityEngine.Camera.main;
        PKS_ZC_ENTER_DUNGEON msg = new PKS_ZC_ENTER_DUNGEON();
        msg.Type = PKS_ZC_ENTER_DUNGEON.DungeonType.Dungeon;
        msg.DungeonId = 10001;
        msg.startTime = "";
        msg.myself = new PKS_ZC_CHAR_ALL_INFO();
        msg.myself.info = new PKS_ZC_CHARACTER_INFO();
        msg.myself.info.uid = PLAYER.current_character_uid;
        msg.myself.info.id = 1;
        msg.myself.info.jobID = "JianShi";
        msg.myself.info.name = "hero";
        msg.myself.info.faceUrl = "";
        msg.myself.info.level = 1;
        msg.myself.info.posX = 5; msg.myself.info.posY = 5;
        msg.myself.stat = new PKS_ZC_CHARACTER_STAT();
        msg.myself.nature = new PKS_ZC_NATURELIST();
        msg.myself.nature.InstanceId = 1;
        int[,] stats = { { NatureType.PRO_MAX_HP, 1000 }, { NatureType.CAL_HP, 1000 }, { NatureType.PRO_ATK, 100 }, { NatureType.PRO_HIT, 100 } };
        for (int i = 0; i < stats.GetLength(0); i++)
            msg.myself.nature.list.Add(new PKS_ZC_NATURE { key = stats[i, 0], value = stats[i, 1] });
        msg.myself.currencies = new PKS_ZC_Currencies();
        Feed(msg);
        for (int i = 0; i < 300 && !ServerEntry.inst.IsStart; i++)
            GameHost.Frames(1);
        System.Console.WriteLine("frames to start " + UnityEngine.Time.frameCount);
        return ServerEntry.inst.Client.Pc;
    }

    [Fact]
    public void Probe()
    {
        PlayerChar pc = Enter();
        GameHost.Frames(160);
        var map = pc.CurrentMap;
        Monster m = map.MonsterList.Values.First();
        output.WriteLine("pc " + pc.Position.x + "," + pc.Position.y + " hp " + pc.Nature.CAL_HP + " monster " + m.Position.x + "," + m.Position.y + " hp " + m.Nature.CAL_HP + " actor " + (Singleton<CharacterManager>.inst.GetActor(m.Instance_id) != null) + " info " + (Singleton<CharacterManager>.inst.GetActorInfo(m.Instance_id) != null));
        PKS_CZ_CHARACTER_MOVE mv = new PKS_CZ_CHARACTER_MOVE();
        mv.x = m.Position.x - 1; mv.y = m.Position.y;
        ServerEntry.inst.Client.Read(Id<PKS_CZ_CHARACTER_MOVE>.Value, mv);
        GameHost.Frames(60);
        output.WriteLine("pc " + pc.Position.x + "," + pc.Position.y + " hp " + pc.Nature.CAL_HP + " client hp " + PLAYER.CurrentActorInfo.hp + " monster " + m.Position.x + "," + m.Position.y + " hp " + m.Nature.CAL_HP + " state " + m.State);
        PKS_CZ_CHARACTER_SKILL sk = new PKS_CZ_CHARACTER_SKILL();
        sk.skill_id = 100001; sk.target_instance_id = m.Instance_id; sk.target_type = (int)Share.ActorType.MONSTER;
        sk.angleX = 1; sk.posX = pc.Position.x; sk.posY = pc.Position.y;
        ServerEntry.inst.Client.Read(Id<PKS_CZ_CHARACTER_SKILL>.Value, sk);
        GameHost.Frames(30);
        output.WriteLine("pc " + pc.Position.x + "," + pc.Position.y + " hp " + pc.Nature.CAL_HP + " client hp " + PLAYER.CurrentActorInfo.hp + " monster hp " + m.Nature.CAL_HP + " client " + Singleton<CharacterManager>.inst.GetActorInfo(m.Instance_id)?.hp);
        Actor ma = Singleton<CharacterManager>.inst.GetActor(m.Instance_id);
        var hl = (System.Collections.IList)typeof(Actor).GetField("m_hit_list", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(ma);
        output.WriteLine("mactor vis " + ma.IsVisible + " active " + ma.gameObject.activeSelf + " hits " + hl.Count + " dead " + ma.IsDead);
        output.WriteLine("pc id " + pc.Instance_id + " cur " + PLAYER.current_character_Id + " actor " + (Singleton<CharacterManager>.inst.GetActor(pc.Instance_id) != null));
        PLAYER.SendDungeonLeave();
        GameHost.Frames(2);
        output.WriteLine("start " + ServerEntry.inst.IsStart);
    }
}
