/*
 * A PathControl subtype whose static constructor points WPF's default style lookup at
 * ShootingGalleryGame.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ShootingGalleryGame : PathControl
    {
        static ShootingGalleryGame()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShootingGalleryGame), new FrameworkPropertyMetadata(typeof(ShootingGalleryGame)));
        }
    }
}
