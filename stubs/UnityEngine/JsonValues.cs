// Stand-in for the Unity engine (UnityEngine): reads JSON values into fields and writes fields as JSON (JsonUtility, views).
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class JsonValues
    {
        // Converts a JSON value to the given type. Object references go to resolveObject (null: none).
        internal static object Read(JsonElement json, Type type, Func<JsonElement, Type, Object> resolveObject)
        {
            if (typeof(Object).IsAssignableFrom(type))
                return resolveObject?.Invoke(json, type);
            if (json.ValueKind == JsonValueKind.Null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string))
                return json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
            if (type.IsEnum)
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString(), true) : Enum.ToObject(type, json.GetInt64());
            if (type == typeof(bool))
                return json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False ? json.GetBoolean()
                    : json.ValueKind == JsonValueKind.Number ? json.GetDouble() != 0 : bool.Parse(json.GetString());
            if (type == typeof(char))
                return json.GetString() is string s && s.Length > 0 ? s[0] : '\0';
            if (type.IsPrimitive || type == typeof(decimal))
            {
                string number = json.ValueKind == JsonValueKind.String ? json.GetString() : json.GetRawText();
                object parsed = decimal.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal exact) && type != typeof(float) && type != typeof(double)
                    ? exact : double.Parse(number, CultureInfo.InvariantCulture);
                return Convert.ChangeType(parsed, type, CultureInfo.InvariantCulture);
            }
            if (json.ValueKind == JsonValueKind.Array && Serialization.ElementType(type) is Type element)
            {
                IList list = type.IsArray ? Array.CreateInstance(element, json.GetArrayLength()) : (IList)Activator.CreateInstance(type);
                int i = 0;
                foreach (JsonElement item in json.EnumerateArray())
                {
                    object value = Read(item, element, resolveObject);
                    if (type.IsArray) list[i++] = value;
                    else list.Add(value);
                }
                return list;
            }
            if (json.ValueKind == JsonValueKind.Array)
                return ReadNumbers(json, type);
            if (json.ValueKind != JsonValueKind.Object)
                throw new FormatException($"Cannot read {json.ValueKind} as {type.Name}.");
            object result = Serialization.CreateInstance(type);
            Fill(json, result, resolveObject);
            return result;
        }

        // Sets the serialized fields named in a JSON object; other names are ignored.
        internal static void Fill(JsonElement json, object target, Func<JsonElement, Type, Object> resolveObject)
        {
            foreach (JsonProperty property in json.EnumerateObject())
                if (Array.Find(Serialization.Fields(target.GetType()), f => f.Name == property.Name) is FieldInfo field)
                    field.SetValue(target, Read(property.Value, field.FieldType, resolveObject));
        }

        // Engine structs written as arrays: [x, y, z], [r, g, b, a], Rect [x, y, width, height], Quaternion as Euler [x, y, z] or [x, y, z, w].
        static object ReadNumbers(JsonElement json, Type type)
        {
            var n = new float[4];
            int count = 0;
            foreach (JsonElement item in json.EnumerateArray())
                if (count < 4) n[count++] = item.GetSingle();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
            if (type == typeof(Color)) return new Color(n[0], n[1], n[2], count > 3 ? n[3] : 1f);
            if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
            if (type == typeof(Quaternion)) return count > 3 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]);
            throw new FormatException($"Cannot read an array as {type.Name}.");
        }

        // Writes the serialized fields of a value; enums as numbers, engine objects as {"instanceID": n}.
        internal static void Write(Utf8JsonWriter writer, object value, Type type)
        {
            switch (value)
            {
                case null when typeof(Object).IsAssignableFrom(type):
                    writer.WriteStartObject();
                    writer.WriteNumber("instanceID", 0);
                    writer.WriteEndObject();
                    return;
                case null when type == typeof(string):
                    writer.WriteStringValue("");
                    return;
                // A null array, list or serializable class is written here as JSON null, whereas
                // Unity writes an empty array or an object holding the fields' default values.
                case null:
                    writer.WriteNullValue();
                    return;
                case Object o:
                    writer.WriteStartObject();
                    writer.WriteNumber("instanceID", Object.IsNull(o) ? 0 : o.GetInstanceID());
                    writer.WriteEndObject();
                    return;
                case string s: writer.WriteStringValue(s); return;
                case bool b: writer.WriteBooleanValue(b); return;
                case char c: writer.WriteStringValue(c.ToString()); return;
                case float f: writer.WriteNumberValue(f); return;
                case double d: writer.WriteNumberValue(d); return;
                case Enum e: writer.WriteNumberValue(Convert.ToInt64(e)); return;
                case IList list when Serialization.ElementType(type) is Type element:
                    writer.WriteStartArray();
                    foreach (object item in list) Write(writer, item, element);
                    writer.WriteEndArray();
                    return;
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }
            WriteFields(writer, value);
        }

        internal static void WriteFields(Utf8JsonWriter writer, object value)
        {
            writer.WriteStartObject();
            foreach (FieldInfo field in Serialization.Fields(value.GetType()))
            {
                writer.WritePropertyName(field.Name);
                Write(writer, field.GetValue(value), field.FieldType);
            }
            writer.WriteEndObject();
        }
    }
}
