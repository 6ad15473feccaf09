/*
 * Window-close icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class CloseWindow : PathControl
    {
        static CloseWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CloseWindow), new FrameworkPropertyMetadata(typeof(CloseWindow)));
        }
    }
}
