/*
 * Window-minimize icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class MinimizeWindow : PathControl
    {
        static MinimizeWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MinimizeWindow), new FrameworkPropertyMetadata(typeof(MinimizeWindow)));
        }
    }
}
