/*
 * Shows the element only when the string equals VisibleString exactly, using an ordinal,
 * case-sensitive comparison; any other string collapses it.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class StringToVisibility : AbstractConverter<string, Visibility>
    {
        public string VisibleString { get; set; }

        protected override Visibility Convert(string value)
        {
            return value == VisibleString ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
