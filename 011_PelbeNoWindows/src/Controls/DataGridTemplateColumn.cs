/*
 * Describes a grid column whose cells are DataGridTemplateCell instances built from data
 * templates. GenerateCellFactory returns a FrameworkElementFactory, not a cell. Each cell made
 * from it gets its width, read-only flag, templates, display mode and padding from bindings to
 * this column. Changing a column property therefore reaches every cell built from it, and the
 * row's layout and tab-order logic reads those bound values from the cells.
 */
using System.Windows;
using System.Windows.Controls;

using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public class DataGridTemplateColumn : DataGridColumn
    {
        private static readonly DependencyPropertyFactory<DataGridTemplateColumn> Factory = new DependencyPropertyFactory<DataGridTemplateColumn>();

        public static readonly DependencyProperty CellTemplateProperty = Factory.CreateProperty(c => c.CellTemplate);
        public static readonly DependencyProperty CellEditingTemplateProperty = Factory.CreateProperty(c => c.CellEditingTemplate);
        public static readonly DependencyProperty IsReadOnlyProperty = Factory.CreateProperty(c => c.IsReadOnly);
        /// <summary>
        /// Always is the default. MouseOverAndEdit makes DataGridRow show the cell only while the
        /// row is selected or under the mouse.
        /// </summary>
        public static readonly DependencyProperty DisplayModeProperty = Factory.CreateProperty(c => c.DisplayMode, DataCellDisplayMode.Always);
        public static readonly DependencyProperty PaddingProperty = Factory.CreateProperty(c => c.Padding);

        #region Properties

        /// <summary>
        /// Gets or sets the cell template.
        /// </summary>
        /// <value>The cell template.</value>
        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cell editing template.
        /// </summary>
        /// <value>The cell editing template.</value>
        public DataTemplate CellEditingTemplate
        {
            get { return (DataTemplate)GetValue(CellEditingTemplateProperty); }
            set { SetValue(CellEditingTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cells of this column are read only.
        /// </summary>
        /// <value><c>true</c> if read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the display mode.
        /// </summary>
        /// <value>The display mode.</value>
        public DataCellDisplayMode DisplayMode
        {
            get { return (DataCellDisplayMode)GetValue(DisplayModeProperty); }
            set { SetValue(DisplayModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        
        #endregion

        public override FrameworkElementFactory GenerateCellFactory()
        {
            var factory = new FrameworkElementFactory(typeof(DataGridTemplateCell));
            // Template cells show arbitrary content, so no data type applies to them.
            factory.SetValue(DataGridCell.DataTypeProperty, DataCellTypes.NotApplicable);

            // DataGridRow turns the cell's ColumnWidth into a grid ColumnDefinition. A star width
            // opts the cell out of the shared size group, so star columns are not aligned across
            // rows.
            BindProperty<DataGridTemplateColumn>(factory, DataGridCell.ColumnWidthProperty, c => c.Width);
            // DataGridRow skips read-only cells when it finds the first and last editable cells.
            // If every cell is read-only, the row is not a tab stop.
            BindProperty<DataGridTemplateColumn>(factory, DataGridCell.IsReadOnlyProperty, c => c.IsReadOnly);
            
            BindProperty<DataGridTemplateColumn>(factory, DataGridTemplateCell.CellTemplateProperty, c => c.CellTemplate);
            BindProperty<DataGridTemplateColumn>(factory, DataGridTemplateCell.CellEditingTemplateProperty, c => c.CellEditingTemplate);
            // The display mode must reach the cell before DataGridRow lays out its cells, since
            // that is when the row reads it.
            BindProperty<DataGridTemplateColumn>(factory, DataGridTemplateCell.DisplayModeProperty, c => c.DisplayMode);

            // Padding is bound to the inherited Control.PaddingProperty, because the cell declares
            // no padding property of its own.
            BindProperty<DataGridTemplateColumn>(factory, Control.PaddingProperty, c => c.Padding);
            return factory;
        }
    }
}
