/*
 * Path icon control drawn with PathControl's brushes and its own default style.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class HeroBlast : PathControl
    {
        static HeroBlast()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeroBlast), new FrameworkPropertyMetadata(typeof(HeroBlast)));
        }
    }
}
