/*
 * A PathControl subtype whose static constructor keys its default style to SaveDown.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class SaveDown : PathControl
    {
        static SaveDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SaveDown), new FrameworkPropertyMetadata(typeof(SaveDown)));
        }
    }
}
