/*
 * A PathControl subtype whose static constructor keys its default style to Ribbon.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Ribbon : PathControl
    {
        static Ribbon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ribbon), new FrameworkPropertyMetadata(typeof(Ribbon)));
        }
    }
}
