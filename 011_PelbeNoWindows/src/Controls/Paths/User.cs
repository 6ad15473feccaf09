/*
 * Path control whose default style is resolved by its own type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class User : PathControl
    {
        static User()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(User), new FrameworkPropertyMetadata(typeof(User)));
        }
    }
}
