/*
 * Registers LocationPin as its own default style key, so WPF styles it apart from PathControl.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class LocationPin : PathControl
    {
        static LocationPin()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LocationPin), new FrameworkPropertyMetadata(typeof(LocationPin)));
        }
    }
}
