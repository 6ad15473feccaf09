using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// Registers UserShield as its own default style key, so WPF styles it apart from PathControl.
    /// </summary>
    public class UserShield : PathControl
    {
        static UserShield()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UserShield), new FrameworkPropertyMetadata(typeof(UserShield)));
        }
    }
}
