/*
 * Declares a PathControl subtype whose static constructor keys its default style to the
 * DeviceDisconnect type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class DeviceDisconnect : PathControl
    {
        static DeviceDisconnect()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DeviceDisconnect), new FrameworkPropertyMetadata(typeof(DeviceDisconnect)));
        }
    }
}
