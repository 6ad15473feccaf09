/*
 * Registers this SplashPathControl subclass as its own default style key, so its style is found.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths;

public class JudgeDredd : SplashPathControl
{
    static JudgeDredd()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(JudgeDredd), new FrameworkPropertyMetadata(typeof(JudgeDredd)));
    }
}
