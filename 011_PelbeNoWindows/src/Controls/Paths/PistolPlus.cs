/*
 * A PathControl subtype that only redirects its default style key to PistolPlus.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PistolPlus : PathControl
    {
        static PistolPlus()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PistolPlus), new FrameworkPropertyMetadata(typeof(PistolPlus)));
        }
    }
}
