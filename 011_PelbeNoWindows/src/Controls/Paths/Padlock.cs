/*
 * A PathControl subtype that only redirects its default style key to Padlock.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Padlock : PathControl
    {
        static Padlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Padlock), new FrameworkPropertyMetadata(typeof(Padlock)));
        }
    }
}
