/*
 * A PathControl subtype whose static constructor sets the default style key to
 * ShootingGalleryTargetTag.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ShootingGalleryTargetTag : PathControl
    {
        static ShootingGalleryTargetTag()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShootingGalleryTargetTag), new FrameworkPropertyMetadata(typeof(ShootingGalleryTargetTag)));
        }
    }
}
