/*
 * Maps CurrentValue into the 0–1 range between MinimumValue and MaximumValue and exposes the
 * result as CalculatedPercentage for the template, together with a Text label and its brush. Each
 * of the three range properties is registered with a lambda that calls UpdatePercentage, so the
 * fraction is recomputed whichever one changes. Text and TextForeground carry no such lambda.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using PelbeNo.Common;

namespace PelbeNo.Windows.Controls
{
    public class UserProgressBar : StyledControl<UserProgressBar>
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

        public static readonly DependencyProperty TextProperty =
            Factory.CreateProperty(c => c.Text);
        /// <summary>
        /// Brushes.White is passed here as the starting value for the text brush.
        /// </summary>
        public static readonly DependencyProperty TextForegroundProperty =
            Factory.CreateProperty(c => c.TextForeground, Brushes.White);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Brush TextForeground
        {
            get { return (Brush)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }

        private void UpdatePercentage()
        {
            var difference = this.MaximumValue - this.MinimumValue;
            var newDifference = this.CurrentValue - this.MinimumValue;

            // The fraction is clamped to 0..1. With a range of 10 to 60, a value of 35 gives 25/50
            // = 0.5, 5 gives 0 and 70 gives 1. When Maximum equals Minimum, the division is by
            // zero and follows double rules, so a value above the minimum becomes infinity and
            // clamps to 1.
            this.CalculatedPercentage = Math.Min(Math.Max(0, newDifference / difference), 1);
        }
    }
}
