/*
 * Produces an enum's display name, falls back to its ToString text when ToDisplayName returns
 * null, and can upper-case the result; null input yields null.
 */
using System;
using System.Windows.Markup;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class EnumToDisplay : AbstractConverter<Enum, string>
    {
        public bool ToUpperCase { get; set; }

        protected override string Convert(Enum value)
        {
            if (value == null)
            {
                return null;
            }
            if (ToUpperCase)
            {
                // ToUpper applies the current culture's casing rules.
                return value.ToDisplayName()?.ToUpper() ?? value.ToString().ToUpper();
            }
            return value.ToDisplayName() ?? value.ToString();
        }
    }
}
