/*
 * Registers Explosion as its own default style key, so the style keyed by this type applies.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Explosion : PathControl
{
    static Explosion()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Explosion), new FrameworkPropertyMetadata(typeof(Explosion)));
    }
}
