using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Extensions
{
    /// <summary>
    /// The game name sent to the devices and the status report rates of a match: 50 ms a device,
    /// at least 500 ms, the most a quarter more than the least (20 devices: 1000 to 1250 ms).
    /// </summary>
    public static class MatchUtility
    {
        public const short BaseMinimumMilliseconds = 500;
        public const short MinimumMillisecondsFactor = 50;
        public const double MaximumMillisecondsFactor = 1.25;
        public const int CalnoNexWritePlayerMilliseconds = 220;

        public static readonly string MatchDisplayName = $"-{DisplayResources.talroDor}-";

        public static short GetMinimumRefreshTime<T>(this IEnumerable<T> devices)
        {
            return Math.Max((short)(devices.Count() * MinimumMillisecondsFactor), BaseMinimumMilliseconds);
        }

        public static short GetMaximumRefreshTime<T>(this IEnumerable<T> devices)
        {
            return (short)(devices.GetMinimumRefreshTime() * MaximumMillisecondsFactor);
        }
    }
}
