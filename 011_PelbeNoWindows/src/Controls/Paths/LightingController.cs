/*
 * Makes LightingController its own default style key, so WPF looks up the style keyed by this
 * type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class LightingController : PathControl
{
    static LightingController()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LightingController), new FrameworkPropertyMetadata(typeof(LightingController)));
    }
}
