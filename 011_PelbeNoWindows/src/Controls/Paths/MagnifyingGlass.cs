/*
 * A PathControl subtype whose static constructor points its default style key at MagnifyingGlass
 * itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class MagnifyingGlass : PathControl
    {
        static MagnifyingGlass()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MagnifyingGlass), new FrameworkPropertyMetadata(typeof(MagnifyingGlass)));
        }
    }
}
