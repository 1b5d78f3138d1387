// Stands for the SimpleJSON library's JSONNode: one value of a parsed JSON text. The reading is
// handed on to System.Text.Json; a missing key or index gives an empty node whose Value is "".
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement element;
        private readonly bool present;

        internal JSONNode(JsonElement element, bool present)
        {
            this.element = element;
            this.present = present;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (present && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
                {
                    return new JSONNode(child, true);
                }
                return new JSONNode(default(JsonElement), false);
            }
        }

        public string Value
        {
            get
            {
                if (!present)
                {
                    return string.Empty;
                }
                switch (element.ValueKind)
                {
                    case JsonValueKind.String:
                        return element.GetString();
                    case JsonValueKind.Null:
                    case JsonValueKind.Undefined:
                        return string.Empty;
                    default:
                        return element.GetRawText();
                }
            }
        }
    }
}
