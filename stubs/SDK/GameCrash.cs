// Stands for the platform SDK's crash-report plugin (namespace game). No report service can be
// had here: the user id, breadcrumbs and exceptions go to the console.
using System;

namespace game
{
    public class GameCrash : PluginProtocol
    {
        private static GameCrash instance;

        private string userIdentifier = string.Empty;

        public static GameCrash getInstance()
        {
            if (instance == null)
            {
                instance = new GameCrash();
            }
            return instance;
        }

        public void setUserIdentifier(string identifier)
        {
            userIdentifier = identifier;
        }

        public void reportException(string message, string exception)
        {
            Console.WriteLine("[crash] user " + userIdentifier + ": " + message + "\n" + exception);
        }

        public void leaveBreadcrumb(string bread)
        {
            Console.WriteLine("[crash] breadcrumb: " + bread);
        }
    }
}
