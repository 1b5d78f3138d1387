// Stands for the platform SDK's user plugin (namespace game): sign-in through the channel. The
// sign-in service can't be had here: login reports a failure to the listener and no user is ever
// logged in.
namespace game
{
    public class GameUser : PluginProtocol
    {
        private static GameUser instance;

        private string userId = string.Empty;
        private bool logined;

        public static GameUser getInstance()
        {
            if (instance == null)
            {
                instance = new GameUser();
            }
            return instance;
        }

        public void login()
        {
            logined = false;
            userId = string.Empty;
            Notify((int)SyncState.kSyncStateForLoginFailure, "not connected");
        }

        public bool isLogined()
        {
            return logined;
        }

        public string getUserID()
        {
            return userId;
        }
    }
}
