/*
 * Shows content only when the value appears in VisibleValues, using the default equality of
 * List.Contains.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class EnumToVisibility<T> : AbstractConverter<T, Visibility>
    {
        public List<T> VisibleValues { get; set; }

        protected override Visibility Convert(T value)
        {
            // VisibleValues must be set before the first conversion, because a null list throws
            // here.
            return VisibleValues.Contains(value) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
