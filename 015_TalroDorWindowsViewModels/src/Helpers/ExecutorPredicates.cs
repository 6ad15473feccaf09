/*
 * Supplies filters that decide which loadable devices take part in each loading step, based only
 * on device type. Every predicate also rejects a device whose Ignore flag is set, whatever its
 * type. Each takes one device and returns true when it should be included. SetStatusPredicate and
 * IsNotDominationBoxOrAssaultPodOrRespawnPod are exclusion lists, so unlisted types pass. The
 * other three are allow-lists, so unlisted types fail.
 */
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// A set of handy predicates used in combat
    /// </summary>
    public static class ExecutorPredicates
    {
        /// <summary>
        /// RespawnPod, AssaultPod, InfoPod and DominationBox are excluded and every other type
        /// passes. For example, a ControlPoint that is not ignored returns true.
        /// </summary>
        public static bool SetStatusPredicate(ILoadableDevice loadableDevice)
        {
            return loadableDevice.DeviceType != DeviceType.RespawnPod &&
                loadableDevice.DeviceType != DeviceType.AssaultPod &&
                loadableDevice.DeviceType != DeviceType.InfoPod &&
                loadableDevice.DeviceType != DeviceType.DominationBox &&
                !loadableDevice.Ignore;
        }

        public static bool SendGameInformationPredicate(ILoadableDevice loadableDevice)
        {
            // This allow-list has nine types; a RespawnPod, for example, returns false.
            return (loadableDevice.DeviceType == DeviceType.ControlPoint ||
                   loadableDevice.DeviceType == DeviceType.DominationBox ||
                   loadableDevice.DeviceType == DeviceType.AssaultPod ||
                   loadableDevice.DeviceType == DeviceType.Headquarters ||
                   loadableDevice.DeviceType == DeviceType.PlayerEvasion ||
                   loadableDevice.DeviceType == DeviceType.InfoPod ||
                   loadableDevice.DeviceType == DeviceType.PlayerResuscitation ||
                   loadableDevice.DeviceType == DeviceType.ObjectiveBeacon ||
                   loadableDevice.DeviceType == DeviceType.BeaconReceive) &&
                   !loadableDevice.Ignore;
        }

        public static bool RequestDevicesPredicate(ILoadableDevice loadableDevice)
        {
            // Only these three station types pass.
            return (loadableDevice.DeviceType == DeviceType.Headquarters ||
                   loadableDevice.DeviceType == DeviceType.PlayerEvasion ||
                   loadableDevice.DeviceType == DeviceType.PlayerResuscitation) &&
                   !loadableDevice.Ignore;
        }
        public static bool AnnounceDeviceIdPredicate(ILoadableDevice loadableDevice)
        {
            // This is the game-information list without DominationBox, AssaultPod and
            // ObjectiveBeacon.
            return (loadableDevice.DeviceType == DeviceType.ControlPoint ||
                   loadableDevice.DeviceType == DeviceType.Headquarters ||
                   loadableDevice.DeviceType == DeviceType.PlayerEvasion ||
                   loadableDevice.DeviceType == DeviceType.PlayerResuscitation ||
                   loadableDevice.DeviceType == DeviceType.InfoPod || 
                   loadableDevice.DeviceType == DeviceType.BeaconReceive)
                   && !loadableDevice.Ignore;
        }
        public static bool IsNotDominationBoxOrAssaultPodOrRespawnPod(ILoadableDevice loadableDevice)
        {
            // This matches SetStatusPredicate except that InfoPod passes here.
            return loadableDevice.DeviceType != DeviceType.DominationBox &&
                   loadableDevice.DeviceType != DeviceType.AssaultPod &&
                   loadableDevice.DeviceType != DeviceType.RespawnPod &&
                   !loadableDevice.Ignore;
        }
    }
}
