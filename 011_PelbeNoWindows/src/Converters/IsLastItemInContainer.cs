/*
 * Reports whether a container's index, passed in values[1], is the last index of the ItemsControl
 * that owns the container in values[0].
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PelbeNo.Windows.Converters
{
    public class IsLastItemInContainer : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unlike IsFirstItemInContainer, this has no guards: values[0] must be a
            // DependencyObject and values[1] a boxed int, or the casts throw. Example: with three
            // items, index 2 gives true.
            var itemsControl = ItemsControl.ItemsControlFromItemContainer((DependencyObject) values[0]);
            var index = (int) values[1];
            return itemsControl != null && index == itemsControl.Items.Count - 1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
