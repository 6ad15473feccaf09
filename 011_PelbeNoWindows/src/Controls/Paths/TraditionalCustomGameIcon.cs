/*
 * A PathControl subtype whose static constructor makes TraditionalCustomGameIcon its own default
 * style key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TraditionalCustomGameIcon : PathControl
    {
        static TraditionalCustomGameIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TraditionalCustomGameIcon), new FrameworkPropertyMetadata(typeof(TraditionalCustomGameIcon)));
        }
    }
}
