// Stand-in for SimpleJSON: the JSON object node.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    /// <summary>Fields in the order they were added; enumerating gives KeyValuePair&lt;string, JSONNode&gt;.</summary>
    public class JSONObject : JSONNode, IEnumerable
    {
        readonly List<KeyValuePair<string, JSONNode>> fields = new List<KeyValuePair<string, JSONNode>>();

        public override JSONNode this[string key]
        {
            get
            {
                int index = IndexOf(key);
                return index < 0 ? null : fields[index].Value;
            }
            set
            {
                int index = IndexOf(key);
                var field = new KeyValuePair<string, JSONNode>(key, value);
                if (index < 0) fields.Add(field);
                else fields[index] = field;
            }
        }

        /// <summary>
        /// No setter is overridden, so assigning by position goes to the base setter and is
        /// ignored, while SimpleJSON replaces the value at that position.
        /// </summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < fields.Count ? fields[index].Value : null; }
        }

        public override int Count { get { return fields.Count; } }

        public IEnumerator GetEnumerator() { return fields.GetEnumerator(); }

        internal override void Write(StringBuilder builder)
        {
            builder.Append('{');
            for (int i = 0; i < fields.Count; i++)
            {
                if (i > 0) builder.Append(',');
                WriteString(builder, fields[i].Key);
                builder.Append(':');
                if (fields[i].Value == null) builder.Append("null");
                else fields[i].Value.Write(builder);
            }
            builder.Append('}');
        }

        int IndexOf(string key)
        {
            return fields.FindIndex(field => field.Key == key);
        }
    }
}
