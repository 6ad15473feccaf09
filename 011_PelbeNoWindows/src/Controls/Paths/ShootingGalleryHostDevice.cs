/*
 * A PathControl that adds InnerVisibility, a Visibility value registered through the class's own
 * Factory with only the name lambda. Bindings in the style can read it to show or hide part of the
 * drawing. The static constructor keys the default style to ShootingGalleryHostDevice.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ShootingGalleryHostDevice : PathControl
    {
        protected static readonly DependencyPropertyFactory<ShootingGalleryHostDevice> Factory = new DependencyPropertyFactory<ShootingGalleryHostDevice>();

        public static readonly DependencyProperty InnerVisibilityProperty = Factory.CreateProperty<Visibility>(c => c.InnerVisibility);

        public Visibility InnerVisibility
        {
            get => (Visibility)GetValue(InnerVisibilityProperty);
            set => SetValue(InnerVisibilityProperty, value);
        }

        static ShootingGalleryHostDevice()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShootingGalleryHostDevice), new FrameworkPropertyMetadata(typeof(ShootingGalleryHostDevice)));
        }
    }
}
