/*
 * Maps each element through an async function one at a time. Each call is awaited before the next
 * starts, results keep source order, and the first exception stops the loop and propagates.
 * SelectManyInSequenceAsync flattens each result into one list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelbeNo.Common.Extensions
{
    public static class TaskExtensions
    {
        public static async Task<IEnumerable<T1>> SelectInSequenceAsync<T, T1>(this IEnumerable<T> source,
            Func<T, Task<T1>> func)
        {
            List<T1> result = new List<T1>();
            foreach (T element in source)
                result.Add(await func(element));
            return result;
        }

        public static async Task<IEnumerable<T1>> SelectManyInSequenceAsync<T, T1>(this IEnumerable<T> enumeration,
            Func<T, Task<IEnumerable<T1>>> func)
        {
            List<T1> result = new List<T1>();
            foreach (T item in enumeration)
                result.AddRange(await func(item));
            return result;
        }
    }
}
