/*
 * A PathControl subtype whose static constructor sets its own type as the default style key.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PlayerRefresh : PathControl
    {
        static PlayerRefresh()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PlayerRefresh), new FrameworkPropertyMetadata(typeof(PlayerRefresh)));
        }
    }
}
