/*
 * Inherits SplashPathControl's hover splash values and uses Stop as its default style key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Stop : SplashPathControl
    {
        static Stop()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Stop), new FrameworkPropertyMetadata(typeof(Stop)));
        }
    }
}
