/*
 * Overrides the default style key so WPF applies the style keyed to TraditionalFreeForAllGameIcon.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TraditionalFreeForAllGameIcon : PathControl
    {
        static TraditionalFreeForAllGameIcon()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TraditionalFreeForAllGameIcon), new FrameworkPropertyMetadata(typeof(TraditionalFreeForAllGameIcon)));
        }
    }
}
