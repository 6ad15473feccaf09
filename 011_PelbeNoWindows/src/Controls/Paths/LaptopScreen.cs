/*
 * Registers LaptopScreen as its own default style key, so its own style is looked up.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class LaptopScreen : PathControl
{
    static LaptopScreen()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LaptopScreen), new FrameworkPropertyMetadata(typeof(LaptopScreen)));
    }
}
