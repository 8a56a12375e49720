// Stand-in for Spine (spine-csharp): ExposedList<T>, a growable list whose array is open to callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>A list that exposes its backing array: the first Count slots of Items hold the elements.</summary>
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items;
        public int Count;

        public ExposedList() : this(4) { }

        public ExposedList(int capacity) { Items = new T[Math.Max(capacity, 0)]; }

        public void Add(T item)
        {
            if (Count == Items.Length) Array.Resize(ref Items, Math.Max(4, Items.Length * 2));
            Items[Count++] = item;
        }

        public void Clear()
        {
            Array.Clear(Items, 0, Count);
            Count = 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return Items[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
