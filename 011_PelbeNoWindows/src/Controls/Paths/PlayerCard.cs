/*
 * A PathControl subtype that overrides the default style key so WPF uses PlayerCard's style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class PlayerCard : PathControl
    {
        static PlayerCard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PlayerCard), new FrameworkPropertyMetadata(typeof(PlayerCard)));
        }
    }
}
