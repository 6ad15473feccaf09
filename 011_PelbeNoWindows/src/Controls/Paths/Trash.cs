/*
 * SplashPathControl subclass that points its default style lookup at its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Trash : SplashPathControl
    {
        static Trash()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Trash), new FrameworkPropertyMetadata(typeof(Trash)));
        }
    }
}
