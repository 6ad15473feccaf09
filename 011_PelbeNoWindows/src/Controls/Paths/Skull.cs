/*
 * SplashPathControl subclass whose default style is found under its own type key.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Skull : SplashPathControl
    {
        static Skull()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Skull), new FrameworkPropertyMetadata(typeof(Skull)));
        }
    }
}
