/*
 * Maps a bool to one of two configurable doubles, and maps back by exact equality with TrueValue.
 */
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class BoolToDouble : AbstractConverter<bool, double>
    {
        public double TrueValue { get; set; }
        public double FalseValue { get; set; }

        protected override double Convert(bool value)
        {
            return !value ? FalseValue : TrueValue;
        }

        protected override bool ConvertBack(double value)
        {
            // Any double other than exactly TrueValue, NaN included, converts back to false.
            return value == TrueValue;
        }
    }
}
