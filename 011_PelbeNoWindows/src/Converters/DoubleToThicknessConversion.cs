/*
 * Chooses between two Thickness values by comparing a nullable double with an integer threshold.
 * It supports equality and the two inclusive comparisons.
 */
using System.Windows;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class DoubleToThicknessConversion : AbstractConverter<double?,Thickness>
    {
        public Compare Comparison { get; set; }
        public int CompareValue { get; set; }

        public Thickness TrueValue { get; set; }
        public Thickness FalseValue { get; set; }
        /// <summary>
        /// Comparisons with a null value are false, so null gives FalseValue, as does any Compare
        /// member without a case. Example: GreaterThanEqual with CompareValue 0 turns 2.5 into
        /// TrueValue.
        /// </summary>
        protected override Thickness Convert(double? value)
        {
            switch (Comparison)
            {
                case Compare.Equal:
                    return value == (double) CompareValue ? TrueValue : FalseValue;
                // Both spellings of the inclusive comparisons are one member of Compare.
                case Compare.GreaterThanEqual:
                    return value >= (double)CompareValue ? TrueValue : FalseValue;
                case Compare.LessThanEqual:
                    return value <= (double)CompareValue ? TrueValue : FalseValue;
                default:
                    return FalseValue;
            }
        }
    }
}
