/*
 * Combines several bound values into one Visibility. The checks run in order: all true, then all
 * false, then whether any value is a boolean. A value that is not a boolean fails both "all"
 * tests, so [true, null] gives MixedVisibility and an array with no booleans gives Collapsed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace PelbeNo.Windows.Converters
{
    public class MultipleBoolToVisibility : IMultiValueConverter
    {
        public Visibility AllTrueVisibility { get; set; }
        public Visibility AllFalseVisibility { get; set; }
        public Visibility MixedVisibility { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty array passes this test, so it yields AllTrueVisibility.
            if (values.All(v => (v is bool) && (bool)v))
                return AllTrueVisibility;

            if (values.All(v => (v is bool) && !(bool)v))
                return AllFalseVisibility;

            if (values.Any(v => v is bool))
                return MixedVisibility;

            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
