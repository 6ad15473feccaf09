/*
 * Picks a brush for a fraction by testing thresholds from high to low, so the first threshold
 * exceeded wins.
 */
using System.Windows.Media;

namespace PelbeNo.Windows.Converters
{
    public class PercentageToBrush : AbstractConverter<double, Brush>
    {
        public Brush Health100 { get; set; }
        public Brush Health50 { get; set; }
        public Brush Health25 { get; set; }
        public Brush Health15 { get; set; }
        public Brush Health5 { get; set; }

        /// <summary>
        /// The comparisons are strict: exactly 0.5 gives Health50, exactly 0.25 gives Health25, and
        /// 0.05 or below (negatives included) gives Health5.
        /// </summary>
        protected override Brush Convert(double value)
        {
            if (value > 0.5)
            {
                return Health100;
            }
            else if (value > 0.25)
            {
                return Health50;
            }
            else if (value > 0.15)
            {
                return Health25;
            }
            else if (value > 0.05)
            {
                return Health15;
            }

            return Health5;
        }
    }
}
