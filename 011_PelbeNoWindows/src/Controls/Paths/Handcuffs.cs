using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class Handcuffs : PathControl
{
    static Handcuffs()
    {
        // Points the default style key here so this type's theme style applies.
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Handcuffs), new FrameworkPropertyMetadata(typeof(Handcuffs)));
    }
}
