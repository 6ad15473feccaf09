/*
 * A PathControl subtype whose static constructor keys its default style to Tcm.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Tcm : PathControl
    {
        static Tcm()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Tcm), new FrameworkPropertyMetadata(typeof(Tcm)));
        }
    }
}
