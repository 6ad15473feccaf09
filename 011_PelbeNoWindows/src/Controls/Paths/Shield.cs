/*
 * Shield icon control with a secondary fill brush, registered as a dependency property before the
 * default style key is set.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Shield : PathControl
    {

        protected static readonly DependencyPropertyFactory<Shield> Factory;
        
        public static readonly DependencyProperty FillSecondaryProperty;

        static Shield()
        {
            Factory = new DependencyPropertyFactory<Shield>();

            // Registered with no default argument, and it is not swapped on hover like Fill.
            FillSecondaryProperty = Factory.CreateProperty(c => c.FillSecondary);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Shield), new FrameworkPropertyMetadata(typeof(Shield)));
        }

        public Brush FillSecondary
        {
            get => (Brush)GetValue(FillSecondaryProperty);
            set => SetValue(FillSecondaryProperty, value);
        }
    }
}
