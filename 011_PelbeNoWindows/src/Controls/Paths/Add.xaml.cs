/*
 * A member-less PathControl whose static constructor points default-style lookup at Add itself.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Add : PathControl
    {
        static Add()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Add), new FrameworkPropertyMetadata(typeof(Add)));
        }
    }
}
