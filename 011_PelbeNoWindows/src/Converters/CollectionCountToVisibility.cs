/*
 * Turns an item count into a Visibility: Collapsed for zero and Visible otherwise by default, with
 * both results overridable.
 */
using System.Windows;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class CollectionCountToVisibility : AbstractConverter<int, Visibility>
    {
        public CollectionCountToVisibility()
        {
            EmptyVisibility = Visibility.Collapsed;
            NotEmptyVisibility = Visibility.Visible;
        }

        public Visibility EmptyVisibility { get; set; }
        public Visibility NotEmptyVisibility { get; set; }

        protected override Visibility Convert(int value)
        {
            // Only exactly zero counts as empty; a negative count gets NotEmptyVisibility.
            if (value == 0)
                return EmptyVisibility;

            return NotEmptyVisibility;
        }
    }
}
