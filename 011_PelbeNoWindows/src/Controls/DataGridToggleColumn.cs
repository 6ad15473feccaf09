/*
 * Describes a column of toggle cells and builds the factory that creates them. The checked state
 * follows the column's main Binding. True content, false content, content and visibility each come
 * from a per-row binding set on the column or, when none is set, from the column's own dependency
 * property, which all its cells share. Width, read-only state and hover brush are always taken
 * from the column.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public class DataGridToggleColumn : DataGridBoundColumn
    {
        /// <summary>
        /// Static, so one brush object is handed to the factory for the whole type rather than one
        /// per column.
        /// </summary>
        private static readonly Brush DefaultHoverBrush = new SolidColorBrush(Colors.Blue);
        private static readonly DependencyPropertyFactory<DataGridToggleColumn> Factory = new DependencyPropertyFactory<DataGridToggleColumn>();


        public static readonly DependencyProperty TrueContentProperty = Factory.CreateProperty<object>(c => c.TrueContent);
        public static readonly DependencyProperty FalseContentProperty = Factory.CreateProperty<object>(c => c.FalseContent);
        public static readonly DependencyProperty ContentProperty = Factory.CreateProperty<object>(c => c.Content);
        public static readonly DependencyProperty VisibilityProperty = Factory.CreateProperty<Visibility>(c => c.Visibility, Visibility.Visible);
        public static readonly DependencyProperty HoverBrushProperty = Factory.CreateProperty(c => c.HoverBrush, DefaultHoverBrush);


        private BindingBase _trueContentBinding;
        private BindingBase _falseContentBinding;
        private BindingBase _contentBinding;
        private BindingBase _visibilityBinding;


        /// <summary>
        /// The binding fields are plain CLR state, not dependency properties. Their setters raise
        /// OnPropertyChanged, but GenerateCellFactory reads them only while it runs, so a factory
        /// built earlier keeps the binding it captured.
        /// </summary>
        public virtual BindingBase TrueContentBinding { get { return _trueContentBinding; } set { _trueContentBinding = value; OnPropertyChanged<DataGridToggleColumn>(c => c.TrueContentBinding); } }
        public object TrueContent { get { return GetValue(TrueContentProperty); } set { SetValue(TrueContentProperty, value); } }
        public virtual BindingBase FalseContentBinding { get { return _falseContentBinding; } set { _falseContentBinding = value; OnPropertyChanged<DataGridToggleColumn>(c => c.FalseContentBinding); } }
        public object FalseContent { get { return GetValue(FalseContentProperty); } set { SetValue(FalseContentProperty, value); } }


        public virtual BindingBase ContentBinding { get { return _contentBinding; } set { _contentBinding = value; OnPropertyChanged<DataGridToggleColumn>(c => c.ContentBinding); } }
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }


        public virtual BindingBase VisibilityBinding { get { return _visibilityBinding; } set { _visibilityBinding = value; OnPropertyChanged<DataGridToggleColumn>(c => c.VisibilityBinding); } }
        public Visibility Visibility { get { return (Visibility)GetValue(VisibilityProperty); } set { SetValue(VisibilityProperty, value); } }


        public Brush HoverBrush { get { return (Brush)GetValue(HoverBrushProperty); } set { SetValue(HoverBrushProperty, value); } }


        public override FrameworkElementFactory GenerateCellFactory()
        {
            var factory = new FrameworkElementFactory(typeof(DataGridToggleCell));
            factory.SetValue(DataGridCell.DataTypeProperty, DataCellTypes.NotApplicable);
            // The main Binding drives IsChecked here, whereas the text column feeds it to Content.
            factory.SetBinding(DataGridToggleCell.IsCheckedProperty, Binding);


            BindProperty<DataGridToggleColumn>(factory, DataGridCell.ColumnWidthProperty, c => c.Width);
            BindProperty<DataGridToggleColumn>(factory, DataGridCell.IsReadOnlyProperty, c => c.IsReadOnly);
            // Unlike the four properties below, the hover brush has no per-row binding option and
            // always mirrors the column.
            BindProperty<DataGridToggleColumn>(factory, DataGridToggleCell.HoverBrushProperty, c => c.HoverBrush);


            // A per-row binding wins over the column value. For example, with TrueContentBinding
            // null and TrueContent set to "On" on the column, every cell's TrueContent follows
            // that single column value. Setting TrueContentBinding instead lets each row supply
            // its own.
            if (TrueContentBinding == null)
                BindProperty<DataGridToggleColumn>(factory, DataGridToggleCell.TrueContentProperty, c => c.TrueContent);
            else
                factory.SetBinding(DataGridToggleCell.TrueContentProperty, TrueContentBinding);


            if (FalseContentBinding == null)
                BindProperty<DataGridToggleColumn>(factory, DataGridToggleCell.FalseContentProperty, c => c.FalseContent);
            else
                factory.SetBinding(DataGridToggleCell.FalseContentProperty, FalseContentBinding);


            if (ContentBinding == null)
                BindProperty<DataGridToggleColumn>(factory, DataGridToggleCell.ContentProperty, c => c.Content);
            else
                factory.SetBinding(DataGridToggleCell.ContentProperty, ContentBinding);


            // Same choice for visibility: without VisibilityBinding, every cell follows the
            // column's Visibility, which is registered with Visibility.Visible as its second
            // argument.
            if (VisibilityBinding == null)
                BindProperty<DataGridToggleColumn>(factory, DataGridToggleCell.VisibilityProperty, c => c.Visibility);
            else
                factory.SetBinding(DataGridToggleCell.VisibilityProperty, VisibilityBinding);


            return factory;
        }
    }
}
