/*
 * Holds a value range and a current value as dependency properties, and keeps CalculatedPercentage
 * as the current value's fraction of that range, clamped to 0..1. The minimum, maximum and current
 * value are each created with a callback to UpdatePercentage. That method reads all three and
 * writes the result back through CalculatedPercentage's own property. The brushes, the arrow count
 * and the visibility are plain settings that this class stores and does not read.
 */
namespace PelbeNo.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public class LinearGauge : StyledControl<LinearGauge>
    {
        public static readonly DependencyProperty ArrowIndicatorCountProperty = Factory.CreateProperty(c => c.ArrowIndicatorCount);

        /// <summary>
        /// Minimum, maximum and current value each hand UpdatePercentage to the factory. Whichever
        /// one triggers it, the fraction is rebuilt from all three, so once the last is set the
        /// result does not depend on the order they were set in.
        /// </summary>
        public static readonly DependencyProperty MinimumValueProperty = Factory.CreateProperty(c => c.MinimumValue, cc => cc.UpdatePercentage());

        public static readonly DependencyProperty MaximumValueProperty = Factory.CreateProperty(c => c.MaximumValue, cc => cc.UpdatePercentage());

        public static readonly DependencyProperty CurrentValueProperty = Factory.CreateProperty(c => c.CurrentValue, cc => cc.UpdatePercentage());

        /// <summary>
        /// A derived output with no callback of its own. A value written here directly is replaced
        /// the next time UpdatePercentage runs.
        /// </summary>
        public static readonly DependencyProperty CalculatedPercentageProperty = Factory.CreateProperty(c => c.CalculatedPercentage);

        public static readonly DependencyProperty BarBrushProperty = Factory.CreateProperty(c => c.BarBrush);

        public static readonly DependencyProperty GaugeBackgroundProperty = Factory.CreateProperty(c => c.GaugeBackground);

        public static readonly DependencyProperty GaugeBorderProperty = Factory.CreateProperty(c => c.GaugeBorder);

        /// <summary>
        /// The only property here given a value at creation (Visible), so the current value shows
        /// unless a caller hides it.
        /// </summary>
        public static readonly DependencyProperty CurrentValueVisibilityProperty = Factory.CreateProperty(c => c.CurrentValueVisibility, Visibility.Visible);

        public double ArrowIndicatorCount
        {
            get => (double)GetValue(ArrowIndicatorCountProperty);
            set => SetValue(ArrowIndicatorCountProperty, value);
        }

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

        public Brush BarBrush
        {
            get => (Brush)GetValue(BarBrushProperty);
            set => SetValue(BarBrushProperty, value);
        }

        public Brush GaugeBackground
        {
            get => (Brush)GetValue(GaugeBackgroundProperty);
            set => SetValue(GaugeBackgroundProperty, value);
        }

        public Brush GaugeBorder
        {
            get => (Brush)GetValue(GaugeBorderProperty);
            set => SetValue(GaugeBorderProperty, value);
        }

        public Visibility CurrentValueVisibility
        {
            get => (Visibility)GetValue(CurrentValueVisibilityProperty);
            set => SetValue(CurrentValueVisibilityProperty, value);
        }

        /// <summary>
        /// Computes (Current - Min) / (Max - Min) and clamps it to 0..1. With Min 10 and Max 30,
        /// Current 25 gives 15 / 20 = 0.75. Current 5 gives -0.25, clamped to 0, and Current 40
        /// gives 1.5, clamped to 1.
        /// </summary>
        private void UpdatePercentage()
        {
            var range = MaximumValue - MinimumValue;
            var currentRange = CurrentValue - MinimumValue;
            // With Max equal to Min, the double division does not throw. Current above Min gives
            // +Infinity, clamped to 1, and Current below Min gives -Infinity, clamped to 0.
            // Current equal to Min gives 0 / 0 = NaN, which Math.Max and Math.Min pass through
            // unchanged.
            CalculatedPercentage = Math.Min(Math.Max(0.0, currentRange / range), 1.0);
        }
    }
}
