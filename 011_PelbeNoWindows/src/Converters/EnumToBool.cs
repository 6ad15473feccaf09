/*
 * Reports whether the bound value equals the inherited Parameter; converting back maps true to
 * Parameter and false to null.
 */
using System;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class EnumToBool : AbstractConverter<object, bool>
    {
        protected override bool Convert(object value)
        {
            // A null on either side gives false without calling Equals.
            if (value == null || this.Parameter == null)
                return false;

            return value.Equals(this.Parameter);
        }

        protected override object ConvertBack(bool value)
        {
            if (!value)
                return null;

            return this.Parameter;
        }
    }
}
