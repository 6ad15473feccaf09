/*
 * Overrides the default style key with Infinity itself, so its own style applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Infinity : PathControl
{
    static Infinity()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Infinity), new FrameworkPropertyMetadata(typeof(Infinity)));
    }
}
