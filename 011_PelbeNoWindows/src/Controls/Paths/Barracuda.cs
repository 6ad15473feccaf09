/*
 * Icon control with separate trigger and hopper brushes on top of PathControl's fill and hover
 * brushes. Both are registered as dependency properties in the static constructor, after which the
 * default style key is set to this type.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Barracuda : PathControl
    {

        protected static readonly DependencyPropertyFactory<Barracuda> Factory;
        public static readonly DependencyProperty TriggerFillProperty;
        public static readonly DependencyProperty HopperFillProperty;

        static Barracuda()
        {
            Factory = new DependencyPropertyFactory<Barracuda>();

            // Both start white and are independent of Fill and HoverFill, so hovering never
            // changes them.
            TriggerFillProperty = Factory.CreateProperty(c => c.TriggerFill, Brushes.White);
            HopperFillProperty = Factory.CreateProperty(c => c.HopperFill, Brushes.White);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Barracuda), new FrameworkPropertyMetadata(typeof(Barracuda)));
        }

        public Brush TriggerFill
        {
            get => (Brush)GetValue(TriggerFillProperty);
            set => SetValue(TriggerFillProperty, value);
        }

        public Brush HopperFill
        {
            get => (Brush)GetValue(HopperFillProperty);
            set => SetValue(HopperFillProperty, value);
        }

    }
}
