/*
 * Shows an element only when the bound brush's color equals TrueValue's color, which is white
 * unless changed; both brushes must be SolidColorBrush, because the casts throw otherwise.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    public class BrushToVisibility : AbstractConverter<Brush, Visibility>
    {
        public Brush TrueValue { get; set; }

        public BrushToVisibility()
        {
            TrueValue = Brushes.White;
        }

        protected override Visibility Convert(Brush value)
        {
            return (((SolidColorBrush)value).Color == ((SolidColorBrush)TrueValue).Color) ?
                Visibility.Visible : Visibility.Collapsed;
        }
    }
}
