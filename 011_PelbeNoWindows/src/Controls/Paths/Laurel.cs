/*
 * Path control that only redirects its default style lookup to its own type.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class Laurel : PathControl
    {
        static Laurel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Laurel), new FrameworkPropertyMetadata(typeof(Laurel)));
        }
    }
}
