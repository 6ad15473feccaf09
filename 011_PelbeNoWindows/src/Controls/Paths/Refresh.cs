/*
 * Control derived from SplashPathControl that looks up its default style by its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Refresh : SplashPathControl
    {
        static Refresh()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Refresh), new FrameworkPropertyMetadata(typeof(Refresh)));
        }
    }
}
