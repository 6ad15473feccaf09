/*
 * Declares a path-drawn control that looks up its default style under its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Dash : PathControl
    {
        static Dash()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Dash), new FrameworkPropertyMetadata(typeof(Dash)));
        }
    }
}
