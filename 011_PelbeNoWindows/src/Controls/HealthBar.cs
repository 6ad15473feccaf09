/*
 * Draws health either as separate segments or as one filled width, with pixel sizes worked out
 * from the templated HealthContainer grid. MaxHealth and CurrentHealth both feed UpdatePercentage.
 * It also runs once when the template is applied and again whenever the grid is resized, because
 * its results depend on ActualWidth. The Calculated properties are outputs for the template, and
 * CalculatedDisplaySegmented tells the template which mode's values are current.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PelbeNo.Common;

namespace PelbeNo.Windows.Controls
{
    [TemplatePart(Name = "HealthContainer", Type = typeof(Grid))]
    public class HealthBar : StyledControl<HealthBar>
    {
        public static readonly DependencyProperty MaxHealthProperty =
            Factory.CreateProperty(c => c.MaxHealth, c => c.UpdatePercentage());
        public static readonly DependencyProperty CurrentHealthProperty =
            Factory.CreateProperty(c => c.CurrentHealth, c => c.UpdatePercentage());

        public double MaxHealth
        {
            get { return (double)this.GetValue(MaxHealthProperty); }
            set { this.SetValue(MaxHealthProperty, value); }
        }

        public double CurrentHealth
        {
            get { return (double)this.GetValue(CurrentHealthProperty); }
            set { this.SetValue(CurrentHealthProperty, value); }
        }

        public static readonly DependencyProperty CalculatedWidthProperty =
            Factory.CreateProperty(c => c.CalculatedSegmentWidth);
        public static readonly DependencyProperty CalculatedMaxHealthProperty =
            Factory.CreateProperty(c => c.CalculatedMaxHealth);
        public static readonly DependencyProperty CalculatedHealthPercentageProperty =
            Factory.CreateProperty(c => c.CalculatedPercentageWidth);
        public static readonly DependencyProperty CalculatedDisplaySegmentedProperty =
            Factory.CreateProperty(c => c.CalculatedDisplaySegmented);

        public double CalculatedSegmentWidth
        {
            get { return (double)this.GetValue(CalculatedWidthProperty); }
            set { this.SetValue(CalculatedWidthProperty, value); }
        }

        public double CalculatedMaxHealth
        {
            get { return (double)this.GetValue(CalculatedMaxHealthProperty); }
            set { this.SetValue(CalculatedMaxHealthProperty, value); }
        }

        public double CalculatedPercentageWidth
        {
            get { return (double)this.GetValue(CalculatedHealthPercentageProperty); }
            set { this.SetValue(CalculatedHealthPercentageProperty, value); }
        }

        public bool CalculatedDisplaySegmented
        {
            get { return (bool)this.GetValue(CalculatedDisplaySegmentedProperty); }
            set { this.SetValue(CalculatedDisplaySegmentedProperty, value); }
        }

        protected Grid HealthContainer { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The grid must be fetched before UpdatePercentage can do anything. The SizeChanged
            // handler keeps the widths in step with layout changes.
            this.HealthContainer = this.GetTemplateChild<Grid>("HealthContainer");
            this.HealthContainer.SizeChanged += (sender, args) => this.UpdatePercentage();

            this.UpdatePercentage();
        }

        private void UpdatePercentage()
        {
            // Property changes that arrive before the template is applied are ignored; the call in
            // OnApplyTemplate catches up on them.
            if (this.HealthContainer == null) return;

            // A maximum of 15 or less uses segments, and that includes zero and negative maximums.
            if (this.MaxHealth <= 15)
            {
                CalculatedDisplaySegmented = true;
                // If current health is above the maximum, the segment count grows so that every
                // point still shows.
                CalculatedMaxHealth = Math.Max(MaxHealth, CurrentHealth);

                // Segment width is truncated to whole pixels, so a 200-wide grid with 12 segments
                // gives 16. When the count is 0 or less the previous segment width stays.
                // CalculatedPercentageWidth is not touched in this branch.
                if (CalculatedMaxHealth > 0)
                    CalculatedSegmentWidth = (int)(this.HealthContainer.ActualWidth / CalculatedMaxHealth);
            }
            else
            {
                CalculatedDisplaySegmented = false;
                CalculatedMaxHealth = 0;
                CalculatedSegmentWidth = 0;

                // The ratio is capped at 1 but has no lower bound. For example, 40 of 100 on a
                // 300-wide grid gives 120 pixels.
                var percentage = this.MaxHealth == 0 ? 0 : Math.Min(this.CurrentHealth / this.MaxHealth, 1);
                CalculatedPercentageWidth = percentage * this.HealthContainer.ActualWidth;
            }
        }
    }
}
