/*
 * Builds the factory for a column of trash cells. Each cell is fixed as read-only and takes its
 * width from the column. Its command, parameter and target are wired through the inherited
 * BindCommandParameters, and its tooltip comes from ToolTipBinding.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Controls
{
    public class DataGridTrashColumn : DataGridCommandColumn
    {
        private Binding _toolTipBinding;
        public Binding ToolTipBinding { get { return _toolTipBinding; } set { _toolTipBinding = value; OnPropertyChanged<DataGridTrashColumn>(c => c.ToolTipBinding); } }


        public override FrameworkElementFactory GenerateCellFactory()
        {
            var factory = new FrameworkElementFactory(typeof(DataGridTrashCell));
            // A fixed SetValue rather than a binding, so nothing on the column can change it.
            factory.SetValue(DataGridTrashCell.IsReadOnlyProperty, true);
            BindProperty<DataGridTrashColumn>(factory, DataGridTrashCell.ColumnWidthProperty, c => c.Width);
            BindCommandParameters(factory, DataGridTrashCell.CommandProperty, DataGridTrashCell.CommandParameterProperty, DataGridTrashCell.CommandTargetProperty);


            factory.SetBinding(FrameworkElement.ToolTipProperty, ToolTipBinding);


            return factory;
        }
    }
}
