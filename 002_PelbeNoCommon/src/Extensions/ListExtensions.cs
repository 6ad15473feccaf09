/*
 * In-place collection helpers: a bulk add for any collection, an add that skips null, and a
 * Fisher-Yates shuffle that draws from one shared Random.
 */
using System;
using System.Collections.Generic;

namespace PelbeNo.Common.Extensions
{
    public static class ListExtensions
    {
        private static readonly Random RandomNumber = new Random();

        public static void AddRange<T>(this ICollection<T> list, IEnumerable<T> items)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));

            if (items == null)
                throw new ArgumentNullException(nameof(items));

            // A List<T> uses its own AddRange; other collections get the items one at a time.
            if (list is List<T> listT)
            {
                listT.AddRange(items);
                return;
            }

            foreach (var item in items)
            {
                list.Add(item);
            }
        }

        public static void AddIfNotNull<T>(this IList<T> list, T toAdd) where T : class
        {
            if (toAdd == null)
            {
                return;
            }
            list.Add(toAdd);
        }

        /// <summary>
        /// For IList receivers this overload is chosen over the Enumerable Shuffle. It reorders the
        /// list itself and returns nothing.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            var n = list.Count;
            while (n > 1)
            {
                n--;
                // k is drawn from 0 to n inclusive, so an item may stay where it is, which each
                // ordering needs in order to be equally likely.
                var k = RandomNumber.Next(n + 1);
                var value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
