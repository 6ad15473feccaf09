/*
 * Single-item changes go through the base overrides, each wrapped in the same lock. AddRange
 * writes in bulk and then raises one set of notifications. The typed enumerator hands out a
 * snapshot list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace PelbeNo.Windows.Collections
{
    /// <summary>
    /// An ObservableCollection that threads can change and read at once: each change holds a lock,
    /// and enumeration walks a copy taken under it.
    /// </summary>
    public class ConcurrentObservableCollection<T> : ObservableCollection<T>, IEnumerable<T>
    {
        private readonly object _lock = new object();

        public ConcurrentObservableCollection()
        {
        }

        public ConcurrentObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        /// <summary>
        /// Adds the items under one lock and raises a single reset.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            // Items.Add bypasses InsertItem, so no event fires for each item; the notifications
            // after the lock replace them.
            lock (_lock)
            {
                foreach (var item in items)
                    Items.Add(item);
            }

            // These are raised after the lock is released. A reset asks listeners to reread
            // everything, so adding three items yields one collection event, not three.
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Because the class restates IEnumerable&lt;T&gt;, LINQ and foreach both reach this
        /// method. A change made during enumeration cannot disturb the copy being walked.
        /// </summary>
        public new IEnumerator<T> GetEnumerator()
        {
            lock (_lock)
                return Items.ToList().GetEnumerator();
        }

        /// <summary>
        /// The base method raises its change events while the lock is still held.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            lock (_lock)
                base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            lock (_lock)
                base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            lock (_lock)
                base.SetItem(index, item);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (_lock)
                base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            lock (_lock)
                base.ClearItems();
        }
    }
}
