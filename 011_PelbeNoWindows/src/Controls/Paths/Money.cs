/*
 * Inherits the splash properties of SplashPathControl and keys its default style to Money.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Money : SplashPathControl
    {
        static Money()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Money), new FrameworkPropertyMetadata(typeof(Money)));
        }
    }
}
