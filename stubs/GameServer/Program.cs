// Stand-in for the game's servers: `dotnet run --project stubs/GameServer [barrackPort zonePort]`
// listens on this machine at the ports that HOST names (or the given ones) until it is stopped.
using System;
using System.Threading;

internal static class Program
{
    private static int Main(string[] args)
    {
        int barrackPort = args.Length > 0 ? int.Parse(args[0]) : HOST.barrack_port;
        int zonePort = args.Length > 1 ? int.Parse(args[1]) : HOST.zone_port;
        GameServer.Server server = new GameServer.Server(barrackPort, zonePort);
        server.Start();
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            stop.Set();
        };
        stop.WaitOne();
        server.Stop();
        return 0;
    }
}
