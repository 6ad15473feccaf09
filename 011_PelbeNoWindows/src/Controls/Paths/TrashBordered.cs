/*
 * A PathControl subtype whose default style key is changed to the TrashBordered type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TrashBordered : PathControl
    {
        static TrashBordered()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TrashBordered), new FrameworkPropertyMetadata(typeof(TrashBordered)));
        }
    }
}
