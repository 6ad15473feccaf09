/*
 * Sleep blocks the calling thread for value milliseconds. Factorial computes n! recursively, and
 * any n of 1 or less gives 1.
 */
using System.Threading;

namespace PelbeNo.Common.Extensions
{
    public static class IntegerExtensions
    {
        public static void Sleep(this int value)
        {
            Thread.Sleep(value);
        }

        public static long Factorial(this int n)
        {
            return (n > 1) ? n * Factorial(n - 1) : 1;
        }
    }
}
