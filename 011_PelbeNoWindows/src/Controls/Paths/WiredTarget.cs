/*
 * Path icon control drawn with PathControl's brushes and using its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class WiredTarget : PathControl
    {
        static WiredTarget()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WiredTarget), new FrameworkPropertyMetadata(typeof(WiredTarget)));
        }
    }
}
