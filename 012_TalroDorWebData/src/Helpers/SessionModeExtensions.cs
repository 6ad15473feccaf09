/*
 * Converts a SessionMode into related values: the MatchType, the area name string, and the set of
 * host device types. It also converts a MatchType back into a SessionMode. Modes without their own
 * case fall back to a default.
 */
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.Helpers
{
    public static class SessionModeExtensions
    {
        /// <summary>
        /// Only three modes round-trip through ToSessionMode. Management goes to MatchType.None,
        /// and None then comes back as SessionMode.Unknown, not Management.
        /// </summary>
        public static MatchType ToMatchType(this SessionMode sessionMode)
        {
            switch (sessionMode)
            {
                case SessionMode.Tactical:
                    return MatchType.TPS;
                case SessionMode.Apocalypse:
                    return MatchType.FPS;
                case SessionMode.DraveZo:
                    return MatchType.MPS;
                default:
                    return MatchType.None;
            }
        }

        /// <summary>
        /// Unknown and any unlisted mode share Tactical's area name.
        /// </summary>
        public static string ToArea(this SessionMode sessionMode)
        {
            switch (sessionMode)
            {
                case SessionMode.Apocalypse:
                    return "Apocalypse";
                case SessionMode.Management:
                    return "Management";
                case SessionMode.DraveZo:
                    return "DraveZo";
                default:
                    return "Tactical";
            }
        }

        public static SessionMode ToSessionMode(this MatchType matchType)
        {
            switch (matchType)
            {
                case MatchType.TPS:
                    return SessionMode.Tactical;
                case MatchType.FPS:
                    return SessionMode.Apocalypse;
                case MatchType.MPS:
                    return SessionMode.DraveZo;
                default:
                    return SessionMode.Unknown;
            }
        }

        /// <summary>
        /// Management and any mode without its own case get the full set of host device types.
        /// </summary>
        public static IEnumerable<DeviceType> ToDeviceTypes(this SessionMode sessionMode)
        {
            switch (sessionMode)
            {
                case SessionMode.Tactical:
                    return DeviceTypeExtensions.AllTacticalHostDeviceTypes;
                case SessionMode.Apocalypse:
                    return DeviceTypeExtensions.AllApocalypseHostDeviceTypes;
                case SessionMode.DraveZo:
                    return DeviceTypeExtensions.AllDraveZoHostDeviceTypes;
                default:
                    return DeviceTypeExtensions.AllHostDeviceTypes;
            }
        }
    }
}
