// Stand-in of the SimpleJSON library, which no registry serves; LitJson does the parsing.
using LitJson;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonData data;
        internal JSONNode(JsonData data) { this.data = data; }

        // A missing key gives an empty node.
        public JSONNode this[string key] => new JSONNode(data != null && data.IsObject && data.ContainsKey(key) ? data[key] : null);

        // The node's JSON text.
        public override string ToString() => data == null ? "" : data.ToJson();

        // The node's plain value.
        public static implicit operator string(JSONNode node) => node.data == null ? "" : node.data.IsString ? (string)node.data : node.data.ToJson();
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonMapper.ToObject(json));
    }
}
