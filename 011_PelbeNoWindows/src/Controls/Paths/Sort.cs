/*
 * A PathControl subtype whose static constructor keys its default style to Sort.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Sort : PathControl
    {
        static Sort()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Sort), new FrameworkPropertyMetadata(typeof(Sort)));
        }
    }
}
