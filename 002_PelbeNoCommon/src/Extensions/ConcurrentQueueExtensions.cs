using System.Collections.Concurrent;
using System.Collections.Generic;

namespace PelbeNo.Common.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="ConcurrentQueue{T}"/> class.
    /// </summary>
    public static class ConcurrentQueueExtensions
    {
        /// <summary>
        /// Adds an <see cref="IEnumerable{T}"/> to the <see cref="ConcurrentQueue{T}"/>.
        /// </summary>
        /// <param name="queue">The <see cref="ConcurrentQueue{T}" /> to be added to.</param>
        /// <param name="items">The items to be added.</param>
        /// <typeparam name="T">The type of the elements in the collection.</typeparam>
        public static void AddRange<T>(this ConcurrentQueue<T> queue, IEnumerable<T> items)
        {
            // Each item is enqueued separately in source order. Items from other threads can land
            // between them.
            foreach (var item in items)
            {
                queue.Enqueue(item);
            }
        }
    
        /// <summary>
        /// Clears the <see cref="ConcurrentQueue{T}"/> of all elements.
        /// </summary>
        /// <param name="queue">The <see cref="ConcurrentQueue{T}" /> to be cleared.</param>
        /// <typeparam name="T">The type of the elements in the collection.</typeparam>
        public static void Clear<T>(this ConcurrentQueue<T> queue)
        {
            // Dequeues one item at a time until a Count check sees zero. Items enqueued by other
            // threads meanwhile may be discarded as well.
            while (queue.Count > 0)
            {
                queue.TryDequeue(out var _);
            }
        }
    }
}
