/*
 * Holds static filters that decide which loadable devices take part in each loader step, each
 * keyed on DeviceType. Every filter rejects a device whose Ignore flag is set. The first and last
 * filters exclude listed types, so new enum members pass them. The others include listed types, so
 * new enum members are rejected until they are added.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public static class ExecutorPredicates
    {
        /// <summary>
        /// Passes all types except DominationBox, DeadDrop, SecretMission, PersonalMissionAssign
        /// and GameInformation.
        /// </summary>
        public static bool SetStatusPredicate(ILoadableDevice loadableDevice)
        {
            return loadableDevice.DeviceType != DeviceType.DominationBox
                   && loadableDevice.DeviceType != DeviceType.DeadDrop
                   && loadableDevice.DeviceType != DeviceType.SecretMission
                   && loadableDevice.DeviceType != DeviceType.PersonalMissionAssign
                   && loadableDevice.DeviceType != DeviceType.GameInformation
                   && !loadableDevice.Ignore;
        }

        /// <summary>
        /// This set is the slave-device set plus DominationBox, DeadDrop, SecretMission and
        /// GameInformation. PersonalMissionAssign and AssaultPod are not in it.
        /// </summary>
        public static bool SendGameInformationPredicate(ILoadableDevice loadableDevice)
        {
            return (loadableDevice.DeviceType == DeviceType.DominationBox
                   || loadableDevice.DeviceType == DeviceType.DeadDrop
                   || loadableDevice.DeviceType == DeviceType.SecretMission
                   || loadableDevice.DeviceType == DeviceType.Targetpad
                   || loadableDevice.DeviceType == DeviceType.Idtc
                   || loadableDevice.DeviceType == DeviceType.LightUnit
                   || loadableDevice.DeviceType == DeviceType.Team
                   || loadableDevice.DeviceType == DeviceType.Eliminator
                   || loadableDevice.DeviceType == DeviceType.Banshee
                   || loadableDevice.DeviceType == DeviceType.Hpm
                   || loadableDevice.DeviceType == DeviceType.GameInformation
                   || loadableDevice.DeviceType == DeviceType.Furion
                   || loadableDevice.DeviceType == DeviceType.Ai
                   || loadableDevice.DeviceType == DeviceType.Ir300) 
                   && !loadableDevice.Ignore;
        }

        /// <summary>
        /// This set is the same as the server-set-values set with Team added.
        /// </summary>
        public static bool RequestSlaveDevicesPredicate(ILoadableDevice loadableDevice)
        {
            return (loadableDevice.DeviceType == DeviceType.Targetpad
                    || loadableDevice.DeviceType == DeviceType.Idtc
                    || loadableDevice.DeviceType == DeviceType.LightUnit
                    || loadableDevice.DeviceType == DeviceType.Team
                    || loadableDevice.DeviceType == DeviceType.Eliminator
                    || loadableDevice.DeviceType == DeviceType.Banshee
                    || loadableDevice.DeviceType == DeviceType.Hpm
                    || loadableDevice.DeviceType == DeviceType.Furion
                    || loadableDevice.DeviceType == DeviceType.Ir300
                    || loadableDevice.DeviceType == DeviceType.Ai) 
                   && !loadableDevice.Ignore;
        }

        /// <summary>
        /// Team is not in this set, so Team devices fail here but pass the slave-device request
        /// filter.
        /// </summary>
        public static bool ServerSetValuesDevicesPredicate(ILoadableDevice loadableDevice)
        {
            return (loadableDevice.DeviceType == DeviceType.Targetpad
                    || loadableDevice.DeviceType == DeviceType.Idtc
                    || loadableDevice.DeviceType == DeviceType.LightUnit
                    || loadableDevice.DeviceType == DeviceType.Hpm
                    || loadableDevice.DeviceType == DeviceType.Eliminator
                    || loadableDevice.DeviceType == DeviceType.Banshee
                    || loadableDevice.DeviceType == DeviceType.Furion
                    || loadableDevice.DeviceType == DeviceType.Ir300
                    || loadableDevice.DeviceType == DeviceType.Ai)
                   && !loadableDevice.Ignore;
        }

        /// <summary>
        /// This set is the slave-device set plus DominationBox and GameInformation. DeadDrop and
        /// SecretMission are left out, though the game-information filter accepts them.
        /// </summary>
        public static bool AnnounceDeviceIdPredicate(ILoadableDevice loadableDevice)
        {
            return (loadableDevice.DeviceType == DeviceType.DominationBox
                    || loadableDevice.DeviceType == DeviceType.Targetpad
                    || loadableDevice.DeviceType == DeviceType.Idtc
                    || loadableDevice.DeviceType == DeviceType.LightUnit
                    || loadableDevice.DeviceType == DeviceType.Team
                    || loadableDevice.DeviceType == DeviceType.Eliminator
                    || loadableDevice.DeviceType == DeviceType.Banshee
                    || loadableDevice.DeviceType == DeviceType.Hpm
                    || loadableDevice.DeviceType == DeviceType.GameInformation
                    || loadableDevice.DeviceType == DeviceType.Furion
                    || loadableDevice.DeviceType == DeviceType.Ir300
                    || loadableDevice.DeviceType == DeviceType.Ai) 
                   && !loadableDevice.Ignore;
        }

        /// <summary>
        /// Rejects only DeadDrop, SecretMission, PersonalMissionAssign and AssaultPod, plus ignored
        /// devices. DominationBox and GameInformation devices pass this check.
        /// </summary>
        public static bool IsNotDominationBoxOrAssaultPodOrRespawnPod(ILoadableDevice loadableDevice)
        {
            return loadableDevice.DeviceType != DeviceType.DeadDrop
                   && loadableDevice.DeviceType != DeviceType.SecretMission
                   && loadableDevice.DeviceType != DeviceType.PersonalMissionAssign
                   && loadableDevice.DeviceType != DeviceType.AssaultPod
                   && !loadableDevice.Ignore;
        }
    }
}
