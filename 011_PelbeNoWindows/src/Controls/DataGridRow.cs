using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Windows.Converters;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// A row of cells laid out as grid columns; it reports creation, click and focus selection
    /// requests through the event hub and tracks its first and last editable cells for keyboard
    /// focus.
    /// </summary>
    public class DataGridRow : StyledControl<DataGridRow>, IAddChild, IDisposable
    {
        protected readonly IEventHub EventHub;
        protected Grid ContentGrid { get; private set; }
        internal int? FirstEditableCellIndex { get; set; }
        internal int? LastEditableCellIndex { get; set; }

        public DataGrid ParentGrid { get; private set; }

        public DataGridRow() : this(Container.GetObject<IEventHub>())
        {
        }

        public DataGridRow(IEventHub eventHub)
        {
            // In the designer the hub stays null, so PublishRowCreated does nothing there, though
            // the click and focus handlers still publish through it.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                EventHub = eventHub;
            }

            // The collection is hooked directly here as well, because assigning it in the
            // constructor may not raise the property-changed callback that hooks later
            // collections.
            Cells = new ObservableCollection<DataGridCell>();
            Cells.CollectionChanged += CellsOnCollectionChanged;

            IsKeyboardFocusedChanged += DataGridRowIsKeyboardFocusedChanged;
        }

        #region Dependency Properties

        private static readonly MultipleBoolToVisibility MultipleBoolToVisibility;
        private static readonly Brush DefaultHoverBackground;
        private static readonly Brush DefaultSelectedBackground;

        public static readonly DependencyProperty IndexProperty;
        public static readonly DependencyProperty CellsProperty;
        public static readonly DependencyProperty TableGroupIdentifierProperty;
        public static readonly DependencyProperty IsSelectedProperty;
        public static readonly DependencyProperty IsSelectableProperty;
        public static readonly DependencyProperty MultipleSelectionAllowedProperty;
        public static readonly DependencyProperty HoverBackgroundProperty;
        public static readonly DependencyProperty SelectedBackgroundProperty;
        public static readonly DependencyProperty SharedSizeGroupPrefaceProperty;

        #endregion

        static DataGridRow()
        {
            // Trash and mouse-over template cells are shown when either the row is selected or the
            // mouse is over it, and hidden (keeping their space) only when both are false.
            MultipleBoolToVisibility = new MultipleBoolToVisibility()
            {
                AllTrueVisibility = Visibility.Visible,
                AllFalseVisibility = Visibility.Hidden,
                MixedVisibility = Visibility.Visible,
            };
            // Hover and selection share one tint and differ only in alpha, 30 against 80, so a
            // selected row reads darker than a hovered one.
            DefaultHoverBackground = new SolidColorBrush(Color.FromArgb(30, 0, 20, 149));
            DefaultSelectedBackground = new SolidColorBrush(Color.FromArgb(80, 0, 20, 149));

            IndexProperty = Factory.CreateProperty(c => c.Index);
            CellsProperty = Factory.CreateProperty(c => c.Cells, (c, o, n) => c.CellsChanged(o, n));
            TableGroupIdentifierProperty = Factory.CreateProperty(c => c.TableGroupIdentifier);
            // Both callbacks run CheckSelectedState, so a row that is not selectable can never
            // stay selected, whichever of the two is set first.
            IsSelectedProperty = Factory.CreateProperty(c => c.IsSelected, false, c => c.CheckSelectedState());
            IsSelectableProperty = Factory.CreateProperty(c => c.IsSelectable, true, c => c.CheckSelectedState());
            MultipleSelectionAllowedProperty = Factory.CreateProperty(c => c.MultipleSelectionAllowed, false);
            HoverBackgroundProperty = Factory.CreateProperty(c => c.HoverBackground, DefaultHoverBackground);
            SelectedBackgroundProperty = Factory.CreateProperty(c => c.SelectedBackground, DefaultSelectedBackground);
            // Changing the preface renames every column's shared size group, so the columns are
            // rebuilt.
            SharedSizeGroupPrefaceProperty = Factory.CreateProperty(c => c.SharedSizeGroupPreface, c=> c.UpdateCellPositions());
        }

        #region Properties

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the cells.
        /// </summary>
        /// <value>The cells.</value>
        public ObservableCollection<DataGridCell> Cells
        {
            get { return (ObservableCollection<DataGridCell>)GetValue(CellsProperty); }
            set { SetValue(CellsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string TableGroupIdentifier
        {
            get { return (string)GetValue(TableGroupIdentifierProperty); }
            set { SetValue(TableGroupIdentifierProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selectable.
        /// </summary>
        /// <value><c>true</c> if this instance is selectable; otherwise, <c>false</c>.</value>
        public bool IsSelectable
        {
            get { return (bool)GetValue(IsSelectableProperty); }
            set { SetValue(IsSelectableProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [multiple selection allowed].
        /// </summary>
        /// <value><c>true</c> if [multiple selection allowed]; otherwise, <c>false</c>.</value>
        public bool MultipleSelectionAllowed
        {
            get { return (bool)GetValue(MultipleSelectionAllowedProperty); }
            set { SetValue(MultipleSelectionAllowedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the hover brush.
        /// </summary>
        public Brush HoverBackground
        {
            get { return (Brush)GetValue(HoverBackgroundProperty); }
            set { SetValue(HoverBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected brush.
        /// </summary>
        public Brush SelectedBackground
        {
            get { return (Brush)GetValue(SelectedBackgroundProperty); }
            set { SetValue(SelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shared size group preface.
        /// </summary>
        /// <value>
        /// The shared size group preface.
        /// </value>
        public string SharedSizeGroupPreface
        {
            get { return (string)GetValue(SharedSizeGroupPrefaceProperty); }
            set { SetValue(SharedSizeGroupPrefaceProperty, value); }
        }

        #endregion

        /// <summary>
        /// Builds the visual tree for the row when a new template is assigned
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The cells are placed only once the template supplies the grid; changes to Cells
            // before this are ignored by UpdateCellPositions.
            ContentGrid = GetTemplateChild<Grid>("ContentGrid", false);
            UpdateCellPositions();

            // Published after the layout so listeners receive a row whose cells are already
            // positioned.
            PublishRowCreated();
            base.OnApplyTemplate();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            var isControlPressed = ((Keyboard.Modifiers & ModifierKeys.Control) > 0);
            var isShiftPressed = ((Keyboard.Modifiers & ModifierKeys.Shift) > 0);
            // The click target may be a nested element inside a cell, so the owning cell is found
            // by walking up the visual tree.
            var selectedCell = GetSelectedCell((DependencyObject)e.Device.Target);

            // Request that the parent DataGrid toggle selection on this row.
            EventHub.Publish(new RowSelectionToggleRequestArgs(this, selectedCell, isControlPressed, isShiftPressed, EventOriginationPoint.Mouse));

            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
            {
                IsSelected = false;
            }
        }

        /// <summary>
        /// Marking the press handled keeps it from bubbling further, so selection is decided once,
        /// on release.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // We handle the clicking in the up event
            e.Handled = true;
        }

        /// <summary>
        /// Returns null when no DataGridCell lies between the element and the visual root, for
        /// example a click on the row background.
        /// </summary>
        private DataGridCell GetSelectedCell(DependencyObject inputElement)
        {
            // Just recursively walk up the visual tree until we get a DataGridCell.
            var cell = inputElement as DataGridCell;
            if (inputElement != null && cell == null)
            {
                inputElement = VisualTreeHelper.GetParent(inputElement);
                return GetSelectedCell(inputElement);
            }

            return cell;
        }

        private void DataGridRowIsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only gaining keyboard focus requests selection; losing focus publishes nothing.
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                // Request that the parent DataGrid toggle selection on this row.
                EventHub.Publish(new RowSelectionToggleRequestArgs(this, null, false, false, EventOriginationPoint.Keyboard));
            }
        }

        private void PublishRowCreated()
        {
            if (EventHub == null)
            {
                return;
            }
            
            // Rows outside a DataGrid keep ParentGrid null and announce nothing.
            var parentGrid = this.FindParent<DataGrid>();
            if (parentGrid != null)
            {
                ParentGrid = parentGrid;
                EventHub.Publish(new RowCreatedArgs(this, parentGrid));
            }
        }

        private void CheckSelectedState()
        {
            // Clears IsSelected when the row is not selectable and leaves it unchanged otherwise.
            IsSelected &= IsSelectable;
        }

        #region Handle children

        /// <summary>
        /// Moves the change handler from the old collection to the new one so a replaced collection
        /// no longer triggers layout.
        /// </summary>
        private void CellsChanged(INotifyCollectionChanged oldCells, INotifyCollectionChanged newCells)
        {
            if (oldCells != null)
            {
                oldCells.CollectionChanged -= CellsOnCollectionChanged;
            }
            if (newCells != null)
            {
                newCells.CollectionChanged += CellsOnCollectionChanged;
            }
        }

        private void CellsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            UpdateCellPositions();
        }

        /// <summary>
        /// Rebuilds every column and child from scratch on each change, so the cost grows with the
        /// cell count.
        /// </summary>
        private void UpdateCellPositions()
        {
            // Can't update the cell positions until everything is ready.
            if (ContentGrid == null)
            {
                return;
            }

            // Reset to a clean state and pull the cells
            ContentGrid.Children.Clear();
            ContentGrid.ColumnDefinitions.Clear();

            // A null Cells collection leaves the grid empty instead of throwing.
            for (var i = 0; Cells != null && i < Cells.Count; i++)
            {
                // IMPORTANT. Do not modify cells in this area. You WILL bring in performance issues to the application.
                var cell = Cells[i];

                // Configure bindings.
                BindProperty(cell, DataGridCell.IsInEditModeProperty, c => c.IsSelected);
                // Cells take the row's group identifier through a binding, so later changes reach
                // them without a rebuild.
                BindProperty(cell, DataGridCell.TableGroupIdentifierProperty, c => c.TableGroupIdentifier);

                HookupTrashCell(cell as DataGridTrashCell);
                HookupTemplateCell(cell as DataGridTemplateCell);

                // Do the layouts
                string sharedSizeGroup = string.IsNullOrEmpty(SharedSizeGroupPreface) || cell.ColumnWidth.IsStar ? null : SharedSizeGroupPreface + i;
                ContentGrid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = cell.ColumnWidth,
                    MinWidth = cell.MinWidth,
                    MaxWidth = cell.MaxWidth,
                    SharedSizeGroup = sharedSizeGroup
                });
                Grid.SetColumn(cell, i);
                cell.Index = i;
                cell.ParentRow = this;

                // Find the first and the last editable cells so that we can IsTabStop = false the rest.
                if (!FirstEditableCellIndex.HasValue && !cell.IsReadOnly)
                {
                    FirstEditableCellIndex = i;
                    LastEditableCellIndex = i;
                }
                else if (!cell.IsReadOnly)
                {
                    LastEditableCellIndex = i;
                }

                ContentGrid.Children.Add(cell);
            }

            // The row is a tab stop only while it knows of an editable cell.
            IsTabStop = FirstEditableCellIndex != null;
        }

        private void HookupTrashCell(DataGridTrashCell cell)
        {
            if (cell == null)
            {
                return;
            }

            // The trash cell is shown only while its row is selected or hovered.
            MultiBindingProperty(cell, VisibilityProperty, MultipleBoolToVisibility,
                c => c.IsSelected, c => c.IsMouseOver);
        }

        private void HookupTemplateCell(DataGridTemplateCell cell)
        {
            // Only cells in MouseOverAndEdit mode get the hover visibility; other display modes
            // keep their own visibility.
            if (cell == null || cell.DisplayMode != DataCellDisplayMode.MouseOverAndEdit)
            {
                return;
            }

            MultiBindingProperty(cell, VisibilityProperty, MultipleBoolToVisibility,
                c => c.IsSelected, c => c.IsMouseOver);
        }

        /// <summary>
        /// Focuses the first editable cell.
        /// </summary>
        public void FocusFirstEditableCell()
        {
            // The stored index is used without a bounds check, so it has to still match the Cells
            // collection.
            if (FirstEditableCellIndex != null)
            {
                Cells[FirstEditableCellIndex.Value].FocusEditRegion();
            }
        }

        /// <summary>
        /// Focuses the last editable cell.
        /// </summary>
        public void FocusLastEditableCell()
        {
            if (LastEditableCellIndex != null)
            {
                Cells[LastEditableCellIndex.Value].FocusEditRegion();
            }
        }

        /// <summary>
        /// A method that can be used to set a child in markup.
        /// </summary>
        /// <param name="value">The data to add to the parent's child collection.</param>
        public void AddChild(object value)
        {
            // Markup children that are not cells are ignored.
            if (value is DataGridCell)
            {
                Cells.Add(value as DataGridCell);
            }
        }

        /// <summary>
        /// A method to manually handle text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void AddText(string text)
        {
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Unhooks only the collection held at the time of disposal.
        /// </summary>
        public void Dispose()
        {
            Cells.CollectionChanged -= CellsOnCollectionChanged;
            IsKeyboardFocusedChanged -= DataGridRowIsKeyboardFocusedChanged;
        }

        #endregion
    }
}
