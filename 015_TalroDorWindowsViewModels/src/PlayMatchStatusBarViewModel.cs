using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Timers;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
namespace TalroDor.Windows.ViewModels
{
    /// <summary>Displays the status bar for a match which is in play status.</summary>
    public class PlayMatchStatusBarViewModel : BaseStatusBarViewModel
    {
        /// <summary>Defines the number of milliseconds from one event to the next.</summary>
        private const int EventQueueDelay = 1500;

        /// <summary>Defines the event queue automatic reset.</summary>
        private readonly AutoResetEvent _eventQueueAutoReset;

        /// <summary>Raised when the duration expired.</summary>
        public EventHandler DurationExpired;

        /// <summary>Raised when the match has started.</summary>
        public EventHandler MatchStarted;

        /// <summary>Raised when the match clock goes off.</summary>
        public ElapsedEventHandler MatchClockTick;

        /// <summary>Raised when the drag has moved the time.</summary>
        public Action<TimeSpan> DragOccurred;

        /// <summary>Initializes a new instance of the <see cref="PlayMatchStatusBarViewModel" /> class.</summary>
        /// <param name="matchName">The match's name.</param>
        /// <param name="endTime">The time at which the match should end.</param>
        public PlayMatchStatusBarViewModel(string matchName, TimeSpan endTime)
        {
            // By default, don't display the standard icon
            DisplayStandardIcon = false;

            // Initialize
            EventQueue = new ConcurrentQueue<string>();
            // Starts unsignaled so the event thread blocks until the first AddEvent; each Set
            // releases one wait, so several adds before a wait collapse into one wake-up.
            _eventQueueAutoReset = new AutoResetEvent(false);

            // The match is now in play status
            MatchName = matchName;

            // Set the end time
            EndTime = endTime;

            // Call the function to load the events  (this will pend for an event)
            var eventThread = new Thread(LoadEvents) { IsBackground = true };
            // Background so a thread still parked in WaitOne never keeps the process alive after
            // the UI closes.
            eventThread.Start();
        }

        /// <summary>Gets or sets the name of the match.</summary>
        public string MatchName { get { return GetValue(c => MatchName); } set { SetValue(c => MatchName, value); } }

        /// <summary>Gets or sets the message to display.</summary>
        public string CurrentEvent { get { return GetValue(c => CurrentEvent); } set { SetValue(c => CurrentEvent, value); } }

        /// <summary>Gets or sets the starting time of the game.</summary>
        public TimeSpan StartTime { get { return GetValue(c => StartTime); } set { SetValue(c => StartTime, value); } }

        /// <summary>Gets or sets the end time of the game.</summary>
        public TimeSpan EndTime { get { return GetValue(c => EndTime); } set { SetValue(c => EndTime, value); } }

        /// <summary>Gets or sets the current time of the game.</summary>
        public TimeSpan CurrentTime
        {
            get { return GetValue(c => CurrentTime); }
            set
            {
                // Setting the current time also moves the drag bar, but through SetValue directly,
                // so clock updates never raise DragOccurred.
                SetValue(c => CurrentTime, value);

                // SetValue
                SetValue(c => DragBarTime, value);
            }
        }

        /// <summary>Gets or sets the drag bar time (will update the current time when set).</summary>
        public TimeSpan DragBarTime
        {
            get { return GetValue(c => DragBarTime); }
            set
            {
                // Only a direct set of DragBarTime, such as a user drag bound to it, notifies
                // listeners; the new time is passed on.
                SetValue(c => DragBarTime, value);
                FireDragOccurred(value);
            }
        }

        /// <summary>Gets or sets a value indicating whether the drag is enabled.</summary>
        public bool DragEnabled { get { return GetValue(c => DragEnabled); } set { SetValue(c => DragEnabled, value); } }

        /// <summary>Gets or sets the event queue.</summary>
        private ConcurrentQueue<string> EventQueue { get; set; }

        /// <summary>Adds an event to the event thread.</summary>
        /// <param name="message">The message to enqueue.</param>
        public void AddEvent(string message)
        {
            // Enqueue before Set, so the woken thread finds the message when it tries to dequeue.
            EventQueue.Enqueue(message);
            _eventQueueAutoReset.Set();
        }

        /// <summary>Clears the events.</summary>
        public void ClearEvents()
        {
            // Clear
            EventQueue.Clear();

            // Clear
            CurrentEvent = string.Empty;
        }

        /// <summary>Loads the events.</summary>
        private void LoadEvents()
        {
            // One message is shown per wake-up; messages queued while the thread sleeps stay
            // queued until a later AddEvent signals again. Dispose sets the event so this wait
            // returns and the Disposed check ends the loop.
            while (!Disposed && _eventQueueAutoReset.WaitOne())
            {
                // Look for any items
                string message;
                // The queue may be empty after a wake-up from Dispose or from a signal whose
                // message was already taken; then nothing is shown.
                if (EventQueue.TryDequeue(out message))
                {
                    // Display the message
                    UiThread.Invoke(() => { CurrentEvent = message; });
                }

                // Only display as fast as the UI delay
                Thread.Sleep(EventQueueDelay);
            }
        }

        /// <summary>Fires the drag occurred.</summary>
        /// <param name="time">The time which the drag is now at.</param>
        private void FireDragOccurred(TimeSpan time)
        {
            // Copy the delegate first so a handler removed on another thread between the check and
            // the call cannot cause a null call.
            var dragOccurredDelegate = DragOccurred;
            if (dragOccurredDelegate != null)
                dragOccurredDelegate(time);
        }

        /// <summary>Releases all resources used by this service.</summary>
        /// <param name="disposing">True to release both user and unmanaged resources; False to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Serializes Dispose calls so the event is set and disposed only once.
            lock (this)
            {
                // Is the service already disposed?
                if (Disposed)
                    return;

                if (disposing)
                {
                    // Wake the event thread before disposing so it can leave its wait and see
                    // Disposed.
                    _eventQueueAutoReset.Set();
                    _eventQueueAutoReset.Dispose();
                }

                // Base (do last)
                base.Dispose(disposing);
            }
        }
    }
}
