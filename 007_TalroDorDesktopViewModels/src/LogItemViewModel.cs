/*
 * Holds one timed log line that is split into a start part, a highlighted middle part with its own
 * brush, and an end part, for display in the log. Each setter also lists the combined strings
 * built from it.
 */
using System;
using System.Windows.Media;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class LogItemViewModel : BaseViewModel<LogItemViewModel>
    {
        /// <summary>
        /// Short form for a log line with plain text: the whole message is the start part, there is
        /// no highlight or end text, and the highlight brush is white.
        /// </summary>
        public LogItemViewModel(TimeSpan timeFromStart, string message)
            : this(timeFromStart, message, null, null, new SolidColorBrush(Colors.White)) { }

        public LogItemViewModel(TimeSpan timeFromStart, string startMessage, string highlightMessage, string endMessage, Brush highlightMessageColor)
        {
            StartMessage = startMessage;
            HighlightMessage = highlightMessage;
            EndMessage = endMessage;
            HighlightMessageColor = highlightMessageColor;
            TimeFromStart = timeFromStart;
        }

        /// <summary>
        /// Puts the elapsed time before the start text; 65 seconds appears as "00:01:05 " followed
        /// by the message.
        /// </summary>
        public string StartMessageAndTime => string.Format("{0} {1}", TimeFromStart, StartMessage);

        public string StartMessage
        {
            get => GetValue(c => c.StartMessage);
            set => SetValue(c => c.StartMessage, value, c => c.StartMessageAndTime, c => c.FullMessage);
        }

        public string HighlightMessage
        {
            get => GetValue(c => c.HighlightMessage);
            set => SetValue(c => c.HighlightMessage, value, c => c.FullMessage);
        }

        public string EndMessage
        {
            get => GetValue(c => c.EndMessage);
            set => SetValue(c => c.EndMessage, value, c => c.FullMessage);
        }

        public string FullMessage
        {
            get
            {
                // Null parts are formatted as empty text, so a line with only a start message
                // shows just that message.
                return string.Format("{0}{1}{2}", StartMessage, HighlightMessage, EndMessage);
            }
        }

        public Brush HighlightMessageColor
        {
            get => GetValue(c => c.HighlightMessageColor);
            set => SetValue(c => c.HighlightMessageColor, value);
        }

        public TimeSpan TimeFromStart
        {
            get => GetValue(c => c.TimeFromStart);
            set => SetValue(c => c.TimeFromStart, value, c => c.StartMessageAndTime);
        }
    }
}
