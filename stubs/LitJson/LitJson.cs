// Stand-in for LitJson (JSON library, not served by any registry): JsonMapper.ToObject and the JsonData reads the
// scripts make, handed on to the framework's System.Text.Json.
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        readonly JsonElement element;

        internal JsonData(JsonElement element) { this.element = element; }

        public JsonData this[string key] { get { return new JsonData(element.GetProperty(key)); } }
        public JsonData this[int index] { get { return new JsonData(element[index]); } }
        public int Count { get { return element.GetArrayLength(); } }

        public static explicit operator int(JsonData data) { return data.element.GetInt32(); }
        public static explicit operator string(JsonData data) { return data.element.GetString(); }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
                return new JsonData(document.RootElement.Clone());
        }
    }
}
