/*
 * Path control with no state; it only redirects its default style key to itself.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class StatusLed : PathControl
    {
        static StatusLed()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StatusLed), new FrameworkPropertyMetadata(typeof(StatusLed)));
        }
    }
}
