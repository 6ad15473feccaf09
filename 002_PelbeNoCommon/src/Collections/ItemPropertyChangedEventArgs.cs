using System.ComponentModel;

namespace PelbeNo.Common.Collections
{
    /// <summary>
    /// The PropertyChanged of an item inside an <see cref="ItemObservableCollection{T}"/>, with the item that raised it.
    /// </summary>
    public class ItemPropertyChangedEventArgs<T> : PropertyChangedEventArgs
    {
        public ItemPropertyChangedEventArgs(T item, string propertyName)
            : base(propertyName)
        {
            Item = item;
        }

        public T Item { get; }
    }
}
