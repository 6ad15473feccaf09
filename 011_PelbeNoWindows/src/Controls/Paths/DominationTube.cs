/*
 * Icon control with one extra brush for the tube area, registered in the static constructor with a
 * black default before the default style key is set.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class DominationTube : PathControl
    {

        protected static readonly DependencyPropertyFactory<DominationTube> Factory;
        
        public static readonly DependencyProperty TubeFillProperty;

        static DominationTube()
        {
            Factory = new DependencyPropertyFactory<DominationTube>();

            // Stays black whatever the hover state, because only Fill and Stroke feed the hover
            // calculation.
            TubeFillProperty = Factory.CreateProperty(c => c.TubeFill, Brushes.Black);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(DominationTube), new FrameworkPropertyMetadata(typeof(DominationTube)));
        }
        public Brush TubeFill
        {
            get => (Brush)GetValue(TubeFillProperty);
            set => SetValue(TubeFillProperty, value);
        }
    }
}
