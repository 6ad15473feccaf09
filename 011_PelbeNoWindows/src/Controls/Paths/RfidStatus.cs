/*
 * Path control registering its own type as the key for its default style.
 */
using System.Windows;


namespace PelbeNo.Windows.Controls.Paths
{
    public class RfidStatus : PathControl
    {
        static RfidStatus()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RfidStatus), new FrameworkPropertyMetadata(typeof(RfidStatus)));
        }
    }
}
