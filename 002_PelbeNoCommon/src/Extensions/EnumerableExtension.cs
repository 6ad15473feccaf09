/*
 * General sequence helpers: iteration, indexed search, slicing into chunks, combinations,
 * permutations, the most frequent key and random picks. ForEach, SelectIfNotNull, FindIndex,
 * IndexOf and GetMode run at once. GetNth, Chunk, Combinations and GetPermutations are deferred
 * and run only as their result is enumerated. PickRandom builds on Shuffle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Collections;

namespace PelbeNo.Common.Extensions
{
    public static class EnumerableExtension
    {
        public static void ForEach<TEntityType>(this IEnumerable<TEntityType> items, Action<TEntityType> actionDelegate)
        {
            foreach (var item in items)
            {
                actionDelegate(item);
            }
        }

        public static IEnumerable<TResult> SelectIfNotNull<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector) where TResult : class
        {
            var result = new List<TResult>();
            foreach (var item in source)
            {
                var selectResult = selector(item);
                // AddIfNotNull drops null results, so the output can be shorter than the source.
                result.AddIfNotNull(selectResult);
            }
            return result;
        }

        public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            if (predicate == null) throw new ArgumentNullException(nameof(predicate));

            // Holds the zero-based position of the current item. The method returns -1 when no
            // item matches or items is empty.
            var retVal = 0;
            foreach (var item in items)
            {
                if (predicate(item)) return retVal;
                retVal++;
            }
            return -1;
        }

        public static int IndexOf<T>(this IEnumerable<T> items, T item)
        {
            return items.FindIndex(i => EqualityComparer<T>.Default.Equals(item, i));
        }

        public static IEnumerable<T> GetNth<T>(this IList<T> list, int n)
        {
            // Takes indexes 0, n, 2n and so on; for seven items and n = 3 that is items 0, 3 and
            // 6.
            for (var i = 0; i < list.Count; i += n)
            {
                yield return list[i];
            }
        }

        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> enumerable, int groupSize)
        {
            // This is an iterator, so the check fires only when enumeration starts, not at the
            // call.
            if (groupSize <= 0)
                throw new ArgumentOutOfRangeException(nameof(groupSize));

            var toReturn = new List<T>(groupSize);

            foreach (var item in enumerable)
            {
                toReturn.Add(item);

                if (toReturn.Count == groupSize)
                {
                    yield return toReturn;

                    // A fresh list after each yield keeps chunks already handed out from changing.
                    // Five items with size 2 give [a,b], [c,d], [e].
                    toReturn = new List<T>(groupSize);
                }
            }

            if (toReturn.Any())
                yield return toReturn;
        }

        public static IEnumerable<IEnumerable<T>> Combinations<T>(this IEnumerable<T> source, int n)
        {
            if (n == 0)
            {
                yield return Enumerable.Empty<T>();
                yield break;
            }

            var count = 1;
            foreach (var item in source)
            {
                // Each item is paired with the (n-1)-combinations of the items after it, so order
                // is kept and no set repeats: {a,b,c} with n = 2 gives ab, ac, bc. An n above the
                // count gives nothing. The source is enumerated again at each level.
                foreach (var currentItem in Combinations(source.Skip(count), n - 1))
                {
                    yield return new[] { item }.Concat(currentItem);
                }
                count++;
            }
        }

        public static IEnumerable<IEnumerable<T>> GetPermutations<T>(this IEnumerable<T> list, int length)
        {
            if (length <= 1)
                return list.Select(t => new[] { t });

            // Extends each shorter permutation with every element it does not already contain, so
            // {1,2,3} at length 2 gives 12, 13, 21, 23, 31, 32. Contains uses default equality, so
            // equal values in the input are never placed together.
            return GetPermutations(list, length - 1)
                .SelectMany(t => list.Where(e => !t.Contains(e)),
                    (t1, t2) => t1.Concat(new[] { t2 }));
        }

        public static TKey GetMode<T, TKey>(this IEnumerable<T> list, Func<T, TKey> keySelector)
        {
            if (list == null || !list.Any()) return default(TKey);

            var groups = list.GroupBy(keySelector);
            var maxCount = groups.Max(g => g.Count());
            // On a tie, the group GroupBy yields first wins, which is the key seen first in the
            // list.
            var mode = groups.First(g => g.Count() == maxCount).Key;
            return mode;
        }

        public static T PickRandom<T>(this IEnumerable<T> source)
        {
            // Single throws InvalidOperationException when source is empty.
            return source
                .PickRandom(1)
                .Single();
        }

        public static IEnumerable<T> PickRandom<T>(this IEnumerable<T> source, int count)
        {
            return source
                .Shuffle()
                .Take(count);
        }

        public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
        {
            // Each element gets a new random Guid as its sort key. This gives a new sequence in
            // random order rather than shuffling the source in place.
            return source.OrderBy(x => Guid.NewGuid());
        }
    }
}
