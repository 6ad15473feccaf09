using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// A PathControl subtype that keys its default style to Usb.
    /// </summary>
    public class Usb : PathControl
    {
        static Usb()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Usb), new FrameworkPropertyMetadata(typeof(Usb)));
        }
    }
}
