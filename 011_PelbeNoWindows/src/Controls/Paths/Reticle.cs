/*
 * A PathControl subtype that only redirects its default style key to Reticle.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Reticle : PathControl
    {
        static Reticle()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Reticle), new FrameworkPropertyMetadata(typeof(Reticle)));
        }
    }
}
