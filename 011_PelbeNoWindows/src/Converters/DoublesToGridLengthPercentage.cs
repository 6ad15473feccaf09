/*
 * Multi-binding converter that expects exactly two boxed long values, total then current, and
 * returns a star GridLength for the share of total taken by current, or for the remaining share.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PelbeNo.Windows.Converters
{
    public class DoublesToGridLengthPercentage : IMultiValueConverter
    {
        public bool CurrentPercentage { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                throw new ArgumentException();
            }

            try
            {
                // Both inputs must be boxed longs; an int or a double fails the unboxing cast, and
                // the catch then returns a zero-pixel length.
                double total = (long)values[0];
                double current = (long)values[1];

                // Example: total 4 and current 1 give 0.25* with CurrentPercentage set, else
                // 0.75*. A total of 0 yields NaN or infinity, which GridLength rejects, so the
                // catch returns zero.
                return new GridLength(CurrentPercentage ? current / total : (total - current) / total, GridUnitType.Star);
            }
            catch (Exception)
            {
                return new GridLength(0);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
