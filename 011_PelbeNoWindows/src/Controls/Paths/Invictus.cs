/*
 * Gives Invictus its own default style key, so WPF finds the style for it.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Invictus : PathControl
{
    static Invictus()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Invictus), new FrameworkPropertyMetadata(typeof(Invictus)));
    }
}
