/*
 * Returns TrueValue when the value stands in the Comparison relation to CompareValue and
 * FalseValue otherwise.
 */
using System.Windows.Markup;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class IntCompareToFontSize : AbstractConverter<int, int>
    {
        public Compare Comparison { get; set; }

        public int CompareValue { get; set; }

        public int TrueValue { get; set; }

        public int FalseValue { get; set; }

        protected override int Convert(int value)
        {
            // Each case tests the negated condition to choose FalseValue; for example
            // GreaterThanOrEqualTo checks value < CompareValue. Example: with CompareValue 10 and
            // LessThan, 9 gives TrueValue and 10 gives FalseValue. Compare members not handled
            // here give FalseValue.
            switch (Comparison)
            {
                case Compare.GreaterThanOrEqualTo:
                    return value < CompareValue ? FalseValue : TrueValue;
                case Compare.GreaterThan:
                    return value <= CompareValue ? FalseValue : TrueValue;
                case Compare.LessThan:
                    return value >= CompareValue ? FalseValue : TrueValue;
                case Compare.LessThanOrEqualTo:
                    return value > CompareValue ? FalseValue : TrueValue;
                case Compare.EqualTo:
                    return value != CompareValue ? FalseValue : TrueValue;
                default:
                        return FalseValue;
            }
        }
    }
}
