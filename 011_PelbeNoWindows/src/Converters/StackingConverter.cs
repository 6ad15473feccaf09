/*
 * Chains value converters. Convert passes the input through each entry of ValueConverters in
 * collection order and feeds each result to the next converter. ConvertBack does the same using
 * ConvertBack.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Linq;

namespace PelbeNo.Windows.Converters
{
    public class StackingConverter : IValueConverter
    {
        public StackingConverter()
        {
            ValueConverters = new ObservableCollection<IValueConverter>();
        }
        public ObservableCollection<IValueConverter> ValueConverters { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object accumulator = value;
            if (ValueConverters != null)
            {
                // Every stage receives the same final targetType, parameter and culture, not
                // values of its own. A null or empty collection returns the input unchanged.
                accumulator = ValueConverters.Aggregate(accumulator,
                    (current, valueConverter) =>
                    valueConverter.Convert(current, targetType, parameter, culture));
            }

            return accumulator;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object accumulator = value;
            if (ValueConverters != null)
            {
                // Runs the converters in the same collection order as Convert, not in reverse
                // order.
                accumulator = ValueConverters.Aggregate(accumulator,
                    (current, valueConverter) => valueConverter.ConvertBack(current, targetType, parameter, culture));
            }

            return accumulator;
        }
    }
}
