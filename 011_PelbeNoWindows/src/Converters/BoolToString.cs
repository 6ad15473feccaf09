/*
 * Returns FalseValue for false and TrueValue for true; either string is null until it is set.
 */
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class BoolToString : AbstractConverter<bool, string>
    {
        public string TrueValue { get; set; }
        public string FalseValue { get; set; }

        protected override string Convert(bool value)
        {
            return !value ? FalseValue : TrueValue;
        }
    }
}
