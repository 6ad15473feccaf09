/*
 * A PathControl subtype that only sets its default style key to PosLogout.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PosLogout : PathControl
    {
        static PosLogout()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PosLogout), new FrameworkPropertyMetadata(typeof(PosLogout)));
        }
    }
}
