/*
 * Computes the same clamped 0–1 fraction as the user progress bar from MinimumValue, MaximumValue
 * and CurrentValue, and publishes it as CalculatedPercentage for the template. It also adds two
 * brushes, one for the fill and one for the track. Changing any of the three range properties runs
 * UpdatePercentage through the lambda given to the factory. The brushes and CalculatedPercentage
 * have no such lambda, so setting them never triggers a recompute.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using PelbeNo.Common;

namespace PelbeNo.Windows.Controls
{
    public class ZombieProgressBar : StyledControl<ZombieProgressBar>
    {
        public static readonly DependencyProperty MinimumValueProperty =
            Factory.CreateProperty(c => c.MinimumValue, c => c.UpdatePercentage());
        public static readonly DependencyProperty MaximumValueProperty =
            Factory.CreateProperty(c => c.MaximumValue, c => c.UpdatePercentage());
        public static readonly DependencyProperty CurrentValueProperty =
            Factory.CreateProperty(c => c.CurrentValue, c => c.UpdatePercentage());
        public static readonly DependencyProperty CalculatedPercentageProperty =
            Factory.CreateProperty(c => c.CalculatedPercentage);

        public double MinimumValue
        {
            get { return (double)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }

        public double MaximumValue
        {
            get { return (double)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }

        public double CalculatedPercentage
        {
            get { return (double)GetValue(CalculatedPercentageProperty); }
            set { SetValue(CalculatedPercentageProperty, value); }
        }

        public static readonly DependencyProperty ProgressBarFillProperty =
            Factory.CreateProperty(c => c.ProgressBarFill);
        /// <summary>
        /// No starting value is passed for either brush.
        /// </summary>
        public static readonly DependencyProperty ProgressBarBackgroundProperty =
            Factory.CreateProperty(c => c.ProgressBarBackground);

        public Brush ProgressBarFill
        {
            get { return (Brush)GetValue(ProgressBarFillProperty); }
            set { SetValue(ProgressBarFillProperty, value); }
        }

        public Brush ProgressBarBackground
        {
            get { return (Brush)GetValue(ProgressBarBackgroundProperty); }
            set { SetValue(ProgressBarBackgroundProperty, value); }
        }

        private void UpdatePercentage()
        {
            // difference is the full span, and newDifference is how far CurrentValue sits above
            // the minimum. For example, a range of 0 to 200 with a current value of 50 gives 0.25.
            var difference = this.MaximumValue - this.MinimumValue;
            var newDifference = this.CurrentValue - this.MinimumValue;

            // Values below the minimum clamp to 0 and values above the maximum clamp to 1, so the
            // bar never overfills.
            this.CalculatedPercentage = Math.Min(Math.Max(0, newDifference / difference), 1);
        }
    }
}
