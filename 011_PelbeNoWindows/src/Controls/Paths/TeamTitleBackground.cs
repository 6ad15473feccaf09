/*
 * A PathControl subtype that has WPF look up its default style under TeamTitleBackground.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TeamTitleBackground : PathControl
    {
        static TeamTitleBackground()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TeamTitleBackground), new FrameworkPropertyMetadata(typeof(TeamTitleBackground)));
        }
    }
}
