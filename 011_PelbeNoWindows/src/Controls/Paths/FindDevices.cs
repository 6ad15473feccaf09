/*
 * Gives FindDevices its own default style key, so a style keyed by this type is picked up.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class FindDevices : PathControl
{
    static FindDevices()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FindDevices), new FrameworkPropertyMetadata(typeof(FindDevices)));
    }
}
