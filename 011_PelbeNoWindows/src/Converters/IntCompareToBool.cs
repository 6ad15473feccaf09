/*
 * Compares an int with CompareValue using the chosen Compare operator and returns the outcome.
 */
using System.Windows.Markup;
using PelbeNo.Common.Enums;

namespace PelbeNo.Windows.Converters
{
    public class IntCompareToBool : AbstractConverter<int, bool>
    {
        public Compare Comparison { get; set; }

        public int CompareValue { get; set; }

        protected override bool Convert(int value)
        {
            // Example: with Comparison GreaterThan and CompareValue 3, the value 3 gives false and
            // 4 gives true. Any Compare member not handled here, or an undefined value, gives
            // false.
            switch (Comparison)
            {
                case Compare.GreaterThanOrEqualTo:
                    return value >= CompareValue;
                case Compare.GreaterThan:
                    return value > CompareValue;
                case Compare.LessThan:
                    return value < CompareValue;
                case Compare.LessThanOrEqualTo:
                    return value <= CompareValue;
                case Compare.EqualTo:
                    return value == CompareValue;
                default:
                        return false;
            }
        }
    }
}
