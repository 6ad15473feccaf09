/*
 * Defines the cell used by trash columns, a DataGridCell acting as an ICommandSource. It keeps its
 * command, parameter and target in dependency properties so the column's factory can bind them.
 * Its static constructor makes WPF look up the default style under this type rather than the base
 * cell's.
 */
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Input;

namespace PelbeNo.Windows.Controls
{
    public class DataGridTrashCell : DataGridCell, ICommandSource
    {
        protected static readonly DependencyPropertyFactory<DataGridTrashCell> Factory = new DependencyPropertyFactory<DataGridTrashCell>();


        /// <summary>
        /// All three are created with default(object), a null value, as the second argument to
        /// CreateProperty.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = Factory.CreateProperty(c => c.Command, default(object));
        public static readonly DependencyProperty CommandParameterProperty = Factory.CreateProperty(c => c.CommandParameter, default(object));
        public static readonly DependencyProperty CommandTargetProperty = Factory.CreateProperty(c => c.CommandTarget, default(object));


        static DataGridTrashCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGridTrashCell), new FrameworkPropertyMetadata(typeof(DataGridTrashCell)));
        }


        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public object CommandParameter { get { return GetValue(CommandParameterProperty); } set { SetValue(CommandParameterProperty, value); } }
        public IInputElement CommandTarget { get { return (IInputElement)GetValue(CommandTargetProperty); } set { SetValue(CommandTargetProperty, value); } }
    }
}
