/*
 * Overrides the default style key so WPF applies the style keyed to Summary.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Summary : PathControl
    {
        static Summary()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Summary), new FrameworkPropertyMetadata(typeof(Summary)));
        }
    }
}
