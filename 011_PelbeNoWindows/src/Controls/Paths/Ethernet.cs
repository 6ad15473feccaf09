/*
 * Overrides the default style key with Ethernet itself, so its own style is used.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Ethernet : PathControl
{
    static Ethernet()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Ethernet), new FrameworkPropertyMetadata(typeof(Ethernet)));
    }
}
