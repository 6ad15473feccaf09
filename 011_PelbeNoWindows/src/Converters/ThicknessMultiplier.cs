/*
 * Scales each side of a Thickness by its own factor, and divides by the same factors for the
 * reverse binding. Each side falls back to Multiplier, which starts at 1, until that side's
 * property is set. Once set, the side keeps its own factor even if Multiplier changes later.
 */
using System.Windows;

namespace PelbeNo.Windows.Converters
{
    public class ThicknessMultiplier : AbstractConverter<Thickness, Thickness>
    {
        private double? _leftMulitplier;
        private double? _rightMulitplier;
        private double? _topMulitplier;
        private double? _bottomMulitplier;
        private double _multiplier = 1;
        public double Multiplier
        {
            get { return _multiplier; }
            set { _multiplier = value; }
        }
        public double LeftMultiplier
        {
            get { return _leftMulitplier ?? Multiplier; }
            set { _leftMulitplier = value; }
        }
        public double RightMultiplier
        {
            get { return _rightMulitplier ?? Multiplier; }
            set { _rightMulitplier = value; }
        }
        public double TopMultiplier
        {
            get { return _topMulitplier ?? Multiplier; }
            set { _topMulitplier = value; }
        }
        public double BottomMultiplier
        {
            get { return _bottomMulitplier ?? Multiplier; }
            set { _bottomMulitplier = value; }
        }

        protected override Thickness Convert(Thickness value)
        {
            // For example, Multiplier 2 with LeftMultiplier 0.5 turns (4,4,4,4) into a left side
            // of 2 and 8 on the other three sides. ConvertBack divides by the same factors to
            // restore (4,4,4,4).
            return new Thickness(
                value.Left * LeftMultiplier,
                value.Top * TopMultiplier,
                value.Right * RightMultiplier,
                value.Bottom * BottomMultiplier);
        }

        protected override Thickness ConvertBack(Thickness value)
        {
            return new Thickness(
                value.Left / LeftMultiplier,
                value.Top / TopMultiplier,
                value.Right / RightMultiplier,
                value.Bottom / BottomMultiplier);
        }
    }
}
