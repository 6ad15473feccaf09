using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// A PathControl subtype whose static constructor keys its default style to Users.
    /// </summary>
    public class Users : PathControl
    {
        static Users()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Users), new FrameworkPropertyMetadata(typeof(Users)));
        }
    }
}
