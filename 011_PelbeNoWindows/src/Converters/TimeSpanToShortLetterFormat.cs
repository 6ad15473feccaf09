/*
 * Formats a TimeSpan as text through the ToShortLetterFormat extension.
 */
using System;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class TimeSpanToShortLetterFormat : AbstractConverter<TimeSpan, String>
    {
        protected override string Convert(TimeSpan value)
        {
            return value.ToShortLetterFormat();
        }
    }
}
