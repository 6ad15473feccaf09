/*
 * Icon control with a second brush for the alternate window shape, registered with a black default
 * in the static constructor before the default style key is set.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class MultipleWindow : PathControl
    {

        protected static readonly DependencyPropertyFactory<MultipleWindow> Factory;

        public static readonly DependencyProperty AlternateFillProperty;

        static MultipleWindow()
        {
            Factory = new DependencyPropertyFactory<MultipleWindow>();
            
            // Independent of hover state; only the main fill and stroke switch to their hover
            // brushes.
            AlternateFillProperty = Factory.CreateProperty(c => c.AlternateFill, Brushes.Black);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultipleWindow), new FrameworkPropertyMetadata(typeof(MultipleWindow)));
        }

        public Brush AlternateFill
        {
            get => (Brush)GetValue(AlternateFillProperty);
            set => SetValue(AlternateFillProperty, value);
        }
    }
}
