using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixdevex.Util
{
    /// <summary>
    /// A set that numbers its items in the order they were added, so an item can be found by its
    /// number and a number by its item.
    /// </summary>
    public class IndexedSet<T> : IEnumerable<T>
    {
        private List<T> items = new List<T>();
        private Dictionary<T, int> indexes = new Dictionary<T, int>();

        public int Count { get { return items.Count; } }

        /// <summary>Adds an item that must not already be present, and returns its number.</summary>
        public int Add(T item)
        {
            indexes.Add(item, items.Count);
            items.Add(item);
            return items.Count - 1;
        }

        /// <summary>Returns the number of the item, adding it first when absent.</summary>
        public int AddIfAbsent(T item)
        {
            int index;
            if (indexes.TryGetValue(item, out index))
                return index;
            return Add(item);
        }

        public bool Contains(T item)
        {
            return indexes.ContainsKey(item);
        }

        public T this[int index] { get { return items[index]; } }

        /// <summary>The number of the item, or -1 when absent.</summary>
        public int this[T item]
        {
            get
            {
                int index;
                return indexes.TryGetValue(item, out index) ? index : -1;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
