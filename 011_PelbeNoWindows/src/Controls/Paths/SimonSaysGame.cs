/*
 * A PathControl subtype that keys its default style to SimonSaysGame rather than the base class.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class SimonSaysGame : PathControl
    {
        static SimonSaysGame()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SimonSaysGame), new FrameworkPropertyMetadata(typeof(SimonSaysGame)));
        }
    }
}
