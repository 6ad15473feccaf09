/*
 * A PathControl subtype whose static constructor keys its default style to Remove.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Remove : PathControl
    {
        static Remove()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Remove), new FrameworkPropertyMetadata(typeof(Remove)));
        }
    }
}
