/*
 * Path control with no members besides redirecting its default style key to itself.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class VestChest : PathControl
    {
        static VestChest()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VestChest), new FrameworkPropertyMetadata(typeof(VestChest)));
        }
    }
}
