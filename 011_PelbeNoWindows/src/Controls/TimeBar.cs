/*
 * Shows how far CurrentTime has moved between StartTime and EndTime, both as a fraction in
 * CalculatedProgress and as progressed and remaining text. A change to any of the three times
 * recomputes these through UpdateProgressBar. When DragEnabled is set, pressing on the
 * ProgressBarContainer part starts a drag: the mouse is captured, each pointer position is snapped
 * to a whole second and previewed, and releasing the button commits the snapped time to
 * CurrentTime. While IsDragging is true, UpdateProgressBar does nothing, so outside time changes
 * cannot overwrite the drag preview.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PelbeNo.Windows.Controls
{
    /// <summary>
    /// The template must supply this element, because ArrangeOverride attaches the mouse handlers
    /// to it and the drag calculation uses its ActualWidth.
    /// </summary>
    [TemplatePart(Name = "ProgressBarContainer", Type = typeof(FrameworkElement))]
    public class TimeBar : StyledControl<TimeBar>
    {
        public static readonly DependencyProperty BackgroundBrushProperty =
            Factory.CreateProperty(c => c.BackgroundBrush);

        public static readonly DependencyProperty ProgressBrushProperty = Factory.CreateProperty(c => c.ProgressBrush);

        public static readonly DependencyProperty TimeProgressedDisplayProperty =
            Factory.CreateProperty(c => c.TimeProgressedDisplay);

        public static readonly DependencyProperty TimeRemainingDisplayProperty =
            Factory.CreateProperty(c => c.TimeRemainingDisplay);

        public static readonly DependencyProperty CalculatedProgressProperty =
            Factory.CreateProperty(c => c.CalculatedProgress);

        /// <summary>
        /// Start, end and current time each pass UpdateProgressBar to CreateProperty, so that
        /// setting any of them refreshes both displays and the progress fraction.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty = Factory.CreateProperty(c => c.StartTime,
            c => c.UpdateProgressBar());

        public static readonly DependencyProperty EndTimeProperty = Factory.CreateProperty(c => c.EndTime,
            c => c.UpdateProgressBar());

        public static readonly DependencyProperty CurrentTimeProperty = Factory.CreateProperty(c => c.CurrentTime,
            c => c.UpdateProgressBar());

        public static readonly DependencyProperty IsDraggingProperty = Factory.CreateProperty(c => c.IsDragging);

        public static readonly DependencyProperty DragEnabledProperty = Factory.CreateProperty(c => c.DragEnabled);

        public static readonly DependencyProperty TimeDisplayVisibilityProperty = Factory.CreateProperty(c =>
            c.TimeDisplayVisibility);

        private FrameworkElement _progressBarContainer;
        /// <summary>
        /// Holds the snapped time from the most recent drag update; the button-up handler copies it
        /// into CurrentTime.
        /// </summary>
        private TimeSpan _dragTime;


        public Brush BackgroundBrush
        {
            get => (Brush)GetValue(BackgroundBrushProperty);
            set => SetValue(BackgroundBrushProperty, value);
        }

        public Brush ProgressBrush
        {
            get => (Brush)GetValue(ProgressBrushProperty);
            set => SetValue(ProgressBrushProperty, value);
        }

        public string TimeProgressedDisplay
        {
            get => (string)GetValue(TimeProgressedDisplayProperty);
            set => SetValue(TimeProgressedDisplayProperty, value);
        }

        public string TimeRemainingDisplay
        {
            get => (string)GetValue(TimeRemainingDisplayProperty);
            set => SetValue(TimeRemainingDisplayProperty, value);
        }

        public double CalculatedProgress
        {
            get => (double)GetValue(CalculatedProgressProperty);
            set => SetValue(CalculatedProgressProperty, value);
        }

        public TimeSpan StartTime
        {
            get => (TimeSpan)GetValue(StartTimeProperty);
            set => SetValue(StartTimeProperty, value);
        }


        public TimeSpan EndTime
        {
            get => (TimeSpan)GetValue(EndTimeProperty);
            set => SetValue(EndTimeProperty, value);
        }

        public TimeSpan CurrentTime
        {
            get => (TimeSpan)GetValue(CurrentTimeProperty);
            set => SetValue(CurrentTimeProperty, value);
        }

        public bool IsDragging
        {
            get => (bool)GetValue(IsDraggingProperty);
            set => SetValue(IsDraggingProperty, value);
        }

        public bool DragEnabled
        {
            get => (bool)GetValue(DragEnabledProperty);
            set => SetValue(DragEnabledProperty, value);
        }

        public Visibility TimeDisplayVisibility
        {
            get => (Visibility)GetValue(TimeDisplayVisibilityProperty);
            set => SetValue(TimeDisplayVisibilityProperty, value);
        }

        /// <summary>
        /// When EndTime equals StartTime, TotalTime is zero, so the divisions in UpdateProgressBar
        /// and GetProgressPercentage produce NaN or infinity rather than throwing.
        /// </summary>
        protected TimeSpan TotalTime => EndTime - StartTime;
        protected TimeSpan TimeProgressed => CurrentTime - StartTime;
        protected TimeSpan TimeRemaining => EndTime - CurrentTime;

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            var size = base.ArrangeOverride(arrangeBounds);
            _progressBarContainer = GetTemplateChild<FrameworkElement>("ProgressBarContainer", false);
            _progressBarContainer.MouseLeftButtonDown += ProgressBarContainerMouseLeftButtonDown;
            _progressBarContainer.MouseLeftButtonUp += ProgressBarContainerOnMouseLeftButtonUp;
            _progressBarContainer.MouseMove += ProgressBarContainerMouseMove;
            return size;
        }

        private void UpdateProgressBar()
        {
            // Skipping the update during a drag keeps the previewed drag position on screen until
            // the button is released.
            if (IsDragging)
            {
                return;
            }

            // Minutes come from TotalMinutes cast to int, so they do not wrap at an hour: 1h 15m
            // 5s shows as "75:05". Seconds use the Seconds component.
            TimeProgressedDisplay = $"{(int)TimeProgressed.TotalMinutes:00}:{TimeProgressed.Seconds:00}";
            TimeRemainingDisplay = $"-{(int)TimeRemaining.TotalMinutes:00}:{TimeRemaining.Seconds:00}";
            // The fraction is capped at 1.0 but has no lower bound. For example, start 0s, end
            // 200s and current 50s give 0.25, while a CurrentTime before StartTime gives a
            // negative value.
            CalculatedProgress = Math.Min(TimeProgressed.TotalSeconds / TotalTime.TotalSeconds, 1.0);
        }

        private void ProgressBarContainerMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DragEnabled == false)
            {
                return;
            }

            // The position is taken relative to the container, so X is measured from its left
            // edge, which is what GetProgressPercentage expects.
            var currentPosition = e.GetPosition(_progressBarContainer);
            UpdateDragProgress(currentPosition);

            e.Handled = true;
            IsDragging = true;
            // Capturing the mouse routes later moves and the release to these handlers, even when
            // the pointer leaves the container.
            _progressBarContainer.CaptureMouse();
        }


        private void ProgressBarContainerMouseMove(object sender, MouseEventArgs e)
        {
            if (IsDragging == false)
            {
                return;
            }

            var currentPosition = e.GetPosition(_progressBarContainer);
            UpdateDragProgress(currentPosition);
        }

        private void ProgressBarContainerOnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsDragging == false)
            {
                return;
            }

            IsDragging = false;
            _progressBarContainer.ReleaseMouseCapture();
            e.Handled = true;

            // IsDragging is cleared before CurrentTime is set, so the change callback's
            // UpdateProgressBar is not skipped and replaces the drag preview with the normal mm:ss
            // text.
            CurrentTime = _dragTime;
        }

        private void UpdateDragProgress(Point currentPosition)
        {
            CalculatedProgress = GetProgressPercentage(currentPosition);
            // The snapped fraction is turned back into an absolute time. For example, start 10s,
            // end 70s and fraction 0.5 give round(0.5 × 60) + 10 = 40 seconds.
            var dragSeconds = Math.Round(CalculatedProgress * TotalTime.TotalSeconds) + StartTime.TotalSeconds;
            _dragTime = new TimeSpan(0, 0, (int)dragSeconds);
            var dragRemainingTime = TotalTime - _dragTime;
            // These use TimeSpan.ToString, so during a drag the text reads like "00:00:40" instead
            // of the mm:ss form used by UpdateProgressBar.
            TimeProgressedDisplay = _dragTime.ToString();
            TimeRemainingDisplay = $"-{dragRemainingTime}";
        }

        /// <summary>
        ///     Calculates the progress percentage given a mouse position.  The mouse position is adjusted to a percentage time
        ///     interval based on the total length in seconds.  E.g. If the progress bar is 600px long and the total time interval
        ///     is 60 seconds, the progress position is divided into 10 chunks.
        /// </summary>
        /// <param name="currentPosition"></param>
        /// <returns></returns>
        private double GetProgressPercentage(Point currentPosition)
        {
            // X is clamped to zero on the left and the ratio is capped at 1 on the right, so
            // dragging past either end maps to the start or the end.
            var currentX = Math.Max(currentPosition.X, 0.0);
            // Worked example: for a 600px width and 60s total, X = 312 gives 0.52. One second is
            // 1/60 of the bar, so 0.52 ÷ (1/60) = 31.2, which rounds to 31 and returns 31/60 ≈
            // 0.5167.
            var currentPercentage = Math.Min(1, currentX / _progressBarContainer.ActualWidth);

            // Adjust the percentage to be based on seconds
            var secondPercentage = 1 / TotalTime.TotalSeconds;

            // Calculate the percent based on the seconds, by dividing the current percent by the percentage it represents
            // then round that to the percentage interval
            return Math.Round(currentPercentage / secondPercentage) * secondPercentage;
        }
    }
}
