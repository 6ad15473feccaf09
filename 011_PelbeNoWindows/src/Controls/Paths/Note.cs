/*
 * A PathControl subtype whose static constructor keys its default style to Note.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Note : PathControl
    {
        static Note()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Note), new FrameworkPropertyMetadata(typeof(Note)));
        }
    }
}
