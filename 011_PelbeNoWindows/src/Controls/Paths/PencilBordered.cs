/*
 * A PathControl subtype whose static constructor points the default style lookup at
 * PencilBordered.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PencilBordered : PathControl
    {
        static PencilBordered()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PencilBordered), new FrameworkPropertyMetadata(typeof(PencilBordered)));
        }
    }
}
