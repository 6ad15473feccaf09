/*
 * A tube-shaped progress control that holds a value range, brushes, colors and splash settings for
 * the tube, its base and its top, plus a text overlay. MinimumValue, MaximumValue and CurrentValue
 * each hand UpdatePercentage to the property factory. That method maps CurrentValue into the range
 * and stores a fraction clamped between 0 and 1 in CalculatedPercentage. The remaining properties
 * carry no logic in this class and only hold values.
 */
using System;
using System.Windows;
using System.Windows.Media;
namespace PelbeNo.Windows.Controls
{
    public class DominationTubeProgressBar : StyledControl<DominationTubeProgressBar>
    {
        /// <summary>
        /// All three range properties pass the same UpdatePercentage hook, and it re-reads all
        /// three values each time it runs, so the final result depends only on the final values,
        /// not on the order in which they were set.
        /// </summary>
        public static readonly DependencyProperty MinimumValueProperty =
            Factory.CreateProperty(c => c.MinimumValue, c => c.UpdatePercentage());

        public double MinimumValue
        {
            get { return (double)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }
        public static readonly DependencyProperty MaximumValueProperty =
            Factory.CreateProperty(c => c.MaximumValue, c => c.UpdatePercentage());

        public double MaximumValue
        {
            get { return (double)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }
        public static readonly DependencyProperty CurrentValueProperty =
            Factory.CreateProperty(c => c.CurrentValue, c => c.UpdatePercentage());

        public double CurrentValue
        {
            get { return (double)GetValue(CurrentValueProperty); }
            set { SetValue(CurrentValueProperty, value); }
        }



        /// <summary>
        /// Holds a fraction, not a 0 to 100 percent; a value set here directly lasts only until one
        /// of the three range properties triggers UpdatePercentage again.
        /// </summary>
        public static readonly DependencyProperty CalculatedPercentageProperty =
            Factory.CreateProperty(c => c.CalculatedPercentage);

        public double CalculatedPercentage
        {
            get { return (double)GetValue(CalculatedPercentageProperty); }
            set { SetValue(CalculatedPercentageProperty, value); }
        }

        public static readonly DependencyProperty TubeFillProperty =
            Factory.CreateProperty(c => c.TubeFill);

        public Brush TubeFill
        {
            get { return (Brush)GetValue(TubeFillProperty); }
            set { SetValue(TubeFillProperty, value); }
        }

        public static readonly DependencyProperty TubeBackgroundProperty =
            Factory.CreateProperty(c => c.TubeBackground);

        public Brush TubeBackground
        {
            get { return (Brush)GetValue(TubeBackgroundProperty); }
            set { SetValue(TubeBackgroundProperty, value); }
        }

        /// <summary>
        /// Tube, base and top each get the same splash trio of flag, color and radius, with false,
        /// Colors.White and 5 passed to the factory alongside the selector; nothing in this class
        /// reads any of them.
        /// </summary>
        public static readonly DependencyProperty TubeAnimatedProperty =
            Factory.CreateProperty(c => c.TubeAnimated, false);

        public bool TubeAnimated
        {
            get { return (bool)GetValue(TubeAnimatedProperty); }
            set { SetValue(TubeAnimatedProperty, value); }
        }

        public static readonly DependencyProperty TubeSplashEnabledProperty =
            Factory.CreateProperty(c => c.TubeSplashEnabled, false);

        public bool TubeSplashEnabled
        {
            get { return (bool)GetValue(TubeSplashEnabledProperty); }
            set { SetValue(TubeSplashEnabledProperty, value); }
        }

        public static readonly DependencyProperty TubeSplashColorProperty =
            Factory.CreateProperty(c => c.TubeSplashColor, Colors.White);

        public Color TubeSplashColor
        {
            get { return (Color)GetValue(TubeSplashColorProperty); }
            set { SetValue(TubeSplashColorProperty, value); }
        }

        public static readonly DependencyProperty TubeSplashRadiusProperty =
            Factory.CreateProperty(c => c.TubeSplashRadius, 5d);

        public double TubeSplashRadius
        {
            get { return (double)GetValue(TubeSplashRadiusProperty); }
            set { SetValue(TubeSplashRadiusProperty, value); }
        }

        // The base of the tube just below the tube shading, many are not visiable on the UI so this can be null/none.

        public static readonly DependencyProperty BaseStrokeProperty =
        Factory.CreateProperty(c => c.BaseStroke);

        public Brush BaseStroke
        {
            get { return (Brush)GetValue(BaseStrokeProperty); }
            set { SetValue(BaseStrokeProperty, value); }
        }

        public static readonly DependencyProperty BaseFillProperty =
            Factory.CreateProperty(c => c.BaseFill);

        public Brush BaseFill
        {
            get { return (Brush)GetValue(BaseFillProperty); }
            set { SetValue(BaseFillProperty, value); }
        }

        public static readonly DependencyProperty BaseSplashEnabledProperty =
            Factory.CreateProperty(c => c.BaseSplashEnabled, false);

        public bool BaseSplashEnabled
        {
            get { return (bool)GetValue(BaseSplashEnabledProperty); }
            set { SetValue(BaseSplashEnabledProperty, value); }
        }

        public static readonly DependencyProperty BaseSplashColorProperty =
            Factory.CreateProperty(c => c.BaseSplashColor, Colors.White);

        public Color BaseSplashColor
        {
            get { return (Color)GetValue(BaseSplashColorProperty); }
            set { SetValue(BaseSplashColorProperty, value); }
        }

        public static readonly DependencyProperty BaseSplashRadiusProperty =
            Factory.CreateProperty(c => c.BaseSplashRadius, 5d);

        public double BaseSplashRadius
        {
            get { return (double)GetValue(BaseSplashRadiusProperty); }
            set { SetValue(BaseSplashRadiusProperty, value); }
        }

        /// <summary>
        /// The top group mirrors the base group: stroke and fill with only a selector, then the
        /// splash flag, color and radius.
        /// </summary>
        public static readonly DependencyProperty TopStrokeProperty =
        Factory.CreateProperty(c => c.TopStroke);

        public Brush TopStroke
        {
            get { return (Brush)GetValue(TopStrokeProperty); }
            set { SetValue(TopStrokeProperty, value); }
        }

        public static readonly DependencyProperty TopFillProperty =
            Factory.CreateProperty(c => c.TopFill);

        public Brush TopFill
        {
            get { return (Brush)GetValue(TopFillProperty); }
            set { SetValue(TopFillProperty, value); }
        }

        public static readonly DependencyProperty TopSplashEnabledProperty =
            Factory.CreateProperty(c => c.TopSplashEnabled, false);

        public bool TopSplashEnabled
        {
            get { return (bool)GetValue(TopSplashEnabledProperty); }
            set { SetValue(TopSplashEnabledProperty, value); }
        }

        public static readonly DependencyProperty TopSplashColorProperty =
            Factory.CreateProperty(c => c.TopSplashColor, Colors.White);

        public Color TopSplashColor
        {
            get { return (Color)GetValue(TopSplashColorProperty); }
            set { SetValue(TopSplashColorProperty, value); }
        }

        public static readonly DependencyProperty TopSplashRadiusProperty =
            Factory.CreateProperty(c => c.TopSplashRadius, 5d);

        public double TopSplashRadius
        {
            get { return (double)GetValue(TopSplashRadiusProperty); }
            set { SetValue(TopSplashRadiusProperty, value); }
        }


        /// <summary>
        /// Text is given only a selector, while TextForeground is also given Brushes.White.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            Factory.CreateProperty(c => c.Text);


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextForegroundProperty =
            Factory.CreateProperty(c => c.TextForeground, Brushes.White);

        public Brush TextForeground
        {
            get { return (Brush)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }

        /// <summary>
        /// Shifts both the current value and the maximum down by MinimumValue, divides, then clamps
        /// into 0 to 1. Example: Minimum 20, Maximum 120, Current 70 gives 50 / 100 = 0.5; Current
        /// 150 gives 1.3, lowered to 1.0; Current 10 gives -0.1, raised to 0.
        /// </summary>
        private void UpdatePercentage()
        {
            // When Maximum equals Minimum this range is 0. A current value above the minimum then
            // divides to positive infinity and ends as 1, and one below it divides to negative
            // infinity and ends as 0. One equal to it gives NaN, which Math.Max and Math.Min pass
            // through unchanged.
            var maxMinRange = MaximumValue - MinimumValue;
            // If Maximum is below Minimum, the range is negative and the fraction is measured
            // downward: Minimum 100, Maximum 0, Current 25 gives -75 / -100 = 0.75.
            var curValue = CurrentValue - MinimumValue;
            CalculatedPercentage = Math.Min(Math.Max(0, curValue / maxMinRange), 1.0);
        }
    }
}
