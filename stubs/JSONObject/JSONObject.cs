// Stand-in for JSONObject (Defective Studios): a JSON value that parses and writes JSON text.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// One JSON value. Objects keep their keys in <see cref="keys"/> and the values, in the same
/// order, in <see cref="list"/>; arrays use <see cref="list"/> only. Numbers are doubles, as in
/// the library. Text that is not JSON gives a NULL object.
/// </summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public string str;
    public double n;
    public bool b;
    public List<JSONObject> list;
    public List<string> keys;

    public JSONObject() { }

    public JSONObject(Type type)
    {
        this.type = type;
        if (type == Type.ARRAY || type == Type.OBJECT) list = new List<JSONObject>();
        if (type == Type.OBJECT) keys = new List<string>();
    }

    /// <summary>Parses <paramref name="json"/>; when strict, only an object or array is accepted at the top.</summary>
    public JSONObject(string json, bool strict = false)
    {
        if (string.IsNullOrWhiteSpace(json)) return;
        JsonDocument document;
        try
        {
            document = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
        }
        catch (JsonException)
        {
            return;
        }
        using (document)
        {
            JsonValueKind kind = document.RootElement.ValueKind;
            if (strict && kind != JsonValueKind.Object && kind != JsonValueKind.Array) return;
            CopyFrom(document.RootElement);
        }
    }

    public static JSONObject Create() { return new JSONObject(); }
    public static JSONObject Create(float value) { return new JSONObject { type = Type.NUMBER, n = value }; }
    public static JSONObject Create(bool value) { return new JSONObject { type = Type.BOOL, b = value }; }
    public static JSONObject CreateStringObject(string value) { return value == null ? new JSONObject() : new JSONObject { type = Type.STRING, str = value }; }

    public bool IsNull { get { return type == Type.NULL; } }
    public bool IsString { get { return type == Type.STRING; } }
    public bool IsNumber { get { return type == Type.NUMBER; } }
    public bool IsBool { get { return type == Type.BOOL; } }
    public bool IsArray { get { return type == Type.ARRAY; } }
    public bool IsObject { get { return type == Type.OBJECT; } }

    public float f { get { return (float)n; } }

    /// <summary>Number of elements of an array or fields of an object; 0 for any other value.</summary>
    public int Count { get { return list == null ? 0 : list.Count; } }

    /// <summary>
    /// An index at or past Count throws here, while the library's getter gives null and its setter
    /// does nothing.
    /// </summary>
    public JSONObject this[int index]
    {
        get { return list[index]; }
        set { list[index] = value; }
    }

    public JSONObject this[string name]
    {
        get { return GetField(name); }
        set { SetField(name, value); }
    }

    /// <summary>The first field of that name, or null when there is none (or this is not an object).</summary>
    public JSONObject GetField(string name)
    {
        int index = IndexOf(name);
        return index < 0 ? null : list[index];
    }

    public bool HasField(string name) { return IndexOf(name) >= 0; }

    public void AddField(string name, JSONObject value)
    {
        MakeContainer(Type.OBJECT);
        keys.Add(name);
        list.Add(value ?? new JSONObject());
    }

    public void AddField(string name, string value) { AddField(name, CreateStringObject(value)); }
    public void AddField(string name, int value) { AddField(name, Create(value)); }
    public void AddField(string name, long value) { AddField(name, Create(value)); }
    public void AddField(string name, float value) { AddField(name, Create(value)); }
    public void AddField(string name, bool value) { AddField(name, Create(value)); }

    /// <summary>Replaces the value of the field, or adds the field when it is missing.</summary>
    public void SetField(string name, JSONObject value)
    {
        int index = IndexOf(name);
        if (index < 0) AddField(name, value);
        else list[index] = value ?? new JSONObject();
    }

    public void RemoveField(string name)
    {
        int index = IndexOf(name);
        if (index < 0) return;
        keys.RemoveAt(index);
        list.RemoveAt(index);
    }

    public void Add(JSONObject value)
    {
        MakeContainer(Type.ARRAY);
        list.Add(value ?? new JSONObject());
    }

    public void Add(string value) { Add(CreateStringObject(value)); }
    public void Add(int value) { Add(Create(value)); }
    public void Add(long value) { Add(Create(value)); }
    public void Add(float value) { Add(Create(value)); }
    public void Add(bool value) { Add(Create(value)); }

    public void Clear()
    {
        type = Type.NULL;
        str = null;
        n = 0;
        b = false;
        list = null;
        keys = null;
    }

    /// <summary>True for any object that exists, as the library's conversion allows `if (json)`.</summary>
    public static implicit operator bool(JSONObject o) { return o != null; }

    /// <summary>Writes this value as compact JSON text.</summary>
    public override string ToString()
    {
        var builder = new StringBuilder();
        Write(builder);
        return builder.ToString();
    }

    int IndexOf(string name)
    {
        return type == Type.OBJECT && name != null ? keys.IndexOf(name) : -1;
    }

    /// <summary>A NULL value becomes the wanted container, as adding to a fresh object does in the library.</summary>
    void MakeContainer(Type wanted)
    {
        if (type == wanted) return;
        // A value that already holds another type throws here, while the library instead converts
        // it to the wanted container type.
        if (type != Type.NULL) throw new System.InvalidOperationException("a JSONObject of type " + type + " cannot take " + wanted + " members");
        type = wanted;
        list = new List<JSONObject>();
        keys = wanted == Type.OBJECT ? new List<string>() : null;
    }

    void CopyFrom(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                list = new List<JSONObject>();
                keys = new List<string>();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    keys.Add(property.Name);
                    list.Add(FromElement(property.Value));
                }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                list = new List<JSONObject>();
                foreach (JsonElement item in element.EnumerateArray()) list.Add(FromElement(item));
                break;
            case JsonValueKind.String:
                type = Type.STRING;
                str = element.GetString();
                break;
            case JsonValueKind.Number:
                type = Type.NUMBER;
                n = element.GetDouble();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                type = Type.BOOL;
                b = element.GetBoolean();
                break;
        }
    }

    static JSONObject FromElement(JsonElement element)
    {
        var value = new JSONObject();
        value.CopyFrom(element);
        return value;
    }

    void Write(StringBuilder builder)
    {
        switch (type)
        {
            case Type.STRING: WriteString(builder, str); break;
            // Infinite and NaN numbers are written as null here, while the library writes them as
            // the quoted strings INFINITY, NEGINFINITY and NaN.
            case Type.NUMBER: builder.Append(double.IsFinite(n) ? n.ToString("R", CultureInfo.InvariantCulture) : "null"); break;
            case Type.BOOL: builder.Append(b ? "true" : "false"); break;
            case Type.ARRAY:
            case Type.OBJECT:
                builder.Append(type == Type.OBJECT ? '{' : '[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) builder.Append(',');
                    if (type == Type.OBJECT)
                    {
                        WriteString(builder, keys[i]);
                        builder.Append(':');
                    }
                    list[i].Write(builder);
                }
                builder.Append(type == Type.OBJECT ? '}' : ']');
                break;
            default: builder.Append("null"); break;
        }
    }

    static void WriteString(StringBuilder builder, string text)
    {
        builder.Append('"');
        foreach (char c in text)
        {
            switch (c)
            {
                case '"': builder.Append("\\\""); break;
                case '\\': builder.Append("\\\\"); break;
                case '\n': builder.Append("\\n"); break;
                case '\r': builder.Append("\\r"); break;
                case '\t': builder.Append("\\t"); break;
                case '\b': builder.Append("\\b"); break;
                case '\f': builder.Append("\\f"); break;
                default:
                    if (c < ' ') builder.Append("\\u").Append(((int)c).ToString("x4"));
                    else builder.Append(c);
                    break;
            }
        }
        builder.Append('"');
    }
}
