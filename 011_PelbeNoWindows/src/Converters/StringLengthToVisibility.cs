/*
 * Shows an element only when its bound string has at least one character. Null or empty collapses
 * it.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class StringLengthToVisibility : AbstractConverter<string, Visibility>
    {
        protected override Visibility Convert(string value)
        {
            return !string.IsNullOrEmpty(value) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
