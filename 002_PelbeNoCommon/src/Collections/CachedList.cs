/*
 * Keeps items in insertion order and drops each one once it is older than DurationToCache,
 * measured against the local clock time saved when it was added. Each item is wrapped in a
 * CachedItem holding that time, and PruneList deletes expired wrappers. Enumeration, Count, Add,
 * Contains, CopyTo and IndexOf prune first, so they see only live items. The indexer and Remove
 * act on whatever is currently stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PelbeNo.Common.Collections
{
    public class CachedList<T> : IList<T>
    {
        private readonly List<CachedItem> _list;

        /// <summary>
        /// This is read at each prune, so changing it also affects entries already stored:
        /// shortening it expires older items at the next prune.
        /// </summary>
        public TimeSpan DurationToCache { get; set; }

        public CachedList(TimeSpan durationToCache)
        {
            DurationToCache = durationToCache;

            _list = new List<CachedItem>();
        }

        private CachedItem GetCachedItem(T item)
        {
            return new CachedItem { Added = DateTime.Now, Item = item };
        }

        public IEnumerator<T> GetEnumerator()
        {
            PruneList();
            return _list.Select(x => x.Item).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Add(T item)
        {
            PruneList();
            _list.Add(GetCachedItem(item));
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(T item)
        {
            PruneList();
            return _list.Any(x => x.Item.Equals(item));
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            PruneList();
            _list.Select(x => x.Item).ToList().CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            // Matches the first entry by Equals and returns false when nothing matches, because
            // FirstOrDefault then yields null.
            var tobeRemovedItem = _list.FirstOrDefault(x => x.Item.Equals(item));

            return tobeRemovedItem != null && _list.Remove(tobeRemovedItem);
        }

        public int Count
        {
            get
            {
                PruneList();
                return _list.Count;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(T item)
        {
            PruneList();
            var cachedItem = _list.FirstOrDefault(x => x.Item.Equals(item));

            // When no item matches, cachedItem is null and List.IndexOf returns -1.
            return _list.IndexOf(cachedItem);
        }

        public void Insert(int index, T item)
        {
            // The index refers to the list before pruning, so the prune that follows may shift the
            // new item's position.
            _list.Insert(index, GetCachedItem(item));
            PruneList();
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
            PruneList();
        }

        public T this[int index]
        {
            get
            {
                return _list[index].Item;
            }
            // Replaces the item but keeps the old Added time, so the new value expires when the
            // old one would have.
            set { _list[index].Item = value; }
        }

        private void PruneList()
        {
            // Example: with a five-minute duration at 12:10 the cutoff is 12:05, and entries added
            // before 12:05 are removed. ToList snapshots the matches first, because removing from
            // _list while the Where query is still enumerating it would throw.
            var cutOffTime = DateTime.Now.Add(-DurationToCache);

            //remove where cache time is invalid
            _list.Where(x => x == null || x.Added < cutOffTime).ToList().ForEach(x => _list.Remove(x));
        }

        private class CachedItem
        {
            public T Item { get; set; }

            public DateTime Added { get; set; }
        }
    }
}
