/*
 * Window-maximize icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class MaximizeWindow : PathControl
    {
        static MaximizeWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaximizeWindow), new FrameworkPropertyMetadata(typeof(MaximizeWindow)));
        }
    }
}
