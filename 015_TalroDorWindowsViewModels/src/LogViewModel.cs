using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// One log line split into start, highlighted and end parts so only the middle part is drawn in
    /// HighlightMessageColor.
    /// </summary>
    public class LogItemViewModel : BaseViewModel<LogItemViewModel>
    {
        #region Constructors

        /// <summary>
        /// Plain message with no highlight; the highlight brush defaults to white.
        /// </summary>
        public LogItemViewModel(TimeSpan timeFromStart, String message)
            : this(timeFromStart, message, null, null, new SolidColorBrush(Colors.White))
        {
        }

        public LogItemViewModel(TimeSpan timeFromStart, String startMessage, String highlightMessage, String endMessage, Brush highlightMessageColor)
        {
            StartMessage = startMessage;
            HighlightMessage = highlightMessage;
            EndMessage = endMessage;
            HighlightMessageColor = highlightMessageColor;
            TimeFromStart = timeFromStart;
        }

        #endregion

        #region Properties

        public String StartMessageAndTime
        {
            get { return String.Format("{0} {1}", TimeFromStart, StartMessage); }
        }

        /// <summary>
        /// Gets or sets the message to display before the highlighted message.
        /// </summary>
        public String StartMessage
        {
            get { return GetValue(c => c.StartMessage); }
            // Each setter raises change notifications for the composite properties that read it,
            // so bindings to them refresh.
            set { SetValue(c => c.StartMessage, value, c => c.StartMessageAndTime, c => c.FullMessage); }
        }

        /// <summary>
        /// Gets or sets the highlighted message.
        /// </summary>
        public String HighlightMessage
        {
            get { return GetValue(c => c.HighlightMessage); }
            set { SetValue(c => c.HighlightMessage, value, c => c.FullMessage); }
        }

        /// <summary>
        /// Gets or sets the message to display after the highlighted message
        /// </summary>
        public String EndMessage
        {
            get { return GetValue(c => c.EndMessage); }
            set { SetValue(c => c.EndMessage, value, c => c.FullMessage); }
        }

        /// <summary>
        /// Gets the full message of the StartMessage, HighlightMessage, and EndMessage joined together.
        /// </summary>
        public String FullMessage
        {
            get { return String.Format("{0}{1}{2}", StartMessage, HighlightMessage, EndMessage); }
        }

        /// <summary>
        /// Gets or sets the brush to display the message as.
        /// </summary>
        public Brush HighlightMessageColor
        {
            get { return GetValue(c => c.HighlightMessageColor); }
            set { SetValue(c => c.HighlightMessageColor, value); }
        }

        /// <summary>
        /// Gets or sets the time from the start at which this log occurred.
        /// </summary>
        public TimeSpan TimeFromStart
        {
            get { return GetValue(c => c.TimeFromStart); }
            set { SetValue(c => c.TimeFromStart, value, c => c.StartMessageAndTime); }
        }

        #endregion
    }

    /// <summary>
    /// Keeps the full log newest first and a second collection with at most the four newest
    /// entries.
    /// </summary>
    public class LogViewModel : BaseViewModel<LogViewModel>
    {
        #region Constructors

        public LogViewModel()
        {
            Items = new ObservableCollection<LogItemViewModel>();
            LatestFourItems = new ObservableCollection<LogItemViewModel>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the items that the log contains.
        /// </summary>
        public ObservableCollection<LogItemViewModel> Items
        {
            get { return GetValue(c => c.Items); }
            set { SetValue(c => c.Items, value); }
        }

        /// <summary>
        /// Gets or sets the 4 latest items that the log contains.
        /// </summary>
        public ObservableCollection<LogItemViewModel> LatestFourItems
        {
            get { return GetValue(c => c.LatestFourItems); }
            set { SetValue(c => c.LatestFourItems, value); }
        }

        /// <summary>
        /// Gets or sets if the log should display to the user.
        /// </summary>
        public Boolean ShowLog
        {
            get { return GetValue(c => c.ShowLog); }
            set { SetValue(c => c.ShowLog, value); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called to add a log that should display to the user.
        /// </summary>
        /// <param name="logItem">The log to display to the user.</param>
        public void AddLog(LogItemViewModel logItem)
        {
            // All changes go through the UI thread because the collections are bound to WPF
            // controls.
            UiThread.Invoke(() =>
            {
                Items.Insert(0, logItem);
                LatestFourItems.Insert(0, logItem);

                // Trims from the end, so only the oldest entries drop; e.g. a fifth insert leaves
                // entries one to four.
                while (LatestFourItems.Count > 4)
                {
                    LatestFourItems.RemoveAt(LatestFourItems.Count - 1);
                }
            });
        }

        /// <summary>
        /// Called to remove a log a that should no longer be displayed to the user.
        /// </summary>
        /// <param name="logItem">The log to no longer display to the user.</param>
        public void RemoveLog(LogItemViewModel logItem)
        {
            UiThread.Invoke(() =>
            {
                // Removing an item that was never added or is already gone changes nothing.
                if (Items.Contains(logItem))
                {
                    Items.Remove(logItem);
                    // The four-item view is rebuilt from Items instead of removing in place, so an
                    // older entry moves up to fill the gap.
                    LatestFourItems = new ObservableCollection<LogItemViewModel>(Items.Take(4));
                }
            });
        }

        /// <summary>
        /// Called to remove all logs that should no longer display to the user.
        /// </summary>
        public void RemoveAll()
        {
            UiThread.Invoke(() =>
            {
                LatestFourItems.Clear();
                Items.Clear();
            });
        }

        #endregion
    }
}
