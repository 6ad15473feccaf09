/*
 * A PathControl subtype whose static constructor makes TriangleExclamationIcon its default style
 * key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TriangleExclamationIcon : PathControl
    {
        static TriangleExclamationIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TriangleExclamationIcon), new FrameworkPropertyMetadata(typeof(TriangleExclamationIcon)));
        }
    }
}
