// Stands for the platform SDK's in-app purchase plugin (namespace game). No billing service can
// be had here: every payment answers unpaid (kPayFailed) to the listener and nothing is ever
// bought.
using System.Collections.Generic;

namespace game
{
    public class GameIAP : PluginProtocol
    {
        private static GameIAP instance;

        private string orderId = string.Empty;
        private int orderCount;

        public static GameIAP getInstance()
        {
            if (instance == null)
            {
                instance = new GameIAP();
            }
            return instance;
        }

        public string getOrderId(string pluginId)
        {
            return orderId;
        }

        public void resetPayState()
        {
            orderId = string.Empty;
        }

        public void payForProduct(Dictionary<string, string> productInfo, string pluginId)
        {
            orderCount++;
            orderId = "local-" + orderCount;
            Notify((int)IAPSyncState.kPayFailed, "not connected");
        }
    }
}
