/*
 * Filters a sequence lazily, keeping the first element for each key; HashSet.Add returns false for
 * a key already seen. For keys 1, 2, 1, the first two elements are kept.
 */
using System;
using System.Collections.Generic;

namespace PelbeNo.Common.Extensions
{
    public static class LinqExtensions
    {
        public static IEnumerable<TSource> DistinctByCustom<TSource, TKey>
            (this IEnumerable<TSource> source,
                Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
