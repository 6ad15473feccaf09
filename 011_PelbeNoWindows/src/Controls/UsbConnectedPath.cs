/*
 * A path control whose static constructor makes WPF look up its default style by its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls
{
    public class UsbConnectedPath : Paths.PathControl
    {
        static UsbConnectedPath()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UsbConnectedPath), new FrameworkPropertyMetadata(typeof(UsbConnectedPath)));
        }
    }
}
