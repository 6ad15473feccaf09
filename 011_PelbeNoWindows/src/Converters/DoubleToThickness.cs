/*
 * Turns a number into a uniform Thickness on all four sides, negated when MakeNegative is set. For
 * example, 4 becomes 4 on every side, or -4 on every side.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class DoubleToThickness : AbstractConverter<double, Thickness>
    {
        public bool MakeNegative { get; set; }

        protected override Thickness Convert(double value)
        {
            return new Thickness(MakeNegative ? -value : value);
        }
    }
}
