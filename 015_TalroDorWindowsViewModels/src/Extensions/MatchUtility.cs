using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Extensions
{
    /// <summary>
    /// Timing and naming values shared by the loader and the setup pages: the refresh window grows
    /// with the number of devices, 50 ms each and never below 500 ms, and the longest is a quarter more.
    /// </summary>
    public static class MatchUtility
    {
        public const short BaseMinimumMilliseconds = 500;
        public const short MinimumMillisecondsFactor = 50;
        public const double MaximumMillisecondsFactor = 1.25;
        public static readonly int CalnoNexWritePlayerMilliseconds = 220;
        public static readonly string MatchDisplayName = string.Format("-{0}-", DisplayResources.talroDor);

        public static short GetMinimumRefreshTime(this IEnumerable<ILoadableDevice> loadableDevices)
        {
            return Math.Max((short)(loadableDevices.Count() * MinimumMillisecondsFactor), BaseMinimumMilliseconds);
        }

        public static short GetMaximumRefreshTime(this IEnumerable<ILoadableDevice> loadableDevices)
        {
            return (short)(loadableDevices.GetMinimumRefreshTime() * MaximumMillisecondsFactor);
        }
    }
}
