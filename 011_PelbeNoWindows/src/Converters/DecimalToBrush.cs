/*
 * Picks one of three settable brushes by the sign of a decimal: ZeroBrush for 0, PositiveBrush
 * above it, NegativeBrush below it.
 */
using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    public class DecimalToBrush : AbstractConverter<decimal, Brush>
    {
        public Brush PositiveBrush { get; set; }
        public Brush NegativeBrush { get; set; }
        public Brush ZeroBrush { get; set; }

        protected override Brush Convert(decimal value)
        {
            // A brush that was never set is null, so values of that sign get no brush.
            if (value == 0)
                return ZeroBrush;
            else if (value > 0)
                return PositiveBrush;
            else
                return NegativeBrush;
        }
    }
}
