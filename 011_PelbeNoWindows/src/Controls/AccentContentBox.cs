/*
 * Content control with two styleable dependency properties registered through
 * Factory.CreateProperty: an accent brush that defaults to white and an accent height that
 * defaults to 3.0. Both are stored and read back through the dependency property system.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    public class AccentContentBox : StyledContentControl<AccentContentBox>
    {
        public static readonly DependencyProperty AccentBrushProperty = Factory
            .CreateProperty(c => c.AccentBrush, Brushes.White);

        public static readonly DependencyProperty AccentHeightProperty = Factory
            .CreateProperty(c => c.AccentHeight, 3.0);

        public Brush AccentBrush
        {
            get { return (Brush)GetValue(AccentBrushProperty); }
            set { SetValue(AccentBrushProperty, value); }
        }

        public double AccentHeight
        {
            get { return (double)GetValue(AccentHeightProperty); }
            set { SetValue(AccentHeightProperty, value); }
        }
    }
}
