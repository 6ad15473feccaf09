/*
 * A PathControl subtype that adds one Brush dependency property, SensorFill, for a style or
 * template to read. The static constructor builds the factory, registers SensorFill with
 * Brushes.Transparent as its second argument, then sets the default style key.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class TargetWireless : PathControl
    {
        protected static readonly DependencyPropertyFactory<TargetWireless> Factory;

        public static readonly DependencyProperty SensorFillProperty;

        static TargetWireless()
        {
            // Assigned before the CreateProperty call below, which depends on it.
            Factory = new DependencyPropertyFactory<TargetWireless>();
            
            SensorFillProperty = Factory.CreateProperty(c => c.SensorFill, Brushes.Transparent);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TargetWireless), new FrameworkPropertyMetadata(typeof(TargetWireless)));
        }


        public Brush SensorFill
        {
            // Casts the boxed value from GetValue back to Brush.
            get => (Brush)GetValue(SensorFillProperty);
            set { SetValue(SensorFillProperty, value); }
        }
    }
}
