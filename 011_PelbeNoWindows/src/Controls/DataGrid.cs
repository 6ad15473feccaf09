/*
 * A templated WPF grid control that builds its row template and its header row from a collection
 * of column definitions. It coordinates selection, Tab navigation and row setup with its rows
 * through an event hub instead of direct calls. Messages from the hub are matched to this grid by
 * TableGroupIdentifier or by the parent reference, so several grids can share one hub. Selection
 * is kept both in SelectedItem and in each row's IsSelected, and SuspendSelectedItemUpdates stops
 * the SelectedItem callback from undoing multi-row selection. The template parts, and so the
 * row-walking handlers, are only usable after OnApplyTemplate has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// Grids that share a non-empty SharedSelectionGroup clear their own selection when another
    /// grid in that group publishes one.
    /// </summary>
    public class DataGrid : StyledControl<DataGrid>, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Assigned only outside design mode, so in the designer it stays null and no hub handlers
        /// are registered.
        /// </summary>
        protected readonly IEventHub EventHub;

        /// <summary>
        /// Rows marked by the last Shift range, so the next Shift click can unmark that range
        /// before marking a new one.
        /// </summary>
        private readonly List<DataGridRow> _itemsSelectedWithShift = new List<DataGridRow>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Parameterless constructor for XAML use; it resolves the hub from the shared container.
        /// </summary>
        public DataGrid() : this(PelbeNo.Common.Container.GetObject<IEventHub>()) { }

        public DataGrid(IEventHub eventHub)
        {
            // Each instance gets its own collection here rather than sharing a default value
            // across all grids.
            Columns = new ObservableCollection<DataGridColumn>();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                EventHub = eventHub;
                // These four subscriptions are the only ones, and Dispose removes the same four.
                EventHub.Subscribe<CellKeyPressedArgs>(CellKeyPressed);
                EventHub.Subscribe<RowSelectionToggleRequestArgs>(RowSelectionToggleRequest);
                EventHub.Subscribe<RowCreatedArgs>(RowCreated);
                EventHub.Subscribe<GridSelectedItemChangedArgs>(GridSelectedItemChanged);
            }
        }

        /// <summary>
        /// The change callback gets both the old and the new collection, so the CollectionChanged
        /// handler can be moved from one to the other.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = Factory
            .CreateProperty<ObservableCollection<DataGridColumn>>(c => c.Columns, (c, o, n) => c.ColumnsUpdated(o, n));

        public ObservableCollection<DataGridColumn> Columns
        {
            get => (ObservableCollection<DataGridColumn>)GetValue(ColumnsProperty);
            set => SetValue(ColumnsProperty, value);
        }

        /// <summary>
        /// Key that rows carry so hub messages can be matched to their grid; OnApplyTemplate
        /// generates one if it is empty.
        /// </summary>
        public static readonly DependencyProperty TableGroupIdentifierProperty = Factory.CreateProperty<string>(c => c.TableGroupIdentifier);

        public string TableGroupIdentifier
        {
            get => (string)GetValue(TableGroupIdentifierProperty);
            set => SetValue(TableGroupIdentifierProperty, value);
        }

        /// <summary>
        /// Grids with the same non-empty value keep a single selection across them.
        /// </summary>
        public static readonly DependencyProperty SharedSelectionGroupProperty = Factory.CreateProperty<string>(c => c.SharedSelectionGroup);

        public string SharedSelectionGroup
        {
            get => (string)GetValue(SharedSelectionGroupProperty);
            set => SetValue(SharedSelectionGroupProperty, value);
        }

        public static readonly DependencyProperty MultipleSelectionAllowedProperty = Factory.CreateProperty<bool>(c => c.MultipleSelectionAllowed, false);

        public bool MultipleSelectionAllowed
        {
            get => (bool)GetValue(MultipleSelectionAllowedProperty);
            set => SetValue(MultipleSelectionAllowedProperty, value);
        }

        /// <summary>
        /// Defaults to MouseAndKeyboardModifiers, the mode in which only requests raised from code
        /// are acted on in RowSelectionToggleRequest.
        /// </summary>
        public static readonly DependencyProperty UserSelectionModeProperty = Factory.CreateProperty<UserSelectionMode>(c => c.UserSelectionMode, UserSelectionMode.MouseAndKeyboardModifiers);

        public UserSelectionMode UserSelectionMode
        {
            get => (UserSelectionMode)GetValue(UserSelectionModeProperty);
            set => SetValue(UserSelectionModeProperty, value);
        }

        public static readonly DependencyProperty DisplayHeaderProperty = Factory.CreateProperty<bool>(c => c.DisplayHeader, true);

        public bool DisplayHeader
        {
            get => (bool)GetValue(DisplayHeaderProperty);
            set => SetValue(DisplayHeaderProperty, value);
        }

        public static readonly DependencyProperty ItemsSourceProperty = Factory.CreateProperty<IEnumerable>(c => c.ItemsSource);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public static readonly DependencyProperty AddCommandProperty = Factory.CreateProperty<ICommand>(c => c.AddCommand);

        public ICommand AddCommand
        {
            get => (ICommand)GetValue(AddCommandProperty);
            set => SetValue(AddCommandProperty, value);
        }

        public static readonly DependencyProperty AddCommandParameterProperty = Factory.CreateProperty<object>(c => c.AddCommandParameter);

        public object AddCommandParameter
        {
            get => GetValue(AddCommandParameterProperty);
            set => SetValue(AddCommandParameterProperty, value);
        }

        /// <summary>
        /// Every change runs UpdateSelectedItem, unless SuspendSelectedItemUpdates is set.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = Factory.CreateProperty<object>(c => c.SelectedItem,
            c => c.UpdateSelectedItem());

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public static readonly DependencyProperty DisableScrollingProperty = Factory.CreateProperty<bool>(c => c.DisableScrolling,
            c => c.UpdateDisableScrolling());

        public bool DisableScrolling
        {
            get => (bool)GetValue(DisableScrollingProperty);
            set => SetValue(DisableScrollingProperty, value);
        }

        /// <summary>
        /// Changing it runs OnSharedSizeGroupPrefaceChanged, which turns this grid's own
        /// shared-size scope off.
        /// </summary>
        public static readonly DependencyProperty SharedSizeGroupPrefaceProperty = Factory.CreateProperty<string>(c => c.SharedSizeGroupPreface,
        c => c.OnSharedSizeGroupPrefaceChanged());

        public string SharedSizeGroupPreface
        {
            get => (string)GetValue(SharedSizeGroupPrefaceProperty);
            set => SetValue(SharedSizeGroupPrefaceProperty, value);
        }

        private BindingBase _rowIsSelectedBinding;
        /// <summary>
        /// Plain CLR property read only when the row template is rebuilt, so a new value takes
        /// effect after the next template apply or column change.
        /// </summary>
        public BindingBase RowIsSelectedBinding
        {
            get => this._rowIsSelectedBinding;
            set
            {
                this._rowIsSelectedBinding = value;
                OnPropertyChanged(c => c.RowIsSelectedBinding);
            }
        }

        /// <summary>
        /// Like RowIsSelectedBinding, this is applied only when UpdateDataTemplate runs.
        /// </summary>
        private BindingBase _rowVisibilityBinding;
        public BindingBase RowVisibilityBinding
        {
            get => this._rowVisibilityBinding;
            set
            {
                this._rowVisibilityBinding = value;
                OnPropertyChanged(c => c.RowVisibilityBinding);
            }
        }

        /// <summary>
        /// Read only when a row is created, and only values above 1 are applied.
        /// </summary>
        public static readonly DependencyProperty RowHeightProperty = Factory.CreateProperty<GridLength>(c => c.RowHeight);

        public GridLength RowHeight
        {
            get => (GridLength)GetValue(RowHeightProperty);
            set => SetValue(RowHeightProperty, value);
        }

        /// <summary>
        /// The template parts below are null until OnApplyTemplate finds them.
        /// </summary>
        protected ItemsControl RowItemsControl { get; private set; }

        protected Border HeaderContainer { get; private set; }

        protected ScrollViewer HorizontalScrollViewer { get; private set; }

        protected ScrollViewer VerticalScrollViewer { get; private set; }

        public override void OnApplyTemplate()
        {
            if (string.IsNullOrEmpty(this.TableGroupIdentifier))
            {
                // For example "DataGrid" followed by 32 hex digits, unique for each grid without
                // an explicit identifier.
                this.TableGroupIdentifier = "DataGrid" + Guid.NewGuid().ToString("N");
            }

            if (string.IsNullOrEmpty(this.SharedSizeGroupPreface))
            {
                // Assigning the preface runs OnSharedSizeGroupPrefaceChanged, which clears the
                // scope, so the next line must come after this one to turn it back on.
                this.SharedSizeGroupPreface = "DataGrid" + Guid.NewGuid().ToString("N");
                Grid.SetIsSharedSizeScope(this, true);
            }

            this.HeaderContainer = this.GetTemplateChild<Border>("HeaderContainer", false);
            this.RowItemsControl = this.GetTemplateChild<ItemsControl>("RowItemsControl", false);
            this.HorizontalScrollViewer = this.GetTemplateChild<ScrollViewer>("HorizontalScrollViewer", false);
            this.VerticalScrollViewer = this.GetTemplateChild<ScrollViewer>("VerticalScrollViewer", false);

            ((System.Collections.Specialized.INotifyCollectionChanged)this.RowItemsControl.Items).CollectionChanged += this.RowsOnCollectionChanged;

            // The template and header are rebuilt here because column changes made before the
            // parts existed returned early.
            this.UpdateDataTemplate();
            this.UpdateHeader();
            this.UpdateDisableScrolling();

            // Queued on the dispatcher rather than run now, so numbering happens after this call
            // returns and rows may by then have been generated.
            this.Dispatcher.BeginInvoke(new Action(UpdateRowPositions), DispatcherPriority.DataBind);

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Runs both from the property callback and from OnApplyTemplate; it does nothing until
        /// both scroll viewers exist.
        /// </summary>
        private void UpdateDisableScrolling()
        {
            if (this.HorizontalScrollViewer == null || this.VerticalScrollViewer == null)
            {
                return;
            }

            if (this.DisableScrolling)
            {
                // While scrolling is disabled, wheel input is passed outward instead of being
                // swallowed by the inner viewers.
                this.HorizontalScrollViewer.PreviewMouseWheel += this.ScrollViewerPreviewMouseWheel;
                this.HorizontalScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;

                this.VerticalScrollViewer.PreviewMouseWheel += this.ScrollViewerPreviewMouseWheel;
                this.VerticalScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
            else
            {
                this.HorizontalScrollViewer.PreviewMouseWheel -= this.ScrollViewerPreviewMouseWheel;
                this.HorizontalScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;

                this.VerticalScrollViewer.PreviewMouseWheel -= this.ScrollViewerPreviewMouseWheel;
                this.VerticalScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            }
        }

        /// <summary>
        /// Hands the wheel event to the parent so an enclosing scroll area can scroll while this
        /// grid cannot.
        /// </summary>
        private void ScrollViewerPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }

            // The original event is marked handled and a fresh copy, with sender as its source, is
            // raised on the parent.
            e.Handled = true;

            var wheelEvent = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = MouseWheelEvent,
                Source = sender
            };

            // If the logical parent is not a UIElement, the wheel input is dropped.
            if (Parent is UIElement parent)
            {
                parent.RaiseEvent(wheelEvent);
            }
        }

        /// <summary>
        /// Set while RowSelectionToggleRequest changes SelectedItem, so the callback does not reset
        /// row selection.
        /// </summary>
        protected bool SuspendSelectedItemUpdates { get; set; }

        /// <summary>
        /// Selects exactly the rows whose DataContext is the same reference as SelectedItem and
        /// deselects every other row.
        /// </summary>
        private void UpdateSelectedItem()
        {
            if (this.SuspendSelectedItemUpdates)
            {
                return;
            }

            foreach (DataGridRow row in this.RowItemsControl.FindChildrenByType<DataGridRow>())
            {
                row.IsSelected = row.DataContext == this.SelectedItem;

                if (row.IsSelected)
                {
                    row.Focus();

                    // Published once per matching row, so other grids in the same selection group
                    // clear their selection.
                    this.EventHub.Publish(new GridSelectedItemChangedArgs(this, row.DataContext, this.SharedSelectionGroup));
                }
            }
        }

        private void ColumnsUpdated(ObservableCollection<DataGridColumn> oldColumns, ObservableCollection<DataGridColumn> newColumns)
        {
            if (oldColumns != null)
            {
                oldColumns.CollectionChanged -= this.ColumnsCollectionChanged;
            }

            // Setting Columns to null leaves the current template and header as they are.
            if (newColumns != null)
            {
                newColumns.CollectionChanged += this.ColumnsCollectionChanged;

                this.UpdateDataTemplate();
                this.UpdateHeader();
            }
        }

        private void ColumnsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.UpdateDataTemplate();
            this.UpdateHeader();
        }

        private void RowsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            UpdateRowPositions();
        }

        /// <summary>
        /// Handles a row's request to change its selection, for rows with the same
        /// TableGroupIdentifier.
        /// </summary>
        private void RowSelectionToggleRequest(RowSelectionToggleRequestArgs args)
        {
            // In the default mode, requests from mouse or keyboard are ignored and only those
            // raised from code are handled.
            if (this.UserSelectionMode == UserSelectionMode.MouseAndKeyboardModifiers &&
                args.OriginationPoint != EventOriginationPoint.Code)
            {
                return;
            }

            if (args == null || args.Sender.TableGroupIdentifier != this.TableGroupIdentifier)
            {
                return;
            }

            // Ordered by Index, which UpdateRowPositions assigns, so ranges follow the display
            // order.
            var orderedRows = this.RowItemsControl.FindChildrenByType<DataGridRow>().OrderBy(r => r.Index).ToList();
            // The previous range is copied and then forgotten, so every branch except Shift starts
            // a new range.
            var previouslyShiftSelectedRows = this._itemsSelectedWithShift.ToList();
            this._itemsSelectedWithShift.Clear();

            // Without this, setting SelectedItem below would run UpdateSelectedItem and deselect
            // every row but one.
            this.SuspendSelectedItemUpdates = true;

            // A Shift range needs SelectedItem as its anchor; without one the request falls to the
            // plain click branch.
            if (this.MultipleSelectionAllowed && args.ShiftPushed && this.SelectedItem != null &&
                (this.UserSelectionMode == UserSelectionMode.MouseAndKeyboardModifiers ||
                 this.UserSelectionMode == UserSelectionMode.MouseToggleAndKeyboardModifiers))
            {
                // SelectedItem is left unchanged here, so it stays the anchor for the next Shift
                // click.
                HandleShiftSelection(orderedRows, args.Sender, previouslyShiftSelectedRows);
            }
            else if (this.MultipleSelectionAllowed && args.CtrlPushed && this.UserSelectionMode == UserSelectionMode.MouseAndKeyboardModifiers)
            {
                // Ctrl toggles only the clicked row; SelectedItem follows it or becomes null, and
                // the other rows keep their state.
                args.Sender.IsSelected = !args.Sender.IsSelected;
                this.SelectedItem = args.Sender.IsSelected ? args.Sender.DataContext : null;
            }
            else
            {
                // In the default mode a click always selects; in the other modes it toggles the
                // row.
                args.Sender.IsSelected = this.UserSelectionMode == UserSelectionMode.MouseAndKeyboardModifiers || !args.Sender.IsSelected;

                if (args.Sender.IsSelected)
                {
                    if (args.SelectedCell == null)
                    {
                        args.Sender.FocusFirstEditableCell();
                    }
                    else
                    {
                        args.SelectedCell.FocusEditRegion();
                    }

                    this.SelectedItem = args.Sender.DataContext;
                }
                else
                {
                    this.SelectedItem = null;
                }

                // Other rows are cleared only for single selection or in the default mode, so
                // toggle modes can build up a selection one row at a time.
                if (args.Sender.IsSelected &&
                    (!this.MultipleSelectionAllowed || this.UserSelectionMode == UserSelectionMode.MouseAndKeyboardModifiers))
                {
                    foreach (DataGridRow row in orderedRows.Where(r => r != args.Sender))
                    {
                        row.IsSelected = false;
                    }
                }
            }

            // A single notification for the whole request, after all rows have been updated.
            if (this.SelectedItem != null)
            {
                this.EventHub.Publish(new GridSelectedItemChangedArgs(this, this.SelectedItem, this.SharedSelectionGroup));
            }

            this.SuspendSelectedItemUpdates = false;
        }

        /// <summary>
        /// Configures rows whose parent is this grid as they are created, binding the shared
        /// settings to this grid's values.
        /// </summary>
        private void RowCreated(RowCreatedArgs args)
        {
            if (args.Parent == this)
            {
                DataGridRow row = args.Sender;

                this.BindProperty(row, DataGridRow.TableGroupIdentifierProperty, c => c.TableGroupIdentifier);
                this.BindProperty(row, DataGridRow.SharedSizeGroupPrefaceProperty, c => c.SharedSizeGroupPreface);
                this.BindProperty(row, DataGridRow.MultipleSelectionAllowedProperty, c => c.MultipleSelectionAllowed);
                // GridLength.Auto has a Value of 1, so Auto and values of 1 or less leave the row
                // height alone.
                if (this.RowHeight.Value > 1)
                {
                    row.Height = this.RowHeight.Value;
                }

                // A row generated for the current SelectedItem starts selected, for example after
                // scrolling or regeneration.
                if (row.DataContext == this.SelectedItem)
                {
                    row.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Selects the block between the anchor and the clicked row. For example, with the anchor
        /// at position 5 and a click at 2, first is 2 and last is 5, the loop adds 3 and 4, and the
        /// list holds 2, 5, 3, 4.
        /// </summary>
        private void HandleShiftSelection(IList<DataGridRow> rows, DataGridRow clickedRow, IEnumerable<DataGridRow> previouslyShiftSelectedRows)
        {
            DataGridRow first = rows.First(r => r.DataContext == this.SelectedItem || r == clickedRow);
            // When the clicked row is the anchor, first and last are the same row and the loop
            // does not run.
            DataGridRow last = rows.Last(r => r.DataContext == this.SelectedItem || r == clickedRow);

            foreach (DataGridRow row in previouslyShiftSelectedRows)
            {
                row.IsSelected = false;
            }

            this._itemsSelectedWithShift.Add(first);
            this._itemsSelectedWithShift.Add(last);
            first.IsSelected = true;
            last.IsSelected = true;

            for (int i = rows.IndexOf(first) + 1; i < rows.IndexOf(last); i++)
            {
                this._itemsSelectedWithShift.Add(rows[i]);
                rows[i].IsSelected = true;
            }
        }

        /// <summary>
        /// Builds a new header row each time: a bold row that cannot be selected or hit-tested and
        /// has one read-only text cell per column.
        /// </summary>
        private void UpdateHeader()
        {
            if (this.HeaderContainer == null)
            {
                return;
            }

            var container = new DataGridRow
            {
                IsSelectable = false,
                FontWeight = FontWeights.Bold,
                IsTabStop = false
            };

            this.BindProperty(container, DataGridRow.TableGroupIdentifierProperty, c => c.TableGroupIdentifier);

            foreach (DataGridColumn c in this.Columns)
            {
                var cell = new DataGridCell
                {
                    DataType = Enums.DataCellTypes.Text,
                    IsReadOnly = true
                };

                // A column's HeaderBinding, when set, replaces the plain binding to its Header
                // property.
                if (c.HeaderBinding == null)
                {
                    var header = new Binding(Utilities.GetPropertyName<DataGridColumn>(c2 => c2.Header))
                    {
                        Source = c
                    };
                    _ = BindingOperations.SetBinding(cell, ContentControl.ContentProperty, header);
                }
                else
                {
                    _ = BindingOperations.SetBinding(cell, ContentControl.ContentProperty, c.HeaderBinding);
                }


                // Width, MaxWidth and MinWidth are bound to the column, so header cells resize
                // along with it.
                var columnWidth = new Binding(Utilities.GetPropertyName<DataGridColumn>(c2 => c2.Width) ) 
                { 
                    Source = c
                };
                _ = BindingOperations.SetBinding(cell, DataGridCell.ColumnWidthProperty, columnWidth);

                var maxWidth = new Binding(Utilities.GetPropertyName<DataGridColumn>(c2 => c2.MaxWidth)) { Source = c };
                _ = BindingOperations.SetBinding(cell, MaxWidthProperty, maxWidth);

                var minWidth = new Binding(Utilities.GetPropertyName<DataGridColumn>(c2 => c2.MinWidth)) { Source = c };
                _ = BindingOperations.SetBinding(cell, MinWidthProperty, minWidth);

                container.Cells.Add(cell);
                container.IsHitTestVisible = false;

                this.HeaderContainer.Child = container;
            }
        }

        /// <summary>
        /// Turns the columns into a DataTemplate whose root is a DataGridRow holding one cell
        /// factory per column, in column order.
        /// </summary>
        private void UpdateDataTemplate()
        {
            if (this.RowItemsControl == null)
            {
                return;
            }

            var containerFactory = new FrameworkElementFactory(typeof(DataGridRow));

            foreach (DataGridColumn c in this.Columns)
            {
                FrameworkElementFactory cellFactory = c.GenerateCellFactory();

                containerFactory.AppendChild(cellFactory);
            }

            if (this.RowIsSelectedBinding != null)
            {
                containerFactory.SetBinding(DataGridRow.IsSelectedProperty, this.RowIsSelectedBinding);
            }

            if (this.RowVisibilityBinding != null)
            {
                containerFactory.SetBinding(DataGridRow.VisibilityProperty, this.RowVisibilityBinding);
            }

            var resourceTemplateFactory = new DataTemplate
            {
                VisualTree = containerFactory
            };

            // Assigning a new ItemTemplate makes the ItemsControl regenerate its rows, which raise
            // RowCreated again.
            this.RowItemsControl.ItemTemplate = resourceTemplateFactory;
        }

        /// <summary>
        /// Numbers the rows from 0 in the order the helper returns them; this Index drives Shift
        /// ranges and Tab navigation.
        /// </summary>
        private void UpdateRowPositions()
        {
            List<DataGridRow> rows = this.RowItemsControl.FindChildrenByType<DataGridRow>();

            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].Index = i;
            }
        }

        /// <summary>
        /// Moves Tab and Shift+Tab focus across row boundaries for cells in this grid; other keys
        /// pass through.
        /// </summary>
        private void CellKeyPressed(CellKeyPressedArgs args)
        {
            if (args == null || args.Sender == null || args.Sender.TableGroupIdentifier != this.TableGroupIdentifier)
            {
                return;
            }

            List<DataGridRow> rows = this.RowItemsControl.FindChildrenByType<DataGridRow>();

            if (args.KeyEventArgs.Key == Key.Tab)
            {
                // Relies on Index matching the row's position in the rows list, as set by
                // UpdateRowPositions.
                int currentRowIndex = args.Sender.ParentRow.Index;

                // Shift+Tab on the first editable cell moves to the nearest visible row above;
                // with row 3 collapsed, a press on row 4 lands on row 2.
                if (args.IsFirstEditableCell && args.ShiftPushed)
                {
                    var previousRow = currentRowIndex - 1;
                    // The current row is deselected even if no visible row is found, in which case
                    // the key stays unhandled.
                    rows[currentRowIndex].IsSelected = false;

                    while (previousRow >= 0)
                    {
                        if (rows[previousRow].IsVisible)
                        {
                            rows[previousRow].IsSelected = true;
                            rows[previousRow].FocusLastEditableCell();
                            args.KeyEventArgs.Handled = true;
                            break;
                        }

                        previousRow--;
                    }
                }
                else if (args.IsLastEditableCell && !args.ShiftPushed)
                {
                    var nextRow = args.Sender.ParentRow.Index + 1;
                    rows[currentRowIndex].IsSelected = false;

                    while (nextRow < rows.Count)
                    {
                        if (rows[nextRow].IsVisible)
                        {
                            rows[nextRow].IsSelected = true;
                            rows[nextRow].FocusFirstEditableCell();
                            args.KeyEventArgs.Handled = true;
                            break;
                        }

                        nextRow++;
                    }
                }
            }
        }

        /// <summary>
        /// Clears this grid's selection when another grid in the same non-empty selection group
        /// selects something.
        /// </summary>
        private void GridSelectedItemChanged(GridSelectedItemChangedArgs args)
        {
            if (args.Sender == this ||
                String.IsNullOrEmpty(args.SharedSelectionGroup) ||
                this.SharedSelectionGroup != args.SharedSelectionGroup)
            {
                return;
            }

            // Setting null runs UpdateSelectedItem, which deselects every row and publishes
            // nothing because no row matches.
            this.SelectedItem = null;
        }

        /// <summary>
        /// Turning the scope off lets size groups resolve in an enclosing scope; OnApplyTemplate
        /// turns it back on when it generates its own preface.
        /// </summary>
        private void OnSharedSizeGroupPrefaceChanged()
        {
            Grid.SetIsSharedSizeScope(this, false);
        }

        /// <summary>
        /// Turns a property selector into its name, so callers raise change notifications without
        /// string literals.
        /// </summary>
        private void OnPropertyChanged(Expression<Func<DataGrid, object>> propertySelector)
        {
            OnPropertyChanged(propertySelector.GetName());
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        #region IDisposable Interface
        /// <summary>
        /// Removes the same four hub handlers the constructor added, plus the row collection
        /// handler from OnApplyTemplate.
        /// </summary>
        public void Dispose()
        {
            this.EventHub.Unsubscribe<CellKeyPressedArgs>(CellKeyPressed);
            this.EventHub.Unsubscribe<RowSelectionToggleRequestArgs>(RowSelectionToggleRequest);
            this.EventHub.Unsubscribe<RowCreatedArgs>(RowCreated);
            this.EventHub.Unsubscribe<GridSelectedItemChangedArgs>(GridSelectedItemChanged);

            ((System.Collections.Specialized.INotifyCollectionChanged)this.RowItemsControl.Items).CollectionChanged -= this.RowsOnCollectionChanged;
        }
        #endregion IDisposable Interface
    }
}
