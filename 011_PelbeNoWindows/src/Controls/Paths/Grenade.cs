using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Grenade : PathControl
{
    static Grenade()
    {
        // Points the default style key here so this type's theme style applies.
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Grenade), new FrameworkPropertyMetadata(typeof(Grenade)));
    }
}
