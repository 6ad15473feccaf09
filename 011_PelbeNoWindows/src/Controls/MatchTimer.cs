/*
 * Holds a finished display string and a glow colour (a Color, not a Brush) as dependency
 * properties; nothing here formats or updates the text, so whoever sets Display supplies it ready
 * to show.
 */
namespace PelbeNo.Windows.Controls
{
    using System.Windows;
    using System.Windows.Media;

    public class MatchTimer : StyledControl<MatchTimer>
    {
        public static readonly DependencyProperty DisplayProperty = Factory.CreateProperty(c => c.Display);
        public static readonly DependencyProperty GlowColorProperty = Factory.CreateProperty(c => c.GlowColor);

        public string Display
        {
            get => (string)GetValue(DisplayProperty);
            set => SetValue(DisplayProperty, value);
        }

        public Color GlowColor
        {
            get => (Color)GetValue(GlowColorProperty);
            set => SetValue(GlowColorProperty, value);
        }
    }
}
