/*
 * A PathControl subtype whose static constructor points the default style lookup at PlusBordered.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PlusBordered : PathControl
    {
        static PlusBordered()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PlusBordered), new FrameworkPropertyMetadata(typeof(PlusBordered)));
        }
    }
}
