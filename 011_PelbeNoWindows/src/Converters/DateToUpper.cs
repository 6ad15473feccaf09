/*
 * Formats a bound DateTime with the ConverterParameter string as its format and upper-cases the
 * text with invariant rules, so month and day names come out in capitals; converting back throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PelbeNo.Windows.Converters
{
    public class DateToUpper : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((DateTime)value).ToString((string)parameter).ToUpperInvariant();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
