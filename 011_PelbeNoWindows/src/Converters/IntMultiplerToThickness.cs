/*
 * Builds a Thickness whose four sides each grow linearly with the int: each side is its multiplier
 * times the value plus its base.
 */
using System.Windows;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class IntMultiplerToThickness : AbstractConverter<int, Thickness>
    {
        public double TopMultiplier { get; set; }
        public double BottomMultiplier { get; set; }
        public double LeftMultiplier { get; set; }
        public double RightMultiplier { get; set; }
        public double TopBase { get; set; }
        public double BottomBase { get; set; }
        public double LeftBase { get; set; }
        public double RightBase { get; set; }

        protected override Thickness Convert(int value)
        {
            // Thickness takes left, top, right and bottom in that order. Example: value 2 with
            // LeftMultiplier 10 and LeftBase 5 gives a left side of 25.
            return new Thickness(
                LeftMultiplier * value + LeftBase,
                TopMultiplier * value + TopBase,
                RightMultiplier * value + RightBase,
                BottomMultiplier * value + BottomBase);
        }
    }
}
