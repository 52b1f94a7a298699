// A small stand-in for the SimpleJSON library, written from its callers: Parse, the [int] indexer,
// Count and the conversions to string, int and float (on numbers and strings alike), over System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonElement element;

        private JSONNode(JsonElement element)
        {
            this.element = element;
        }

        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(doc.RootElement.Clone());
            }
        }

        public JSONNode this[int aIndex]
        {
            get { return new JSONNode(element[aIndex]); }
        }

        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
        }

        public static implicit operator string(JSONNode d)
        {
            return d.element.ValueKind == JsonValueKind.String ? d.element.GetString() : d.element.GetRawText();
        }

        public static implicit operator float(JSONNode d)
        {
            return float.Parse((string)d, CultureInfo.InvariantCulture);
        }

        public static implicit operator int(JSONNode d)
        {
            return (int)double.Parse((string)d, CultureInfo.InvariantCulture);
        }
    }
}
