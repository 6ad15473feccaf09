/*
 * A PathControl with one IsAnimated flag, registered through its own Factory and exposed by a
 * GetValue/SetValue wrapper for the style to read. The static constructor makes WPF use the
 * default style keyed to MovieReel.
 */
using System.Windows;

namespace PelbeNo.Windows.Controls.Paths
{
    public class MovieReel : PathControl
    {
        protected static readonly DependencyPropertyFactory<MovieReel> Factory = new DependencyPropertyFactory<MovieReel>();

        public static readonly DependencyProperty IsAnimatedProperty = Factory.CreateProperty<bool>(c => c.IsAnimated, false);

        public bool IsAnimated
        {
            get => (bool)GetValue(IsAnimatedProperty);
            set => SetValue(IsAnimatedProperty, value);
        }

        static MovieReel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MovieReel), new FrameworkPropertyMetadata(typeof(MovieReel)));
        }
    }
}
