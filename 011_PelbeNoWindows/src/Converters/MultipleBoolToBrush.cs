/*
 * Multi-binding converter that reduces several bound values to one brush: AllTrue when every value
 * is a true bool, AllFalse when every value is a false bool, and Mixed otherwise. ConvertBack is
 * not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    public class MultipleBoolToBrush : IMultiValueConverter
    {
        public Brush AllTrue { get; set; }
        public Brush AllFalse { get; set; }
        public Brush Mixed { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-bool entry fails both checks and gives Mixed. An empty array satisfies All, so
            // it returns AllTrue.
            if (values.All(v => v is bool && (bool)v))
            {
                return AllTrue;
            }
            else if (values.All(v => v is bool && !(bool)v))
            {
                return AllFalse;
            }

            return Mixed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
