/*
 * Builds the cell template for a text column: a factory for a DataGridCell marked as text, whose
 * Content follows the column's Binding. Foreground, background and visibility bindings are
 * attached only when the column has them. Width, read-only state and opacity are linked back to
 * the column itself.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public class DataGridTextColumn : DataGridBoundColumn
    {
        public override FrameworkElementFactory GenerateCellFactory()
        {
            var factory = new FrameworkElementFactory(typeof(DataGridCell));
            factory.SetValue(DataGridCell.DataTypeProperty, DataCellTypes.Text);
            factory.SetBinding(ContentControl.ContentProperty, Binding);
            // When one of these bindings is null, that cell property stays unbound, so the cell's
            // style or default value applies.
            if (ForegroundBinding != null)
                factory.SetBinding(Control.ForegroundProperty, ForegroundBinding);
            if (BackgroundBinding != null)
                factory.SetBinding(Control.BackgroundProperty, BackgroundBinding);
            if (VisibilityBinding != null)
                factory.SetBinding(UIElement.VisibilityProperty, VisibilityBinding);
            BindProperty<DataGridTextColumn>(factory, DataGridCell.ColumnWidthProperty, c => c.Width);
            BindProperty<DataGridTextColumn>(factory, DataGridCell.IsReadOnlyProperty, c => c.IsReadOnly);
            BindProperty<DataGridTextColumn>(factory, UIElement.OpacityProperty, c => c.Opacity);

            return factory;
        }
    }
}
