/*
 * Icon control with two extra brushes beside PathControl's fill and stroke: a sensor fill that
 * defaults to transparent and a bandolier fill that defaults to black. The static constructor
 * registers both as dependency properties before setting the default style key.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class BandolierChest : PathControl
    {
        protected static readonly DependencyPropertyFactory<BandolierChest> Factory;

        public static readonly DependencyProperty SensorFillProperty;

        public static readonly DependencyProperty BandolierFillProperty;

        static BandolierChest()
        {
            Factory = new DependencyPropertyFactory<BandolierChest>();

            // Transparent default leaves the sensor area invisible until a brush is assigned.
            SensorFillProperty = Factory.CreateProperty(c => c.SensorFill, Brushes.Transparent);
            BandolierFillProperty = Factory.CreateProperty(c => c.BandolierFill, Brushes.Black);

            // Points WPF at a default style keyed by BandolierChest rather than by the base class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BandolierChest), new FrameworkPropertyMetadata(typeof(BandolierChest)));
        }
        public Brush SensorFill
        {
            get => (Brush)GetValue(SensorFillProperty);
            set => SetValue(SensorFillProperty, value);
        }

        public Brush BandolierFill
        {
            get => (Brush)GetValue(BandolierFillProperty);
            set => SetValue(BandolierFillProperty, value);
        }

    }
}
