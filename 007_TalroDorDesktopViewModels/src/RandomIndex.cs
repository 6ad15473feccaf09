/*
 * Hands out each index from 0 to Limit - 1 once per pass, in shuffled order, and reshuffles when a
 * pass ends.
 */
using System;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class RandomIndex
    {
        private readonly int[] _indexes;
        private int _cursor;

        public RandomIndex(int limit)
        {
            if (limit < 2)
            {
                throw new ArgumentException("RandomIndex cannot randomize with less than 1 index");
            }
            _indexes = new int[limit];
            for (int i = 0; i < limit; i++)
            {
                _indexes[i] = i;
            }
            // Starting past the end makes the first call to Next shuffle before returning
            // anything.
            _cursor = limit;
            Limit = limit;
        }

        public int Limit { get; }

        public int Next()
        {
            if (++_cursor < _indexes.Length)
            {
                return _indexes[_cursor];
            }

            // Setting -1 before recursing makes the recursive call land on index 0. With limit 3,
            // one pass might return 2, 0, 1 before the next shuffle.
            _cursor = -1;
            _indexes.Shuffle();
            return Next();
        }

        public void Reset()
        {
            // Forces a fresh shuffle on the next call, even in the middle of a pass.
            _cursor = Limit;
        }
    }
}
