/*
 * A shield graphic that adds a second brush, FillSecondary, registered through its own Factory
 * with only the name lambda, so any initial value comes from the factory. The static constructor
 * makes WPF apply the style keyed to Shield2.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Shield2 : PathControl
    {
        protected static readonly DependencyPropertyFactory<Shield2> Factory = new DependencyPropertyFactory<Shield2>();

        public static readonly DependencyProperty FillSecondaryProperty = Factory.CreateProperty<Brush>(c => c.FillSecondary);

        public Brush FillSecondary
        {
            get => (Brush)GetValue(FillSecondaryProperty);
            set => SetValue(FillSecondaryProperty, value);
        }
        
        static Shield2()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Shield2), new FrameworkPropertyMetadata(typeof(Shield2)));
        }
    }
}
