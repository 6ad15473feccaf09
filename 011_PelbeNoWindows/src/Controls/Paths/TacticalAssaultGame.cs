/*
 * A PathControl subtype that has WPF look up its default style under TacticalAssaultGame.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TacticalAssaultGame : PathControl
    {
        static TacticalAssaultGame()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TacticalAssaultGame), new FrameworkPropertyMetadata(typeof(TacticalAssaultGame)));
        }
    }
}
