/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class MagneticCard : PathControl
    {
        static MagneticCard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MagneticCard), new FrameworkPropertyMetadata(typeof(MagneticCard)));
        }
    }
}
