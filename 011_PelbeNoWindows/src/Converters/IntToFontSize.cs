/*
 * Picks TrueValue or FalseValue by comparing a nullable double with the int CompareValue.
 */
using System.Windows.Markup;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class IntToFontSize : AbstractConverter<double?, int>
    {
        public Compare Comparison { get; set; }

        public int CompareValue { get; set; }

        public int TrueValue { get; set; }

        public int FalseValue { get; set; }

        protected override int Convert(double? value)
        {
            // GreaterThan shares the >= test with GreaterThanOrEqualTo, and LessThan shares the <=
            // test with LessThanOrEqualTo, so a value equal to CompareValue gives TrueValue in all
            // four cases.
            switch (Comparison)
            {
                case Compare.GreaterThanOrEqualTo:
                case Compare.GreaterThan:
                    // A null value makes every lifted comparison false, so null returns FalseValue
                    // in every case. Example: CompareValue 12 with GreaterThan gives TrueValue for
                    // 12.0 and FalseValue for 11.5.
                    if (value >= CompareValue)
                    {
                        return TrueValue;
                    }
                    else
                    {
                        return FalseValue;
                    }

                case Compare.LessThan:
                case Compare.LessThanOrEqualTo:
                    if (value <= CompareValue)
                    {
                        return TrueValue;
                    }
                    else
                    {
                        return FalseValue;
                    }

                case Compare.EqualTo:
                    if (value == CompareValue)
                    {
                        return TrueValue;
                    }
                    else
                    {
                        return FalseValue;
                    }
                default:
                    // Compare members not handled here, and undefined values, give FalseValue.
                    return FalseValue;
            }
        }
    }
}
