/*
 * Icon control with two extra brushes beside PathControl's fill and stroke: a headband fill that
 * defaults to black and a sensor fill that defaults to transparent. The static constructor
 * registers both before setting the default style key, and neither brush takes part in the hover
 * swap.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class HeadbandHead : PathControl
    {
        protected static readonly DependencyPropertyFactory<HeadbandHead> Factory;

        public static readonly DependencyProperty HeadbandFillProperty;
        
        public static readonly DependencyProperty SensorFillProperty;



        static HeadbandHead()
        {
            Factory = new DependencyPropertyFactory<HeadbandHead>();

            HeadbandFillProperty = Factory.CreateProperty(c => c.HeadbandFill, Brushes.Black);
            // Transparent default hides the sensor area until a caller assigns a visible brush.
            SensorFillProperty = Factory.CreateProperty(c => c.SensorFill, Brushes.Transparent);
           

            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeadbandHead), new FrameworkPropertyMetadata(typeof(HeadbandHead)));
        }

        public Brush HeadbandFill
        {
            get => (Brush)GetValue(HeadbandFillProperty);
            set => SetValue(HeadbandFillProperty, value);
        }

        public Brush SensorFill
        {
            get => (Brush)GetValue(SensorFillProperty);
            set => SetValue(SensorFillProperty, value);
        }

       
    }
}
