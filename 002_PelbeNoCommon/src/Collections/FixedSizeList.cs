/*
 * Holds a bounded queue of the most recently added items, enumerated oldest first; Add trims from
 * the front after each insert.
 */
using System.Collections;
using System.Collections.Generic;

namespace PelbeNo.Common.Collections
{
    /// <summary>
    /// Keeps the last Capacity items added: adding one more drops the oldest.
    /// </summary>
    public class FixedSizeList<T> : IEnumerable<T>
    {
        private readonly Queue<T> _items = new Queue<T>();

        public FixedSizeList(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; }

        public int Count => _items.Count;

        public void Add(T item)
        {
            _items.Enqueue(item);
            // With Capacity 2, adding a, b and c leaves b and c; with Capacity 0 each item is
            // dropped at once.
            while (_items.Count > Capacity)
            {
                _items.Dequeue();
            }
        }

        public bool Contains(T item) => _items.Contains(item);

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
