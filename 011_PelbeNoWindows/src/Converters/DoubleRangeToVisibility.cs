/*
 * Shows content only when a double lies within up to four optional bounds, two exclusive and two
 * inclusive; any bound left null is ignored.
 */
using System;
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class DoubleRangeToVisibility : AbstractConverter<double, Visibility>
    {
        public Double? MinimumValue { get; set; }

        public Double? MaximumValue { get; set; }

        public Double? MinimumValueInclusive { get; set; }

        public Double? MaximumValueInclusive { get; set; }

        protected override Visibility Convert(double value)
        {
            // Every bound that is set must hold at once. Example: MinimumValue 0 with
            // MaximumValueInclusive 10 shows 10 but collapses 0. NaN fails every set bound.
            bool valueInRange = (!this.MinimumValue.HasValue || value > this.MinimumValue.Value)
                && (!this.MaximumValue.HasValue || value < this.MaximumValue.Value)
                && (!this.MinimumValueInclusive.HasValue || value >= this.MinimumValueInclusive.Value)
                && (!this.MaximumValueInclusive.HasValue || value <= this.MaximumValueInclusive.Value);

            return valueInRange ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
