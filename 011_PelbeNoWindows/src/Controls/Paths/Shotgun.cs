/*
 * A PathControl subtype that only redirects its default style key to Shotgun.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Shotgun : PathControl
    {
        static Shotgun()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Shotgun), new FrameworkPropertyMetadata(typeof(Shotgun)));
        }
    }
}
