/*
 * Registers Home as its own default style key, so its own style applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Home : PathControl
{
    static Home()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Home), new FrameworkPropertyMetadata(typeof(Home)));
    }
}
