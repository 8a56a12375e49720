// Stand-in for SimpleJSON: the node base class, the parser and the leaf values.
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A parsed JSON value. Objects and arrays are <see cref="JSONObject"/> and <see cref="JSONArray"/>;
    /// strings, numbers, booleans and null are leaves whose text is <see cref="Value"/>.
    /// </summary>
    public abstract class JSONNode
    {
        /// <summary>Parses JSON text; malformed text throws System.Text.Json.JsonException.</summary>
        public static JSONNode Parse(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
                return FromElement(document.RootElement);
        }

        /// <summary>The field of that name, or null when this is not an object or has no such field.</summary>
        public virtual JSONNode this[string key] { get { return null; } set { } }
        public virtual JSONNode this[int index] { get { return null; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual string Value { get { return string.Empty; } set { } }

        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }
        public bool AsBool
        {
            get
            {
                bool flag;
                return bool.TryParse(Value, out flag) ? flag : AsDouble != 0;
            }
        }

        public double AsDouble
        {
            get
            {
                double number;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            Write(builder);
            return builder.ToString();
        }

        internal abstract void Write(StringBuilder builder);

        internal static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONObject();
                    foreach (JsonProperty property in element.EnumerateObject()) obj[property.Name] = FromElement(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    var array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray()) array.Add(FromElement(item));
                    return array;
                case JsonValueKind.String: return new JSONValue(element.GetString(), true);
                default: return new JSONValue(element.GetRawText(), false);
            }
        }

        static readonly JsonSerializerOptions plainText = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        internal static void WriteString(StringBuilder builder, string text)
        {
            builder.Append(JsonSerializer.Serialize(text, plainText));
        }
    }

    /// <summary>A string (quoted when written) or a number, boolean or null (written as its text).</summary>
    internal sealed class JSONValue : JSONNode
    {
        readonly string text;
        readonly bool isString;

        public JSONValue(string text, bool isString)
        {
            this.text = text;
            this.isString = isString;
        }

        public override string Value { get { return text; } }

        internal override void Write(StringBuilder builder)
        {
            if (isString) WriteString(builder, text);
            else builder.Append(text);
        }
    }
}
