/*
 * A PathControl subtype whose static constructor points the default style lookup at SubMachineGun.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class SubMachineGun : PathControl
    {
        static SubMachineGun()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SubMachineGun), new FrameworkPropertyMetadata(typeof(SubMachineGun)));
        }
    }
}
