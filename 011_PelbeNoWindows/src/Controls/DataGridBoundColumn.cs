using System.Windows;
using System.Windows.Data;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// A column whose cells show one bound value of their row, given by Binding.
    /// </summary>
    public abstract class DataGridBoundColumn : DataGridColumn
    {
        private static readonly DependencyPropertyFactory<DataGridBoundColumn> Factory = new DependencyPropertyFactory<DataGridBoundColumn>();

        public static readonly DependencyProperty IsReadOnlyProperty = Factory.CreateProperty<bool>(c => c.IsReadOnly);

        private BindingBase _binding;

        /// <summary>
        /// Read-only columns' cells show no editor.
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public virtual BindingBase Binding
        {
            get => _binding;
            set
            {
                _binding = value;
                OnPropertyChanged<DataGridBoundColumn>(c => c.Binding);
            }
        }
    }
}
