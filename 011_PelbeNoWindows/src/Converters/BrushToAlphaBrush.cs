/*
 * Rebuilds a solid, linear or radial gradient brush with the alpha of every color replaced by
 * Alpha, keeping the RGB channels and the gradient stop offsets; any other brush type, and null,
 * reaches the NotSupportedException.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    public class BrushToAlphaBrush : AbstractConverter<Brush, Brush>
    {
        public byte Alpha { get; set; }

        protected override Brush Convert(Brush value)
        {
            switch (value)
            {
                case SolidColorBrush brush:
                    return new SolidColorBrush(ConvertColor(brush.Color));

                case LinearGradientBrush gradient:
                    // Only the stops are copied, so properties of the source gradient such as its
                    // start and end points are not carried over to the new brush.
                    return new LinearGradientBrush(ConvertGradientStops(gradient));

                case RadialGradientBrush gradient:
                    return new RadialGradientBrush(ConvertGradientStops(gradient));
            }

            throw new NotSupportedException();
        }

        private GradientStopCollection ConvertGradientStops(GradientBrush gradients)
        {
            var stops = new GradientStopCollection();

            foreach (GradientStop gradient in gradients.GradientStops)
                stops.Add(new GradientStop(ConvertColor(gradient.Color), gradient.Offset));

            return stops;
        }

        private Color ConvertColor(Color color)
        {
            // Example: Alpha 128 applied to opaque red (255, 255, 0, 0) gives (128, 255, 0, 0).
            return Color.FromArgb(Alpha, color.R, color.G, color.B);
        }
    }
}
