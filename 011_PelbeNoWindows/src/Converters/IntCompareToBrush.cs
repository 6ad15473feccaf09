/*
 * Multi-binding converter that reads two numbers, the value and its comparand, brings each to an
 * int and returns TrueBrush or FalsBrush according to Compare.CompareValues. The brushes are
 * returned as they are set, so an unset brush yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class IntCompareToBrush : IMultiValueConverter
    {
        public Compare Compare { get; set; }
        public Brush TrueBrush { get; set; }
        public Brush FalsBrush { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first two values are read; extra values are ignored, and fewer than two
            // throw.
            if (values.Length < 2)
            {
                throw new ArgumentException(nameof(values));
            }

            int intToCompare = GetIntValue(values[0]);
            int compareValue = GetIntValue(values[1]);

            if (!Compare.CompareValues(intToCompare, compareValue))
            {
                return FalsBrush;
            }

            return TrueBrush;
        }

        /// <summary>
        /// Fractional types truncate toward zero, so 2.9 becomes 2 and -2.9 becomes -2. Other types
        /// go through ToString and int.Parse, so a null or non-numeric input throws.
        /// </summary>
        private int GetIntValue(object o)
        {
            if (o is int)
            {
                return (int)o;
            }

            if (o is double)
            {
                return (int)(double)o;
            }

            if (o is short)
            {
                return (short)o;
            }

            if (o is decimal)
            {
                return (int)(decimal)o;
            }

            if (o is float)
            {
                return (int)(float)o;
            }

            // int.Parse reads the text with the current culture, and a value outside the int range
            // throws an OverflowException.
            return int.Parse(o.ToString());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
