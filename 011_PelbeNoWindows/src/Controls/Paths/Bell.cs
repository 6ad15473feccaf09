/*
 * Bell icon with an extra brush for the dinger, registered in the static constructor with a black
 * default.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Bell : PathControl
    {

        protected static readonly DependencyPropertyFactory<Bell> Factory;
        
        public static readonly DependencyProperty DingerFillProperty;

        static Bell()
        {
            Factory = new DependencyPropertyFactory<Bell>();

            // Unlike Fill, this brush is not swapped while the mouse is over the control.
            DingerFillProperty = Factory.CreateProperty(c => c.DingerFill, Brushes.Black);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Bell), new FrameworkPropertyMetadata(typeof(Bell)));
        }
        public Brush DingerFill
        {
            get => (Brush)GetValue(DingerFillProperty);
            set => SetValue(DingerFillProperty, value);
        }
    }
}
