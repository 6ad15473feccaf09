/*
 * Turns an int into a star-sized GridLength, first subtracting Offset when Offset is positive.
 */
using System.Windows;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class IntToGridLength : AbstractConverter<int, GridLength>
    {
        public IntToGridLength()
        {
            this.GridUnitType = GridUnitType.Star;
        }

        public GridUnitType GridUnitType { get; set; }

        public int Offset { get; set; }

        protected override GridLength Convert(int value)
        {
            if (Offset > 0)
            {
                value -= Offset;
            }

            // Example: value 5 with Offset 2 gives 3*; an Offset of zero or less leaves the value
            // unchanged.
            return new GridLength(value, GridUnitType.Star);
        }
    }
}
