/*
 * A SplashPathControl subtype whose static constructor keys its default style to Play.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Play : SplashPathControl
    {
        static Play()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Play), new FrameworkPropertyMetadata(typeof(Play)));
        }
    }
}
