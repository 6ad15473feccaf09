using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Windows.Enums;
using System.Linq;
using System.Windows.Data;
using PelbeNo.Windows.EventArguments;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Represents a single cell within a DataGrid
    /// </summary>
    public partial class DataGridCell : StyledContentControl<DataGridCell>, IDisposable
    {
        /// <summary>
        /// The event hub
        /// </summary>
        protected readonly IEventHub EventHub;

        protected Grid EditableContainer { get; set; }

        internal DataGridRow ParentRow { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridCell"/> class.
        /// </summary>
        public DataGridCell() : this(Container.GetObject<IEventHub>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridCell"/> class.
        /// </summary>
        public DataGridCell(IEventHub eventHub)
        {
            EventHub = eventHub;
            KeyDown += DataCellKeyDown;
        }

        /// <summary>
        /// A key value that is used to identify the column the cell is in
        /// </summary>
        public int Index
        {
            get => (int)GetValue(IndexProperty);
            set => SetValue(IndexProperty, value);
        }

        /// <summary>
        /// This row can opt into being grouped with other rows in the same table. This is useful for scenarios where
        /// the cells need to display a different control depending on which row they are currently bound to.
        /// </summary>
        public string TableGroupIdentifier
        {
            get => (string)GetValue(TableGroupIdentifierProperty);
            set => SetValue(TableGroupIdentifierProperty, value);
        }

        /// <summary>
        /// Defines the value of the left side column definition in the underlying grid
        /// </summary>
        public GridLength ColumnWidth
        {
            get => (GridLength)GetValue(ColumnWidthProperty);
            set => SetValue(ColumnWidthProperty, value);
        }

        /// <summary>
        /// Determines whether the cell is read only or editable
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Determines if the cell is in edit mode. This only applies when in edit mode
        /// </summary>
        public bool IsInEditMode
        {
            get => (bool)GetValue(IsInEditModeProperty);
            set => SetValue(IsInEditModeProperty, value);
        }

        /// <summary>
        /// Sets the display type that the cell should use when IsReadOnly is False
        /// </summary>
        public DataCellTypes DataType
        {
            get => (DataCellTypes)GetValue(DataTypeProperty);
            set => SetValue(DataTypeProperty, value);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes
        /// (such as a rebuilding layout pass) call
        /// System.Windows.Controls.Control.ApplyTemplate()
        /// . In simplest terms, this means the method is called just before a UI element
        /// displays in an application. For more information, see Styles and Templates
        /// </summary>
        public override void OnApplyTemplate()
        {
            EditableContainer = GetTemplateChild<Grid>(nameof(EditableContainer));
            EditableContainer.MouseLeftButtonUp += EditableContainerMouseLeftButtonUp;

            UpdateEditableContainer();
            base.OnApplyTemplate();
        }

        private void UpdateEditableContainer()
        {
            if (EditableContainer == null)
            {
                return;
            }

            EditableContainer.Children.Clear();

            if (IsReadOnly)
            {
                return;
            }

            switch (DataType)
            {
                case DataCellTypes.NotApplicable:
                    break;
                case DataCellTypes.Text:
                {
                    var textBox = new AdvancedTextBox { HorizontalAlignment = HorizontalAlignment.Stretch };

                    BindProperty(textBox, TextBox.TextProperty, c => c.Content, BindingMode.TwoWay);
                    EditableContainer.Children.Add(textBox);
                    break;
                }
                case DataCellTypes.Date:
                {
                    var datePicker = new DatePicker { HorizontalAlignment = HorizontalAlignment.Stretch };

                    BindProperty(datePicker, DatePicker.TextProperty, c => c.Content, BindingMode.TwoWay);
                    EditableContainer.Children.Add(datePicker);
                    break;
                }
                case DataCellTypes.Number:
                {
                    var numericTextBox = new NumericTextBox { HorizontalAlignment = HorizontalAlignment.Stretch };

                    BindProperty(numericTextBox, TextBox.TextProperty, c => c.Content, BindingMode.TwoWay);

                    EditableContainer.Children.Add(numericTextBox);
                    break;
                }
                case DataCellTypes.Combobox:
                    throw new NotSupportedException("Combobox cells are not supported.");
                case DataCellTypes.ToggleCheckbox:
                    throw new NotSupportedException("Toggle checkbox cells are not supported.");
                case DataCellTypes.Checkbox:
                    {
                        var checkbox = new CheckBox { HorizontalAlignment = HorizontalAlignment.Stretch };

                        BindProperty(checkbox, ToggleButton.IsCheckedProperty, c => c.Content, BindingMode.TwoWay);
                        EditableContainer.Children.Add(checkbox);
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void DataCellKeyDown(object sender, KeyEventArgs e)
        {
            var shift = (Keyboard.Modifiers & ModifierKeys.Shift) > 0;
            var control = (Keyboard.Modifiers & ModifierKeys.Control) > 0;
            var firstCell = ParentRow.FirstEditableCellIndex == Index;
            var lastCell = ParentRow.LastEditableCellIndex == Index;
            var cellKeyPressedArgs = new CellKeyPressedArgs(this, e, control, shift, firstCell, lastCell);

            EventHub.Publish(cellKeyPressedArgs);
        }

        /// <summary>
        /// When overridden in a derived class, changes focus to the edit region for a given cell.
        /// </summary>
        public virtual void FocusEditRegion()
        {
            if (EditableContainer.Children.Count > 0)
            {
                EditableContainer.Children[0].Focus();
            }
        }

        private static void EditableContainerMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Handles the cleanup of a DataCell instance. The sole reason this is necessary is because we are
        /// using double buffering techniques for the DataGridRow elements which means as the display is
        /// being scrolled, the top items are being repurposed to display information at the bottom which
        /// allows us to dynamically load content without needing to load all of the items. We must
        /// unsubscribe from events for row we no longer need otherwise we will get a memory leak
        /// </summary>
        public void Dispose()
        {
            KeyDown -= DataCellKeyDown;
        }
    }
}
