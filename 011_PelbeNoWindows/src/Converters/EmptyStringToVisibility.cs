/*
 * Maps a string to a Visibility: TrueValue when the string is null or empty, FalseValue otherwise.
 * By default empty text collapses and any text shows.
 */
using System;
using System.Windows;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class EmptyStringToVisibility : AbstractConverter<string, Visibility>
    {
        public EmptyStringToVisibility()
        {
            TrueValue = Visibility.Collapsed;
            FalseValue = Visibility.Visible;
        }
        protected override bool CanConvertNulls
        {
            get { return true; }
        }

        /// <summary>
        /// Returned for null or empty input. Both values can be reset from XAML, which replaces the
        /// constructor defaults.
        /// </summary>
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }

        protected override Visibility Convert(string value)
        {
            if (!value.IsNullOrEmpty())
            {
                return FalseValue;
            }
            return TrueValue;
        }
    }
}
