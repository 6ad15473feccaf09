/*
 * A PathControl subtype whose static constructor points WPF's default style lookup at Membership.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Membership : PathControl
    {
        static Membership()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Membership), new FrameworkPropertyMetadata(typeof(Membership)));
        }
    }
}
