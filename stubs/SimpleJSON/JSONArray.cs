// Stand-in for SimpleJSON: the JSON array node.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : null; }
            // An index outside the list throws here, while SimpleJSON's setter appends the value
            // instead.
            set { items[index] = value; }
        }

        public override int Count { get { return items.Count; } }

        public void Add(JSONNode item) { items.Add(item); }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        internal override void Write(StringBuilder builder)
        {
            builder.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) builder.Append(',');
                if (items[i] == null) builder.Append("null");
                else items[i].Write(builder);
            }
            builder.Append(']');
        }
    }
}
