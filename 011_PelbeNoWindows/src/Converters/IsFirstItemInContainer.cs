using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PelbeNo.Windows.Converters
{
    /// <summary>
    /// Multi-binding converter that reports whether values[0] is the container generated for index
    /// 0 of the ItemsControl that owns it.
    /// </summary>
    public class IsFirstItemInContainer : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty input, a first value that is not a DependencyObject, and an element that no
            // ItemsControl owns as a container all return false instead of throwing.
            if (values.Length == 0)
            {
                return false;
            }
            var container = values[0] as DependencyObject;
            if (container == null)
            {
                return false;
            }
            var itemsControl = ItemsControl.ItemsControlFromItemContainer(container);
            if (itemsControl == null)
            {
                return false;
            }

            // IndexFromContainer returns -1 for a container its generator does not know, which
            // also gives false.
            return itemsControl.ItemContainerGenerator.IndexFromContainer(container) == 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
