/*
 * Optionally upper-cases a string, then places it between ToPrepend and ToAppend through
 * FormatWith.
 */
using System;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class StringModifier : AbstractConverter<string, string>
    {
        public bool Uppercase { get; set; }
        public string ToAppend { get; set; }
        public string ToPrepend { get; set; }

        protected override string Convert(string value)
        {
            // The null check keeps ToUpper from being called on a missing value.
            if (Uppercase && value != null)
            {
                value = value.ToUpper();
            }
            return "{0}{1}{2}".FormatWith(ToPrepend, value, ToAppend);
        }
    }
}
