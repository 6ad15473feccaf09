/*
 * Scales a double by Multiplier and divides by it on the way back.
 */
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class DoubleMultiplier : AbstractConverter<double, double>
    {
        public double Multiplier { get; set; }

        protected override double Convert(double value)
        {
            return value * this.Multiplier;
        }

        protected override double ConvertBack(double value)
        {
            // With Multiplier left at 0, the division gives infinity or NaN rather than throwing.
            return value / this.Multiplier;
        }
    }
}
