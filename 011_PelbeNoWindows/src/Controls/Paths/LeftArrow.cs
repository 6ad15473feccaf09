/*
 * Overrides the default style key with LeftArrow, so a style keyed by this type applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class LeftArrow : PathControl
{
    static LeftArrow()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LeftArrow), new FrameworkPropertyMetadata(typeof(LeftArrow)));
    }
}
