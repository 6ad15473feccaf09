/*
 * Overrides the default style key so WPF applies the style keyed to TeamSwap.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TeamSwap : PathControl
    {
        static TeamSwap()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TeamSwap), new FrameworkPropertyMetadata(typeof(TeamSwap)));
        }
    }
}
