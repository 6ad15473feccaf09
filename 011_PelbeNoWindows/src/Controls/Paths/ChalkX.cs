/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ChalkX : PathControl
    {
        static ChalkX()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ChalkX), new FrameworkPropertyMetadata(typeof(ChalkX)));
        }
    }
}
