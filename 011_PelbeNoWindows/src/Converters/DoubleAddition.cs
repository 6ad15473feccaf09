/*
 * Shifts a double by Addition, optionally takes its absolute value, then clamps the result into
 * the range from MinValue to MaxValue; the reverse direction only subtracts Addition.
 */
using System;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class DoubleAddition : AbstractConverter<double, double>
    {
        public DoubleAddition()
        {
            MinValue = double.MinValue;
            MaxValue = double.MaxValue;
        }

        public double Addition { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public bool AbsoluteValue { get; set; }

        protected override double Convert(double value)
        {
            double result = value + Addition;

            if (AbsoluteValue)
            {
                result = Math.Abs(result);
            }

            // Example: value -5, Addition 2, AbsoluteValue true, MinValue 0 and MaxValue 2 give
            // |-3| = 3, which is clamped to 2.
            return Math.Min(MaxValue, Math.Max(result, MinValue));
        }

        protected override double ConvertBack(double value)
        {
            // The absolute value and the clamp are not undone, so a clamped result does not
            // convert back to its source.
            return value - Addition;
        }
    }
}
