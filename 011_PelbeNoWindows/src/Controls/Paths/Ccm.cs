/*
 * Icon control carrying an integer count of connected items as a dependency property, registered
 * before the default style key is set.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Ccm : PathControl
    {

        protected static readonly DependencyPropertyFactory<Ccm> Factory;
        public static readonly DependencyProperty ConnectedCcmsProperty;
        static Ccm()
        {
            Factory = new DependencyPropertyFactory<Ccm>();

            // No default argument is passed here, unlike the brush properties of sibling controls.
            ConnectedCcmsProperty = Factory.CreateProperty(c => c.ConnectedCcms);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Ccm), new FrameworkPropertyMetadata(typeof(Ccm)));
        }
        public int ConnectedCcms
        {
            get => (int)GetValue(ConnectedCcmsProperty);
            set => SetValue(ConnectedCcmsProperty, value);
        }
    }
}
