/*
 * A PathControl subtype whose default style is looked up under the Terrorist type key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Terrorist : PathControl
    {
        static Terrorist()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Terrorist), new FrameworkPropertyMetadata(typeof(Terrorist)));
        }
    }
}
