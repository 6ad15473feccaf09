/*
 * A member-less PathControl whose static constructor keys its default style to the BirdReticleLogo
 * type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class BirdReticleLogo : PathControl
    {
        static BirdReticleLogo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BirdReticleLogo), new FrameworkPropertyMetadata(typeof(BirdReticleLogo)));
        }
    }
}
