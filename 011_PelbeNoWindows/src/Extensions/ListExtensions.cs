/*
 * Sorts a non-generic IList in place with a bubble sort, either directly or through
 * Utility.UiThread.Invoke.
 */
namespace PelbeNo.Windows.Extensions;

using System;

public static class ListExtensions
{
    public static void BubbleSort(this System.Collections.IList o)
    {
        for (int i = o.Count - 1; i >= 0; i--)
        {
            for (int j = 1; j <= i; j++)
            {
                object o1 = o[j - 1];
                object o2 = o[j];
                if (((IComparable)o1).CompareTo(o2) > 0)
                {
                    // Each element must implement IComparable; removing o1 and reinserting at j
                    // swaps the pair, e.g. [3,1,2] becomes [1,3,2], then [1,2,3].
                    o.Remove(o1);
                    o.Insert(j, o1);
                }
            }
        }
    }

    public static void BubbleSortOnUi(this System.Collections.IList o)
    {
        Utility.UiThread.Invoke(() => o.BubbleSort());
    }
}
