/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class LowBattery : PathControl
    {
        static LowBattery()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LowBattery), new FrameworkPropertyMetadata(typeof(LowBattery)));
        }
    }
}
