/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Gear : PathControl
    {
        static Gear()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Gear), new FrameworkPropertyMetadata(typeof(Gear)));
        }
    }
}
