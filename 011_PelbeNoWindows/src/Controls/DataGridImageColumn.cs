/*
 * Describes a read-only image column whose GenerateCellFactory builds the template for each
 * DataGridImageCell: no data type, read-only, width tied to the column's Width, and Source fed
 * from SourceBinding or from the column's own Source. SourceBinding is a plain field that raises a
 * property-changed notification on set rather than a dependency property.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public class DataGridImageColumn : DataGridColumn
    {
        private static readonly DependencyPropertyFactory<DataGridImageColumn> Factory = new DependencyPropertyFactory<DataGridImageColumn>();

        private BindingBase _sourceBinding;

        /// <summary>
        /// Binding that sets the column's image source value. This has precedence over the Source property of this object.
        /// </summary>
        public virtual BindingBase SourceBinding
        {
            get => _sourceBinding;
            set
            {
                _sourceBinding = value;
                this.OnPropertyChanged<DataGridImageColumn>(c => c.SourceBinding);
            }
        }

        public static readonly DependencyProperty SourceProperty = Factory.CreateProperty(c => c.Source);

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public override FrameworkElementFactory GenerateCellFactory()
        {
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(DataGridImageCell));
            factory.SetValue(DataGridCell.DataTypeProperty, DataCellTypes.NotApplicable);
            factory.SetValue(DataGridCell.IsReadOnlyProperty, true);
            this.BindProperty<DataGridImageColumn>(factory, DataGridCell.ColumnWidthProperty, c => c.Width);

            // A non-null SourceBinding wins: the cell's Source is bound straight to it and the
            // column's Source value is ignored; only when it is null does the cell follow the
            // column's Source.
            if (SourceBinding == null)
            {
                this.BindProperty<DataGridImageColumn>(factory, DataGridImageCell.SourceProperty, c => c.Source);
            }
            else
            {
                factory.SetBinding(DataGridImageCell.SourceProperty, SourceBinding);
            }

            // Visibility is bound only when a binding is supplied; otherwise the cell keeps its
            // default visibility.
            if (VisibilityBinding != null)
            {
                factory.SetBinding(UIElement.VisibilityProperty, VisibilityBinding);
            }

            return factory;
        }
    }
}
