/*
 * Defines a grid cell whose only added state is an image source dependency property, which an
 * image column's cell factory sets or binds when it builds each cell.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    public class DataGridImageCell : DataGridCell
    {
        protected static readonly DependencyPropertyFactory<DataGridImageCell> Factory = new DependencyPropertyFactory<DataGridImageCell>();
        public static readonly DependencyProperty SourceProperty = Factory.CreateProperty(c => c.Source);

        static DataGridImageCell()
        {
            // Without this override the cell would be styled by its base type's default style
            // rather than one keyed on DataGridImageCell.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridImageCell), new FrameworkPropertyMetadata(typeof(DataGridImageCell)));
        }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }
    }
}
