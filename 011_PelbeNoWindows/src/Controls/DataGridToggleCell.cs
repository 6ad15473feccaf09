/*
 * Declares the cell that toggle columns produce, with a checked flag, content for the true and
 * false states, and a hover brush. All four are dependency properties, so a column's factory can
 * bind them. The class reads none of them itself; its static constructor points default-style
 * lookup at DataGridToggleCell, not at the base cell.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using PelbeNo.Common.Extensions;
using Path = System.Windows.Shapes.Path;

namespace PelbeNo.Windows.Controls
{
    public class DataGridToggleCell : DataGridCell
    {
        /// <summary>
        /// Protected so subclasses can declare more properties through the same factory. It must
        /// stay above the property fields, because static initialisers run in textual order and
        /// those fields use it.
        /// </summary>
        protected static readonly DependencyPropertyFactory<DataGridToggleCell> Factory = new DependencyPropertyFactory<DataGridToggleCell>();


        public static readonly DependencyProperty IsCheckedProperty = Factory.CreateProperty<bool>(c => c.IsChecked);
        public static readonly DependencyProperty TrueContentProperty = Factory.CreateProperty<object>(c => c.TrueContent);
        public static readonly DependencyProperty FalseContentProperty = Factory.CreateProperty<object>(c => c.FalseContent);
        public static readonly DependencyProperty HoverBrushProperty = Factory.CreateProperty<System.Windows.Media.Brush>(c => c.HoverBrush);


        public bool IsChecked { get { return (bool)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }
        public object TrueContent { get { return (object)GetValue(TrueContentProperty); } set { SetValue(TrueContentProperty, value); } }
        public object FalseContent { get { return (object)GetValue(FalseContentProperty); } set { SetValue(FalseContentProperty, value); } }
        public Brush HoverBrush { get { return (System.Windows.Media.Brush)GetValue(HoverBrushProperty); } set { SetValue(HoverBrushProperty, value); } }


        static DataGridToggleCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridToggleCell), new FrameworkPropertyMetadata(typeof(DataGridToggleCell)));
        }
    }
}
