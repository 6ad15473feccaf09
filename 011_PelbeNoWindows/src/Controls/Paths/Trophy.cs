/*
 * A PathControl subtype with one double dependency property, HandleStrokeThinkness, for a style or
 * template to read. Unlike the other registrations here, its CreateProperty call passes only the
 * property expression and no second argument.
 */
using System.Linq.Expressions;
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class Trophy : PathControl
    {
        protected static readonly DependencyPropertyFactory<Trophy> Factory;

        public static readonly DependencyProperty HandleStrokeThinknessProperty;

        static Trophy()
        {
            // Assigned before the CreateProperty call below, which reads it.
            Factory = new DependencyPropertyFactory<Trophy>();
            
            HandleStrokeThinknessProperty = Factory.CreateProperty(c => c.HandleStrokeThinkness);

            DefaultStyleKeyProperty.OverrideMetadata(typeof(Trophy), new FrameworkPropertyMetadata(typeof(Trophy)));
        }


        public double HandleStrokeThinkness
        {
            // Casts the boxed value from GetValue back to double.
            get => (double)GetValue(HandleStrokeThinknessProperty);
            set { SetValue(HandleStrokeThinknessProperty, value); }
        }
    }
}
