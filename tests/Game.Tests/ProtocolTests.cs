/*
 * Drives NET's handlers directly: a written message must set PLAYER.isRankGoDown, and an unhandled
 * id must parse false.
 */
using System.IO;
using Message.Server.Game.Protocol.ZC;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void AMessageWrittenByTheLocalServerReachesTheClientsHandler()
    {
        GameHost.Start();
        // Cleared first because statics outlive each test, so only the handler can set it.
        PLAYER.isRankGoDown = false;
        ServerBattle.Client client = new ServerBattle.Client();

        client.Write(new PKS_ZC_JJC_NEW { New = 1 });
        client.OnClientProtocol();

        Assert.True(PLAYER.isRankGoDown);
    }

    [Fact]
    public void AnIdWithNoHandlerIsNotParsed()
    {
        GameHost.Start();

        Assert.False(NET.ParseServerMsg(0u, new MemoryStream()));
    }
}
