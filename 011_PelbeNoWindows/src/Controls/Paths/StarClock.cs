/*
 * Path control that points WPF's default style lookup at its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class StarClock : PathControl
    {
        static StarClock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StarClock), new FrameworkPropertyMetadata(typeof(StarClock)));
        }
    }
}
