/*
 * Makes Juggernaut its own default style key, so the style keyed by this type applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Juggernaut : PathControl
{
    static Juggernaut()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Juggernaut), new FrameworkPropertyMetadata(typeof(Juggernaut)));
    }
}
