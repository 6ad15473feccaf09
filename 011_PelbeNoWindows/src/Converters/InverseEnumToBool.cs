/*
 * Returns the negation of an equality test against the inherited Parameter; converting back maps
 * true to Parameter and false to null.
 */
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class InverseEnumToBool : AbstractConverter<object, bool>
    {
        protected override bool Convert(object value)
        {
            // A null on either side gives true without calling Equals.
            if (value == null || this.Parameter == null)
                return true;

            return !value.Equals(this.Parameter);
        }

        protected override object ConvertBack(bool value)
        {
            if (!value)
                return null;

            return this.Parameter;
        }
    }
}
