/*
 * A PathControl subtype that only sets its default style key to RightArrow.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class RightArrow : PathControl
    {
        static RightArrow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RightArrow), new FrameworkPropertyMetadata(typeof(RightArrow)));
        }
    }
}
