/*
 * Makes an element visible only for negative decimals; zero and positive values collapse it.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class DecimalPositiveCollapsedNegativeVisible : AbstractConverter<decimal, Visibility>
    {
        protected override Visibility Convert(decimal value)
        {
            return value < 0 ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
