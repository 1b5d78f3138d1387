// Stands for the platform SDK's call parameter (namespace game): one string, int or string map
// handed to a plugin function.
using System.Collections.Generic;

namespace game
{
    public class GameParam
    {
        public string StringValue { get; private set; }
        public int IntValue { get; private set; }
        public Dictionary<string, string> MapValue { get; private set; }

        public GameParam(string value)
        {
            StringValue = value;
        }

        public GameParam(int value)
        {
            IntValue = value;
            StringValue = value.ToString();
        }

        public GameParam(Dictionary<string, string> value)
        {
            MapValue = value;
        }
    }
}
