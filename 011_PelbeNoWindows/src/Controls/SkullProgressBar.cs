/*
 * Tracks a current value against a minimum and a maximum and exposes the clamped fraction as
 * CalculatedPercentage. It also stores a fill Color and a background Brush. Each of the three
 * value properties carries a callback to UpdatePercentage, which recomputes the fraction from all
 * three.
 */
namespace PelbeNo.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Media;


    public class SkullProgressBar : StyledControl<SkullProgressBar>
    {
        /// <summary>
        /// Whichever of the three changes, UpdatePercentage re-reads all of them, so the order in
        /// which they are set does not change the final fraction.
        /// </summary>
        public static readonly DependencyProperty MinimumValueProperty = Factory.CreateProperty(c => c.MinimumValue, cc => cc.UpdatePercentage());

        public static readonly DependencyProperty MaximumValueProperty = Factory.CreateProperty(c => c.MaximumValue, cc => cc.UpdatePercentage());

        public static readonly DependencyProperty CurrentValueProperty = Factory.CreateProperty(c => c.CurrentValue, cc => cc.UpdatePercentage());

        public static readonly DependencyProperty CalculatedPercentageProperty = Factory.CreateProperty(c => c.CalculatedPercentage);

        /// <summary>
        /// The fill is a Color while the background is a Brush, so the fill takes a colour value
        /// rather than a brush.
        /// </summary>
        public static readonly DependencyProperty ProgressBarFillColorProperty = Factory.CreateProperty(c => c.ProgressBarFillColor);

        public static readonly DependencyProperty ProgressBarBackgroundProperty = Factory.CreateProperty(c => c.ProgressBarBackground);
        
        public double MinimumValue
        {
            get => (double)GetValue(MinimumValueProperty);
            set => SetValue(MinimumValueProperty, value);
        }

        public double MaximumValue
        {
            get => (double)GetValue(MaximumValueProperty);
            set => SetValue(MaximumValueProperty, value);
        }

        public double CurrentValue
        {
            get => (double)GetValue(CurrentValueProperty);
            set => SetValue(CurrentValueProperty, value);
        }

        public double CalculatedPercentage
        {
            get => (double)GetValue(CalculatedPercentageProperty);
            set => SetValue(CalculatedPercentageProperty, value);
        }

        public Color ProgressBarFillColor
        {
            get => (Color)GetValue(ProgressBarFillColorProperty);
            set => SetValue(ProgressBarFillColorProperty, value);
        }

        public Brush ProgressBarBackground
        {
            get => (Brush)GetValue(ProgressBarBackgroundProperty);
            set => SetValue(ProgressBarBackgroundProperty, value);
        }

        /// <summary>
        /// With Min 0 and Max 200, Current 50 gives 50 / 200 = 0.25. Current 250 gives 1.25,
        /// clamped to 1, and a negative Current gives a negative ratio, clamped to 0.
        /// </summary>
        private void UpdatePercentage()
        {
            var range = MaximumValue - MinimumValue;
            var currentRange = CurrentValue - MinimumValue;
            // When Max equals Min, double division yields an infinity, which clamps to 1 or 0. For
            // Current equal to Min it yields NaN, which the clamps pass through unchanged.
            CalculatedPercentage = Math.Min(Math.Max(0.0, currentRange / range), 1.0);
        }
    }
}
