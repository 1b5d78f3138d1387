// Stands for the SimpleJSON library's JSON entry point: JSON.Parse reads a JSON text into a
// JSONNode (System.Text.Json does the parsing).
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return new JSONNode(doc.RootElement.Clone(), true);
            }
        }
    }
}
