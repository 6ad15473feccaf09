/*
 * A shooting-gallery target graphic: a PathControl with its own Factory field and a static
 * constructor that points WPF's default style lookup at this type.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ShootingGalleryTarget : PathControl
    {
        protected static readonly DependencyPropertyFactory<ShootingGalleryTarget> Factory = new DependencyPropertyFactory<ShootingGalleryTarget>();

        static ShootingGalleryTarget()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShootingGalleryTarget), new FrameworkPropertyMetadata(typeof(ShootingGalleryTarget)));
        }
    }
}
