/*
 * Keeps one process-wide table of the eight host-device player modes. Each mode is wrapped for
 * display with an enabled flag that follows the license provider's feature checks. The instance is
 * built lazily on first use of Instance, which fills the table and applies the license flags at
 * once. UpdateFeatureComponents repeats those checks when licensing may have changed.
 * ForDeviceType picks which entries a device type offers, and CheckIsAssignable says whether a
 * given mode may be chosen under the current flags.
 */
#region

using System;
using TalroDor.Common.Services;
using PelbeNo.Common;
using PelbeNo.Common.Enums;

#endregion

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public sealed class AvailableHostDevicePlayerModeCollection
    {
        /// <summary>
        /// Volatile so that a thread taking the unlocked fast path in Instance sees a fully
        /// assigned reference.
        /// </summary>
        private static volatile AvailableHostDevicePlayerModeCollection _instance;

        private static readonly object SyncRoot = new Object();

        /// <summary>
        /// The index constants must match the order of the array filled in the constructor: Normal
        /// at 0, the four medic modes at 1 to 4, zombie at 5, and the two medic gun modes at 6 and
        /// 7. The Normal and medic gun indices come from enum values, so the enum and the array
        /// must stay in step for the private accessors to return the right entry.
        /// </summary>
        private const int NormalIndex = (int) HostDevicePlayerMode.Normal;

        private const int MedicModeRespawnTeamIndex = 1;

        private const int MedicModeRespawnAllIndex = 2;

        private const int MedicModeHealTeamIndex = 3;

        private const int MedicModeHealAllIndex = 4;

        private const int ZombieModeIndex = 5;

        private const int MedicGunHealTeamIndex = (int) HostDevicePlayerMode.MedicGunHealTeam;

        private const int MedicGunHealAllIndex = (int) HostDevicePlayerMode.MedicGunHealAll;

        private readonly EnumDisplay<HostDevicePlayerMode>[] _availableHostDevicePlayerModes;

        private readonly ILicenseProvider _licenseProvider;

        private AvailableHostDevicePlayerModeCollection()
        {
            // Resolved once here and reused by every later flag refresh.
            _licenseProvider = Container.GetObject<ILicenseProvider>();

            _availableHostDevicePlayerModes = new[]
                                              {
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.Normal),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicModeRespawnTeam),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicModeRespawnAll),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicModeHealTeam),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicModeHealAll),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.ZombieMode),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicGunHealTeam),
                                                  new EnumDisplay<HostDevicePlayerMode>(HostDevicePlayerMode.MedicGunHealAll)
                                              };

            // Flags are set before the constructor returns, so every entry already reflects
            // licensing when Instance first hands the object out.
            UpdateMedicAndZombieFeatureComponents();
        }

        public static AvailableHostDevicePlayerModeCollection Instance
        {
            get
            {
                // Double-checked locking: the unlocked read skips the lock once the instance is
                // built. The second check inside the lock stops two threads that both saw null
                // from each building one.
                if(_instance != null)
                    return _instance;

                lock(SyncRoot)
                {
                    if(_instance == null)
                    {
                        _instance = new AvailableHostDevicePlayerModeCollection();
                    }
                }

                return _instance;
            }
        }

        private EnumDisplay<HostDevicePlayerMode> Normal
        {
            get { return _availableHostDevicePlayerModes[NormalIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeRespawnTeam
        {
            get { return _availableHostDevicePlayerModes[MedicModeRespawnTeamIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeRespawnAll
        {
            get { return _availableHostDevicePlayerModes[MedicModeRespawnAllIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeHealTeam
        {
            get { return _availableHostDevicePlayerModes[MedicModeHealTeamIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicModeHealAll
        {
            get { return _availableHostDevicePlayerModes[MedicModeHealAllIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> ZombieMode
        {
            get { return _availableHostDevicePlayerModes[ZombieModeIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicGunHealTeam
        {
            get { return _availableHostDevicePlayerModes[MedicGunHealTeamIndex]; }
        }

        private EnumDisplay<HostDevicePlayerMode> MedicGunHealAll
        {
            get { return _availableHostDevicePlayerModes[MedicGunHealAllIndex]; }
        }

        /// <summary>
        /// Each call returns a new array filled from the singleton table. Example:
        /// LaserForceThrower yields three entries, Normal then the two medic gun modes. A vest type
        /// yields six, listing heal modes before respawn modes, unlike the table order. Gun,
        /// JVCNaxon and any type not tested here get Normal alone.
        /// </summary>
        public static EnumDisplay<HostDevicePlayerMode>[] ForDeviceType(DeviceType deviceType)
        {
            if(deviceType == DeviceType.Gun) return new[] {Instance.Normal};
            if(deviceType == DeviceType.JVCNaxon) return new[] {Instance.Normal};

            if(deviceType == DeviceType.LaserForce || deviceType == DeviceType.LaserForceThrower)
            {
                return new[]
                       {
                           Instance.Normal,
                           Instance.MedicGunHealTeam,
                           Instance.MedicGunHealAll
                       };
            }

            if(deviceType == DeviceType.CombatMedicT2 || deviceType == DeviceType.CombatCenterT2 || deviceType == DeviceType.Vest
               || deviceType == DeviceType.MedicVest)
            {
                return new[]
                       {
                           Instance.Normal,
                           Instance.MedicModeHealTeam,
                           Instance.MedicModeHealAll,
                           Instance.MedicModeRespawnTeam,
                           Instance.MedicModeRespawnAll,
                           Instance.ZombieMode
                       };
            }

            return new[] {Instance.Normal};
        }

        /// <summary>
        /// Re-reads every licensed flag, so later ForDeviceType and CheckIsAssignable results use
        /// the current licensing state.
        /// </summary>
        public static void UpdateFeatureComponents()
        {
            Instance.UpdateMedicAndZombieFeatureComponents();
        }

        private void UpdateMedicAndZombieFeatureComponents()
        {
            UpdateMedicModeEnabled();
            UpdateZombieModeEnabled();
        }

        private void UpdateZombieModeEnabled()
        {
            UpdateHostDevicePlayerMode(ZombieMode, "ZombieMode");
        }

        /// <summary>
        /// The four medic modes depend on the MedicMode feature, while the two medic gun modes
        /// depend only on BasicFeature, so a license without MedicMode can still enable the gun
        /// variants.
        /// </summary>
        private void UpdateMedicModeEnabled()
        {
            UpdateHostDevicePlayerMode(MedicModeRespawnTeam, "MedicMode");
            UpdateHostDevicePlayerMode(MedicModeRespawnAll, "MedicMode");
            UpdateHostDevicePlayerMode(MedicModeHealTeam, "MedicMode");
            UpdateHostDevicePlayerMode(MedicModeHealAll, "MedicMode");

            UpdateHostDevicePlayerMode(MedicGunHealTeam, "BasicFeature");
            UpdateHostDevicePlayerMode(MedicGunHealAll, "BasicFeature");
        }

        /// <summary>
        /// Overwrites the flag with the provider's answer, so a feature that becomes disabled also
        /// turns its entry off.
        /// </summary>
        private void UpdateHostDevicePlayerMode(EnumDisplay<HostDevicePlayerMode> enumDisplay, string featureComponentId)
        {
            enumDisplay.IsEnabled = _licenseProvider.IsFeatureEnabled(featureComponentId);
        }

        public static bool CheckIsAssignable(HostDevicePlayerMode hostDevicePlayerMode)
        {
            return Instance.IsAssignable(hostDevicePlayerMode);
        }

        /// <summary>
        /// Normal is assignable whatever the license says, and every other listed mode mirrors its
        /// entry's enabled flag. Example: with ZombieMode unlicensed, ZombieMode returns false
        /// while Normal stays true.
        /// </summary>
        private bool IsAssignable(HostDevicePlayerMode hostDevicePlayerMode)
        {
            switch (hostDevicePlayerMode)
            {
                case HostDevicePlayerMode.Normal:
                    return true;
                case HostDevicePlayerMode.ZombieMode:
                    return ZombieMode.IsEnabled;
                case HostDevicePlayerMode.MedicModeHealAll:
                    return MedicModeHealAll.IsEnabled;
                case HostDevicePlayerMode.MedicModeHealTeam:
                    return MedicModeHealTeam.IsEnabled;
                case HostDevicePlayerMode.MedicModeRespawnAll:
                    return MedicModeRespawnAll.IsEnabled;
                case HostDevicePlayerMode.MedicModeRespawnTeam:
                    return MedicModeRespawnTeam.IsEnabled;
                case HostDevicePlayerMode.MedicGunHealTeam:
                    return MedicGunHealTeam.IsEnabled;
                case HostDevicePlayerMode.MedicGunHealAll:
                    return MedicGunHealAll.IsEnabled;
            }

            // Reached only for an enum value with no case above.
            throw new ArgumentOutOfRangeException("hostDevicePlayerMode");
        }
    }
}
