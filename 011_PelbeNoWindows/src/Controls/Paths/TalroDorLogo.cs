/*
 * Logo icon control drawn with PathControl's brushes and using its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TalroDorLogo : PathControl
    {
        static TalroDorLogo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TalroDorLogo), new FrameworkPropertyMetadata(typeof(TalroDorLogo)));
        }
    }
}
