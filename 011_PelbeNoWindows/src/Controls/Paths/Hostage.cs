/*
 * Makes Hostage its own default style key, so a style for this type is used.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Hostage : PathControl
{
    static Hostage()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Hostage), new FrameworkPropertyMetadata(typeof(Hostage)));
    }
}
