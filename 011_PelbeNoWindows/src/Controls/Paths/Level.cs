/*
 * Registers Level as its own default style key, so its style applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Level : PathControl
{
    static Level()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Level), new FrameworkPropertyMetadata(typeof(Level)));
    }
}
