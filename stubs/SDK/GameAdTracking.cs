// Stands for the platform SDK's ad-tracking plugin (namespace game). No tracking service can be
// had here: the login event goes to the console.
using System;
using System.Collections.Generic;

namespace game
{
    public class GameAdTracking : PluginProtocol
    {
        private static GameAdTracking instance;

        public static GameAdTracking getInstance()
        {
            if (instance == null)
            {
                instance = new GameAdTracking();
            }
            return instance;
        }

        public void onLogin(Dictionary<string, string> info)
        {
            Console.WriteLine("[adtracking] login " + GameUtil.dictionaryToString(info));
        }
    }
}
