/*
 * Derives refresh-time bounds for a set of loadable devices and holds match-related constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels
{
    public  static class MatchUtility
    {

        public static short GetMaximumRefreshTime(this IEnumerable<ILoadableDevice> loadableDevices)
        {
            // Scales the minimum by 1.25 and truncates, so 500 gives 625 and 1000 gives 1250. It
            // enumerates the devices again through GetMinimumRefreshTime.
            var result = (short)(loadableDevices.GetMinimumRefreshTime() * MaximumMillisecondsFactor);
            return result;
        }

        public static short GetMinimumRefreshTime(this IEnumerable<ILoadableDevice> loadableDevices)
        {
            // Allows 50 ms per device with a floor of 500 ms: 8 devices give 400, which is raised
            // to 500, and 20 devices give 1000.
            var calculatedMilliseconds = (short)(loadableDevices.Count() * MinimumMillisecondsFactor);
            var result = Math.Max(calculatedMilliseconds, BaseMinimumMilliseconds);
            return result;
        }

        public readonly static string MatchDisplayName
            = string.Format("-{0}-", PelbeNo.Common.Languages.DisplayResources.talroDor);
        public const short BaseMinimumMilliseconds = 500;
        public const double MaximumMillisecondsFactor = 1.25;
        public const short MinimumMillisecondsFactor = 50;
        public readonly static int CalnoNexWritePlayerMilliseconds = 220;
    }
}
