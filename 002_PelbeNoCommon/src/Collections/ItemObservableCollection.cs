/*
 * An observable collection that also relays each item's PropertyChanged as one ItemPropertyChanged
 * event carrying the item and the property name. The insert, replace, remove and clear paths
 * attach or detach the collection's handler, so it listens only to current members.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace PelbeNo.Common.Collections
{
    public sealed class ItemObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public event EventHandler<ItemPropertyChangedEventArgs<T>> ItemPropertyChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += ChildPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // Taken before the base removal, since afterward the index no longer points to this
            // item.
            var item = this[index];
            base.RemoveItem(index);
            item.PropertyChanged -= ChildPropertyChanged;
        }

        protected override void ClearItems()
        {
            // Detaches while the items are still present, because after base.ClearItems nothing is
            // left to unsubscribe.
            foreach (var item in this)
            {
                item.PropertyChanged -= ChildPropertyChanged;
            }

            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            this[index].PropertyChanged -= ChildPropertyChanged;
            base.SetItem(index, item);
            item.PropertyChanged += ChildPropertyChanged;
        }

        private void ChildPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemPropertyChanged((T)sender, e.PropertyName);
        }

        private void OnItemPropertyChanged(T item, string propertyName)
        {
            ItemPropertyChanged?.Invoke(this, new ItemPropertyChangedEventArgs<T>(item, propertyName));
        }
    }
}
