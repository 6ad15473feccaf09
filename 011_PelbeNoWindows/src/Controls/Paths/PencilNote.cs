/*
 * A PathControl subtype that only sets its default style key to PencilNote.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PencilNote : PathControl
    {
        static PencilNote()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PencilNote), new FrameworkPropertyMetadata(typeof(PencilNote)));
        }
    }
}
