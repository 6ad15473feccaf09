/*
 * Adds, inserts, removes, clears and sorts collection items. Each operation has a plain form that
 * changes the collection directly and an OnUi form that wraps the same work in a delegate passed
 * to UiThread.Invoke and returns that call's Task. Many helpers have a
 * ConcurrentObservableCollection overload, so that type gets its own Add, AddRange, Clear and
 * Insert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Utility;

namespace PelbeNo.Windows.Extensions
{
    public static class ObservableCollectionExtensions
    {
        public static Task AddOnUi<T>(this ICollection<T> collection, T item)
        {
            // The null check runs before the delegate is built, so a null collection throws at the
            // call rather than through the returned Task; the other checks behave the same way.
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.Add(item);
            });
        }

        /// <summary>
        /// This overload is more specific than the ICollection one, so a
        /// ConcurrentObservableCollection argument binds here and its own Add runs.
        /// </summary>
        public static Task AddOnUi<T>(this ConcurrentObservableCollection<T> collection, T item)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.Add(item);
            });
        }

        public static Task AddRangeOnUi<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.AddRange(items);
            });
        }

        public static Task AddRangeOnUi<T>(this ConcurrentObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.AddRange(items);
            });
        }

        public static void ClearAndAddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            collection.Clear();
            // Items are enumerated only after Clear, so a null sequence throws here and leaves the
            // collection empty, and a lazy query over this collection would see it already
            // cleared.
            foreach (T item in items)
                collection.Add(item);
        }

        public static void ClearAndAddRange<T>(this ConcurrentObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            collection.Clear();
            collection.AddRange(items);
        }

        public static Task ClearAndAddRangeOnUi<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.ClearAndAddRange(items);
            });
        }

        public static Task ClearAndAddRangeOnUi<T>(this ConcurrentObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.ClearAndAddRange(items);
            });
        }

        public static Task ClearOnUi<T>(this ICollection<T> collection)
        {
            if (collection == null)
                throw new NullReferenceException();

            // Passes Clear as a method group bound to this instance, so the delegate clears
            // exactly this collection when it is invoked.
            return UiThread.Invoke(collection.Clear);
        }

        public static Task InsertOnUi<T>(this Collection<T> collection, int index, T item)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.Insert(index, item);
            });
        }

        /// <summary>
        /// Inserts the items as a block starting at index and keeps their order: inserting [a, b]
        /// at 1 into [x, y] gives [x, a, b, y].
        /// </summary>
        public static void InsertRange<T>(this Collection<T> collection, int index, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            // Incrementing index after each insert puts the next item after the previous one;
            // reusing the same index would reverse the block.
            foreach (T item in items)
                collection.Insert(index++, item);
        }

        public static void InsertRange<T>(this ConcurrentObservableCollection<T> collection, int index, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            foreach (T item in items)
                collection.Insert(index++, item);
        }

        public static Task InsertRangeOnUi<T>(this Collection<T> collection, int index, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.InsertRange(index, items);
            });
        }

        /// <summary>
        /// Inserts item before the first element that compares greater than it, so an ascending
        /// collection stays sorted and an item goes after any equal ones. Example: inserting 3 into
        /// [1, 3, 5] passes 1 and 3, stops at 5 and gives [1, 3, 3, 5].
        /// </summary>
        public static void InsertSorted<T>(this ObservableCollection<T> collection, T item, Comparison<T> comparison)
        {
            if (collection.Count == 0)
            {
                collection.Add(item);
                return;
            }

            // Despite its name, this flag stays true while no place has been found, and it tells
            // the last step to append the item.
            bool inserted = true;

            for (int i = 0; i < collection.Count; i++)
            {
                // Any positive result counts, since an int of at least 1 is exactly a positive
                // one; zero keeps searching.
                if (comparison.Invoke(collection[i], item) >= 1)
                {
                    collection.Insert(i, item);
                    inserted = false;
                    break;
                }
            }

            if (inserted)
                collection.Add(item);
        }

        public static void InsertSorted<T>(this ConcurrentObservableCollection<T> collection, T item, Comparison<T> comparison)
        {
            if (collection.Count == 0)
            {
                collection.Add(item);
                return;
            }

            bool inserted = true;

            for (int i = 0; i < collection.Count; i++)
            {
                if (comparison.Invoke(collection[i], item) >= 1)
                {
                    collection.Insert(i, item);
                    inserted = false;
                    break;
                }
            }

            if (inserted)
                collection.Add(item);
        }

        public static Task InsertSortedOnUi<T>(this ObservableCollection<T> collection, T item, Comparison<T> comparison)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.InsertSorted(item, comparison);
            });
        }

        /// <summary>
        /// Stops once the collection is empty, so a count above Count just empties it: 7 on five
        /// items removes five. Zero or a negative count removes nothing.
        /// </summary>
        public static void RemoveFromBeginning<T>(this Collection<T> collection, int count)
        {
            if (collection == null)
                throw new NullReferenceException();

            for (int i = 0; i < count; i++)
            {
                if (!collection.Any())
                    break;

                collection.RemoveAt(0);
            }
        }

        public static Task RemoveFromBeginningOnUi<T>(this Collection<T> collection, int count)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.RemoveFromBeginning(count);
            });
        }

        public static void RemoveFromEnd<T>(this Collection<T> collection, int count)
        {
            if (collection == null)
                throw new NullReferenceException();

            for (int i = 0; i < count; i++)
            {
                if (!collection.Any())
                    break;

                // Each pass takes the last item; the same early stop on an empty collection
                // applies.
                collection.RemoveAt(collection.Count - 1);
            }
        }

        public static Task RemoveFromEndOnUi<T>(this Collection<T> collection, int count)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.RemoveFromEnd(count);
            });
        }

        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            // ToList snapshots the items first, so passing this same collection, or a query over
            // it, does not change it while it is being enumerated. Each entry removes one
            // occurrence, so an item listed twice removes two copies.
            foreach (T item in items.ToList())
                collection.Remove(item);
        }

        public static Task RemoveRangeOnUi<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.RemoveRange(items);
            });
        }

        /// <summary>
        /// Collects every match before removing any, so the Where enumeration never runs over a
        /// changing collection. It returns the number of matches, e.g. 2 when removing even numbers
        /// from [1, 2, 4].
        /// </summary>
        public static int RemoveAll<T>(this ICollection<T> coll, Func<T, bool> condition)
        {
            var itemsToRemove = coll.Where(condition).ToList();

            foreach (var itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }

            return itemsToRemove.Count;
        }

        public static Task RemoveAllOnUi<T>(this ICollection<T> collection, Func<T, bool> condition)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.RemoveAll(condition);
            });
        }

        public static Task RemoveOnUi<T>(this ICollection<T> collection, T item)
        {
            if (collection == null)
                throw new NullReferenceException();

            return UiThread.Invoke(() =>
            {
                collection.Remove(item);
            });
        }

        /// <summary>
        /// Sorts in place with Move calls instead of replacing the contents, so bound views see
        /// moves rather than a reset. Example: [3, 1, 2] becomes [1, 3, 2] after 1 moves to 0, then
        /// [1, 2, 3] after 2 moves to 1; the last move leaves 3 in place.
        /// </summary>
        public static void Sort<T>(this ObservableCollection<T> collection)
            where T : IComparable
        {
            var sorted = collection.OrderBy(x => x).ToList();
            for (int i = 0; i < sorted.Count(); i++)
                collection.Move(collection.IndexOf(sorted[i]), i);
        }
    }
}
