/*
 * Maps a boolean to a Visibility. By default true gives Visible and false gives Collapsed, and
 * both results can be changed through the two properties.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class BoolToVisibility : AbstractConverter<bool, Visibility>
    {
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }

        public BoolToVisibility()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }

        protected override Visibility Convert(bool value)
        {
            return value ? TrueValue : FalseValue;
        }
    }
}
