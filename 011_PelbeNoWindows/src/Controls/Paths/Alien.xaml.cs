/*
 * A member-less PathControl whose static constructor points default-style lookup at Alien itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Alien : PathControl
    {
        static Alien()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Alien), new FrameworkPropertyMetadata(typeof(Alien)));
        }
    }
}
