// Stands for the platform SDK's entry point (namespace game): init with the app's keys, load the
// channel's plugin, name the channel. No channel plugin can be had here, so none is loaded and the
// channel id stays empty.
namespace game
{
    public class Game
    {
        private static Game instance;

        private string appKey = string.Empty;
        private string oauthLoginServer = string.Empty;
        private string channelId = string.Empty;

        public static Game getInstance()
        {
            if (instance == null)
            {
                instance = new Game();
            }
            return instance;
        }

        public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer)
        {
            this.appKey = appKey;
            this.oauthLoginServer = oauthLoginServer;
        }

        public void loadPlugin()
        {
            // No channel plugin ships with this build: nothing is loaded.
            channelId = string.Empty;
        }

        public string getChannelId()
        {
            return channelId;
        }
    }
}
