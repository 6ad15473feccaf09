/*
 * Turns a tri-state bool into one of three configured strings. Null is checked first, so an unset
 * value shows NullValue instead of reading value.Value.
 */
namespace PelbeNo.Windows.Converters
{
    public class NullableBoolToString : AbstractConverter<bool?, string>
    {
        protected override bool CanConvertNulls { get { return true; } }

        public string TrueValue { get; set; }
        public string FalseValue { get; set; }
        public string NullValue { get; set; }

        protected override string Convert(bool? value)
        {
            if (value == null)
            {
                return NullValue;
            }

            return value.Value ? TrueValue : FalseValue;
        }
    }
}
