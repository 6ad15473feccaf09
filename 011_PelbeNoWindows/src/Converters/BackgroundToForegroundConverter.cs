using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    /// <summary>
    /// A <see cref="AbstractConverter{TSource, TTarget}"/> that will convert a background color
    ///  to an appropriate foreground color so that the foreground will display correctly.
    /// </summary>
    public class BackgroundToForegroundConverter : AbstractConverter<Brush, Brush>
    {
        /// <summary>
        /// The color to use when the incoming background color is "dark".
        /// </summary>
        public Color LightForegroundColor { get; set; }

        /// <summary>
        /// The color to use when the incoming background color is "light".
        /// </summary>
        public Color DarkForegroundColor { get; set; }

        /// <summary>
        /// Converts an incoming background <see cref="Brush"/> to a foreground <see cref="Brush"/>.
        /// </summary>
        /// <param name="value">Incoming value to be converted</param>
        /// <returns>Returns the appropriate <see cref="Brush"/> for use as a foreground.</returns>
        protected override Brush Convert(Brush value)
        {
            // The dark foreground is the fallback for null or unsupported brush types and for
            // gradients with no stops.
            var returnValue = new SolidColorBrush(DarkForegroundColor);
            Color? color = null;

            if (value is SolidColorBrush solid)
                color = solid.Color;
            else if (value is LinearGradientBrush linear)
            {
                if (linear.GradientStops != null && linear.GradientStops.Count > 0)
                    color = linear.GradientStops[linear.GradientStops.Count / 2].Color;
            }
            else if (value is RadialGradientBrush radial)
            {
                if (radial.GradientStops != null && radial.GradientStops.Count > 0)
                    color = radial.GradientStops[radial.GradientStops.Count / 2].Color;
            }

            if (color != null)
                returnValue = new SolidColorBrush(GetBrightness((Color)color) < 130 ? LightForegroundColor : DarkForegroundColor);

            return returnValue;
        }

        private int GetBrightness(Color c)
        {
            // Weighted brightness with green weighted most and blue least; the weights sum to 1.0.
            return (int)System.Math.Sqrt(
                c.R * c.R * .241 +
                c.G * c.G * .691 +
                c.B * c.B * .068);
        }
    }
}
