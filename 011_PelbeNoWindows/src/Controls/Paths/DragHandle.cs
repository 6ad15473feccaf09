/*
 * Drag-handle icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class DragHandle : PathControl
    {
        static DragHandle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragHandle), new FrameworkPropertyMetadata(typeof(DragHandle)));
        }
    }
}
