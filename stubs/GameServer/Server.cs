// Stand-in for the game's servers: the barrack and the zone on this machine, sharing what they
// keep in memory. The message ids are the client's own Api tables.
namespace GameServer
{
    public class Server
    {
        private readonly Port barrack;
        private readonly Port zone;

        /// <summary>Port 0 takes a free port; BarrackPort and ZonePort tell which.</summary>
        public Server(int barrackPort, int zonePort)
        {
            Message.Server.Barrack.Protocol.Client.Api.GenerateId();
            Message.Server.Game.Protocol.CZ.Api.GenerateId();
            Message.Server.Game.Protocol.ZC.Api.GenerateId();
            World = new World();
            barrack = new Port("barrack", barrackPort);
            zone = new Port("zone", zonePort);
            new Barrack(World, barrack, zone);
            new Zone(World, zone);
        }

        /// <summary>What the servers keep, for a test that starts behind a purchase.</summary>
        public World World { get; private set; }

        public int BarrackPort
        {
            get { return barrack.Number; }
        }

        public int ZonePort
        {
            get { return zone.Number; }
        }

        public void Start()
        {
            barrack.Start();
            zone.Start();
        }

        public void Stop()
        {
            barrack.Stop();
            zone.Stop();
        }
    }
}
