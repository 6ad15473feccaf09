/*
 * Turns a fraction from 0 to 1 into a star GridLength scaled to 100, or into its complement when
 * Invert is set.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class DoubleToGridLengthPercentage : AbstractConverter<double, GridLength>
    {
        private const double MaxLength = 100D;

        public bool Invert { get; set; }

        protected override GridLength Convert(double value)
        {
            if (Double.IsNaN(value))
                value = 0;
            // Example: 0.3 gives 30*, or 70* with Invert; NaN has already been replaced by 0 at
            // this point.
            var result = Invert ? (MaxLength - value * MaxLength) : (MaxLength * value);
            return new GridLength(result, GridUnitType.Star);
        }
    }
}
