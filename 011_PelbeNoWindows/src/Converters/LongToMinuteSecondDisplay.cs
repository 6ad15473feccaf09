/*
 * Formats a tick count as total minutes and two-digit seconds.
 */
using System;
using System.Windows.Markup;

namespace PelbeNo.Windows.Converters
{
    public class LongToMinuteSecondDisplay : AbstractConverter<long, string>
    {
        protected override string Convert(long value)
        {
            TimeSpan ts = new TimeSpan(value);

            // Minutes are not capped at 59 and any fraction of a second is dropped. Example: 754
            // seconds of ticks gives 12:34, and 3725 seconds gives 62:05.
            int minutes = (int)ts.TotalMinutes;
            TimeSpan mts = new TimeSpan(0, minutes, 0);
            ts = ts.Subtract(mts);

            int seconds = (int)ts.TotalSeconds;
            string toReturn = string.Format("{0}:{1:00}", minutes, seconds);

            return toReturn;
        }
    }
}
