/*
 * Converts between Unix seconds or milliseconds and DateTime, counting from the EPOCH field.
 */
using System;

namespace PelbeNo.Common.Extensions
{
    public static class UnixTimestampExtensions
    {
        public static DateTime ToDateTimeFromUnixTimeStamp(this ulong unixTimeStamp)
        {
            return EPOCH.AddSeconds(unixTimeStamp);
        }

        public static DateTime ToDateTimeFromJsonMilliseconds(this ulong milliseconds)
        {
            return EPOCH.AddMilliseconds(milliseconds);
        }

        /// <summary>
        /// Kind is Unspecified, so results carry no Kind. A dateTime passed in is subtracted as it
        /// is, without conversion to UTC.
        /// </summary>
        private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        public static ulong ToUnixTimeStamp(this DateTime dateTime)
        {
            // Fractions are floored, so 90.9 seconds past EPOCH gives 90.
            var timeStamp = (ulong)Math.Floor((dateTime - EPOCH).TotalSeconds);

            return timeStamp;
        }
    }
}
