/*
 * Scales an int to a double and back. The reverse division truncates, so with Multiplier 2.5, 3
 * becomes 7.5 and 7.0 comes back as 2.
 */
namespace PelbeNo.Windows.Converters
{
    public class IntMultiplier : AbstractConverter<int, double>
    {
        public double Multiplier { get; set; }

        protected override double Convert(int value)
        {
            return value * Multiplier;
        }

        protected override int ConvertBack(double value)
        {
            return (int)(value / Multiplier);
        }
    }
}
