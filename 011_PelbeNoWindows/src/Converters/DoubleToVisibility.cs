/*
 * Shows content when the Compare extension judges the value against CompareTo to be true, and
 * collapses it otherwise.
 */
using System.Windows;
using System.Windows.Markup;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Extensions;

namespace PelbeNo.Windows.Converters
{
    public class DoubleToVisibility : AbstractConverter<double, Visibility>
    {
        public Compare Compare { get; set; }

        public double CompareTo { get; set; }

        protected override Visibility Convert(double value)
        {
            // The value is passed first and CompareTo second, so operators that depend on order
            // read as "value op CompareTo".
            if (!Compare.CompareValues(value, CompareTo))
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }
    }
}
