/*
 * A PathControl subtype whose default style key is changed to the TacticalTimedGame type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TacticalTimedGame : PathControl
    {
        static TacticalTimedGame()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TacticalTimedGame), new FrameworkPropertyMetadata(typeof(TacticalTimedGame)));
        }
    }
}
