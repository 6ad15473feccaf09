/*
 * Path control that looks up its default style by its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Target : PathControl
    {
        static Target()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Target), new FrameworkPropertyMetadata(typeof(Target)));
        }
    }
}
