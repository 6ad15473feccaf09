using System.Windows;
using PelbeNo.Windows.Enums;

namespace PelbeNo.Windows.Controls
{
    public partial class DataGridCell
    {
        /// <summary>
        /// <para>Identifies the <see cref="Index"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty IndexProperty = Factory.CreateProperty(c => c.Index);

        /// <summary>
        /// <para>Identifies the <see cref="TableGroupIdentifier"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty TableGroupIdentifierProperty
            = Factory.CreateProperty(c => c.TableGroupIdentifier);

        /// <summary>
        /// <para>Identifies the <see cref="ColumnWidth"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty ColumnWidthProperty
            = Factory.CreateProperty(c => c.ColumnWidth, GridLength.Auto);

        /// <summary>
        /// <para>Identifies the <see cref="IsReadOnly"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            Factory.CreateProperty(c => c.IsReadOnly, false, c => c.UpdateEditableContainer());

        /// <summary>
        /// <para>Identifies the <see cref="IsInEditMode"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            Factory.CreateProperty(c => c.IsInEditMode, false);

        /// <summary>
        /// <para>Identifies the <see cref="DataType"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty DataTypeProperty =
            Factory.CreateProperty(c => c.DataType, DataCellTypes.NotApplicable, c => c.UpdateEditableContainer());
    }
}
