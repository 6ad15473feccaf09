/*
 * Gains the splash properties from SplashPathControl and keys its default style to Star.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Star : SplashPathControl
    {
        static Star()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Star), new FrameworkPropertyMetadata(typeof(Star)));
        }
    }
}
