using System.Collections.Concurrent;
using System.Collections.Generic;

namespace PelbeNo.Common.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="ConcurrentBag{T}"/> class.
    /// </summary>
    public static class ConcurrentBagExtensions
    {
        /// <summary>
        /// Adds an <see cref="IEnumerable{T}"/> to the <see cref="ConcurrentBag{T}"/>.
        /// </summary>
        /// <param name="bag">The <see cref="ConcurrentBag{T}" /> to be added to.</param>
        /// <param name="items">The items to be added.</param>
        /// <typeparam name="T">The type of the elements in the collection.</typeparam>
        public static void AddRange<T>(this ConcurrentBag<T> bag, IEnumerable<T> items)
        {
            // Items are added one at a time, so other threads can see a partly added range.
            foreach (var item in items)
            {
                bag.Add(item);
            }
        }

        /// <summary>
        /// Clears the <see cref="ConcurrentBag{T}"/> of all elements.
        /// </summary>
        /// <param name="bag">The <see cref="ConcurrentBag{T}" /> to be cleared.</param>
        /// <typeparam name="T">The type of the elements in the collection.</typeparam>
        public static void Clear<T>(this ConcurrentBag<T> bag)
        {
            // Drains by repeated TryTake. Other threads can add or take items while this runs, so
            // the bag ends empty only if nothing else is adding to it.
            while (bag.Count > 0)
            {
                bag.TryTake(out var _);
            }
        }
    }
}
