using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    /// <summary>
    /// A PathControl subtype whose default style is looked up under the UserAdd type key.
    /// </summary>
    public class UserAdd : PathControl
    {
        static UserAdd()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UserAdd), new FrameworkPropertyMetadata(typeof(UserAdd)));
        }
    }
}
