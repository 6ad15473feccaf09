/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Cross : PathControl
    {
        static Cross()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Cross), new FrameworkPropertyMetadata(typeof(Cross)));
        }
    }
}
