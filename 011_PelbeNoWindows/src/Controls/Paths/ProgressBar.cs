/*
 * Holds a progress bar's range and position and derives two values from them: a fraction clamped
 * to 0..1 and a fill width scaled from the control's current width. The three value properties
 * give UpdatePercentage to the Factory inherited from StyledControl<ProgressBar>. That method
 * writes CalculatedPercentage and ProgressWidth. Brushes and stroke thicknesses are only stored.
 * No static constructor is declared here.
 */
using System.Windows;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls.Paths
{
    public class ProgressBar : StyledControl<ProgressBar>
    {
        public static readonly DependencyProperty BaseStrokeThicknessProperty = Factory.CreateProperty<double>(c => c.BaseStrokeThickness, 3);
        public static readonly DependencyProperty BodyOpacityMaskProperty = Factory.CreateProperty<Brush>(c => c.BodyOpacityMask, Brushes.Black);
        public static readonly DependencyProperty BodyStrokeThicknessProperty = Factory.CreateProperty<double>(c => c.BodyStrokeThickness, 3);
        public static readonly DependencyProperty CalculatedPercentageProperty = Factory.CreateProperty<double>(c => c.CalculatedPercentage);
        /// <summary>
        /// Current, maximum and minimum all hand UpdatePercentage to CreateProperty as a callback,
        /// so both derived values are rebuilt from all three. When the three are set one after
        /// another, earlier calls may see a half-set range, such as Maximum still 0. The last call
        /// uses all final values.
        /// </summary>
        public static readonly DependencyProperty CurrentValueProperty = Factory.CreateProperty<double>(c => c.CurrentValue, c => c.UpdatePercentage());
        public static readonly DependencyProperty MaximumValueProperty = Factory.CreateProperty<double>(c => c.MaximumValue, c => c.UpdatePercentage());
        public static readonly DependencyProperty MinimumValueProperty = Factory.CreateProperty<double>(c => c.MinimumValue, c => c.UpdatePercentage());
        public static readonly DependencyProperty ProgressBarFillProperty = Factory.CreateProperty<Brush>(c => c.ProgressBarFill);
        public static readonly DependencyProperty ProgressBarBackgroundProperty = Factory.CreateProperty<Brush>(c => c.ProgressBarBackground);
        public static readonly DependencyProperty ProgressWidthProperty = Factory.CreateProperty<double>(c => c.ProgressWidth);
        
        public double ProgressWidth
        {
            get => (double)GetValue(ProgressWidthProperty);
            set => SetValue(ProgressWidthProperty, value);
        }
        
        public double BaseStrokeThickness
        {
            get => (double)GetValue(BaseStrokeThicknessProperty);
            set => SetValue(BaseStrokeThicknessProperty, value);
        }

        public Brush BodyOpacityMask
        {
            get => (Brush)GetValue(BodyOpacityMaskProperty);
            set => SetValue(BodyOpacityMaskProperty, value);
        }

        public double BodyStrokeThickness
        {
            get => (double)GetValue(BodyStrokeThicknessProperty);
            set => SetValue(BodyStrokeThicknessProperty, value);
        }

        public double CalculatedPercentage
        {
            get => (double)GetValue(CalculatedPercentageProperty);
            set => SetValue(CalculatedPercentageProperty, value);
        }

        public double CurrentValue
        {
            get => (double)GetValue(CurrentValueProperty);
            set => SetValue(CurrentValueProperty, value);
        }

        public double MaximumValue
        {
            get => (double)GetValue(MaximumValueProperty);
            set => SetValue(MaximumValueProperty, value);
        }

        public double MinimumValue
        {
            get => (double)GetValue(MinimumValueProperty);
            set => SetValue(MinimumValueProperty, value);
        }

        public Brush ProgressBarFill
        {
            get => (Brush)GetValue(ProgressBarFillProperty);
            set => SetValue(ProgressBarFillProperty, value);
        }

        public Brush ProgressBarBackground
        {
            get => (Brush)GetValue(ProgressBarBackgroundProperty);
            set => SetValue(ProgressBarBackgroundProperty, value);
        }

        private void UpdatePercentage()
        {
            // Position is measured from MinimumValue. For example, Min 20, Max 120 and Current 70
            // give 50 / 100 = 0.5.
            var totalDifference = MaximumValue - MinimumValue;
            var currentDifference = CurrentValue - MinimumValue;

            // Double division does not throw. When Maximum equals Minimum the result is infinity,
            // clamped to 1 or 0. If Current also equals Minimum the result is NaN, which Math.Max
            // and Math.Min pass through unchanged.
            var percentage = currentDifference / totalDifference;
            CalculatedPercentage = System.Math.Min(System.Math.Max(0, percentage), 1);
            // ActualWidth is read at call time, so before the first layout pass the width is 0.
            // With the 0.5 fraction and ActualWidth 400, the width is 0.5 × 400 × 0.76 = 152.
            ProgressWidth = CalculatedPercentage * ActualWidth * 0.76;
        }
    }
}
