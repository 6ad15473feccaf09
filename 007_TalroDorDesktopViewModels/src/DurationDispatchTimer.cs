/*
 * Counts down a Duration on the UI thread with a WPF DispatcherTimer that ticks every 50 ms, using
 * the dispatcher from UiThread. Each tick recomputes elapsed and remaining time from DateTime.Now
 * and raises Tick. The event carries the remaining time, whether the timer finished, the real gap
 * since the last tick, and whether the shown second changed. The timer stops itself once a finite
 * duration reaches zero. A Duration of zero or less counts as infinite and never finishes, and
 * UpdateRemainingTime changes the remaining time mid-run.
 */
using System;
using PelbeNo.Windows.Utility;
using System.Windows.Threading;
using TalroDor.Desktop.ViewModels.EventArguments;

namespace TalroDor.Desktop.ViewModels
{
    public class DurationDispatchTimer
    {
        private TimeSpan _duration;
        private const int IntervalMilliseconds = 50;
        private DateTime _startDateTime = DateTime.Now;
        private DateTime _lastTickDateTime = DateTime.Now;
        /// <summary>
        /// int.MaxValue never equals a real seconds component, so the first tick after construction
        /// or after UpdateRemainingTime always counts as a significant change.
        /// </summary>
        private int _lastSignificantSecond = int.MaxValue;

        public DurationDispatchTimer()
        {
            DispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal, UiThread.Dispatcher)
            {
                Interval = TimeSpan.FromMilliseconds(IntervalMilliseconds)
            };

            DispatcherTimer.Tick += _dispatcherTimer_Tick;
        }

        public DispatcherTimer DispatcherTimer { get; }
        /// <summary>
        /// Setting Duration also resets RemainingTimeSpan to the full value, so before Start the
        /// remaining time reads as the whole duration.
        /// </summary>
        public TimeSpan Duration
        {
            get => _duration;
            set
            {
                _duration = value;
                RemainingTimeSpan=value;
            }
        }
        public DateTime? StartDateTime => IsStarted ? _startDateTime : null;
        public DateTime? StopDateTime { get; private set; }
        public TimeSpan ElapsedTimeSpan { get; private set; }
        /// <summary>
        /// With an infinite duration the remaining time clamps at zero, yet IsFinished stays false.
        /// </summary>
        public bool IsFinished => !IsInifinite && RemainingTimeSpan == TimeSpan.Zero;
        public bool AutoStop { get; set; }
        public bool IsStarted { get; private set; }
        public bool IsInifinite => Duration.TotalSeconds <= 0;
        public TimeSpan RemainingTimeSpan { get; private set; }
        public double TotalDurationMilliseconds => Duration.TotalMilliseconds;
        public double TotalDurationSeconds => Duration.TotalSeconds;
        public long TotalDurationTicks => Duration.Ticks;

        public event EventHandler<DurationDispatchTimerTickEventArgs> Tick;

        /// <summary>
        /// Start resets the start time, so calling it after Stop restarts the count from the full
        /// Duration instead of resuming.
        /// </summary>
        public void Start()
        {
            _startDateTime = DateTime.Now;
            _lastTickDateTime = _startDateTime;

            DispatcherTimer.Start();

            IsStarted = true;
        }

        /// <summary>
        /// Only halts the ticks and records StopDateTime. IsStarted stays true and the remaining
        /// time is not recomputed.
        /// </summary>
        public void Stop()
        {
            StopDateTime = DateTime.Now;

            DispatcherTimer.Stop();
        }

        public override string ToString()
        {
            // Hours appear only when at least one full hour remains: 1 h 5 min 9 s shows 01:05:09,
            // while 4 min 3 s shows 04:03.
            return RemainingTimeSpan.ToString(RemainingTimeSpan.Hours > 0 ? @"hh\:mm\:ss" : @"mm\:ss");
        }

        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            DateTime currentDateTime = DateTime.Now;

            var significantChange = false;
            lock (this)
            {
                UpdateTimers();

                // A change is significant when the seconds component differs from the last
                // reported one, or when the timer has finished. For example, 12.98 s followed by
                // 12.93 s is not significant, but 12.02 s followed by 11.97 s is.
                significantChange = RemainingTimeSpan.Seconds != _lastSignificantSecond || IsFinished;

                if (significantChange) _lastSignificantSecond = RemainingTimeSpan.Seconds;
            }

            // The event is raised outside the lock. The gap it carries is the real time since the
            // previous tick, normally about 50 ms but longer when the dispatcher is busy.
            Tick?.Invoke(this, new DurationDispatchTimerTickEventArgs(RemainingTimeSpan, IsFinished, currentDateTime - _lastTickDateTime, significantChange));

            _lastTickDateTime = DateTime.Now;

            // Stopping after the handlers run lets them see IsFinished true on the final tick
            // before the timer halts.
            if (IsFinished) Stop();
        }

        /// <summary>
        /// Rebuilds Duration as the time already elapsed plus the new remaining time, so the
        /// countdown continues without resetting the start. For example, 20 s elapsed and a
        /// remainingTime of 60 s give a Duration of 80 s and 60 s remaining. Because
        /// ElapsedTimeSpan comes from the last update, the recomputed remaining time can be
        /// slightly under the requested value.
        /// </summary>
        public void UpdateRemainingTime(TimeSpan remainingTime)
        {
            lock (this)
            {
                Duration = ElapsedTimeSpan.Add(remainingTime);
                _lastSignificantSecond = int.MaxValue;

                UpdateTimers();
            }
        }

        private void UpdateTimers()
        {
            // Elapsed time comes from the wall clock, so missed or late ticks do not drift the
            // count. The remaining time is clamped at zero once the duration has passed.
            ElapsedTimeSpan = DateTime.Now - _startDateTime;
            RemainingTimeSpan = Duration - ElapsedTimeSpan;

            if (RemainingTimeSpan <= TimeSpan.Zero) RemainingTimeSpan = TimeSpan.Zero;
        }
    }
}
