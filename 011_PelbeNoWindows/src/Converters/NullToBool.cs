/*
 * Returns NullValue for null and its opposite for any other value. Null reaches Convert because
 * CanConvertNulls is true.
 */
namespace PelbeNo.Windows.Converters
{
    public class NullToBool : AbstractConverter<object, bool>
    {
        public bool NullValue { get; set; }

        protected override bool CanConvertNulls => true;

        protected override bool Convert(object value)
        {
            return value != null ? !NullValue : NullValue;
        }
    }
}
